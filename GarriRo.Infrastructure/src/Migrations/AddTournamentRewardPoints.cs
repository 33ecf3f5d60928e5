/*
 * Adds two required columns, one text and one integer, to a single table and drops them again on
 * rollback; the companion model snapshot records the full schema as it stands after this step.
 */
using App.Text;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    public partial class AddTournamentRewardPoints : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows receive this default, so the column can be non-null even when the
            // table already holds data.
            migrationBuilder.AddColumn<string>(
                name: StringTable.FW(),
                table: StringTable.CX(),
                type: StringTable.CN(),
                nullable: false,
                defaultValue: StringTable.aD());

            // Existing rows start at 0 for the same reason.
            migrationBuilder.AddColumn<int>(
                name: StringTable.Fw(),
                table: StringTable.CX(),
                type: StringTable.el(),
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards whatever values these columns held.
            migrationBuilder.DropColumn(name: StringTable.FW(), table: StringTable.CX());
            migrationBuilder.DropColumn(name: StringTable.Fw(), table: StringTable.CX());
        }
    }
}
