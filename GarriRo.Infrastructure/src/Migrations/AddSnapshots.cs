/*
 * Creates the SQLite "snapshots" table, where each row belongs to a tournament and carries a type,
 * a text payload, a digest, a count, a timestamp and optional notes. Up builds the table, its
 * foreign key and three indexes. Down removes all of it by dropping the table.
 */
using System;
using App.Text;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddSnapshots : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Id autoincrements in SQLite. Three columns take their database names from
            // StringTable calls rather than from their property names. DateTime values are stored
            // in a TEXT column.
            migrationBuilder.CreateTable(
                name: "snapshots",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TournamentId = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Payload = table.Column<string>(type: "TEXT", nullable: false, name: StringTable.JH()),
                    Digest = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false, name: StringTable.Jh()),
                    Count = table.Column<int>(type: "INTEGER", nullable: false, name: StringTable.iQ()),
                    Timestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Notes = table.Column<string>(type: "TEXT", maxLength: 500, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_snapshots", x => x.Id);
                    // With cascade delete, removing a tournament row also deletes every snapshot
                    // that references it.
                    table.ForeignKey(
                        name: "FK_snapshots_tournaments_TournamentId",
                        column: x => x.TournamentId,
                        principalTable: "tournaments",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_snapshots_TournamentId",
                table: "snapshots",
                column: "TournamentId");

            // This composite index has TournamentId as its leading column, so it can serve lookups
            // by tournament that also filter or sort by Timestamp.
            migrationBuilder.CreateIndex(
                name: "IX_snapshots_TournamentId_Timestamp",
                table: "snapshots",
                columns: new[] { "TournamentId", "Timestamp" });

            migrationBuilder.CreateIndex(
                name: "IX_snapshots_Type",
                table: "snapshots",
                column: "Type");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also drops its indexes and foreign key, so no separate drops are
            // needed.
            migrationBuilder.DropTable(
                name: "snapshots");
        }
    }
}
