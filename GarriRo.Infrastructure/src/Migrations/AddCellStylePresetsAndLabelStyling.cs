/*
 * Adds three optional label-styling columns to the Workberthcells table and a new
 * Workberthcellstylepresets table for named, reusable cell styles. Up applies these changes and
 * Down removes them in reverse order. The other half of this partial class, BuildTargetModel,
 * records the model as it stands after Up, and later migrations are compared against it. Up and
 * Down must stay mirror images, or a rollback leaves stray columns or indexes behind.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddCellStylePresetsAndLabelStyling : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable and has no default, so existing cell rows get NULL and need
            // no backfill; the next two columns work the same way.
            migrationBuilder.AddColumn<int>(
                name: "TextBoldWeight",
                table: "Workberthcells",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "TextItalicWeight",
                table: "Workberthcells",
                type: "INTEGER",
                nullable: true);

            // The cap of 10 matches the TextUnderline column in the presets table, so a preset's
            // value fits a cell's column without truncation.
            migrationBuilder.AddColumn<string>(
                name: "TextUnderline",
                table: "Workberthcells",
                type: "TEXT",
                maxLength: 10,
                nullable: true);

            // Id autoincrements under SQLite. Only IsBold, IsItalic and FontFamily have defaults
            // (false, false and "Inter"). BgColorHex and TextColorHex are required and have no
            // default, so every insert must supply them.
            migrationBuilder.CreateTable(
                name: "Workberthcellstylepresets",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", maxLength: 80, nullable: false),
                    TextBoldWeight = table.Column<int>(type: "INTEGER", nullable: true),
                    CreatedByUserId = table.Column<string>(type: "TEXT", maxLength: 80, nullable: true),
                    IsBold = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    IsItalic = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    FontFamily = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false, defaultValue: "Inter"),
                    BgColorHex = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    TextColorHex = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    BorderColorHex = table.Column<string>(type: "TEXT", maxLength: 10, nullable: true),
                    TextItalicWeight = table.Column<int>(type: "INTEGER", nullable: true),
                    TextUnderline = table.Column<string>(type: "TEXT", maxLength: 10, nullable: true),
                    BorderWeight = table.Column<int>(type: "INTEGER", nullable: false),
                    FontSize = table.Column<int>(type: "INTEGER", nullable: false),
                    HorizontalAlignment = table.Column<int>(type: "INTEGER", nullable: false),
                    VerticalAlignment = table.Column<int>(type: "INTEGER", nullable: false),
                    CreationDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LastModifiedDate = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key name follows the PK_<table> pattern used for the table's primary
                    // key.
                    table.PrimaryKey("PK_Workberthcellstylepresets", x => x.Id);
                });

            // This index is not unique, so many cells may share the same bold weight.
            migrationBuilder.CreateIndex(
                name: "IX_Workberthcells_TextBoldWeight",
                table: "Workberthcells",
                column: "TextBoldWeight");

            // The index is unique, so two presets cannot share a Name; inserting a duplicate fails
            // in the database.
            migrationBuilder.CreateIndex(
                name: "IX_Workberthcellstylepresets_Name",
                table: "Workberthcellstylepresets",
                column: "Name",
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also drops its unique Name index, so that index needs no separate
            // DropIndex.
            migrationBuilder.DropTable(
                name: "Workberthcellstylepresets");

            // This must run before TextBoldWeight is dropped below, since an index cannot remain
            // on a column that no longer exists.
            migrationBuilder.DropIndex(
                name: "IX_Workberthcells_TextBoldWeight",
                table: "Workberthcells");

            migrationBuilder.DropColumn(
                name: "TextBoldWeight",
                table: "Workberthcells");

            migrationBuilder.DropColumn(
                name: "TextItalicWeight",
                table: "Workberthcells");

            // Dropping these columns discards any styling stored in them; running Up again brings
            // them back as NULL.
            migrationBuilder.DropColumn(
                name: "TextUnderline",
                table: "Workberthcells");
        }
    }
}
