/*
 * Adds two tables to the schema and removes them again on rollback. Up first creates a nine-column
 * table tied by foreign key to an existing table, then a ten-column table with no outside
 * references. Only after both exist does it build three indexes, since each index needs its table
 * in place. Down drops just the two new tables; the referenced table existed before this migration
 * and is left alone.
 */
using System;
using App.Tournaments;
using App.Text;
using Microsoft.EntityFrameworkCore.Migrations;
using AddColumn = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddLeaderboard : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each table.Column call is passed by position to the holder type's constructor, so
            // the column order here must match that constructor's parameter order; the annotation
            // on the first column goes with the value-generated key the target model records for
            // this table.
            migrationBuilder.CreateTable(
                name: StringTable.CJ(),
                columns: table => new LeaderboardEntry2<AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn>(
                    table.Column<int>(type: StringTable.el(), nullable: false)
                        .Annotation(StringTable.Ig(), true),
                    table.Column<int>(type: StringTable.el(), nullable: false),
                    table.Column<string>(type: StringTable.CN(), maxLength: 20, nullable: false),
                    table.Column<decimal>(type: StringTable.Ci(), nullable: false),
                    table.Column<int>(type: StringTable.el(), nullable: false),
                    table.Column<int>(type: StringTable.el(), nullable: false),
                    table.Column<int>(type: StringTable.el(), nullable: false),
                    table.Column<int>(type: StringTable.el(), nullable: false),
                    table.Column<DateTime>(type: StringTable.CN(), nullable: false)),
                constraints: table =>
                {
                    // Id and PlayerId are properties of the holder object built above; the
                    // constraint lambdas pick their columns through them.
                    table.PrimaryKey(StringTable.ir(), x => x.Id);
                    // Cascade means deleting a row in the referenced table also deletes every row
                    // here that points to it through PlayerId, matching the required cascade
                    // relationship in the target model.
                    table.ForeignKey(
                        name: StringTable.iS(),
                        column: x => x.PlayerId,
                        principalTable: StringTable.Cr(),
                        principalColumn: StringTable.Ee(),
                        onDelete: ReferentialAction.Cascade);
                });

            // This table has no foreign key, so it does not depend on the first table being
            // created before it.
            migrationBuilder.CreateTable(
                name: StringTable.Cj(),
                columns: table => new TournamentSettings<AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn>(
                    table.Column<int>(type: StringTable.el(), nullable: false)
                        .Annotation(StringTable.Ig(), true),
                    table.Column<string>(type: StringTable.CN(), maxLength: 100, nullable: false),
                    table.Column<string>(type: StringTable.CN(), nullable: false),
                    table.Column<decimal>(type: StringTable.Ci(), nullable: false),
                    table.Column<decimal>(type: StringTable.Ci(), nullable: false),
                    table.Column<decimal>(type: StringTable.Ci(), nullable: false),
                    table.Column<decimal>(type: StringTable.CK(), nullable: false),
                    table.Column<bool>(type: StringTable.el(), nullable: false),
                    table.Column<DateTime>(type: StringTable.CN(), nullable: false),
                    table.Column<DateTime>(type: StringTable.CN(), nullable: false)),
                constraints: table =>
                {
                    table.PrimaryKey(StringTable.@is(), x => x.Id);
                });

            // Composite index over two columns of the first table; the array order sets the key
            // order, so filters on the leading column can use it.
            migrationBuilder.CreateIndex(
                name: StringTable.EX(),
                table: StringTable.CJ(),
                columns: new[] { StringTable.Ex(), StringTable.EY() });

            // Indexes the column the model uses as this table's foreign key, so lookups and
            // cascade deletes from the referenced table can find matching rows.
            migrationBuilder.CreateIndex(
                name: StringTable.Ey(),
                table: StringTable.CJ(),
                column: StringTable.dX());

            // Index on one column of the second table, mirroring the index the target model
            // declares for it.
            migrationBuilder.CreateIndex(
                name: StringTable.EZ(),
                table: StringTable.Cj(),
                column: StringTable.Ez());
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a table also removes its indexes and foreign key, so Down needs no separate
            // index drops.
            migrationBuilder.DropTable(
                name: StringTable.CJ());

            // The two tables share no key, so they can be dropped in either order.
            migrationBuilder.DropTable(
                name: StringTable.Cj());
        }
    }
}
