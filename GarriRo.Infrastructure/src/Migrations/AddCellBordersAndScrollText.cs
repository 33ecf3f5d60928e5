/*
 * Extends one existing table with six columns and describes the complete entity model EF Core
 * should hold once that change is applied. Up adds five non-nullable columns, four int and one
 * bool, each with a zero or false default so rows already in the table receive a value, plus one
 * nullable text column; Down drops the same six from the same table. BuildTargetModel, which EF
 * Core reads as this migration's target model, rebuilds every entity in passes: properties, keys,
 * indexes, table mappings and seed rows first, then relationships, then inverse collection
 * navigations. Every table, column, entity and type name comes from a StringTable call instead of
 * a literal, so Up, Down and the snapshot stay paired only by calling the same members.
 */
using System;
using App.Text;
using App.Tournaments;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <summary>
    /// The migration id sets the order in which EF Core applies migrations. Renaming it makes EF
    /// treat this as a new, unapplied migration.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(GarriRo.Infrastructure.Persistence.GarriRoDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20260512174051_AddCellBordersAndScrollText")]
    /// <inheritdoc />
    public class AddCellBordersAndScrollText : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Columns are added in the same order in which Down drops them. Each non-nullable
            // column gets a default so that existing rows have a value when the column is added.
            migrationBuilder.AddColumn<int>(
                name: StringTable.Fg(),
                table: StringTable.Cg(),
                type: StringTable.el(),
                nullable: false,
                defaultValue: 0);
            // This column is nullable and has no default, so existing rows get NULL.
            migrationBuilder.AddColumn<string>(
                name: StringTable.FH(),
                table: StringTable.Cg(),
                type: StringTable.CN(),
                nullable: true);
            // The third column has the same shape as the first: int, not null, default 0. Its name
            // call must be the same one used by the matching DropColumn in Down and by the
            // property declaration in this table's entity block in BuildTargetModel. A mismatch in
            // any of the three leaves the database and the snapshot describing different columns,
            // and the next scaffolded migration would then try to reconcile them.
            migrationBuilder.AddColumn<int>(
                name: StringTable.Fh(),
                table: StringTable.Cg(),
                type: StringTable.el(),
                nullable: false,
                defaultValue: 0);
            // Another int column with default 0. Adding a NOT NULL column to a table that already
            // holds rows needs a value for those rows, and the default supplies it: a table with
            // 500 rows ends up with 500 zeros here and no failed statement.
            migrationBuilder.AddColumn<int>(
                name: StringTable.FI(),
                table: StringTable.Cg(),
                type: StringTable.el(),
                nullable: false,
                defaultValue: 0);
            // This name call differs from the previous one only in the case of its letters. They
            // are separate members, so swapping the two between Up, Down and the snapshot would
            // add one name and later try to drop or map the other.
            migrationBuilder.AddColumn<int>(
                name: StringTable.Fi(),
                table: StringTable.Cg(),
                type: StringTable.el(),
                nullable: false,
                defaultValue: 0);
            // This bool column uses the same integer column type as the int columns above, and
            // existing rows start as false.
            migrationBuilder.AddColumn<bool>(
                name: StringTable.FJ(),
                table: StringTable.Cg(),
                type: StringTable.el(),
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Down removes exactly the six columns that Up adds, on the same table, so the schema
            // returns to its earlier shape. Any values stored in them are lost. On SQLite, EF Core
            // may rebuild the table to drop a column rather than altering it in place.
            migrationBuilder.DropColumn(
                name: StringTable.Fg(),
                table: StringTable.Cg());
            // Dropping the nullable text column discards whatever text rows gained after Up ran.
            // Reapplying Up later does not bring it back: every row starts again at NULL, because
            // that column is added without a default.
            migrationBuilder.DropColumn(
                name: StringTable.FH(),
                table: StringTable.Cg());
            // Down restores only the schema, not data. After a revert and a fresh Up, this int
            // column holds 0 in every row, whatever values it held before the revert.
            migrationBuilder.DropColumn(
                name: StringTable.Fh(),
                table: StringTable.Cg());
            // Each DropColumn passes the same table call as its AddColumn. The six drops must stay
            // one-to-one with the six adds: leaving one out keeps a column that the earlier model
            // knows nothing about, and an extra drop removes a column that existed before this
            // migration.
            migrationBuilder.DropColumn(
                name: StringTable.FI(),
                table: StringTable.Cg());
            // These drops can run in any order because, in the target model, none of the six
            // columns takes part in a key, an index or a foreign key. If one of them later gains
            // an index, that index has to be dropped before its column.
            migrationBuilder.DropColumn(
                name: StringTable.Fi(),
                table: StringTable.Cg());
            // The bool column goes last, mirroring its place in Up. A revert followed by Up gives
            // it false in every row again, the default Up uses.
            migrationBuilder.DropColumn(
                name: StringTable.FJ(),
                table: StringTable.Cg());
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(global::Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // BuildTargetModel records the full model as it stands after Up. EF Core compares it
            // with the current DbContext model when the next migration is created. Editing it by
            // hand makes the next migration add or drop things that are out of step with the real
            // schema.
            modelBuilder
                .HasAnnotation(StringTable.Eb(), StringTable.eu());
            // Each entity block below lists properties with their column types, then the primary
            // key, indexes, table mapping and, for three entities, seed rows. Entities are named
            // by a string rather than a CLR type, so this snapshot keeps describing the model as
            // it stood after this migration even if the entity classes change later.
            modelBuilder.Entity(StringTable.ek(), b =>
                {
                    // The key property is configured with ValueGeneratedOnAdd, so EF Core leaves
                    // it out of an insert while it still holds 0 and reads the value the database
                    // generated back into the entity. Every entity in this snapshot uses the same
                    // name call for its key property and this same pattern.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // The bool column is mapped to the same integer column type that the int
                    // properties use.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.Ji()), StringTable.el());
                    // Required, so the column is NOT NULL, and limited to 200 characters in the
                    // model. Together with the unique index declared a few lines down, this value
                    // identifies a row on its own, besides the generated key.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.eK())
                        .IsRequired(true)
                        .HasMaxLength(200), StringTable.CN());
                    // DateTime values use the same column type as the string properties.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.Eg()), StringTable.CN());
                    // Required text with no length limit given, so only the column type passed
                    // here constrains its size.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.JE())
                        .IsRequired(true), StringTable.CN());
                    // The primary key is the generated int property declared first in the block.
                    // Every entity block in this snapshot keys on a property obtained from the
                    // same name call.
                    b.HasKey(new[] { StringTable.Ee() });
                    // This unique index rejects a second row with the same value in this column.
                    b.HasIndex(new[] { StringTable.eK() }).IsUnique(true);
                    // The second argument is the schema; passing null keeps the table in the
                    // provider's default schema. The table name comes from its own call, separate
                    // from the entity name passed to Entity above.
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.bz(), (string)null);
                });
            modelBuilder.Entity(StringTable.Eq(), b =>
                {
                    // Same generated key pattern as the previous entity. This entity declares no
                    // index besides its key and takes part in no relationship in this snapshot.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // A bool and an int with no database default and without ValueGeneratedOnAdd,
                    // so EF Core sends the entity's current values, false and 0 included, on every
                    // insert.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.@if()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.iG()), StringTable.el());
                    // Required text with no length limit; the NOT NULL column rejects a null
                    // value.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.ig())
                        .IsRequired(true), StringTable.CN());
                    b.HasKey(new[] { StringTable.Ee() });
                    // Unlike the other ToTable calls, this one passes no schema argument. SQLite
                    // has no schemas, so the resulting table name is the same.
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.EQ());
                });
            // This entity has seed rows and, later in this method, a required cascading
            // relationship through the property indexed below to the entity declared next, whose
            // own seed rows have keys 1, 2 and 3. Each seeded row here must therefore refer to one
            // of those three keys through that property, or inserting the seeds would break the
            // foreign key.
            modelBuilder.Entity(StringTable.Eo(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Two nullable ints with no default: rows that do not set them hold NULL.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>(StringTable.Ek()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>(StringTable.EL()), StringTable.el());
                    // Non-nullable ints with no default, so the entity value, 0 included, is
                    // written on every insert.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.El()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.EM()), StringTable.el());
                    // A bool with both ValueGeneratedOnAdd and a database default of false.
                    // Because false is also the CLR default, EF Core cannot tell an unset value
                    // from an explicit false; it omits the column in that case and the database
                    // stores false, so the result is false either way.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<bool>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.id())
                        .ValueGeneratedOnAdd(), StringTable.el()), false);
                    // More non-nullable ints without defaults, written on insert exactly as the
                    // entity holds them.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Em()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.EN()), StringTable.el());
                    // This int is the foreign key of the required cascade relationship configured
                    // later in this method. It is non-nullable, so every row must point at an
                    // existing row of the principal entity.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.En()), StringTable.el());
                    b.HasKey(new[] { StringTable.Ee() });
                    // Non-unique index on the foreign key column. EF Core creates one per foreign
                    // key by convention, and keeping it in the snapshot stops the next migration
                    // from adding or dropping it.
                    b.HasIndex(new[] { StringTable.En() });
                    // Table mapping for this entity; the seed rows below go into this table. They
                    // are keyed 1 to 28 with no gaps. In the first group the second value climbs
                    // 100, 150, 200, 300, 400, 600, 800, 1000 over keys 1 to 8; the second group
                    // runs from 200 to 2000 over keys 9 to 18, and the third from 100 to 1000 over
                    // keys 19 to 28. The fourth value is false in all 28 rows.
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.Ca(), (string)null);
                    // Seed rows are keyed by their fixed first value. Changing, removing or
                    // renumbering a row makes the next migration emit update, delete or insert
                    // statements for it. The rows form three groups of 8, 10 and 10. Within a
                    // group, the third value is constant (8, 12 or 15), the fifth value counts up
                    // from 1, and the last value is the group number. In every row the second
                    // value is twice the sixth; for example, row 9 has 200 and 100.
                    b.HasData(new object[]
                        {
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
                            new BlindLevelSummary<int, int, int, bool, int, int, int>(28, 1000, 15, false, 10, 500, 3)
                        });
                });
            // Principal of three relationships set up later: a required cascade from the seeded
            // entity above, and two optional links from other entities. Deleting one of its three
            // seeded rows would also delete every row of the entity above that points at it.
            modelBuilder.Entity(StringTable.EP(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.EF()), StringTable.CN());
                    // Required text with ValueGeneratedOnAdd and a database default. A string's
                    // CLR default is null, so EF Core omits the column only when the property is
                    // null on insert, and the database default is stored; any other value is
                    // written as given.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<string>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Ef())
                        .IsRequired(true)
                        .ValueGeneratedOnAdd(), StringTable.CN()), StringTable.aD());
                    // Required text with no length limit; unlike the entity declared next, this
                    // entity puts no unique index on it.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.EG())
                        .IsRequired(true), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.Eg()), StringTable.CN());
                    b.HasKey(new[] { StringTable.Ee() });
                    // All three seed rows below use one fixed timestamp with
                    // DateTimeKind.Unspecified in both of their DateTime positions, and are keyed
                    // by their first argument, 1, 2 or 3.
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.CC(), (string)null);
                    // The seeded timestamps are fixed literals rather than the current time. If
                    // HasData received a value that changes between builds, every new migration
                    // would update these rows. The keys 1 to 3 are the only values used in the
                    // last field of the rows seeded at line 131.
                    b.HasData(new object[]
                        {
                            new TournamentSeries<int, global::System.DateTime, string, string, global::System.DateTime>(1, new global::System.DateTime(2026, 4, 7, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified), StringTable.CD(), StringTable.Cc(), new global::System.DateTime(2026, 4, 7, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified)),
                            new TournamentSeries<int, global::System.DateTime, string, string, global::System.DateTime>(2, new global::System.DateTime(2026, 4, 7, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified), StringTable.CE(), StringTable.Cd(), new global::System.DateTime(2026, 4, 7, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified)),
                            new TournamentSeries<int, global::System.DateTime, string, string, global::System.DateTime>(3, new global::System.DateTime(2026, 4, 7, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified), StringTable.CF(), StringTable.Ce(), new global::System.DateTime(2026, 4, 7, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified))
                        });
                });
            // Principal of the table that Up alters: deleting a row here cascades to that table's
            // rows pointing at it, while another entity's optional link to it is set to NULL
            // instead.
            modelBuilder.Entity(StringTable.eT(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Optional text up to 500 characters; without IsRequired the column accepts
                    // NULL.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.eV())
                        .HasMaxLength(500), StringTable.CN());
                    // Required, at most 20 characters, with a database default. EF Core omits it
                    // from the insert only when the property is null, and the database default
                    // then fills the NOT NULL column.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<string>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.ev())
                        .IsRequired(true)
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(20), StringTable.CN()), StringTable.eW());
                    // This double has its own column type call, used by no other property in this
                    // snapshot, and a database default of 1.0. With ValueGeneratedOnAdd, an insert
                    // that leaves it at 0.0 omits the column, so the row stores 1.0; any other
                    // value, such as 0.5, is written as given.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<double>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<double>(b.Property<double>(StringTable.ew()).ValueGeneratedOnAdd(), StringTable.eX()), 1.0);
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.EF()), StringTable.CN());
                    // Bool with default false; as with the earlier property of this kind, an
                    // explicit false and an unset value store the same false.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<bool>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.JM())
                        .ValueGeneratedOnAdd(), StringTable.el()), false);
                    // Required text up to 100 characters, in contrast to the same-named property
                    // of the previous entity, which has no length limit and no unique index.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.EG())
                        .IsRequired(true)
                        .HasMaxLength(100), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.Eg()), StringTable.CN());
                    b.HasKey(new[] { StringTable.Ee() });
                    // This unique index on the column at line 197 rejects duplicate values.
                    b.HasIndex(new[] { StringTable.EG() }).IsUnique(true);
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.CG(), (string)null);
                });
            // This entity maps to the table that Up and Down alter, so it is where the six added
            // columns appear in the model. Its required cascade relationship, configured later,
            // ties each row to a row of the entity declared just above.
            modelBuilder.Entity(StringTable.et(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Required text of at most 10 characters with no default, so every insert must
                    // provide a non-null value.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Jm())
                        .IsRequired(true)
                        .HasMaxLength(10), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<bool>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.ex())
                        .ValueGeneratedOnAdd(), StringTable.el()), false);
                    // The six properties added by Up are declared here with no model default. Up's
                    // defaults only filled rows that already existed, and EF Core writes these
                    // values explicitly on insert.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Fg()), StringTable.el());
                    // This property is nullable, matching the nullable column added in Up.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.FH()), StringTable.CN());
                    // Three more of Up's int columns. A row inserted through EF Core stores the
                    // entity's value; one created without setting them stores 0, the same value Up
                    // gave the rows that already existed.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Fh()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.FI()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Fi()), StringTable.el());
                    // Non-nullable foreign key of the required cascade relationship to the entity
                    // declared above; the index near the end of this block is on this column.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.eq()), StringTable.el());
                    // Plain non-nullable ints with no default.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.JN()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Jn()), StringTable.el());
                    // Optional text up to 200 characters; rows may hold NULL here.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.JO())
                        .HasMaxLength(200), StringTable.CN());
                    // Required, at most 40 characters, with no default.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Jo())
                        .IsRequired(true)
                        .HasMaxLength(40), StringTable.CN());
                    // Optional text of at most 80 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.eY())
                        .HasMaxLength(80), StringTable.CN());
                    // When a property has ValueGeneratedOnAdd and a default, EF Core leaves it out
                    // of the insert if the CLR value is the type default. The database default of
                    // 100 is then stored.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<int>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.JP())
                        .ValueGeneratedOnAdd(), StringTable.el()), 100);
                    // Nullable int with no default, NULL until set.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>(StringTable.ey()), StringTable.el());
                    // Required, at most 10 characters, with a database default. When the entity
                    // leaves it null, EF Core omits the column and the database value is stored
                    // instead, which keeps the NOT NULL column from rejecting the insert.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<string>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Jp())
                        .IsRequired(true)
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(10), StringTable.CN()), StringTable.bA());
                    // Another bool defaulting to false, where unset and explicit false give the
                    // same stored value.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<bool>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.eZ())
                        .ValueGeneratedOnAdd(), StringTable.el()), false);
                    // Optional text of at most 100 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.JQ())
                        .HasMaxLength(100), StringTable.CN());
                    // Two plain ints without defaults, written as given.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Jq()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.JR()), StringTable.el());
                    // This bool has no model default, matching the false that Up applied only to
                    // rows that already existed.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.FJ()), StringTable.el());
                    // Bool with ValueGeneratedOnAdd and a database default of true. EF Core treats
                    // false, the CLR default, as unset and omits the column, so an entity inserted
                    // with false is stored as true; a later update that sets false is written
                    // normally, because the default applies only to inserts.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<bool>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.Jr())
                        .ValueGeneratedOnAdd(), StringTable.el()), true);
                    // Required, at most 10 characters, with no default.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.ez())
                        .IsRequired(true)
                        .HasMaxLength(10), StringTable.CN());
                    b.HasKey(new[] { StringTable.Ee() });
                    // Index on the foreign key of this entity's required relationship, the only
                    // index here besides the key.
                    b.HasIndex(new[] { StringTable.eq() });
                    // Same table call that Up and Down pass as their table argument; changing it
                    // here alone would make the snapshot describe a table the schema does not
                    // have.
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.Cg(), (string)null);
                });
            // Depends on three principals: two links to the same entity through different keys,
            // both Restrict, and a cascading link to a third entity.
            modelBuilder.Entity(StringTable.Ew(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Two decimals with the column type call that the decimals of several entities
                    // use; the decimals of three other entities use the string column type call
                    // instead.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.io()), StringTable.Ci());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.iP()), StringTable.Ci());
                    // Non-nullable foreign key of the required Restrict link: a row here must
                    // always name an existing principal row, and that row cannot be deleted while
                    // this one points at it.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Eu()), StringTable.el());
                    // Nullable foreign key of the second link to the same principal, which makes
                    // this link optional; NULL means no row is referenced.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>(StringTable.Ev()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.ip()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.iQ()), StringTable.el());
                    // Required, at most 20 characters. The same name call appears in another
                    // entity with a limit of 500, so limits are set per entity, not per name.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.IQ())
                        .IsRequired(true)
                        .HasMaxLength(20), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.eh()), StringTable.CN());
                    // Foreign key of the cascading link configured later; deleting the principal
                    // row deletes the rows here that point at it.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.EB()), StringTable.el());
                    b.HasKey(new[] { StringTable.Ee() });
                    // One index per foreign key, matching the three relationships configured
                    // later.
                    b.HasIndex(new[] { StringTable.Eu() });
                    b.HasIndex(new[] { StringTable.Ev() });
                    b.HasIndex(new[] { StringTable.EB() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.CI(), (string)null);
                });
            // Dependent of one cascading relationship: deleting the referenced row deletes every
            // row here pointing to it.
            modelBuilder.Entity(StringTable.eA(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.iT()), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.it()), StringTable.el());
                    // Required, at most 20 characters; it leads the composite index declared
                    // below.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Ex())
                        .IsRequired(true)
                        .HasMaxLength(20), StringTable.CN());
                    // Foreign key of that cascading relationship, indexed on its own below.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.dX()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.fR()), StringTable.Ci());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.EY()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.iU()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.fr()), StringTable.el());
                    b.HasKey(new[] { StringTable.Ee() });
                    // Single-column index for the foreign key; the composite index below does not
                    // start with this column, so it cannot serve lookups on it.
                    b.HasIndex(new[] { StringTable.dX() });
                    // This composite index serves lookups by the first column alone or by both
                    // columns together, but not by the second column alone.
                    b.HasIndex(new[] { StringTable.Ex(), StringTable.EY() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.CJ(), (string)null);
                });
            // No relationship is configured for this entity in this snapshot; it has only its key
            // and one index, on a bool column.
            modelBuilder.Entity(StringTable.ea(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Decimals here use two column type calls: the one shared with other entities
                    // and, on the next property, one that no other property in this snapshot uses.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.iu()), StringTable.Ci());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.iV()), StringTable.CK());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.EF()), StringTable.CN());
                    // Required text with no length limit.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.iv())
                        .IsRequired(true), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.iW()), StringTable.Ci());
                    // This bool is the only column of the entity that is indexed apart from the
                    // key.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.Ez()), StringTable.el());
                    // Required, at most 100 characters, but without the unique index the
                    // same-named property has in another entity.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.EG())
                        .IsRequired(true)
                        .HasMaxLength(100), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.Eg()), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.iw()), StringTable.Ci());
                    b.HasKey(new[] { StringTable.Ee() });
                    b.HasIndex(new[] { StringTable.Ez() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.Cj(), (string)null);
                });
            // Third entity with seed rows, keyed 1, 2 and 3. It takes part in no relationship in
            // this snapshot, so its seeds do not depend on rows of any other table.
            modelBuilder.Entity(StringTable.Ep(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.EF()), StringTable.CN());
                    // Required text whose database default comes from the same call used for the
                    // matching property of the other entity seeded with keys 1 to 3; EF Core omits
                    // it on insert when the property is null.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<string>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Ef())
                        .IsRequired(true)
                        .ValueGeneratedOnAdd(), StringTable.CN()), StringTable.aD());
                    // Another required text with a database default. Its default call also appears
                    // among the arguments of the first two seed rows below, while the third row
                    // passes a different call in that position.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<string>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.EJ())
                        .IsRequired(true)
                        .ValueGeneratedOnAdd(), StringTable.CN()), StringTable.CY());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.EG())
                        .IsRequired(true), StringTable.CN());
                    // Plain non-nullable int with no default.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.EH()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.Eg()), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Eh())
                        .IsRequired(true), StringTable.CN());
                    b.HasKey(new[] { StringTable.Ee() });
                    // The seed rows below are inserted into this table; each is keyed by its first
                    // argument.
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.CL(), (string)null);
                    // These seed rows also use fixed keys and fixed timestamps, so the model stays
                    // the same from one migration to the next.
                    b.HasData(new object[]
                        {
                            new TournamentRecord2<int, global::System.DateTime, string, string, string, int, global::System.DateTime, string>(1, new global::System.DateTime(2026, 4, 7, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified), StringTable.CO(), StringTable.CY(), StringTable.Cn(), 10, new global::System.DateTime(2026, 4, 7, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified), StringTable.EI()),
                            new TournamentRecord2<int, global::System.DateTime, string, string, string, int, global::System.DateTime, string>(2, new global::System.DateTime(2026, 4, 7, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified), StringTable.CP(), StringTable.CY(), StringTable.Co(), 5, new global::System.DateTime(2026, 4, 7, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified), StringTable.Ei()),
                            new TournamentRecord2<int, global::System.DateTime, string, string, string, int, global::System.DateTime, string>(3, new global::System.DateTime(2026, 4, 7, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified), StringTable.CQ(), StringTable.Ej(), StringTable.Cp(), 8, new global::System.DateTime(2026, 4, 7, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified), StringTable.EK())
                        });
                });
            // Six other entities point to this one. Four of those links cascade, one sets the key
            // to NULL, and one entity holds two Restrict links, so deleting a row here deletes
            // some dependents, clears the key on others, and is blocked while a Restrict dependent
            // still refers to it.
            modelBuilder.Entity(StringTable.Ec(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Nullable DateTime, NULL when no value is set.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime?>(b.Property<global::System.DateTime?>(StringTable.Il()), StringTable.CN());
                    // Optional text of at most 500 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.IM())
                        .HasMaxLength(500), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.EF()), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime?>(b.Property<global::System.DateTime?>(StringTable.Im()), StringTable.CN());
                    // Optional, at most 200 characters, and the column of the filtered unique
                    // index declared below.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.dY())
                        .HasMaxLength(200), StringTable.CN());
                    // Optional text of at most 100 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.IN())
                        .HasMaxLength(100), StringTable.CN());
                    // Two required columns of up to 100 characters each; in this order they form
                    // the composite, non-unique index declared below.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.dZ())
                        .IsRequired(true)
                        .HasMaxLength(100), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.dz())
                        .IsRequired(true)
                        .HasMaxLength(100), StringTable.CN());
                    // Required, at most 5 characters, with a database default used when the
                    // property is null on insert.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<string>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.In())
                        .IsRequired(true)
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(5), StringTable.CN()), StringTable.CS());
                    // Two optional texts, one capped at 100 characters and the other at 2000.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.IO())
                        .HasMaxLength(100), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Io())
                        .HasMaxLength(2000), StringTable.CN());
                    // Required text with a database default. The same name call appears in other
                    // entities with a different default or none, so each entity carries its own
                    // setting for it.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<string>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.eF())
                        .IsRequired(true)
                        .ValueGeneratedOnAdd(), StringTable.CN()), StringTable.IH());
                    // The precision is recorded in the model, but the column type is the same one
                    // used for strings.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<decimal>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.IP())
                        .ValueGeneratedOnAdd()
                        .HasPrecision(18, 2), StringTable.CN()), 0m);
                    // Same precision and default as the decimal above. Because its default, 0,
                    // equals the CLR default, an insert stores 0 whether EF Core omits the column
                    // or writes it.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<decimal>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.Ip())
                        .ValueGeneratedOnAdd()
                        .HasPrecision(18, 2), StringTable.CN()), 0m);
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.Eg()), StringTable.CN());
                    b.HasKey(new[] { StringTable.Ee() });
                    // This unique index has a filter, so uniqueness applies only to rows that
                    // match the filter expression. Rows outside the filter may share the same
                    // value.
                    Microsoft.EntityFrameworkCore.RelationalIndexBuilderExtensions.HasFilter(b.HasIndex(new[] { StringTable.dY() }).IsUnique(true), StringTable.Cs());
                    // Non-unique composite index on the two required columns declared above; it
                    // serves lookups on the first alone or on both, and duplicate pairs are
                    // allowed.
                    b.HasIndex(new[] { StringTable.dZ(), StringTable.dz() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.Cr(), (string)null);
                });
            // Dependent of one cascading relationship whose principal also declares a collection
            // navigation back to these rows, recorded at the end of this method.
            modelBuilder.Entity(StringTable.ED(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Nullable DateTime, NULL until set.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime?>(b.Property<global::System.DateTime?>(StringTable.Il()), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.EF()), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.dX()), StringTable.el());
                    // Required, at most 500 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.IQ())
                        .IsRequired(true)
                        .HasMaxLength(500), StringTable.CN());
                    b.HasKey(new[] { StringTable.Ee() });
                    // Index on the cascading foreign key.
                    b.HasIndex(new[] { StringTable.dX() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.Cq(), (string)null);
                });
            // Holds two links to the same principal entity through different keys: one optional
            // with SetNull, one required with Cascade. It is also the principal of a cascading
            // link from the entity declared next.
            modelBuilder.Entity(StringTable.ef(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Two bools with no default and no ValueGeneratedOnAdd, so false is written as
                    // given.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.JA()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.Ja()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.EF()), StringTable.CN());
                    // Optional text of at most 200 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.JB())
                        .HasMaxLength(200), StringTable.CN());
                    // Nullable foreign key of the optional link; rows with NULL here reference
                    // nothing, and the value is cleared when its principal row is deleted.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>(StringTable.eb()), StringTable.el());
                    // Non-nullable foreign key of the required cascading link to the same
                    // principal.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.ec()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Jb()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.JC()), StringTable.Ci());
                    // Required, at most 20 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.ei())
                        .IsRequired(true)
                        .HasMaxLength(20), StringTable.CN());
                    b.HasKey(new[] { StringTable.Ee() });
                    // One index per foreign key, so lookups through either link are indexed.
                    b.HasIndex(new[] { StringTable.eb() });
                    b.HasIndex(new[] { StringTable.ec() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.CT(), (string)null);
                });
            // Has two cascading parents, so a row here disappears when either referenced row is
            // deleted, including through a chain: deleting a row of the principal that the
            // previous entity cascades from removes rows there, and then the rows here that point
            // to them.
            modelBuilder.Entity(StringTable.eG(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.Jc()), StringTable.CN());
                    // Optional text of at most 500 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Io())
                        .HasMaxLength(500), StringTable.CN());
                    // Foreign key to the first cascading parent.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.dX()), StringTable.el());
                    // Foreign key to the second cascading parent, the entity declared just above.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.eE()), StringTable.el());
                    // Required, at most 20 characters, with no default here, unlike the same-named
                    // property of some other entities; it is indexed below.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.eF())
                        .IsRequired(true)
                        .HasMaxLength(20), StringTable.CN());
                    // A nullable DateTime and a nullable int, both NULL until set.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime?>(b.Property<global::System.DateTime?>(StringTable.JD()), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>(StringTable.Jd()), StringTable.el());
                    // A decimal under a name call that is a required string property in the first
                    // entity of this method; type and column type are set per entity.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.JE()), StringTable.Ci());
                    b.HasKey(new[] { StringTable.Ee() });
                    // Three single-column indexes: the two foreign keys and the required text
                    // property.
                    b.HasIndex(new[] { StringTable.dX() });
                    b.HasIndex(new[] { StringTable.eE() });
                    b.HasIndex(new[] { StringTable.eF() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.Cv(), (string)null);
                });
            // Dependent of one cascading relationship through the property indexed below, with two
            // more indexes for other lookups.
            modelBuilder.Entity(StringTable.eJ(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Required text with no length limit.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.JH())
                        .IsRequired(true), StringTable.CN());
                    // Plain int with no default.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.iQ()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Io())
                        .HasMaxLength(500), StringTable.CN());
                    // Required, at most 64 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Jh())
                        .IsRequired(true)
                        .HasMaxLength(64), StringTable.CN());
                    // Second column of the composite index declared below.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.eh()), StringTable.CN());
                    // Foreign key of the cascading relationship configured later.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.EB()), StringTable.el());
                    // Required, at most 20 characters, and indexed below.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.ei())
                        .IsRequired(true)
                        .HasMaxLength(20), StringTable.CN());
                    b.HasKey(new[] { StringTable.Ee() });
                    // Index on the foreign key alone.
                    b.HasIndex(new[] { StringTable.EB() });
                    b.HasIndex(new[] { StringTable.ei() });
                    // This composite index also covers lookups on its first column alone, in
                    // addition to the separate index at line 454.
                    b.HasIndex(new[] { StringTable.EB(), StringTable.eh() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.Ct(), (string)null);
                });
            // Dependent of three relationships, two cascading and one Restrict. Its rows can be
            // deleted from two directions: directly from the principal its EB() key refers to, and
            // through the entity its unique key refers to, which itself cascades from that same
            // principal.
            modelBuilder.Entity(StringTable.Ff(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Non-nullable key of the cascading link whose index, declared below, is
                    // unique.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Fb()), StringTable.el());
                    // Foreign key of the Restrict link.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Fc()), StringTable.el());
                    // Plain int: no relationship in this snapshot uses it as a foreign key, but it
                    // is the second column of a composite index below.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.dX()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.JW()), StringTable.CN());
                    // Foreign key of the cascading link to the same principal that the entity
                    // behind the unique key also cascades from.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.EB()), StringTable.el());
                    b.HasKey(new[] { StringTable.Ee() });
                    // Because this index is unique, each value of this foreign key can appear in
                    // at most one row. The relationship at line 739 therefore links each
                    // referenced row to one row here at most.
                    b.HasIndex(new[] { StringTable.Fb() })
                        .IsUnique(true);
                    // Index on the Restrict foreign key by itself.
                    b.HasIndex(new[] { StringTable.Fc() });
                    // This composite index and the one at line 473 both start with the same
                    // column. The single-column index on Fc at line 471 remains for lookups on Fc
                    // alone.
                    b.HasIndex(new[] { StringTable.EB(), StringTable.Fc() });
                    // Second composite index led by the same column as the one above. Lookups on
                    // that column together with either Fc() or dX() can use an index, and lookups
                    // on it alone can use either.
                    b.HasIndex(new[] { StringTable.EB(), StringTable.dX() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.CU(), (string)null);
                });
            // Principal of the Restrict link from the entity above: a row here cannot be deleted
            // while any row there still refers to it.
            modelBuilder.Entity(StringTable.FG(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.EF()), StringTable.CN());
                    // Optional text up to 500 characters; the same name call is required in
                    // several other entities.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Ef())
                        .HasMaxLength(500), StringTable.CN());
                    // Bool with default true and ValueGeneratedOnAdd, so an insert that leaves it
                    // false omits the column and stores true; it is also indexed below.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<bool>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.Ez())
                        .ValueGeneratedOnAdd(), StringTable.el()), true);
                    // Required, at most 120 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.EG())
                        .IsRequired(true)
                        .HasMaxLength(120), StringTable.CN());
                    // Plain int, indexed below, with no relationship configured on it.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.FF()), StringTable.el());
                    // Required, at most 260 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Jw())
                        .IsRequired(true)
                        .HasMaxLength(260), StringTable.CN());
                    b.HasKey(new[] { StringTable.Ee() });
                    b.HasIndex(new[] { StringTable.Ez() });
                    b.HasIndex(new[] { StringTable.FF() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.Cu(), (string)null);
                });
            // Two links point out of this entity: an optional one whose key is cleared when the
            // referenced row is deleted, and a required cascade to the last entity in the property
            // pass.
            modelBuilder.Entity(StringTable.ET(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Two bools defaulting to false; omitted or explicit false both store false.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<bool>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.ij())
                        .ValueGeneratedOnAdd(), StringTable.el()), false);
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<bool>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.iK())
                        .ValueGeneratedOnAdd(), StringTable.el()), false);
                    // Nullable foreign key of the SetNull link.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>(StringTable.dX()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.ia()), StringTable.el());
                    // Default 0 with ValueGeneratedOnAdd: 0 is also the CLR default, so an unset
                    // value and an explicit 0 both store 0, and any other value, such as 3, is
                    // written as given.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<int>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.ik())
                        .ValueGeneratedOnAdd(), StringTable.el()), 0);
                    // Foreign key of the required cascading link.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.ES()), StringTable.el());
                    b.HasKey(new[] { StringTable.Ee() });
                    // One index per foreign key.
                    b.HasIndex(new[] { StringTable.dX() });
                    b.HasIndex(new[] { StringTable.ES() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.CV(), (string)null);
                });
            // Principal of seven links from six entities, and dependent of two optional links.
            // Many of its properties pair ValueGeneratedOnAdd with a database default, so for each
            // of them a value equal to the CLR default on insert is replaced by the database
            // default.
            modelBuilder.Entity(StringTable.Ed(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Int with default 1: an insert that leaves it at 0 omits the column and
                    // stores 1, while an explicit 2 is stored as 2.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<int>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Iq())
                        .ValueGeneratedOnAdd(), StringTable.el()), 1);
                    // Nullable foreign key of the optional link that has no delete behaviour
                    // given.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>(StringTable.em()), StringTable.el());
                    // Two decimals stored with the string column type call, each defaulting to 0m;
                    // since 0m is the CLR default, an unset value and an explicit 0 both store 0.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<decimal>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.IR())
                        .ValueGeneratedOnAdd(), StringTable.CN()), 0m);
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<decimal>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.Ir())
                        .ValueGeneratedOnAdd(), StringTable.CN()), 0m);
                    // Required text with no length limit.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.IS())
                        .IsRequired(true), StringTable.CN());
                    // Nullable foreign key of the SetNull link; deleting the referenced row clears
                    // it and keeps this row.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>(StringTable.eq()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.EF()), StringTable.CN());
                    // Required text with a database default, used when the property is null on
                    // insert.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<string>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Is())
                        .IsRequired(true)
                        .ValueGeneratedOnAdd(), StringTable.CN()), StringTable.Cy());
                    // Int with default 1: an insert with 0 stores 1, so storing 0 takes a later
                    // update.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<int>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.IT())
                        .ValueGeneratedOnAdd(), StringTable.el()), 1);
                    // Required text here, while the same name call is an int in the entity
                    // declared next.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.fv())
                        .IsRequired(true), StringTable.CN());
                    // Bool defaulting to true: an insert with false stores true.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<bool>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.It())
                        .ValueGeneratedOnAdd(), StringTable.el()), true);
                    // Int defaulting to 4: an insert that leaves it at 0 stores 4, while an
                    // explicit 7 stores 7.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<int>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.IU())
                        .ValueGeneratedOnAdd(), StringTable.el()), 4);
                    // Three plain ints without defaults, written as given.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Iu()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.eL()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.eM()), StringTable.el());
                    // Required text with no length limit and, unlike the entity declared next, no
                    // unique index.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.EG())
                        .IsRequired(true), StringTable.CN());
                    // Required text defaulting through the same call as a property of the third
                    // seeded entity.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<string>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.IV())
                        .IsRequired(true)
                        .ValueGeneratedOnAdd(), StringTable.CN()), StringTable.CY());
                    // Decimal defaulting to 10m: an insert that leaves it at 0m stores 10, while
                    // an explicit 2.5m stores 2.5.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<decimal>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.Iv())
                        .ValueGeneratedOnAdd(), StringTable.CN()), 10m);
                    // Int defaulting to 6: an insert with 0 stores 6.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<int>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.IW())
                        .ValueGeneratedOnAdd(), StringTable.el()), 6);
                    // Required text with a database default, applied when the property is null on
                    // insert.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<string>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Iw())
                        .IsRequired(true)
                        .ValueGeneratedOnAdd(), StringTable.CN()), StringTable.Cx());
                    // Decimal defaulting to 0m, so unset and explicit zero give the same stored
                    // value.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<decimal>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.IX())
                        .ValueGeneratedOnAdd(), StringTable.CN()), 0m);
                    // Required text with no length limit.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Ix())
                        .IsRequired(true), StringTable.CN());
                    // Bool with no default: false is written as given.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.Fa()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.IY()), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Iy()), StringTable.el());
                    // Required text; its default call differs from the one the same-named property
                    // uses in another entity.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<string>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.eF())
                        .IsRequired(true)
                        .ValueGeneratedOnAdd(), StringTable.CN()), StringTable.II());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.Eg()), StringTable.CN());
                    b.HasKey(new[] { StringTable.Ee() });
                    // Indexes on the two nullable foreign keys.
                    b.HasIndex(new[] { StringTable.em() });
                    b.HasIndex(new[] { StringTable.eq() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.CX(), (string)null);
                });
            // Dependent of two cascading links, one of which the principal mirrors with a
            // collection navigation declared at the end of this method.
            modelBuilder.Entity(StringTable.EE(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Two decimals stored with the string column type call and defaulting to 0m.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<decimal>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.IZ())
                        .ValueGeneratedOnAdd(), StringTable.CN()), 0m);
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<decimal>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.ep())
                        .ValueGeneratedOnAdd(), StringTable.CN()), 0m);
                    // Two bools defaulting to false.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<bool>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.Iz())
                        .ValueGeneratedOnAdd(), StringTable.el()), false);
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<bool>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.eQ())
                        .ValueGeneratedOnAdd(), StringTable.el()), false);
                    // Foreign key of the cascading link with no collection on the principal.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.dX()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.eU()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.iA()), StringTable.CN());
                    // Nullable int here, while the same name call is non-nullable in another
                    // entity.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>(StringTable.ia()), StringTable.el());
                    // Foreign key of the cascading link that has the collection navigation.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.EB()), StringTable.el());
                    b.HasKey(new[] { StringTable.Ee() });
                    // One index per foreign key.
                    b.HasIndex(new[] { StringTable.dX() });
                    b.HasIndex(new[] { StringTable.EB() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.Cz(), (string)null);
                });
            // Shares many property names with the entity declared earlier that gives many of them
            // database defaults, but here no property besides the key has a default or
            // ValueGeneratedOnAdd, so every insert writes the entity's values as they are.
            modelBuilder.Entity(StringTable.eP(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Nullable foreign key of the SetNull link configured later.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int?>(b.Property<int?>(StringTable.em()), StringTable.el());
                    // Decimals with the column type call shared by several entities, unlike the
                    // same-named decimals earlier that use the string type call.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.IR()), StringTable.Ci());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<decimal>(b.Property<decimal>(StringTable.Ir()), StringTable.Ci());
                    // Required, at most 20 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.IS())
                        .IsRequired(true)
                        .HasMaxLength(20), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.EF()), StringTable.CN());
                    // Required, at most 500 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.Ef())
                        .IsRequired(true)
                        .HasMaxLength(500), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.fv()), StringTable.el());
                    // Bool with no default, written as given.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<bool>(b.Property<bool>(StringTable.It()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.IU()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Iu()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.eL()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.eM()), StringTable.el());
                    // Required, at most 100 characters, and the column of the unique index below.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.EG())
                        .IsRequired(true)
                        .HasMaxLength(100), StringTable.CN());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.IW()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Iy()), StringTable.el());
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<global::System.DateTime>(b.Property<global::System.DateTime>(StringTable.Eg()), StringTable.CN());
                    b.HasKey(new[] { StringTable.Ee() });
                    // Index on the nullable foreign key.
                    b.HasIndex(new[] { StringTable.em() });
                    // This unique index rejects two rows with the same value in the column at line
                    // 614.
                    b.HasIndex(new[] { StringTable.EG() })
                        .IsUnique(true);
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.cA(), (string)null);
                });
            // Dependent of a cascading link from the entity with seven incoming links, and
            // principal of a cascading link from another entity, whose collection navigation back
            // to those rows is recorded at the end of this method. Deleting a row of the first
            // principal therefore removes rows here and then their dependents.
            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd(), StringTable.el());
                    // Int defaulting to 9: an insert that leaves it at 0 stores 9.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasDefaultValue<int>(Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.iL())
                        .ValueGeneratedOnAdd(), StringTable.el()), 9);
                    // Required, at most 64 characters.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.EG())
                        .IsRequired(true)
                        .HasMaxLength(64), StringTable.CN());
                    // Required, at most 20 characters, with no default.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<string>(b.Property<string>(StringTable.eF())
                        .IsRequired(true)
                        .HasMaxLength(20), StringTable.CN());
                    // Foreign key of the cascading link configured later.
                    Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType<int>(b.Property<int>(StringTable.EB()), StringTable.el());
                    b.HasKey(new[] { StringTable.Ee() });
                    // Index on that foreign key.
                    b.HasIndex(new[] { StringTable.EB() });
                    Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(b, StringTable.ca(), (string)null);
                });
            // From here the blocks revisit entities declared above and add only relationships and
            // navigations; each HasOne names the principal entity and the reference navigation,
            // and HasForeignKey names a property already declared in that entity's block.
            modelBuilder.Entity(StringTable.Eo(), b =>
                {
                    // This is a required relationship with cascade delete. Deleting a row of the
                    // referenced entity also deletes every row that points to it through this key.
                    b.HasOne(StringTable.EP(), StringTable.iE())
                        .WithMany(StringTable.ie())
                        .HasForeignKey(new[] { StringTable.En() })
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();
                    // Navigation records the reference navigation of the relationship above so the
                    // snapshot keeps its name; the matching collection on the principal is
                    // recorded in the last pass.
                    b.Navigation(StringTable.iE());
                });
            modelBuilder.Entity(StringTable.et(), b =>
                {
                    // Required cascade: deleting a row of the principal deletes every row of the
                    // table altered by Up that points to it, values in the six new columns
                    // included.
                    b.HasOne(StringTable.eT(), StringTable.JS())
                        .WithMany(StringTable.Js())
                        .HasForeignKey(new[] { StringTable.eq() })
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation(StringTable.JS());
                });
            modelBuilder.Entity(StringTable.Ew(), b =>
                {
                    // With Restrict, a referenced row cannot be deleted while any row here still
                    // points to it. Dependents must be removed or repointed first.
                    b.HasOne(StringTable.Ec(), StringTable.iq())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.Eu() })
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();
                    // The foreign key here is a nullable int, which makes the relationship
                    // optional. Restrict still blocks deleting a referenced row.
                    b.HasOne(StringTable.Ec(), StringTable.iR())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.Ev() })
                        .OnDelete(DeleteBehavior.Restrict);
                    // Cascading link through the key indexed earlier. Deleting a row of this
                    // principal deletes rows here, and each deletion cascades on to the one row,
                    // if any, that points back through the unique key in the entity configured
                    // further down.
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.EB() })
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    // Each reference navigation configured above is listed again here so the
                    // snapshot records it.
                    b.Navigation(StringTable.iq());
                    b.Navigation(StringTable.iR());
                    b.Navigation(StringTable.Hq());
                });
            modelBuilder.Entity(StringTable.eA(), b =>
                {
                    // WithMany with no argument means the principal has no collection for this
                    // link; only this side can navigate it.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.dX() })
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation(StringTable.HQ());
                });
            modelBuilder.Entity(StringTable.ED(), b =>
                {
                    // Same principal and key as the block above, but WithMany names a collection,
                    // so the principal can reach these rows through it; that collection is
                    // recorded in the last pass.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany(StringTable.iB())
                        .HasForeignKey(new[] { StringTable.dX() })
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation(StringTable.HQ());
                });
            modelBuilder.Entity(StringTable.ef(), b =>
                {
                    // SetNull needs the nullable foreign key declared at line 403. Deleting the
                    // referenced row clears the key here instead of deleting this row.
                    b.HasOne(StringTable.Ed(), StringTable.Je())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.eb() })
                        .OnDelete(DeleteBehavior.SetNull);
                    // A second link to the same principal through a non-nullable key. Deleting a
                    // principal row deletes the rows whose key here points to it, while rows that
                    // reference it only through the nullable key are kept with that key cleared.
                    b.HasOne(StringTable.Ed(), StringTable.JF())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.ec() })
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation(StringTable.Je());
                    b.Navigation(StringTable.JF());
                });
            modelBuilder.Entity(StringTable.eG(), b =>
                {
                    // First of the two cascading parents of this entity.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.dX() })
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    // This row depends on two parents, and deleting either one cascades to it.
                    b.HasOne(StringTable.ef(), StringTable.Jf())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.eE() })
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation(StringTable.HQ());
                    b.Navigation(StringTable.Jf());
                });
            modelBuilder.Entity(StringTable.eJ(), b =>
                {
                    // Cascading link through the key that also leads this entity's composite
                    // index.
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.EB() })
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation(StringTable.Hq());
                });
            modelBuilder.Entity(StringTable.Ff(), b =>
                {
                    // Cascading link through the unique key: deleting a referenced row removes the
                    // one row here that points to it, if any.
                    b.HasOne(StringTable.Ew(), StringTable.DS())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.Fb() })
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    // Restrict blocks deleting a referenced row while rows here point to it. The
                    // two other relationships of this entity cascade instead.
                    b.HasOne(StringTable.FG(), StringTable.JX())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.Fc() })
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();
                    // Cascading link to the same principal that the first link's principal also
                    // cascades from, so a row here can be removed either directly or along that
                    // chain.
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.EB() })
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation(StringTable.DS());
                    b.Navigation(StringTable.JX());
                    b.Navigation(StringTable.Hq());
                });
            modelBuilder.Entity(StringTable.ET(), b =>
                {
                    // The key declared at line 505 is nullable, so deleting the referenced row
                    // sets it to NULL and keeps this row.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.dX() })
                        .OnDelete(DeleteBehavior.SetNull);
                    // Required cascade with a collection on the principal. Because that principal
                    // itself cascades from another entity, deleting a row there removes rows of
                    // this principal and then their rows here.
                    b.HasOne(StringTable.Et(), StringTable.il())
                        .WithMany(StringTable.iM())
                        .HasForeignKey(new[] { StringTable.ES() })
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation(StringTable.HQ());
                    b.Navigation(StringTable.il());
                });
            modelBuilder.Entity(StringTable.Ed(), b =>
                {
                    // No delete behaviour is given, and the foreign key is a nullable int. EF
                    // Core's convention for an optional relationship then applies: it clears the
                    // key on tracked dependents, and the database does not cascade.
                    b.HasOne(StringTable.EP(), StringTable.JJ())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.em() });
                    // SetNull relies on the nullable key declared at line 528.
                    b.HasOne(StringTable.eT(), StringTable.JT())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.eq() })
                        .OnDelete(DeleteBehavior.SetNull);
                    b.Navigation(StringTable.JJ());
                    b.Navigation(StringTable.JT());
                });
            modelBuilder.Entity(StringTable.EE(), b =>
                {
                    // Cascading link without a collection on the principal.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.dX() })
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    // The WithMany name here must match the collection navigation declared at line
                    // 830.
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany(StringTable.Cz())
                        .HasForeignKey(new[] { StringTable.EB() })
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation(StringTable.HQ());
                    b.Navigation(StringTable.Hq());
                });
            modelBuilder.Entity(StringTable.eP(), b =>
                {
                    // This is the same optional link as at line 774, but with an explicit SetNull,
                    // so the database clears the key when the referenced row is deleted.
                    b.HasOne(StringTable.EP(), StringTable.JJ())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.em() })
                        .OnDelete(DeleteBehavior.SetNull);
                    b.Navigation(StringTable.JJ());
                });
            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    // Cascading link from this entity to the principal with seven incoming links.
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(new[] { StringTable.EB() })
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation(StringTable.Hq());
                });
            // The inverse collection navigations are declared after all the relationships that use
            // them, matching the WithMany names given above.
            modelBuilder.Entity(StringTable.EP(), b =>
                {
                    // Collection navigation on the principal of the seeded entity's cascading
                    // link, named as in its WithMany call.
                    b.Navigation(StringTable.ie());
                });
            modelBuilder.Entity(StringTable.eT(), b =>
                {
                    // Collection matching the WithMany name of the link from the table altered by
                    // Up.
                    b.Navigation(StringTable.Js());
                });
            modelBuilder.Entity(StringTable.Ec(), b =>
                {
                    // Collection matching the WithMany name used by one of this entity's cascading
                    // dependents.
                    b.Navigation(StringTable.iB());
                });
            modelBuilder.Entity(StringTable.Ed(), b =>
                {
                    // This name call is also passed as a table name in the dependent's entity
                    // block; here it is the collection name and must equal the WithMany argument.
                    b.Navigation(StringTable.Cz());
                });
            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    // Last inverse collection, matching the WithMany of the cascading link that
                    // ends at this entity.
                    b.Navigation(StringTable.iM());
                });
#pragma warning restore 612, 618
        }
    }
}
