/*
 * Up adds one SQLite table, "denominaciones_fichas", with six non-null columns and a primary key,
 * and Down drops that same table, so rolling back removes every row stored in it.
 */
using System;
using App.Tournaments;
using Microsoft.EntityFrameworkCore.Migrations;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace GarriRo.Infrastructure.Migrations;

/// <inheritdoc />
public partial class AddChipDenominations : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The first column has the Sqlite:Autoincrement annotation, so SQLite gives out increasing
        // key values and does not reuse those of deleted rows; the decimal and both DateTime
        // columns are stored as TEXT.
        migrationBuilder.CreateTable(
            name: "denominaciones_fichas",
            columns: table => new ImageAsset<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                table.Column<int>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true),
                table.Column<decimal>(type: "TEXT", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 500, nullable: false),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<DateTime>(type: "TEXT", nullable: false),
                table.Column<DateTime>(type: "TEXT", nullable: false)),
            constraints: table =>
            {
                table.PrimaryKey("PK_denominaciones_fichas", x => x.Id);
            });
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropTable(
            name: "denominaciones_fichas");
    }
}
