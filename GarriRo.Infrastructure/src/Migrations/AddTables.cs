/*
 * Adds two related tables to a SQLite database through EF Core and records the full model that
 * results. Up first creates the table named by StringTable.ca(), which points at the table from
 * StringTable.CX(). It then creates the table from StringTable.CV(), which points at that new
 * table and at the one from StringTable.Cr(), and finally indexes the foreign-key columns. Down
 * drops the two tables in reverse order. BuildTargetModel issues no SQL: it describes every
 * entity's columns, defaults, indexes, seed rows and relationships as they stand after Up,
 * declaring all entities before configuring the links between them.
 */
using System;
using App.Text;
using App.Tournaments;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using GarriRo.Infrastructure.Persistence;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to GarriRoDbContext. EF Core sorts migrations by
    /// the Migration attribute's id and writes that id to its history table once Up succeeds.
    /// Changing the id makes an already migrated database treat this as a new, unapplied migration.
    /// </summary>
    [DbContext(typeof(GarriRoDbContext))]
    [Migration("20260407121942_AddTables")]
    public class AddTables : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This table is created first because the second table's foreign key refers to it.
            // Ints map to INTEGER and strings to TEXT. SQLite does not enforce maxLength on TEXT,
            // so the limits live only in EF Core's model. The Autoincrement annotation emits
            // AUTOINCREMENT, so keys of deleted rows are not reused. The default of 9 fills the
            // column when an insert omits it, matching HasDefaultValue(9) in BuildTargetModel.
            migrationBuilder.CreateTable(
                name: StringTable.ca(),
                columns: table => new TableRecord<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 9),
                    table.Column<string>(type: "TEXT", maxLength: 20, nullable: false)),
                constraints: table =>
                {
                    table.PrimaryKey(StringTable.iH(), x => x.Id);
                    // Cascade means deleting a row in the StringTable.CX() table deletes its rows
                    // here, and through the next table's own Cascade key, their rows there as
                    // well. BuildTargetModel repeats this as the required EB relationship with
                    // DeleteBehavior.Cascade.
                    table.ForeignKey(
                        name: StringTable.ih(),
                        column: x => x.TournamentId,
                        principalTable: StringTable.CX(),
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table is created second, since its TableId foreign key needs the table above to
            // exist. Only its fourth column allows null, and a SetNull foreign key needs a
            // nullable column to write into. The two bool columns are stored as INTEGER 0 or 1 and
            // default to false. The other defaulted integer starts at 0.
            migrationBuilder.CreateTable(
                name: StringTable.CV(),
                columns: table => new SeatRecord<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 0),
                    table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false)),
                constraints: table =>
                {
                    table.PrimaryKey(StringTable.iI(), x => x.Id);
                    // With SetNull, deleting the referenced row in the StringTable.Cr() table
                    // keeps the rows here and clears their PlayerId. Making that column
                    // non-nullable would make such deletes fail.
                    table.ForeignKey(
                        name: StringTable.ii(),
                        column: x => x.PlayerId,
                        principalTable: StringTable.Cr(),
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // Deleting a row of the table created above removes every row here that points
                    // at it through TableId.
                    table.ForeignKey(
                        name: StringTable.iJ(),
                        column: x => x.TableId,
                        principalTable: StringTable.ca(),
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each foreign-key column gets an index, so the lookups that Cascade and SetNull run
            // on a parent delete, and joins from parent to children, can seek instead of scanning
            // the table. The three indexes match the HasIndex calls in BuildTargetModel.
            migrationBuilder.CreateIndex(
                name: StringTable.ER(),
                table: StringTable.CV(),
                column: StringTable.dX());

            migrationBuilder.CreateIndex(
                name: StringTable.Er(),
                table: StringTable.CV(),
                column: StringTable.ES());

            migrationBuilder.CreateIndex(
                name: StringTable.Es(),
                table: StringTable.ca(),
                column: StringTable.EB());
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The referencing table is dropped before the table it references, reversing Up, so no
            // foreign key is left aimed at a missing table. The StringTable.CX() and
            // StringTable.Cr() tables stay in place, since Up did not create them.
            migrationBuilder.DropTable(name: StringTable.CV());
            migrationBuilder.DropTable(name: StringTable.ca());
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // A model-level annotation whose name and value both come from StringTable. The entity
            // blocks below only declare properties, keys and indexes; relationships are added
            // afterwards, once every entity type exists.
            modelBuilder.HasAnnotation(StringTable.Eb(), StringTable.EC());

            // Declared with no relationships. Id is the key, and the database assigns it when a
            // row is inserted.
            modelBuilder.Entity(StringTable.Eq(), b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<bool>(StringTable.@if()).HasColumnType("INTEGER");
                b.Property<int>(StringTable.iG()).HasColumnType("INTEGER");
                b.Property<string>(StringTable.ig()).IsRequired().HasColumnType("TEXT");
                b.HasKey("Id");
                b.ToTable(StringTable.EQ());
            });

            modelBuilder.Entity(StringTable.Eo(), b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                // These two nullable columns are not supplied by the seed rows below, so those
                // rows store null there.
                b.Property<int?>(StringTable.Ek()).HasColumnType("INTEGER");
                b.Property<int?>(StringTable.EL()).HasColumnType("INTEGER");
                b.Property<int>(StringTable.El()).HasColumnType("INTEGER");
                b.Property<int>(StringTable.EM()).HasColumnType("INTEGER");
                // Because the database default is false, which is also the CLR default, EF Core
                // leaves this column out of inserts that keep false and lets the database fill it
                // in.
                b.Property<bool>(StringTable.id()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                b.Property<int>(StringTable.Em()).HasColumnType("INTEGER");
                b.Property<int>(StringTable.EN()).HasColumnType("INTEGER");
                b.Property<int>(StringTable.En()).HasColumnType("INTEGER");
                b.HasKey("Id");
                // Indexes the foreign-key column used by the required relationship to
                // StringTable.EP() configured further down.
                b.HasIndex(StringTable.En());
                // The null schema argument keeps the table in the default schema; SQLite has no
                // other schemas.
                b.ToTable(StringTable.Ca(), (string)null);
                // Seeds 28 rows with keys 1 to 28 in three groups, marked by the last argument: 1
                // for eight rows, 2 for ten and 3 for ten. Within each group the fifth argument
                // counts from 1, and the third argument is 8, 12 or 15 per group. In every row the
                // second argument is twice the sixth; for example, 100 and 50, or 2000 and 1000.
                b.HasData(
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(1, 100, 8, false, 1, 50, 1),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(2, 150, 8, false, 2, 75, 1),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(3, 200, 8, false, 3, 100, 1),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(4, 300, 8, false, 4, 150, 1),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(5, 400, 8, false, 5, 200, 1),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(6, 600, 8, false, 6, 300, 1),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(7, 800, 8, false, 7, 400, 1),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(8, 1000, 8, false, 8, 500, 1),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(9, 200, 12, false, 1, 100, 2),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(10, 300, 12, false, 2, 150, 2),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(11, 400, 12, false, 3, 200, 2),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(12, 500, 12, false, 4, 250, 2),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(13, 600, 12, false, 5, 300, 2),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(14, 800, 12, false, 6, 400, 2),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(15, 1000, 12, false, 7, 500, 2),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(16, 1200, 12, false, 8, 600, 2),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(17, 1600, 12, false, 9, 800, 2),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(18, 2000, 12, false, 10, 1000, 2),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(19, 100, 15, false, 1, 50, 3),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(20, 150, 15, false, 2, 75, 3),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(21, 200, 15, false, 3, 100, 3),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(22, 250, 15, false, 4, 125, 3),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(23, 300, 15, false, 5, 150, 3),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(24, 400, 15, false, 6, 200, 3),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(25, 500, 15, false, 7, 250, 3),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(26, 600, 15, false, 8, 300, 3),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(27, 800, 15, false, 9, 400, 3),
                    new BlindLevelSummary<int, int, int, bool, int, int, int>(28, 1000, 15, false, 10, 500, 3));
            });

            // Maps to the StringTable.CC() table. Its key is the principal side of the required
            // relationship from StringTable.Eo(), so every foreign-key value seeded there must
            // match one of the keys seeded here.
            modelBuilder.Entity(StringTable.EP(), b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                // The database default comes from StringTable.aD(). It is used when an insert
                // omits the column, or when EF Core sees null and leaves the value out.
                b.Property<string>(StringTable.Ef()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.aD());
                b.Property<string>(StringTable.EG()).IsRequired().HasColumnType("TEXT");
                b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
                b.HasKey("Id");
                b.ToTable(StringTable.CC(), (string)null);
                // Seed values are fixed literals rather than the current time. EF Core compares
                // seed data between model versions, and a changing value would produce an update
                // in every later migration. DateTimeKind.Unspecified stores the time with no zone.
                b.HasData(
                    new TournamentSeries<int, DateTime, string, string, DateTime>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CD(), StringTable.Cc(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                    new TournamentSeries<int, DateTime, string, string, DateTime>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CE(), StringTable.Cd(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                    new TournamentSeries<int, DateTime, string, string, DateTime>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CF(), StringTable.Ce(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)));
            });

            modelBuilder.Entity(StringTable.Ep(), b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                b.Property<string>(StringTable.Ef()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.aD());
                // This default, StringTable.CY(), is also passed explicitly to the first two
                // seeded rows below.
                b.Property<string>(StringTable.EJ()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.CY());
                b.Property<string>(StringTable.EG()).IsRequired().HasColumnType("TEXT");
                b.Property<int>(StringTable.EH()).HasColumnType("INTEGER");
                b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
                b.Property<string>(StringTable.Eh()).IsRequired().HasColumnType("TEXT");
                b.HasKey("Id");
                b.ToTable(StringTable.CL(), (string)null);
                // The three rows carry explicit keys 1 to 3 even though Id is generated on add.
                // HasData needs key values so it can match seeded rows from one migration to the
                // next.
                b.HasData(
                    new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CO(), StringTable.CY(), StringTable.Cn(), 10, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EI()),
                    new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CP(), StringTable.CY(), StringTable.Co(), 5, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.Ei()),
                    new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CQ(), StringTable.Ej(), StringTable.Cp(), 8, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EK()));
            });

            // Maps to the StringTable.Cr() table, which is the principal of Up's SetNull foreign
            // key. It holds many nullable, length-limited text columns and two required ones.
            modelBuilder.Entity(StringTable.Ec(), b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<DateTime?>(StringTable.Il()).HasColumnType("TEXT");
                b.Property<string>(StringTable.IM()).HasMaxLength(500).HasColumnType("TEXT");
                b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                b.Property<DateTime?>(StringTable.Im()).HasColumnType("TEXT");
                b.Property<string>(StringTable.dY()).HasMaxLength(200).HasColumnType("TEXT");
                b.Property<string>(StringTable.IN()).HasMaxLength(100).HasColumnType("TEXT");
                b.Property<string>(StringTable.dZ()).IsRequired().HasMaxLength(100).HasColumnType("TEXT");
                b.Property<string>(StringTable.dz()).IsRequired().HasMaxLength(100).HasColumnType("TEXT");
                // A required column with a five-character limit. When an insert omits the value,
                // it gets the database default from StringTable.CS().
                b.Property<string>(StringTable.In()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(5).HasColumnType("TEXT").HasDefaultValue(StringTable.CS());
                b.Property<string>(StringTable.IO()).HasMaxLength(100).HasColumnType("TEXT");
                b.Property<string>(StringTable.Io()).HasMaxLength(2000).HasColumnType("TEXT");
                b.Property<string>(StringTable.eF()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.IH());
                // Decimals are stored as TEXT because SQLite has no exact decimal type.
                // HasPrecision(18, 2) records 18 digits with 2 after the point in the model, but
                // SQLite does not apply it to TEXT. Both amounts default to 0.
                b.Property<decimal>(StringTable.IP()).ValueGeneratedOnAdd().HasPrecision(18, 2).HasColumnType("TEXT").HasDefaultValue(0m);
                b.Property<decimal>(StringTable.Ip()).ValueGeneratedOnAdd().HasPrecision(18, 2).HasColumnType("TEXT").HasDefaultValue(0m);
                b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
                b.HasKey("Id");
                // The unique index covers only rows matching the SQL filter from StringTable.Cs(),
                // so rows outside that filter may repeat the same value.
                b.HasIndex(StringTable.dY()).IsUnique().HasFilter(StringTable.Cs());
                // This composite index can serve lookups on dZ alone or on dZ with dz, but not on
                // dz by itself, since dZ is its leading column.
                b.HasIndex(StringTable.dZ(), StringTable.dz());
                b.ToTable(StringTable.Cr(), (string)null);
            });

            // Maps to the StringTable.Cq() table. Its dX column is the required, cascading foreign
            // key to StringTable.Ec() configured below, and it is indexed for that link.
            modelBuilder.Entity(StringTable.ED(), b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<DateTime?>(StringTable.Il()).HasColumnType("TEXT");
                b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                b.Property<int>(StringTable.dX()).HasColumnType("INTEGER");
                b.Property<string>(StringTable.IQ()).IsRequired().HasMaxLength(500).HasColumnType("TEXT");
                b.HasKey("Id");
                b.HasIndex(StringTable.dX());
                b.ToTable(StringTable.Cq(), (string)null);
            });

            // Describes the StringTable.CV() table that Up creates. dX is int? here because its
            // relationship uses SetNull. The defaults of false, false and 0 repeat those in Up's
            // column list.
            modelBuilder.Entity(StringTable.ET(), b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<bool>(StringTable.ij()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                b.Property<bool>(StringTable.iK()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                b.Property<int?>(StringTable.dX()).HasColumnType("INTEGER");
                b.Property<int>(StringTable.ia()).HasColumnType("INTEGER");
                b.Property<int>(StringTable.ik()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(0);
                b.Property<int>(StringTable.ES()).HasColumnType("INTEGER");
                b.HasKey("Id");
                b.HasIndex(StringTable.dX());
                b.HasIndex(StringTable.ES());
                b.ToTable(StringTable.CV(), (string)null);
            });

            // Maps to the StringTable.CX() table, which is the principal of the first table's
            // cascading foreign key. Where a database default differs from the CLR default, an
            // unset property takes the database value: an int left at 0 is stored as 1, 4 or 6,
            // and a bool left false is stored as true. So these columns cannot be saved with 0 or
            // false through EF Core.
            modelBuilder.Entity(StringTable.Ed(), b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<int>(StringTable.Iq()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(1);
                b.Property<decimal>(StringTable.IR()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                b.Property<decimal>(StringTable.Ir()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                b.Property<string>(StringTable.IS()).IsRequired().HasColumnType("TEXT");
                b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                b.Property<string>(StringTable.Is()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.Cy());
                b.Property<int>(StringTable.IT()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(1);
                b.Property<string>(StringTable.fv()).IsRequired().HasColumnType("TEXT");
                b.Property<bool>(StringTable.It()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(true);
                b.Property<int>(StringTable.IU()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(4);
                b.Property<int>(StringTable.Iu()).HasColumnType("INTEGER");
                b.Property<string>(StringTable.EG()).IsRequired().HasColumnType("TEXT");
                b.Property<string>(StringTable.IV()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.CY());
                // The 10m default is sent only when the property still holds 0m, so a decimal left
                // at zero is stored as 10.
                b.Property<decimal>(StringTable.Iv()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(10m);
                b.Property<int>(StringTable.IW()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(6);
                b.Property<string>(StringTable.Iw()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.Cx());
                b.Property<decimal>(StringTable.IX()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                b.Property<string>(StringTable.Ix()).IsRequired().HasColumnType("TEXT");
                b.Property<DateTime>(StringTable.IY()).HasColumnType("TEXT");
                b.Property<int>(StringTable.Iy()).HasColumnType("INTEGER");
                b.Property<string>(StringTable.eF()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.II());
                b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
                b.HasKey("Id");
                b.ToTable(StringTable.CX(), (string)null);
            });

            // Maps to the StringTable.Cz() table. It has two required foreign keys, dX and EB,
            // each with its own index. Both cascade below, so a row here is deleted when either of
            // its parents is deleted.
            modelBuilder.Entity(StringTable.EE(), b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<decimal>(StringTable.IZ()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                b.Property<bool>(StringTable.Iz()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                b.Property<int>(StringTable.dX()).HasColumnType("INTEGER");
                b.Property<DateTime>(StringTable.iA()).HasColumnType("TEXT");
                b.Property<int?>(StringTable.ia()).HasColumnType("INTEGER");
                b.Property<int>(StringTable.EB()).HasColumnType("INTEGER");
                b.HasKey("Id");
                b.HasIndex(StringTable.dX());
                b.HasIndex(StringTable.EB());
                b.ToTable(StringTable.Cz(), (string)null);
            });

            // Describes the table Up creates first. Its default of 9, the 64 and 20 length limits
            // and the EB index match Up's column list and index.
            modelBuilder.Entity(StringTable.Et(), b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<int>(StringTable.iL()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(9);
                b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(64).HasColumnType("TEXT");
                b.Property<string>(StringTable.eF()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
                b.Property<int>(StringTable.EB()).HasColumnType("INTEGER");
                b.HasKey("Id");
                b.HasIndex(StringTable.EB());
                b.ToTable(StringTable.ca(), (string)null);
            });

            modelBuilder.Entity(StringTable.Eo(), b =>
            {
                // A required many-to-one link through En. Cascade removes the seeded rows together
                // with their StringTable.EP() parent, and IsRequired keeps En non-nullable.
                b.HasOne(StringTable.EP(), StringTable.iE())
                    .WithMany(StringTable.ie())
                    .HasForeignKey(StringTable.En())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation(StringTable.iE());
            });

            modelBuilder.Entity(StringTable.ED(), b =>
            {
                // A required link from StringTable.ED() rows to StringTable.Ec() through dX.
                // Deleting the parent removes these rows.
                b.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany(StringTable.iB())
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation(StringTable.HQ());
            });

            modelBuilder.Entity(StringTable.ET(), b =>
            {
                // An optional link with no inverse collection, because WithMany() is empty.
                // SetNull matches Up's PlayerId foreign key and relies on dX being int?, as
                // declared above.
                b.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany()
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.SetNull);
                // A required link through ES, matching Up's TableId key with Cascade. Deleting a
                // StringTable.Et() row removes the rows that sit under it.
                b.HasOne(StringTable.Et(), StringTable.il())
                    .WithMany(StringTable.iM())
                    .HasForeignKey(StringTable.ES())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation(StringTable.HQ());
                b.Navigation(StringTable.il());
            });

            modelBuilder.Entity(StringTable.EE(), b =>
            {
                // The first of two required cascading parents, through dX. This one exposes no
                // collection on the StringTable.Ec() side.
                b.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany()
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                // The second parent, through EB, with a collection on the StringTable.Ed() side.
                b.HasOne(StringTable.Ed(), StringTable.Hq())
                    .WithMany(StringTable.Cz())
                    .HasForeignKey(StringTable.EB())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation(StringTable.HQ());
                b.Navigation(StringTable.Hq());
            });

            modelBuilder.Entity(StringTable.Et(), b =>
            {
                // Matches Up's first foreign key. For example, deleting one StringTable.CX() row
                // deletes its StringTable.ca() rows, and through the ES rule above, their
                // StringTable.CV() rows. Deleting a StringTable.Cr() row only clears dX on those
                // rows.
                b.HasOne(StringTable.Ed(), StringTable.Hq())
                    .WithMany()
                    .HasForeignKey(StringTable.EB())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation(StringTable.Hq());
            });

            // The principal-side collections that pair with the named WithMany calls above.
            // Relationships configured with an empty WithMany() have no collection here.
            modelBuilder.Entity(StringTable.EP(), b =>
            {
                b.Navigation(StringTable.ie());
            });

            modelBuilder.Entity(StringTable.Ec(), b =>
            {
                b.Navigation(StringTable.iB());
            });

            modelBuilder.Entity(StringTable.Ed(), b =>
            {
                b.Navigation(StringTable.Cz());
            });

            modelBuilder.Entity(StringTable.Et(), b =>
            {
                b.Navigation(StringTable.iM());
            });
        }
    }
}
