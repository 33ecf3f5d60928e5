/*
 * Adds a non-null integer TopBountiesCount column to the PokerRooms table on upgrade and removes
 * it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddTopBountiesCount : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so rows already in PokerRooms are filled with the
            // default of 10 when it is added.
            migrationBuilder.AddColumn<int>(
                name: "TopBountiesCount",
                table: "PokerRooms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 10);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any stored counts, and running Up again refills every
            // row with 10 rather than the earlier values.
            migrationBuilder.DropColumn(
                name: "TopBountiesCount",
                table: "PokerRooms");
        }
    }
}
