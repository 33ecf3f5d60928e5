/*
 * Adds a required integer TimerStyle column to the Clocks table on upgrade and drops it again on
 * rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddClockTimerStyle : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, the default of 0 fills it for every existing
            // Clocks row.
            migrationBuilder.AddColumn<int>(
                name: "TimerStyle",
                table: "Clocks",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored TimerStyle value.
            migrationBuilder.DropColumn(
                name: "TimerStyle",
                table: "Clocks");
        }
    }
}
