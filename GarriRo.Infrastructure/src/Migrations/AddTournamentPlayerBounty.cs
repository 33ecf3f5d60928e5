/*
 * Schema migration giving each tournament player row a bounty amount and a paid flag; Up adds both
 * columns with defaults, Down drops them.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddTournamentPlayerBounty : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Non-nullable, so the default 0 fills every existing row; the decimal is stored in a
            // TEXT column.
            migrationBuilder.AddColumn<decimal>(
                name: "BountyAmount",
                table: "TournamentPlayers",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            // Existing rows start unpaid (false), stored as INTEGER.
            migrationBuilder.AddColumn<bool>(
                name: "BountyPaid",
                table: "TournamentPlayers",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any recorded bounty amounts and paid flags.
            migrationBuilder.DropColumn(
                name: "BountyAmount",
                table: "TournamentPlayers");

            migrationBuilder.DropColumn(
                name: "BountyPaid",
                table: "TournamentPlayers");
        }
    }
}
