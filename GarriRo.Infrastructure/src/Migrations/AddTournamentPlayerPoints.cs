/*
 * Adds two integer columns to the TournamentPlayers table when the schema is migrated forward, and
 * removes them again when it is rolled back.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddTournamentPlayerPoints : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows get NULL instead of a placeholder level.
            migrationBuilder.AddColumn<int>(
                name: "BreakLevel",
                table: "TournamentPlayers",
                type: "INTEGER",
                nullable: true);

            // Non-nullable, so the default of 0 is what fills existing rows when the column is
            // added.
            migrationBuilder.AddColumn<int>(
                name: "PointsBalance",
                table: "TournamentPlayers",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns deletes their stored values, so a rollback loses recorded
            // points and break levels.
            migrationBuilder.DropColumn(
                name: "BreakLevel",
                table: "TournamentPlayers");

            migrationBuilder.DropColumn(
                name: "PointsBalance",
                table: "TournamentPlayers");
        }
    }
}
