/*
 * Adds eight columns to two existing tables and removes them again on rollback. Up adds three
 * columns to the table named by StringTable.CG() and five to the table named by StringTable.Cg().
 * Down drops the same eight name and table pairs. Each non-nullable column is given a default
 * value, so rows that already exist receive a value when the column is added.
 */
using App.Text;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace GarriRo.Infrastructure.Migrations;

public partial class AddClockLayoutStyleAndBackground : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Nullable with no default, so rows already in the table hold null here. The 500 limit
        // matches HasMaxLength(500) in the target model.
        migrationBuilder.AddColumn<string>(
            name: StringTable.eV(),
            table: StringTable.CG(),
            type: StringTable.CN(),
            maxLength: 500,
            nullable: true);

        migrationBuilder.AddColumn<string>(
            name: StringTable.ev(),
            table: StringTable.CG(),
            type: StringTable.CN(),
            maxLength: 20,
            nullable: false,
            defaultValue: StringTable.eW());

        // Uses the column type from StringTable.eX() rather than the el or CN types used for the
        // other columns, and existing rows read 1.0.
        migrationBuilder.AddColumn<double>(
            name: StringTable.ew(),
            table: StringTable.CG(),
            type: StringTable.eX(),
            nullable: false,
            defaultValue: 1.0);

        migrationBuilder.AddColumn<bool>(
            name: StringTable.ex(),
            table: StringTable.Cg(),
            type: StringTable.el(),
            nullable: false,
            defaultValue: false);

        migrationBuilder.AddColumn<string>(
            name: StringTable.eY(),
            table: StringTable.Cg(),
            type: StringTable.CN(),
            maxLength: 80,
            nullable: true);

        // A nullable int, so existing rows get null rather than 0.
        migrationBuilder.AddColumn<int>(
            name: StringTable.ey(),
            table: StringTable.Cg(),
            type: StringTable.el(),
            nullable: true);

        migrationBuilder.AddColumn<bool>(
            name: StringTable.eZ(),
            table: StringTable.Cg(),
            type: StringTable.el(),
            nullable: false,
            defaultValue: false);

        // Required and given a default, so the add succeeds on a table that already holds rows.
        migrationBuilder.AddColumn<string>(
            name: StringTable.ez(),
            table: StringTable.Cg(),
            type: StringTable.CN(),
            maxLength: 10,
            nullable: false,
            defaultValue: StringTable.FA());
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Drops the columns in the order Up added them, and any data stored in them is lost.
        migrationBuilder.DropColumn(
            name: StringTable.eV(),
            table: StringTable.CG());

        migrationBuilder.DropColumn(
            name: StringTable.ev(),
            table: StringTable.CG());

        migrationBuilder.DropColumn(
            name: StringTable.ew(),
            table: StringTable.CG());

        migrationBuilder.DropColumn(
            name: StringTable.ex(),
            table: StringTable.Cg());

        migrationBuilder.DropColumn(
            name: StringTable.eY(),
            table: StringTable.Cg());

        migrationBuilder.DropColumn(
            name: StringTable.ey(),
            table: StringTable.Cg());

        migrationBuilder.DropColumn(
            name: StringTable.eZ(),
            table: StringTable.Cg());

        migrationBuilder.DropColumn(
            name: StringTable.ez(),
            table: StringTable.Cg());
    }
}
