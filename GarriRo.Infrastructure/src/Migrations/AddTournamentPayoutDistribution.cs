/*
 * Adds three required columns to the Tournaments table and backfills one of them from the existing
 * UsePayoutCalculation flag; Down drops the same three columns and loses their values.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddTournamentPayoutDistribution : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get 0 here because a NOT NULL column needs a value for rows already
            // present.
            migrationBuilder.AddColumn<int>(
                name: "PayoutPercent",
                table: "Tournaments",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "WinnerPayoutType",
                table: "Tournaments",
                type: "TEXT",
                nullable: false,
                defaultValue: "Manual");

            // Existing rows start at 1000; the SQL below overwrites that where
            // UsePayoutCalculation is 1 or 0.
            migrationBuilder.AddColumn<int>(
                name: "WinnerPayoutPercent",
                table: "Tournaments",
                type: "INTEGER",
                nullable: false,
                defaultValue: 1000);

            // This must run after the column exists. Rows with the flag set to 1 get 33, rows with
            // 0 get 100, and any other flag value keeps 1000.
            migrationBuilder.Sql("UPDATE Tournaments SET WinnerPayoutPercent = 33 WHERE UsePayoutCalculation = 1; UPDATE Tournaments SET WinnerPayoutPercent = 100 WHERE UsePayoutCalculation = 0;");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "PayoutPercent",
                table: "Tournaments");

            migrationBuilder.DropColumn(
                name: "WinnerPayoutType",
                table: "Tournaments");

            migrationBuilder.DropColumn(
                name: "WinnerPayoutPercent",
                table: "Tournaments");
        }
    }
}
