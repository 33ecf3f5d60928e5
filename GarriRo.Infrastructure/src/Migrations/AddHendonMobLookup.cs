/*
 * Schema migration for GarriRoDbContext. It adds six columns to the single table named by
 * StringTable.Cr() and removes them again on rollback. Up adds the columns, Down drops the same
 * six, and BuildTargetModel records the whole model as it stands once Up has run: every entity,
 * property, index, seed row and relationship. Every table, column, column-type and default name is
 * supplied by a StringTable member, so paired calls only refer to the same thing while they call
 * the same member. In the target model, the entity registered under StringTable.Ec() maps to that
 * same table and carries the six new properties with matching types, precision, lengths and
 * defaults.
 */
using System;
using App.Text;
using App.Tournaments;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using GarriRo.Infrastructure.Persistence;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(GarriRoDbContext))]
    [Migration("20260517195437_AddHendonMobLookup")]
    public class AddHendonMobLookup : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable decimal declared with precision 18 and scale 2: up to 18 significant
            // digits, two of them after the point, so 1234.56 fits and the largest magnitude is
            // 9999999999999999.99. Rows already in the table receive null. The column type comes
            // from StringTable.CN(), the same call the target model uses for this table's strings,
            // dates and other decimals. The precision is passed separately and must match
            // HasPrecision(18, 2) on the same property in the StringTable.Ec() entity below.
            migrationBuilder.AddColumn<decimal>(
                name: StringTable.FS(),
                table: StringTable.Cr(),
                type: StringTable.CN(),
                precision: 18,
                scale: 2,
                nullable: true);

            // Nullable int typed by StringTable.el(), the call the target model uses for all int
            // and bool properties. Existing rows get null, so any code that reads this column has
            // to cope with a missing value for rows created before the migration.
            migrationBuilder.AddColumn<int>(
                name: StringTable.Fs(),
                table: StringTable.Cr(),
                type: StringTable.el(),
                nullable: true);

            // Nullable DateTime that, like the decimals, is typed by StringTable.CN(). Existing
            // rows get null rather than any fallback date, and the target model declares the
            // property as DateTime? to match.
            migrationBuilder.AddColumn<DateTime>(
                name: StringTable.FT(),
                table: StringTable.Cr(),
                type: StringTable.CN(),
                nullable: true);

            // Second decimal with the same precision, scale and nullability as the first. Both
            // must keep HasPrecision(18, 2) in the target model; otherwise the recorded model no
            // longer describes what Up created.
            migrationBuilder.AddColumn<decimal>(
                name: StringTable.Ft(),
                table: StringTable.Cr(),
                type: StringTable.CN(),
                precision: 18,
                scale: 2,
                nullable: true);

            // The only non-nullable column in this migration. When a column that forbids null
            // appears on a table that already holds rows, each row needs a value, and defaultValue
            // false supplies it. The target model pairs the property with HasDefaultValue(false)
            // and ValueGeneratedOnAdd so that new inserts also get false when the application
            // leaves it unset.
            migrationBuilder.AddColumn<bool>(
                name: StringTable.FU(),
                table: StringTable.Cr(),
                type: StringTable.el(),
                nullable: false,
                defaultValue: false);

            // Nullable string limited to 500 characters. The limit has to stay equal to
            // HasMaxLength(500) on the matching property of the StringTable.Ec() entity, or the
            // next generated migration will try to alter the column.
            migrationBuilder.AddColumn<string>(
                name: StringTable.Fu(),
                table: StringTable.Cr(),
                type: StringTable.CN(),
                maxLength: 500,
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback drops the six columns in the same order Up added them. No index or foreign
            // key in the target model covers any of them, so no drop depends on another. Any
            // values written to these columns since Up ran are discarded.
            migrationBuilder.DropColumn(
                name: StringTable.FS(),
                table: StringTable.Cr());

            // Removes the nullable int column; rows lose whatever was stored there, and running Up
            // again restores the column filled with null.
            migrationBuilder.DropColumn(
                name: StringTable.Fs(),
                table: StringTable.Cr());

            // Drops the nullable DateTime column with the same loss of stored values on rollback.
            migrationBuilder.DropColumn(
                name: StringTable.FT(),
                table: StringTable.Cr());

            // Drops the second decimal column; its precision and scale go with it and are set
            // again only by Up.
            migrationBuilder.DropColumn(
                name: StringTable.Ft(),
                table: StringTable.Cr());

            // Dropping the non-null bool also removes its default. Rerunning Up refills every
            // existing row with false, not with the values those rows held before the rollback.
            migrationBuilder.DropColumn(
                name: StringTable.FU(),
                table: StringTable.Cr());

            // After this call none of the six columns added by Up remain on the table named by
            // StringTable.Cr().
            migrationBuilder.DropColumn(
                name: StringTable.Fu(),
                table: StringTable.Cr());
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation(StringTable.Eb(), StringTable.FK());

            // Standalone entity with no relationships in this model. It has a required string of
            // at most 200 characters under a unique index, a bool, a DateTime and a second
            // required string from StringTable.JE(), mapped to the table from StringTable.bz().
            modelBuilder.Entity(StringTable.ek(), b =>
                {
                    // Every entity block in this model keys on the int property from
                    // StringTable.Ee() with ValueGeneratedOnAdd, so the database assigns the id on
                    // insert. New objects are saved with the CLR default 0 and read the generated
                    // value back; seed rows are the exception and give explicit ids.
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<bool>(StringTable.Ji())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.eK())
                        .IsRequired()
                        .HasMaxLength(200)
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.JE())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    // Unique index: a second row with the same StringTable.eK() value is rejected
                    // by the database when it is saved, not when it is added to the context.
                    b.HasIndex(StringTable.eK())
                        .IsUnique();

                    b.ToTable(StringTable.bz(), (string)null);
                });

            // Small standalone entity: key, a bool, an int and a required string, with no index
            // besides the key and no relationship in this model.
            modelBuilder.Entity(StringTable.Eq(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<bool>(StringTable.@if())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.iG())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.ig())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.ToTable(StringTable.EQ());
                });

            // Entity mapped to the table from StringTable.Ca(). It has two nullable ints and
            // several required ints, and its StringTable.En() int is the required foreign key to
            // the StringTable.EP() entity configured in the relationship section further down.
            modelBuilder.Entity(StringTable.Eo(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<int?>(StringTable.Ek())
                        .HasColumnType(StringTable.el());

                    b.Property<int?>(StringTable.EL())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.El())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.EM())
                        .HasColumnType(StringTable.el());

                    // A bool with both ValueGeneratedOnAdd and a store default of false. EF Core
                    // leaves a CLR false out of the insert and lets the database default fill it
                    // in, which gives the same false, so the pairing changes nothing observable
                    // for this property.
                    b.Property<bool>(StringTable.id())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    b.Property<int>(StringTable.Em())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.EN())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.En())
                        .HasColumnType(StringTable.el());

                    b.HasKey(StringTable.Ee());

                    // Index on the foreign key column, used when rows are looked up by their
                    // StringTable.EP() parent and when a cascade delete from that parent removes
                    // them.
                    b.HasIndex(StringTable.En());

                    b.ToTable(StringTable.Ca(), (string)null);

                    // 28 seed rows in three runs told apart by the last value: ids 1–8 carry 1,
                    // ids 9–18 carry 2 and ids 19–28 carry 3, the same three ids seeded for
                    // StringTable.EP() below. Within a run the fifth value counts up from 1, the
                    // third stays at 8, 12 or 15, and the fourth is false. The second value is
                    // twice the sixth in every row, e.g. id 4 has 300 and 150, and id 22 has 250
                    // and 125. Editing these rows makes EF Core emit data updates in the next
                    // migration.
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

            // Entity mapped to the table from StringTable.CC(), with two DateTimes, a required
            // string with a store default and a required name string. It is the required parent of
            // the StringTable.Eo() rows and the optional parent of StringTable.Ed() and
            // StringTable.eP() rows.
            modelBuilder.Entity(StringTable.EP(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    // Required string with ValueGeneratedOnAdd and a store default from
                    // StringTable.aD(). When the property is null at insert, EF Core omits it and
                    // the database writes the default; any non-null value is stored as given.
                    b.Property<string>(StringTable.Ef())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.aD());

                    b.Property<string>(StringTable.EG())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.ToTable(StringTable.CC(), (string)null);

                    // Three seed rows with ids 1, 2 and 3. Both DateTime arguments in each row are
                    // the same fixed instant with DateTimeKind.Unspecified, so they carry no UTC
                    // or local marking when read back. The three ids are the values the
                    // StringTable.Eo() seed rows point to in their last field.
                    b.HasData(
                        new TournamentSeries<int, DateTime, string, string, DateTime>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CD(), StringTable.Cc(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                        new TournamentSeries<int, DateTime, string, string, DateTime>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CE(), StringTable.Cd(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                        new TournamentSeries<int, DateTime, string, string, DateTime>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CF(), StringTable.Ce(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)));
                });

            // Entity mapped to the table from StringTable.Ch(), with no relationships here. It
            // shares most of its property names, lengths and defaults with the StringTable.et()
            // entity below, such as the StringTable.Jp() default from StringTable.bA() and the
            // false defaults on StringTable.ex() and StringTable.eZ().
            modelBuilder.Entity(StringTable.FN(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.Jm())
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType(StringTable.CN());

                    // Store default false with ValueGeneratedOnAdd: a CLR false is omitted on
                    // insert and the database supplies the same false.
                    b.Property<bool>(StringTable.ex())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    b.Property<int>(StringTable.Fg())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.FH())
                        .HasMaxLength(10)
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.Fh())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.FI())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.Fi())
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.eY())
                        .HasMaxLength(80)
                        .HasColumnType(StringTable.CN());

                    b.Property<int?>(StringTable.ey())
                        .HasColumnType(StringTable.el());

                    // Required string of at most 10 characters whose store default comes from
                    // StringTable.bA(). The same default is configured for this property on the
                    // StringTable.et() entity.
                    b.Property<string>(StringTable.Jp())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(10)
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.bA());

                    b.Property<bool>(StringTable.eZ())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    b.Property<int?>(StringTable.FL())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.Fl())
                        .HasMaxLength(10)
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.EG())
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.ez())
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    // Unique index on the required 80-character StringTable.EG() string, so two
                    // rows of this entity cannot share that value.
                    b.HasIndex(StringTable.EG())
                        .IsUnique();

                    b.ToTable(StringTable.Ch(), (string)null);
                });

            // Entity mapped to the table from StringTable.Cf(), with no relationships in this
            // model. Its StringTable.JE() property is a decimal typed by CN(), while the entity at
            // the top uses the same property name for a required string and StringTable.eG() uses
            // it for a decimal typed by Ci(). Each entity's properties are configured
            // independently even when their names match.
            modelBuilder.Entity(StringTable.Fn(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.Jy())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.JZ())
                        .IsRequired()
                        .HasMaxLength(500)
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType(StringTable.CN());

                    b.Property<decimal>(StringTable.JE())
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.ToTable(StringTable.Cf(), (string)null);
                });

            // Entity mapped to the table from StringTable.CG(). It has a unique required name of
            // up to 100 characters, a 20-character string with a store default, a double with
            // default 1.0 and a bool with default false. It is the required parent of
            // StringTable.et() rows and the optional parent of StringTable.Ed() rows.
            modelBuilder.Entity(StringTable.eT(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.eV())
                        .HasMaxLength(500)
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.ev())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(20)
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.eW());

                    // A double typed by StringTable.eX() with ValueGeneratedOnAdd and a store
                    // default of 1.0. Because EF Core treats the CLR default as unset, saving 0.0
                    // omits the value and the row stores 1.0. A genuine zero can therefore not be
                    // written on insert through this mapping; it can only be set by a later
                    // update.
                    b.Property<double>(StringTable.ew())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.eX())
                        .HasDefaultValue(1.0);

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    b.Property<bool>(StringTable.JM())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    b.Property<string>(StringTable.EG())
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.EG())
                        .IsUnique();

                    b.ToTable(StringTable.CG(), (string)null);
                });

            // Entity mapped to the table from StringTable.Cg(). Its StringTable.eq() int is the
            // required foreign key to StringTable.eT() with cascade delete, and StringTable.Fk()
            // is a nullable int with its own index but no relationship in this model.
            modelBuilder.Entity(StringTable.et(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.Jm())
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType(StringTable.CN());

                    b.Property<bool>(StringTable.ex())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    b.Property<int>(StringTable.Fg())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.FH())
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.Fh())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.FI())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.Fi())
                        .HasColumnType(StringTable.el());

                    b.Property<int?>(StringTable.Fk())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.eq())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.JN())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.Jn())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.JO())
                        .HasMaxLength(200)
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.Jo())
                        .IsRequired()
                        .HasMaxLength(40)
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.eY())
                        .HasMaxLength(80)
                        .HasColumnType(StringTable.CN());

                    // Int with a store default of 100 and ValueGeneratedOnAdd. Inserting 0 stores
                    // 100, because 0 is the CLR default and EF Core leaves it to the database; any
                    // other value such as 50 is stored unchanged.
                    b.Property<int>(StringTable.JP())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(100);

                    b.Property<int?>(StringTable.ey())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.Jp())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(10)
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.bA());

                    b.Property<bool>(StringTable.eZ())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    b.Property<int?>(StringTable.FL())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.Fl())
                        .HasMaxLength(10)
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.JQ())
                        .HasMaxLength(100)
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.Jq())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.JR())
                        .HasColumnType(StringTable.el());

                    b.Property<bool>(StringTable.FJ())
                        .HasColumnType(StringTable.el());

                    // Bool whose store default is true. With ValueGeneratedOnAdd, a CLR false
                    // counts as unset on insert, so a new row saved with false ends up true. Only
                    // an update after the first save can store false.
                    b.Property<bool>(StringTable.Jr())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(true);

                    b.Property<int>(StringTable.Fj())
                        .HasColumnType(StringTable.el());

                    // Int with a store default of 10; as with the default of 100 above, inserting
                    // 0 yields 10.
                    b.Property<int>(StringTable.FO())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(10);

                    b.Property<string>(StringTable.ez())
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    // Separate indexes on the nullable StringTable.Fk() column and on the
                    // StringTable.eq() foreign key. The second one serves the cascade from
                    // StringTable.eT() and lookups by that parent.
                    b.HasIndex(StringTable.Fk());

                    b.HasIndex(StringTable.eq());

                    b.ToTable(StringTable.Cg(), (string)null);
                });

            // Entity mapped to the table from StringTable.CI(), linking two StringTable.Ec() rows
            // and one StringTable.Ed() row. StringTable.Eu() is required and StringTable.Ev() is a
            // nullable int, so the second Ec link may be absent. Its two decimals use the column
            // type from StringTable.Ci() rather than CN().
            modelBuilder.Entity(StringTable.Ew(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<decimal>(StringTable.io())
                        .HasColumnType(StringTable.Ci());

                    b.Property<decimal>(StringTable.iP())
                        .HasColumnType(StringTable.Ci());

                    b.Property<int>(StringTable.Eu())
                        .HasColumnType(StringTable.el());

                    b.Property<int?>(StringTable.Ev())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.ip())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.iQ())
                        .HasColumnType(StringTable.el());

                    // Required string of at most 20 characters; StringTable.ED() uses the same
                    // property name with a limit of 500, so the two limits are independent.
                    b.Property<string>(StringTable.IQ())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.eh())
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.EB())
                        .HasColumnType(StringTable.el());

                    b.HasKey(StringTable.Ee());

                    // One index per foreign key column (StringTable.Eu(), StringTable.Ev(),
                    // StringTable.EB()). The two Ec links are Restrict, so these indexes are what
                    // the database scans when an Ec delete is checked for referencing rows.
                    b.HasIndex(StringTable.Eu());

                    b.HasIndex(StringTable.Ev());

                    b.HasIndex(StringTable.EB());

                    b.ToTable(StringTable.CI(), (string)null);
                });

            // Entity mapped to the table from StringTable.CJ(). It has a required cascade link to
            // StringTable.Ec() through StringTable.dX(), a 20-character required string, and a
            // decimal typed by Ci().
            modelBuilder.Entity(StringTable.eA(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.iT())
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.it())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.Ex())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.dX())
                        .HasColumnType(StringTable.el());

                    b.Property<decimal>(StringTable.fR())
                        .HasColumnType(StringTable.Ci());

                    b.Property<int>(StringTable.EY())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.iU())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.fr())
                        .HasColumnType(StringTable.el());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.dX());

                    // Composite index led by StringTable.Ex() and then StringTable.EY(). It helps
                    // queries that filter on StringTable.Ex(), or on both columns. A filter on
                    // StringTable.EY() alone cannot use the leading column to seek.
                    b.HasIndex(StringTable.Ex(), StringTable.EY());

                    b.ToTable(StringTable.CJ(), (string)null);
                });

            // Entity mapped to the table from StringTable.Cj(), with no relationships in this
            // model. Three of its decimals use Ci(), while StringTable.iV() uses the column type
            // from StringTable.CK(). Its StringTable.Ez() bool has its own index.
            modelBuilder.Entity(StringTable.ea(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<decimal>(StringTable.iu())
                        .HasColumnType(StringTable.Ci());

                    b.Property<decimal>(StringTable.iV())
                        .HasColumnType(StringTable.CK());

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.iv())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.Property<decimal>(StringTable.iW())
                        .HasColumnType(StringTable.Ci());

                    b.Property<bool>(StringTable.Ez())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.EG())
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType(StringTable.CN());

                    b.Property<decimal>(StringTable.iw())
                        .HasColumnType(StringTable.Ci());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.Ez());

                    b.ToTable(StringTable.Cj(), (string)null);
                });

            // Entity mapped to the table from StringTable.CL(), with two required strings that
            // take store defaults from StringTable.aD() and StringTable.CY(), a required int and a
            // required string from StringTable.Eh(). Three seed rows are declared for it.
            modelBuilder.Entity(StringTable.Ep(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.Ef())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.aD());

                    // Required string with a store default from StringTable.CY(). A null property
                    // value on insert is omitted, and the database fills in that default.
                    b.Property<string>(StringTable.EJ())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.CY());

                    b.Property<string>(StringTable.EG())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.EH())
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.Eh())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.ToTable(StringTable.CL(), (string)null);

                    // Seed rows with ids 1–3. The fourth value is StringTable.CY() in rows 1 and
                    // 2, the same call used for the default above, and StringTable.Ej() in row 3.
                    // The sixth values are 10, 5 and 8. Both timestamps in each row are one fixed
                    // instant with unspecified kind.
                    b.HasData(
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CO(), StringTable.CY(), StringTable.Cn(), 10, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EI()),
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CP(), StringTable.CY(), StringTable.Co(), 5, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.Ei()),
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CQ(), StringTable.Ej(), StringTable.Cp(), 8, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EK()));
                });

            // Entity mapped to the table from StringTable.Cr(), the table Up alters. It is the
            // most referenced principal in the model: StringTable.Ew(), StringTable.eA(),
            // StringTable.ED(), StringTable.eG(), StringTable.ET() and StringTable.EE() all point
            // to it.
            modelBuilder.Entity(StringTable.Ec(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime?>(StringTable.Il())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.IM())
                        .HasMaxLength(500)
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime?>(StringTable.Im())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.dY())
                        .HasMaxLength(200)
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.IN())
                        .HasMaxLength(100)
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.dZ())
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType(StringTable.CN());

                    // This property and the five after it are the columns Up adds. Their
                    // nullability, HasPrecision(18, 2), 500-character limit and false default
                    // match the AddColumn arguments exactly. A difference between the two places
                    // would show up as an extra column change the next time a migration is
                    // generated.
                    b.Property<decimal?>(StringTable.FS())
                        .HasPrecision(18, 2)
                        .HasColumnType(StringTable.CN());

                    b.Property<int?>(StringTable.Fs())
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime?>(StringTable.FT())
                        .HasColumnType(StringTable.CN());

                    b.Property<decimal?>(StringTable.Ft())
                        .HasPrecision(18, 2)
                        .HasColumnType(StringTable.CN());

                    // The non-null bool added by Up. ValueGeneratedOnAdd plus
                    // HasDefaultValue(false) means inserts that leave it false let the database
                    // write false, which matches the defaultValue given to existing rows in Up.
                    b.Property<bool>(StringTable.FU())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    b.Property<string>(StringTable.Fu())
                        .HasMaxLength(500)
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.dz())
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType(StringTable.CN());

                    // Required string of at most 5 characters with a store default from
                    // StringTable.CS(); a null value on insert is replaced by that default.
                    b.Property<string>(StringTable.In())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(5)
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.CS());

                    b.Property<string>(StringTable.IO())
                        .HasMaxLength(100)
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.Io())
                        .HasMaxLength(2000)
                        .HasColumnType(StringTable.CN());

                    // Required string with a store default from StringTable.IH(). The
                    // StringTable.Ed() entity uses the same property name with a default from
                    // StringTable.II(), so the two entities can start with different values.
                    b.Property<string>(StringTable.eF())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.IH());

                    // Two decimals with precision 18, scale 2 and default 0m. Since 0m is also the
                    // CLR default, inserting zero and leaving the value unset both store 0.
                    b.Property<decimal>(StringTable.IP())
                        .ValueGeneratedOnAdd()
                        .HasPrecision(18, 2)
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(0m);

                    b.Property<decimal>(StringTable.Ip())
                        .ValueGeneratedOnAdd()
                        .HasPrecision(18, 2)
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(0m);

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    // Unique index on the nullable StringTable.dY() string, limited by the filter
                    // from StringTable.Cs(). Uniqueness is enforced only among rows that satisfy
                    // the filter; rows outside it may repeat the same value.
                    b.HasIndex(StringTable.dY())
                        .IsUnique()
                        .HasFilter(StringTable.Cs());

                    // Composite index on the two required 100-character strings, led by
                    // StringTable.dZ(). Queries on StringTable.dz() alone cannot seek on it.
                    b.HasIndex(StringTable.dZ(), StringTable.dz());

                    b.ToTable(StringTable.Cr(), (string)null);
                });

            // Entity mapped to the table from StringTable.Cq(). It is a required cascade child of
            // StringTable.Ec() through StringTable.dX(), and Ec exposes these rows through the
            // collection from StringTable.iB(). Its StringTable.IQ() string allows 500 characters.
            modelBuilder.Entity(StringTable.ED(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime?>(StringTable.Il())
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.dX())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.IQ())
                        .IsRequired()
                        .HasMaxLength(500)
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.dX());

                    b.ToTable(StringTable.Cq(), (string)null);
                });

            // Entity mapped to the table from StringTable.CT(), linked twice to StringTable.Ed():
            // StringTable.eb() is a nullable int and StringTable.ec() is required. A decimal typed
            // by Ci() and a 20-character required string complete it.
            modelBuilder.Entity(StringTable.ef(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<bool>(StringTable.JA())
                        .HasColumnType(StringTable.el());

                    b.Property<bool>(StringTable.Ja())
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.JB())
                        .HasMaxLength(200)
                        .HasColumnType(StringTable.CN());

                    b.Property<int?>(StringTable.eb())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.ec())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.Jb())
                        .HasColumnType(StringTable.el());

                    b.Property<decimal>(StringTable.JC())
                        .HasColumnType(StringTable.Ci());

                    b.Property<string>(StringTable.ei())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.eb());

                    b.HasIndex(StringTable.ec());

                    b.ToTable(StringTable.CT(), (string)null);
                });

            // Entity mapped to the table from StringTable.Cv(). It is a required child of both
            // StringTable.Ec() (via StringTable.dX()) and StringTable.ef() (via StringTable.eE()),
            // and it has separate indexes on those keys and on the 20-character StringTable.eF()
            // string.
            modelBuilder.Entity(StringTable.eG(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.Jc())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.Io())
                        .HasMaxLength(500)
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.dX())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.eE())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.eF())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime?>(StringTable.JD())
                        .HasColumnType(StringTable.CN());

                    b.Property<int?>(StringTable.Jd())
                        .HasColumnType(StringTable.el());

                    b.Property<decimal>(StringTable.JE())
                        .HasColumnType(StringTable.Ci());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.dX());

                    b.HasIndex(StringTable.eE());

                    b.HasIndex(StringTable.eF());

                    b.ToTable(StringTable.Cv(), (string)null);
                });

            // Entity mapped to the table from StringTable.Ct(), a required cascade child of
            // StringTable.Ed() through StringTable.EB(). Its StringTable.Jh() string is required
            // and limited to 64 characters.
            modelBuilder.Entity(StringTable.eJ(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.JH())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.iQ())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.Io())
                        .HasMaxLength(500)
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.Jh())
                        .IsRequired()
                        .HasMaxLength(64)
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.eh())
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.EB())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.ei())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.EB());

                    b.HasIndex(StringTable.ei());

                    // Composite index led by StringTable.EB() and then StringTable.eh(). It suits
                    // queries that filter by the parent and then range over or order by the
                    // StringTable.eh() DateTime, alongside the single-column index on
                    // StringTable.EB().
                    b.HasIndex(StringTable.EB(), StringTable.eh());

                    b.ToTable(StringTable.Ct(), (string)null);
                });

            // Entity mapped to the table from StringTable.CU(). It is tied to StringTable.Ew()
            // through StringTable.Fb(), to StringTable.FG() through StringTable.Fc(), and to
            // StringTable.Ed() through StringTable.EB(); all three keys are required ints.
            modelBuilder.Entity(StringTable.Ff(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.Fb())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.Fc())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.dX())
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.JW())
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.EB())
                        .HasColumnType(StringTable.el());

                    b.HasKey(StringTable.Ee());

                    // Unique index on the foreign key to StringTable.Ew(). Although the
                    // relationship is declared with WithMany(), each Ew row can have at most one
                    // row here: a second row pointing at the same Ew id is rejected.
                    b.HasIndex(StringTable.Fb())
                        .IsUnique();

                    b.HasIndex(StringTable.Fc());

                    // Two composite indexes led by StringTable.EB(), one with StringTable.Fc() and
                    // one with StringTable.dX(), for lookups scoped to a single StringTable.Ed()
                    // parent.
                    b.HasIndex(StringTable.EB(), StringTable.Fc());

                    b.HasIndex(StringTable.EB(), StringTable.dX());

                    b.ToTable(StringTable.CU(), (string)null);
                });

            // Entity mapped to the table from StringTable.Cu(). It has a required 120-character
            // name, a required 260-character string, an indexed int, and a bool defaulting to true
            // that is also indexed. Rows here cannot be deleted while a StringTable.Ff() row
            // references them, because that link is Restrict.
            modelBuilder.Entity(StringTable.FG(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.Ef())
                        .HasMaxLength(500)
                        .HasColumnType(StringTable.CN());

                    // Bool with a store default of true and ValueGeneratedOnAdd. As with the other
                    // true defaults, inserting false is treated as unset and the database writes
                    // true.
                    b.Property<bool>(StringTable.Ez())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(true);

                    b.Property<string>(StringTable.EG())
                        .IsRequired()
                        .HasMaxLength(120)
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.FF())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.Jw())
                        .IsRequired()
                        .HasMaxLength(260)
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.Ez());

                    b.HasIndex(StringTable.FF());

                    b.ToTable(StringTable.Cu(), (string)null);
                });

            // Entity mapped to the table from StringTable.CV(). It has two bools defaulting to
            // false, an optional link to StringTable.Ec() through the nullable StringTable.dX(),
            // and a required link to StringTable.Et() through StringTable.ES().
            modelBuilder.Entity(StringTable.ET(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<bool>(StringTable.ij())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    b.Property<bool>(StringTable.iK())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    b.Property<int?>(StringTable.dX())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.ia())
                        .HasColumnType(StringTable.el());

                    // Store default 0 equals the CLR default, so whether EF Core omits the value
                    // or not, an unset int is stored as 0.
                    b.Property<int>(StringTable.ik())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(0);

                    b.Property<int>(StringTable.ES())
                        .HasColumnType(StringTable.el());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.dX());

                    b.HasIndex(StringTable.ES());

                    b.ToTable(StringTable.CV(), (string)null);
                });

            // Entity mapped to the table from StringTable.CX(), the largest in the model. It has
            // three optional foreign keys: StringTable.em() to StringTable.EP(), StringTable.eq()
            // to StringTable.eT(), and StringTable.eb() back to another row of this same entity.
            // Many of its properties have store defaults.
            modelBuilder.Entity(StringTable.Ed(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    // Int with a store default of 1. Inserting 0 stores 1; the same holds for
                    // StringTable.IT() below. Likewise StringTable.IU() becomes 4 and
                    // StringTable.IW() becomes 6 when left at 0.
                    b.Property<int>(StringTable.Iq())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(1);

                    b.Property<int?>(StringTable.em())
                        .HasColumnType(StringTable.el());

                    // These decimals are typed by CN() with default 0m here. The StringTable.eP()
                    // entity has properties of the same names typed by Ci() with no default.
                    b.Property<decimal>(StringTable.IR())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(0m);

                    b.Property<decimal>(StringTable.Ir())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(0m);

                    b.Property<string>(StringTable.IS())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.Property<int?>(StringTable.eq())
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.Is())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.Cy());

                    b.Property<int>(StringTable.IT())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(1);

                    b.Property<string>(StringTable.Fo())
                        .HasMaxLength(32)
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.fv())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.Property<bool>(StringTable.FP())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    b.Property<bool>(StringTable.It())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(true);

                    b.Property<int>(StringTable.IU())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(4);

                    b.Property<int>(StringTable.Iu())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.eL())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.eM())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.EG())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.IV())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.CY());

                    // Decimal with a store default of 10m and ValueGeneratedOnAdd. Saving 0m on
                    // insert is treated as unset and stores 10, while any non-zero amount such as
                    // 2.5 is kept.
                    b.Property<decimal>(StringTable.Iv())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(10m);

                    b.Property<int?>(StringTable.eb())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.IW())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(6);

                    b.Property<string>(StringTable.Iw())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.Cx());

                    b.Property<decimal>(StringTable.IX())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(0m);

                    b.Property<string>(StringTable.Ix())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.Property<bool>(StringTable.Fa())
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.IY())
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.Iy())
                        .HasColumnType(StringTable.el());

                    // Required string whose store default comes from StringTable.II(), not the
                    // StringTable.IH() default used for the property of the same name on
                    // StringTable.Ec().
                    b.Property<string>(StringTable.eF())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.II());

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    // One index for each nullable foreign key: StringTable.em(), StringTable.eq()
                    // and the self-reference StringTable.eb().
                    b.HasIndex(StringTable.em());

                    b.HasIndex(StringTable.eq());

                    b.HasIndex(StringTable.eb());

                    b.ToTable(StringTable.CX(), (string)null);
                });

            // Entity mapped to the table from StringTable.Cz(). It has decimals and bools that
            // default to zero or false, a required string with a store default from
            // StringTable.Fr(), and required cascade links to both StringTable.Ec() and
            // StringTable.Ed().
            modelBuilder.Entity(StringTable.EE(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<decimal>(StringTable.IZ())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(0m);

                    b.Property<decimal>(StringTable.ep())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(0m);

                    b.Property<bool>(StringTable.Iz())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    b.Property<bool>(StringTable.eQ())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    b.Property<string>(StringTable.Fq())
                        .HasMaxLength(32)
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.dX())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.eU())
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.iA())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.FR())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.Fr());

                    b.Property<int?>(StringTable.ia())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.EB())
                        .HasColumnType(StringTable.el());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.dX());

                    b.HasIndex(StringTable.EB());

                    b.ToTable(StringTable.Cz(), (string)null);
                });

            // Entity mapped to the table from StringTable.cA(). It shares many property names with
            // StringTable.Ed() but declares no store defaults, types StringTable.fv() as an int
            // where Ed has a required string, and gives StringTable.EG() a 100-character limit
            // under a unique index. Ed's StringTable.EG() has neither.
            modelBuilder.Entity(StringTable.eP(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<int?>(StringTable.em())
                        .HasColumnType(StringTable.el());

                    b.Property<decimal>(StringTable.IR())
                        .HasColumnType(StringTable.Ci());

                    b.Property<decimal>(StringTable.Ir())
                        .HasColumnType(StringTable.Ci());

                    b.Property<string>(StringTable.IS())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.Ef())
                        .IsRequired()
                        .HasMaxLength(500)
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.fv())
                        .HasColumnType(StringTable.el());

                    b.Property<bool>(StringTable.It())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.IU())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.Iu())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.eL())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.eM())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.EG())
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.IW())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.Iy())
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.em());

                    b.HasIndex(StringTable.EG())
                        .IsUnique();

                    b.ToTable(StringTable.cA(), (string)null);
                });

            // Entity mapped to the table from StringTable.ca(). It has an int with a store default
            // of 9 (inserting 0 stores 9), a 64-character name, a 20-character string, and a
            // required cascade link to StringTable.Ed().
            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.iL())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(9);

                    b.Property<string>(StringTable.EG())
                        .IsRequired()
                        .HasMaxLength(64)
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.eF())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.EB())
                        .HasColumnType(StringTable.el());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.EB());

                    b.ToTable(StringTable.ca(), (string)null);
                });

            // The remaining blocks revisit entities already declared and add only relationships
            // and navigations. Calling modelBuilder.Entity with the same name returns the builder
            // for that same entity, so these settings merge with the earlier property
            // configuration.
            modelBuilder.Entity(StringTable.Eo(), b =>
                {
                    // Required relationship with cascade delete. Removing a StringTable.EP() row
                    // removes its StringTable.Eo() rows, including seeded ones; deleting EP id 2,
                    // for example, takes Eo ids 9 to 18 with it. The inverse collection is
                    // registered at the end of the method.
                    b.HasOne(StringTable.EP(), StringTable.iE())
                        .WithMany(StringTable.ie())
                        .HasForeignKey(StringTable.En())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.iE());
                });

            modelBuilder.Entity(StringTable.et(), b =>
                {
                    // Deleting a StringTable.eT() row deletes every StringTable.et() row pointing
                    // at it. StringTable.Ed() rows that refer to the same row through
                    // StringTable.eq() have that key set to null instead.
                    b.HasOne(StringTable.eT(), StringTable.JS())
                        .WithMany(StringTable.Js())
                        .HasForeignKey(StringTable.eq())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.JS());
                });

            modelBuilder.Entity(StringTable.Ew(), b =>
                {
                    // Both links to StringTable.Ec() use Restrict. Deleting an Ec row still
                    // referenced through StringTable.Eu() or StringTable.Ev() fails until those
                    // rows are removed or repointed. The two relationships target the same
                    // principal and are kept apart by their distinct navigations and keys.
                    b.HasOne(StringTable.Ec(), StringTable.iq())
                        .WithMany()
                        .HasForeignKey(StringTable.Eu())
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne(StringTable.Ec(), StringTable.iR())
                        .WithMany()
                        .HasForeignKey(StringTable.Ev())
                        .OnDelete(DeleteBehavior.Restrict);

                    // Cascade from StringTable.Ed(). Deleting an Ed row removes these rows, and
                    // through the required StringTable.Fb() link also each StringTable.Ff() row
                    // that points at them.
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(StringTable.EB())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.iq());

                    b.Navigation(StringTable.iR());

                    b.Navigation(StringTable.Hq());
                });

            modelBuilder.Entity(StringTable.eA(), b =>
                {
                    // Required cascade to StringTable.Ec() with no inverse collection, so Ec has
                    // no navigation back to these rows.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.HQ());
                });

            modelBuilder.Entity(StringTable.ED(), b =>
                {
                    // Same cascade to StringTable.Ec(), but with the inverse collection from
                    // StringTable.iB(), registered again near the end.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany(StringTable.iB())
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.HQ());
                });

            modelBuilder.Entity(StringTable.ef(), b =>
                {
                    // The optional link uses SetNull: deleting the StringTable.Ed() row named by
                    // StringTable.eb() clears that key and keeps this row. Deleting the row named
                    // by StringTable.ec() deletes this row, and through the cascade below its
                    // StringTable.eG() rows as well.
                    b.HasOne(StringTable.Ed(), StringTable.Je())
                        .WithMany()
                        .HasForeignKey(StringTable.eb())
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne(StringTable.Ed(), StringTable.JF())
                        .WithMany()
                        .HasForeignKey(StringTable.ec())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.Je());

                    b.Navigation(StringTable.JF());
                });

            modelBuilder.Entity(StringTable.eG(), b =>
                {
                    // These rows hang from two cascade parents. Deleting either the
                    // StringTable.Ec() row or the StringTable.ef() row they point to removes them.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne(StringTable.ef(), StringTable.Jf())
                        .WithMany()
                        .HasForeignKey(StringTable.eE())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.HQ());

                    b.Navigation(StringTable.Jf());
                });

            modelBuilder.Entity(StringTable.eJ(), b =>
                {
                    // Required cascade to StringTable.Ed() with no inverse collection.
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(StringTable.EB())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.Hq());
                });

            modelBuilder.Entity(StringTable.Ff(), b =>
                {
                    // Deleting an StringTable.Ed() row reaches these rows twice: directly through
                    // StringTable.EB(), and through the StringTable.Ew() rows removed by its
                    // cascade. The link to StringTable.FG() is Restrict, so an FG row cannot be
                    // deleted while rows here still point at it.
                    b.HasOne(StringTable.Ew(), StringTable.DS())
                        .WithMany()
                        .HasForeignKey(StringTable.Fb())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne(StringTable.FG(), StringTable.JX())
                        .WithMany()
                        .HasForeignKey(StringTable.Fc())
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(StringTable.EB())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.DS());

                    b.Navigation(StringTable.JX());

                    b.Navigation(StringTable.Hq());
                });

            modelBuilder.Entity(StringTable.ET(), b =>
                {
                    // SetNull on the nullable StringTable.dX() key: deleting the StringTable.Ec()
                    // row keeps these rows with a null key.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.SetNull);

                    // Required cascade to StringTable.Et(), with the inverse collection from
                    // StringTable.iM(). Because Et itself cascades from StringTable.Ed(), deleting
                    // an Ed row also removes these rows through their Et parent.
                    b.HasOne(StringTable.Et(), StringTable.il())
                        .WithMany(StringTable.iM())
                        .HasForeignKey(StringTable.ES())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.HQ());

                    b.Navigation(StringTable.il());
                });

            modelBuilder.Entity(StringTable.Ed(), b =>
                {
                    // No OnDelete is given for this optional link to StringTable.EP(), so EF Core
                    // applies its default for optional relationships: dependents it is tracking
                    // get their key nulled in memory, while the database constraint itself takes
                    // no action on delete.
                    b.HasOne(StringTable.EP(), StringTable.JJ())
                        .WithMany()
                        .HasForeignKey(StringTable.em());

                    b.HasOne(StringTable.eT(), StringTable.JT())
                        .WithMany()
                        .HasForeignKey(StringTable.eq())
                        .OnDelete(DeleteBehavior.SetNull);

                    // Self-reference with Restrict. A row that another row names through
                    // StringTable.eb() cannot be deleted until that reference is cleared or the
                    // referring row is removed.
                    b.HasOne(StringTable.Ed(), StringTable.Jz())
                        .WithMany()
                        .HasForeignKey(StringTable.eb())
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation(StringTable.JJ());

                    b.Navigation(StringTable.JT());

                    b.Navigation(StringTable.Jz());
                });

            modelBuilder.Entity(StringTable.EE(), b =>
                {
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Required cascade to StringTable.Ed() with the inverse collection from
                    // StringTable.Cz(), the same StringTable member that names this entity's
                    // table.
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany(StringTable.Cz())
                        .HasForeignKey(StringTable.EB())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.HQ());

                    b.Navigation(StringTable.Hq());
                });

            modelBuilder.Entity(StringTable.eP(), b =>
                {
                    // Unlike the StringTable.Ed() link to StringTable.EP(), this one explicitly
                    // sets the key to null in the database when the EP row is deleted.
                    b.HasOne(StringTable.EP(), StringTable.JJ())
                        .WithMany()
                        .HasForeignKey(StringTable.em())
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation(StringTable.JJ());
                });

            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    // Required cascade to StringTable.Ed(). Deleting an Ed row removes these rows
                    // and, through StringTable.ES(), their StringTable.ET() children.
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(StringTable.EB())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.Hq());
                });

            // These final blocks register the inverse collection navigations. Each name here must
            // match the one passed to WithMany in the relationship it completes: StringTable.ie()
            // for StringTable.Eo() rows, then StringTable.Js(), StringTable.iB(), StringTable.Cz()
            // and StringTable.iM().
            modelBuilder.Entity(StringTable.EP(), b =>
                {
                    b.Navigation(StringTable.ie());
                });

            modelBuilder.Entity(StringTable.eT(), b =>
                {
                    b.Navigation(StringTable.Js());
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
#pragma warning restore 612, 618
        }
    }
}
