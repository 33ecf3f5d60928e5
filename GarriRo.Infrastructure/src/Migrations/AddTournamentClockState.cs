/*
 * Creates the tournament_clock_states table, holding one clock row per tournament, and Down
 * removes it again. The table's primary key is also its foreign key to tournaments, which makes
 * the link one-to-one.
 */
using System;
using App.Tournaments;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddTournamentClockState : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Six non-null columns: two int, one long, two bool, and one DateTime stored as TEXT.
            // Column names come from the property names of the object this lambda builds.
            migrationBuilder.CreateTable(
                name: "tournament_clock_states",
                columns: table => new TournamentTimerState<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false),
                    table.Column<DateTime>(type: "TEXT", nullable: false)),
                constraints: table =>
                {
                    // With the key on TournamentId alone, a tournament can have at most one clock
                    // state row.
                    table.PrimaryKey("PK_tournament_clock_states", x => x.TournamentId);
                    // Cascade deletes a tournament's clock row along with the tournament, and an
                    // insert fails unless the referenced tournament Id exists.
                    table.ForeignKey(
                        name: "FK_tournament_clock_states_tournaments_TournamentId",
                        column: x => x.TournamentId,
                        principalTable: "tournaments",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards all stored clock state.
            migrationBuilder.DropTable(
                name: "tournament_clock_states");
        }
    }
}
