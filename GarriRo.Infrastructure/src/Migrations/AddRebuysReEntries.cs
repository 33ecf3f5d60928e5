/*
 * An Entity Framework Core migration that adds two required integer cutoff-level columns to the
 * TournamentEntries table and removes them on rollback. Up and Down act on the same two columns,
 * so applying then reverting leaves the table schema as it was.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using GarriRo.Infrastructure.Persistence;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(GarriRoDbContext))]
    [Migration("20260407165834_AddRebuysReEntries")]
    public class AddRebuysReEntries : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, existing rows need a value; each one receives 0.
            migrationBuilder.AddColumn<int>(
                name: "ReBuysCutoffLevel",
                table: "TournamentEntries",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // This follows the same pattern as the previous column, and existing rows also get 0
            // here.
            migrationBuilder.AddColumn<int>(
                name: "ReEntriesCutoffLevel",
                table: "TournamentEntries",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any cutoff values stored since Up ran.
            migrationBuilder.DropColumn(
                name: "ReBuysCutoffLevel",
                table: "TournamentEntries");

            migrationBuilder.DropColumn(
                name: "ReEntriesCutoffLevel",
                table: "TournamentEntries");
        }
    }
}
