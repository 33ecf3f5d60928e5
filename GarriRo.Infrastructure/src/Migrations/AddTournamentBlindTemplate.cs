/*
 * Links each tournament to an optional blind template by adding a nullable BlindTemplateId column
 * to Tournaments, indexing it and adding a foreign key to BlindTemplate.Id. Down undoes these
 * steps in reverse order.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using GarriRo.Infrastructure.Persistence;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddTournamentBlindTemplate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing tournament rows stay valid with no template assigned.
            migrationBuilder.AddColumn<int>(
                name: "BlindTemplateId",
                table: "Tournaments",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_Tournaments_BlindTemplateId",
                table: "Tournaments",
                column: "BlindTemplateId");

            // The foreign key refers to the column created above, so it must come after the
            // AddColumn call.
            migrationBuilder.AddForeignKey(
                name: "FK_Tournaments_BlindTemplate_BlindTemplateId",
                table: "Tournaments",
                column: "BlindTemplateId",
                principalTable: "BlindTemplate",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint is dropped before the index and the column, because the column cannot
            // be removed while the foreign key still refers to it.
            migrationBuilder.DropForeignKey(
                name: "FK_Tournaments_BlindTemplate_BlindTemplateId",
                table: "Tournaments");

            migrationBuilder.DropIndex(
                name: "IX_Tournaments_BlindTemplateId",
                table: "Tournaments");

            migrationBuilder.DropColumn(
                name: "BlindTemplateId",
                table: "Tournaments");
        }
    }
}
