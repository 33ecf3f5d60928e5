/*
 * Evolves the schema in one reversible step: Up adds a nullable integer column to an existing
 * table, creates a parent table and a child table that references it, indexes the new key columns,
 * and then links the existing table to the parent table. Down undoes these changes, removing
 * dependents before the tables they point at. Every table, column, index and key name comes from
 * StringTable methods, so Up and Down must call the same method for each object they create and
 * later drop.
 */
using System;
using App.Text;
using App.Tournaments;
using Microsoft.EntityFrameworkCore.Migrations;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddClockLayout : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column must be nullable because the foreign key added at the end of Up uses
            // SetNull, which writes null here when a referenced parent row is deleted.
            migrationBuilder.AddColumn<int>(
                name: StringTable.eq(),
                table: StringTable.CX(),
                type: StringTable.el(),
                nullable: true);

            // The parent table is created first because the child table and the existing table
            // both get foreign keys into it, and a key can only reference a table that already
            // exists.
            migrationBuilder.CreateTable(
                name: StringTable.CG(),
                columns: table => new BlindTemplate2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    table.Column<int>(type: StringTable.el(), nullable: false)
                        .Annotation(StringTable.Ig(), true),
                    table.Column<string>(type: StringTable.CN(), maxLength: 100, nullable: false),
                    table.Column<bool>(type: StringTable.el(), nullable: false, defaultValue: false),
                    table.Column<DateTime>(type: StringTable.CN(), nullable: false),
                    table.Column<DateTime>(type: StringTable.CN(), nullable: false)),
                constraints: table =>
                {
                    // The x parameter is typed by the object the columns lambda builds, so Id
                    // selects that object's first column, the one carrying the extra annotation.
                    table.PrimaryKey(StringTable.Jk(), x => x.Id);
                });

            // Besides its key and its reference to the parent, the child table has three columns
            // with database defaults: an integer of 100, a string of at most 10 characters from
            // StringTable.bA(), and a boolean true.
            migrationBuilder.CreateTable(
                name: StringTable.Cg(),
                columns: table => new DisplayWidget<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    table.Column<int>(type: StringTable.el(), nullable: false)
                        .Annotation(StringTable.Ig(), true),
                    table.Column<int>(type: StringTable.el(), nullable: false),
                    table.Column<int>(type: StringTable.el(), nullable: false),
                    table.Column<int>(type: StringTable.el(), nullable: false),
                    table.Column<int>(type: StringTable.el(), nullable: false),
                    table.Column<int>(type: StringTable.el(), nullable: false),
                    table.Column<string>(type: StringTable.CN(), maxLength: 40, nullable: false),
                    table.Column<string>(type: StringTable.CN(), maxLength: 200, nullable: true),
                    table.Column<int>(type: StringTable.el(), nullable: false, defaultValue: 100),
                    table.Column<string>(type: StringTable.CN(), maxLength: 10, nullable: false, defaultValue: StringTable.bA()),
                    table.Column<string>(type: StringTable.CN(), maxLength: 10, nullable: false),
                    table.Column<bool>(type: StringTable.el(), nullable: false, defaultValue: true),
                    table.Column<string>(type: StringTable.CN(), maxLength: 100, nullable: true)),
                constraints: table =>
                {
                    table.PrimaryKey(StringTable.JL(), x => x.Id);
                    // Cascade means deleting a parent row also deletes each child row that
                    // references it.
                    table.ForeignKey(
                        name: StringTable.Jl(),
                        column: x => x.ClockLayoutId,
                        principalTable: StringTable.CG(),
                        principalColumn: StringTable.Ee(),
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: StringTable.eR(),
                table: StringTable.CX(),
                column: StringTable.eq());

            migrationBuilder.CreateIndex(
                name: StringTable.er(),
                table: StringTable.Cg(),
                column: StringTable.eq());

            // Unique, so the database rejects a second parent row with the same value in this
            // column.
            migrationBuilder.CreateIndex(
                name: StringTable.eS(),
                table: StringTable.CG(),
                column: StringTable.EG(),
                unique: true);

            // Added only after the parent table and the index on this column exist, so the new key
            // has both its target and an index on the referencing column.
            migrationBuilder.AddForeignKey(
                name: StringTable.es(),
                table: StringTable.CX(),
                column: StringTable.eq(),
                principalTable: StringTable.CG(),
                principalColumn: StringTable.Ee(),
                onDelete: ReferentialAction.SetNull);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The key is dropped first, because the parent table it references cannot be dropped
            // while the key still points at it.
            migrationBuilder.DropForeignKey(
                name: StringTable.es(),
                table: StringTable.CX());

            // The child table is dropped before the parent table, since its cascade key still
            // references the parent.
            migrationBuilder.DropTable(
                name: StringTable.Cg());

            migrationBuilder.DropTable(
                name: StringTable.CG());

            migrationBuilder.DropIndex(
                name: StringTable.eR(),
                table: StringTable.CX());

            // The column goes last, after the key and index that used it have been removed.
            migrationBuilder.DropColumn(
                name: StringTable.eq(),
                table: StringTable.CX());
        }
    }
}
