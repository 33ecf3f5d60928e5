/*
 * Adds three columns to the table named by StringTable.CX(), makes one of them a foreign key back
 * to the same table, and records the whole model as it stands afterwards. EF Core runs Up when the
 * migration is applied and Down when it is reverted. Down undoes Up in reverse dependency order:
 * the constraint first, then the index, then the columns. BuildTargetModel shares no state with
 * the other two methods; it rebuilds every entity, seed row and relationship by string name to
 * describe the model once this migration has been applied. Every table, column, index, constraint,
 * entity and column type name used by the three methods comes from a StringTable call.
 */
using System;
using App.Text;
using App.Tournaments;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using GarriRo.Infrastructure.Persistence;

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(GarriRoDbContext))]
    [Migration("20260517184058_AddMultiFlightSupport")]
    public class AddMultiFlightSupport : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable column capped at 32 characters. Rows already in the table get null, so no
            // backfill step is needed. The StringTable.Fo() property on the StringTable.Ed()
            // entity in the snapshot repeats the 32 limit. The two must stay equal, or the next
            // generated migration will carry an alter for this column.
            migrationBuilder.AddColumn<string>(
                name: StringTable.Fo(),
                table: StringTable.CX(),
                type: StringTable.CN(),
                maxLength: 32,
                nullable: true);

            // This column is non-nullable, so the false default is what lets it be added to a
            // table that already holds rows: each existing row is given false. Without a default
            // there is no value to put in those rows for a NOT NULL column. The snapshot records
            // the same false default on StringTable.FP().
            migrationBuilder.AddColumn<bool>(
                name: StringTable.FP(),
                table: StringTable.CX(),
                type: StringTable.el(),
                nullable: false,
                defaultValue: false);

            // Nullable int that holds the key of another row in this same table, as the foreign
            // key below shows. Existing rows start at null, which references nothing. That means
            // the constraint holds as soon as it is created, and no existing data has to be fixed
            // first.
            migrationBuilder.AddColumn<int>(
                name: StringTable.eb(),
                table: StringTable.CX(),
                type: StringTable.el(),
                nullable: true);

            // This index is not unique, so many rows may point at the same parent row. It lets the
            // database find every row that references a given row without scanning the whole
            // table, which the Restrict check on delete also benefits from. It matches the
            // HasIndex on StringTable.eb() recorded for the StringTable.Ed() entity.
            migrationBuilder.CreateIndex(
                name: StringTable.Fp(),
                table: StringTable.CX(),
                column: StringTable.eb());

            // Self-referencing key: table and principalTable are both StringTable.CX(), and the
            // principal column is the generated key StringTable.Ee(). With Restrict, the database
            // refuses to delete a row while any other row's StringTable.eb() still holds its key,
            // so callers must clear or reassign those references first. The snapshot mirrors this
            // with DeleteBehavior.Restrict on the StringTable.Ed() self-link.
            migrationBuilder.AddForeignKey(
                name: StringTable.FQ(),
                table: StringTable.CX(),
                column: StringTable.eb(),
                principalTable: StringTable.CX(),
                principalColumn: StringTable.Ee(),
                onDelete: ReferentialAction.Restrict);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint is removed first because the column it depends on cannot be dropped
            // while a foreign key still references it. Moving this call after the column drops
            // would make Down fail.
            migrationBuilder.DropForeignKey(
                name: StringTable.FQ(),
                table: StringTable.CX());

            // The index goes next, again before its column, so nothing is left attached when
            // StringTable.eb() is dropped. The index and constraint names here must be the same
            // StringTable calls used in Up, or the drops will not find the objects Up created.
            migrationBuilder.DropIndex(
                name: StringTable.Fp(),
                table: StringTable.CX());

            // Dropping the columns discards whatever they hold. Running Up again brings them back
            // with null and false values, not with the earlier data.
            migrationBuilder.DropColumn(
                name: StringTable.Fo(),
                table: StringTable.CX());

            // Once the constraint and index are gone, nothing else in this migration depends on
            // this column, so its place among the three column drops carries no ordering rule.
            migrationBuilder.DropColumn(
                name: StringTable.FP(),
                table: StringTable.CX());

            // The reference column is dropped last, after the foreign key and index that were
            // built on it have been removed.
            migrationBuilder.DropColumn(
                name: StringTable.eb(),
                table: StringTable.CX());
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // BuildTargetModel describes the whole model after this migration, not only the three
            // new columns, so it repeats entities, seed rows and relationships that this migration
            // never touches. The annotation set first is model-wide metadata rather than a schema
            // object; its key and value both come from StringTable.
            modelBuilder.HasAnnotation(StringTable.Eb(), StringTable.FK());

            // Each Entity block names its entity by string and gives each property an explicit CLR
            // type and column type, so the recorded model does not depend on the current entity
            // classes. In this block the required 200-character string also carries a unique
            // index.
            modelBuilder.Entity(StringTable.ek(), b =>
                {
                    // With ValueGeneratedOnAdd on the int key, the database supplies the value
                    // when a row is inserted. Every entity block in this method opens with the
                    // same StringTable.Ee() key configured this way and closes its property list
                    // with HasKey on it.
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

                    // Required, but with no HasMaxLength, so the model sets no length limit on
                    // this string, unlike the 200-character cap on StringTable.eK() above.
                    b.Property<string>(StringTable.JE())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    // Unique, so inserting or updating a second row with the same StringTable.eK()
                    // value is rejected by the database when changes are saved, not earlier by EF.
                    b.HasIndex(StringTable.eK())
                        .IsUnique();

                    // The second argument is the schema. Passing null leaves the table in the
                    // provider's default schema; the same form is used by every ToTable call here
                    // except the one for StringTable.Eq().
                    b.ToTable(StringTable.bz(), (string)null);
                });

            // A small entity with one bool, one int and one unbounded required string. Nothing in
            // the relationship section refers to it, so its rows neither depend on nor are
            // depended on by any other table.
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

                    // Called without a schema argument, which has the same effect as the explicit
                    // null schema passed by the other ToTable calls.
                    b.ToTable(StringTable.EQ());
                });

            // Holds two nullable ints, several required ints and the StringTable.En() column.
            // StringTable.En() is tied to the StringTable.EP() entity by the required cascade
            // relationship declared further down, and it is seeded with 28 fixed rows.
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

                    // A database default together with ValueGeneratedOnAdd: under this
                    // configuration EF leaves the column out of the INSERT when the value equals
                    // the CLR default. So false falls back to the database default of false, and
                    // true is sent explicitly. Every property below that pairs HasDefaultValue
                    // with ValueGeneratedOnAdd follows this rule.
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

                    // Non-unique index on the foreign key column. It serves lookups of the rows
                    // that belong to one StringTable.EP() row, which the cascade delete configured
                    // later also has to find.
                    b.HasIndex(StringTable.En());

                    b.ToTable(StringTable.Ca(), (string)null);

                    // Seed rows must state their keys, and EF compares them with the next model to
                    // emit inserts, updates or deletes for any row that changes. In all 28 rows
                    // the first value runs 1 to 28 and the fourth is false. The last value is only
                    // 1, 2 or 3, matching the three StringTable.EP() seed rows; the rows run in
                    // three groups, 1–8, 9–18 and 19–28. Within each group the fifth value counts
                    // up from 1, the third stays fixed at 8, 12 or 15, and the sixth is half the
                    // second: row 22 has 250 and 125.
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

            // Principal of the required cascade from StringTable.Eo() and of two optional links
            // from StringTable.Ed() and StringTable.eP(). It is seeded with three rows whose first
            // values are 1, 2 and 3.
            modelBuilder.Entity(StringTable.EP(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    // Required, but with a database default from StringTable.aD(). Following the
                    // default rule, a null value is left out of the INSERT and the database fills
                    // in the default instead of failing the NOT NULL check.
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

                    // Both DateTime values in each seed row are fixed literals with
                    // DateTimeKind.Unspecified, so applying the migration writes the same values
                    // whatever the machine's clock or time zone. A value computed at run time
                    // would differ on each model build and show up as a data change in every later
                    // migration.
                    b.HasData(
                        new TournamentSeries<int, DateTime, string, string, DateTime>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CD(), StringTable.Cc(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                        new TournamentSeries<int, DateTime, string, string, DateTime>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CE(), StringTable.Cd(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                        new TournamentSeries<int, DateTime, string, string, DateTime>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CF(), StringTable.Ce(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)));
                });

            // None of the relationships declared later involves this entity. Its nullable int
            // StringTable.ey() and nullable strings are therefore plain columns, with no foreign
            // key checked by the database.
            modelBuilder.Entity(StringTable.FN(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    // Required and capped at 10 characters. Several other strings in this entity
                    // share the same 10-character cap, while StringTable.eY() and StringTable.EG()
                    // allow 80.
                    b.Property<string>(StringTable.Jm())
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType(StringTable.CN());

                    // The bool default works like the StringTable.id() flag on the
                    // StringTable.Eo() entity: a false value is left to the database default,
                    // which is also false.
                    b.Property<bool>(StringTable.ex())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    b.Property<int>(StringTable.Fg())
                        .HasColumnType(StringTable.el());

                    // No IsRequired here, so StringTable.FH() may be null. The version of this
                    // property on the StringTable.et() entity further down has no length cap at
                    // all.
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

                    // Required 10-character string whose default comes from StringTable.bA(). The
                    // StringTable.et() entity declares a property of the same name with the same
                    // cap and the same default.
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

                    // Required and capped at 80. The unique index below means no two rows of this
                    // table may share the value.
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

                    b.HasIndex(StringTable.EG())
                        .IsUnique();

                    b.ToTable(StringTable.Ch(), (string)null);
                });

            // Another entity with no relationships. Its StringTable.JE() is a decimal, whereas the
            // property of the same name on the StringTable.Ek() entity is a string and on
            // StringTable.eG() is a decimal with a different column type. Each is a separate
            // column in a separate table.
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

            // Principal of two relationships declared later: the required cascade from
            // StringTable.et() and the optional SetNull link from StringTable.Ed(). Deleting a row
            // here removes its StringTable.et() rows and clears the link on its StringTable.Ed()
            // rows.
            modelBuilder.Entity(StringTable.eT(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.eV())
                        .HasMaxLength(500)
                        .HasColumnType(StringTable.CN());

                    // Required 20-character string whose default comes from StringTable.eW().
                    // Under the default rule, a null value on insert is replaced by that default.
                    b.Property<string>(StringTable.ev())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(20)
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.eW());

                    // Double with a database default of 1.0. Under the default rule, an insert
                    // whose value equals the CLR default 0.0 leaves the column out, so such a row
                    // ends up stored as 1.0, not 0.0.
                    b.Property<double>(StringTable.ew())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.eX())
                        .HasDefaultValue(1.0);

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType(StringTable.CN());

                    // Bool default of false; as with the other false defaults, the stored value
                    // matches what the caller set.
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

                    // Unique on the 100-character StringTable.EG(), so two rows of this table
                    // cannot share that value.
                    b.HasIndex(StringTable.EG())
                        .IsUnique();

                    b.ToTable(StringTable.CG(), (string)null);
                });

            // The largest entity here. Its required int StringTable.eq() is the cascade link to
            // StringTable.eT(), while the nullable StringTable.Fk() is indexed but no relationship
            // uses it.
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

                    // Unlike the property of the same name on StringTable.FN(), this one has no
                    // length cap.
                    b.Property<string>(StringTable.FH())
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.Fh())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.FI())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.Fi())
                        .HasColumnType(StringTable.el());

                    // Nullable and indexed further down, but no relationship in this snapshot
                    // names StringTable.Fk(), so the database does not check that its value points
                    // at anything.
                    b.Property<int?>(StringTable.Fk())
                        .HasColumnType(StringTable.el());

                    // Required foreign key to StringTable.eT(). It is non-nullable because the
                    // relationship declared later is required and cascades.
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

                    // Int default of 100. Under the default rule, an insert that sets 0 leaves the
                    // column out, so the row is stored with 100.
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

                    // Bool default of true. Under the default rule, a row inserted with false
                    // leaves the column out and is stored with true; only true is sent explicitly.
                    b.Property<bool>(StringTable.Jr())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(true);

                    b.Property<int>(StringTable.Fj())
                        .HasColumnType(StringTable.el());

                    // Int default of 10. As with the default of 100 above, an insert that sets 0
                    // ends up stored as 10.
                    b.Property<int>(StringTable.FO())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(10);

                    b.Property<string>(StringTable.ez())
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    // Plain index on a column that no relationship uses; it only speeds up
                    // filtering on StringTable.Fk().
                    b.HasIndex(StringTable.Fk());

                    // Index on the foreign key to StringTable.eT(), used when finding the rows
                    // that a cascade delete from that table removes.
                    b.HasIndex(StringTable.eq());

                    b.ToTable(StringTable.Cg(), (string)null);
                });

            // Holds three links: two to StringTable.Ec(), through the required StringTable.Eu()
            // and the optional StringTable.Ev(), both Restrict, and one required cascade to
            // StringTable.Ed() through StringTable.EB(). Each of the three columns gets its own
            // index further down.
            modelBuilder.Entity(StringTable.Ew(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    // These decimals use column type StringTable.Ci(). Changing it here or in the
                    // entity configuration would produce an alter column in the next migration.
                    b.Property<decimal>(StringTable.io())
                        .HasColumnType(StringTable.Ci());

                    b.Property<decimal>(StringTable.iP())
                        .HasColumnType(StringTable.Ci());

                    b.Property<int>(StringTable.Eu())
                        .HasColumnType(StringTable.el());

                    // Nullable because its link to StringTable.Ec() is optional; rows may leave it
                    // empty.
                    b.Property<int?>(StringTable.Ev())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.ip())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.iQ())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.IQ())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.eh())
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.EB())
                        .HasColumnType(StringTable.el());

                    b.HasKey(StringTable.Ee());

                    // One index per foreign key column, so each of the three relationships can
                    // find its dependent rows without a full scan.
                    b.HasIndex(StringTable.Eu());

                    b.HasIndex(StringTable.Ev());

                    b.HasIndex(StringTable.EB());

                    b.ToTable(StringTable.CI(), (string)null);
                });

            // Depends on StringTable.Ec() through a required cascade on StringTable.dX(), so
            // deleting a StringTable.Ec() row deletes its rows here.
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

                    // Composite index with StringTable.Ex() first. It serves filters on
                    // StringTable.Ex() alone or on both columns together, but not on
                    // StringTable.EY() alone.
                    b.HasIndex(StringTable.Ex(), StringTable.EY());

                    b.ToTable(StringTable.CJ(), (string)null);
                });

            // No relationship involves this entity. The index on the bool StringTable.Ez() exists
            // only to speed up filtering on that flag.
            modelBuilder.Entity(StringTable.ea(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<decimal>(StringTable.iu())
                        .HasColumnType(StringTable.Ci());

                    // This decimal uses column type StringTable.CK(), unlike the StringTable.Ci()
                    // used by the other decimals in this entity.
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

            // Seeded with three rows and not used by any relationship. Two of its strings carry
            // database defaults, from StringTable.aD() and StringTable.CY().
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

                    // Required string whose default comes from StringTable.CY(). Two of the three
                    // seed rows also pass StringTable.CY() in that position, and the third passes
                    // StringTable.Ej().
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

                    // The seed rows carry fixed DateTime literals like the StringTable.EP() seeds,
                    // and their sixth values are 10, 5 and 8.
                    b.HasData(
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CO(), StringTable.CY(), StringTable.Cn(), 10, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EI()),
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CP(), StringTable.CY(), StringTable.Co(), 5, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.Ei()),
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CQ(), StringTable.Ej(), StringTable.Cp(), 8, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EK()));
                });

            // Principal for six entities: StringTable.Ew(), StringTable.eA(), StringTable.ED(),
            // StringTable.eG(), StringTable.EE() and StringTable.ET(). Most of them cascade from
            // it, while StringTable.Ew() restricts deletion and StringTable.ET() sets its link to
            // null.
            modelBuilder.Entity(StringTable.Ec(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    // Nullable DateTime, so rows may have no value here. The same applies to
                    // StringTable.Im() below.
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

                    b.Property<string>(StringTable.dz())
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType(StringTable.CN());

                    // Required but capped at only 5 characters, with a default from
                    // StringTable.CS(). A longer value cannot fit this column's declared size.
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

                    // Required string whose default comes from StringTable.IH(), with no cap. The
                    // property of the same name on StringTable.Ed() takes its default from
                    // StringTable.II() instead, and on StringTable.eG() it is capped at 20.
                    b.Property<string>(StringTable.eF())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.IH());

                    // Precision 18 with scale 2 allows up to 16 whole digits and 2 decimals. The
                    // 0m default matches decimal's CLR default, so the stored value is 0 whether
                    // or not EF sends it.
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

                    // Unique, but only among rows that satisfy the filter expression from
                    // StringTable.Cs(). Rows outside the filter may repeat StringTable.dY()
                    // freely, and the database enforces uniqueness only within that subset.
                    b.HasIndex(StringTable.dY())
                        .IsUnique()
                        .HasFilter(StringTable.Cs());

                    // Composite index over the two required 100-character strings, leading with
                    // StringTable.dZ(), so it helps queries that filter on StringTable.dZ() or on
                    // both.
                    b.HasIndex(StringTable.dZ(), StringTable.dz());

                    b.ToTable(StringTable.Cr(), (string)null);
                });

            // Child of StringTable.Ec() through a required cascade. Its rows are also reachable
            // from the principal through the StringTable.iB() collection declared at the end of
            // this method.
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

                    // This StringTable.IQ() is capped at 500, while the property of the same name
                    // on StringTable.Ew() is capped at 20; each cap belongs only to its own table.
                    b.Property<string>(StringTable.IQ())
                        .IsRequired()
                        .HasMaxLength(500)
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.dX());

                    b.ToTable(StringTable.Cq(), (string)null);
                });

            // Holds two links to StringTable.Ed(): the optional StringTable.eb() with SetNull and
            // the required StringTable.ec() with Cascade. Deleting one StringTable.Ed() row can
            // therefore remove some rows here and only clear a column on others.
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

                    // Nullable so that deleting the StringTable.Ed() row it names sets this column
                    // to null instead of removing the row.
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

            // Depends on two principals, both required and cascading: StringTable.Ec() through
            // StringTable.dX() and StringTable.ef() through StringTable.eE(). Deleting either
            // principal removes the matching rows here.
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

                    // Nullable int that no relationship uses, so nothing checks what it refers to.
                    // The nullable DateTime StringTable.JD() beside it may likewise stay empty.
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

            // Child of StringTable.Ed() through a required cascade on StringTable.EB(). Three
            // indexes cover the link, the 20-character StringTable.ei() and the pair of
            // StringTable.EB() with StringTable.eh().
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

                    // Required and capped at 64 characters.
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

                    // Composite index leading with StringTable.EB(), then StringTable.eh(). It
                    // serves filters on StringTable.EB() combined with ordering or ranges on
                    // StringTable.eh().
                    b.HasIndex(StringTable.EB(), StringTable.eh());

                    b.ToTable(StringTable.Ct(), (string)null);
                });

            // Joins StringTable.Ew(), StringTable.FG() and StringTable.Ed() through three required
            // int keys; the relationship section gives their delete rules.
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

                    // Unique on the key to StringTable.Ew(), so each StringTable.Ew() row is
                    // referenced by at most one row here, even though the relationship is
                    // configured with WithMany().
                    b.HasIndex(StringTable.Fb())
                        .IsUnique();

                    b.HasIndex(StringTable.Fc());

                    // Composite indexes on StringTable.EB() with StringTable.Fc(), and on
                    // StringTable.EB() with StringTable.dX() below, serve filters that combine the
                    // StringTable.Ed() link with either column.
                    b.HasIndex(StringTable.EB(), StringTable.Fc());

                    b.HasIndex(StringTable.EB(), StringTable.dX());

                    b.ToTable(StringTable.CU(), (string)null);
                });

            // Principal of the Restrict link from StringTable.Ff(). A row here cannot be deleted
            // while any StringTable.Ff() row names it in StringTable.Fc().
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

                    // Bool default of true. Under the default rule, inserting false leaves the
                    // column out, so the row is stored with true.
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

                    // Required and capped at 260 characters.
                    b.Property<string>(StringTable.Jw())
                        .IsRequired()
                        .HasMaxLength(260)
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.Ez());

                    b.HasIndex(StringTable.FF());

                    b.ToTable(StringTable.Cu(), (string)null);
                });

            // Holds an optional SetNull link to StringTable.Ec() through StringTable.dX() and a
            // required cascade to StringTable.Et() through StringTable.ES(). Its rows are also
            // reachable from StringTable.Et() through the StringTable.iM() collection.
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

                    // A default of 0 equals int's CLR default, so the stored value is 0 whether EF
                    // sends it or leaves it to the database.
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

            // Mapped to the StringTable.CX() table that Up alters. Its StringTable.Fo(),
            // StringTable.FP() and StringTable.eb() properties below describe the three columns
            // added there and must match them in type, length, nullability and default.
            modelBuilder.Entity(StringTable.Ed(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    // Int default of 1. Under the default rule, an insert that sets 0 leaves the
                    // column out and is stored as 1; StringTable.IT() below behaves the same way.
                    b.Property<int>(StringTable.Iq())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(1);

                    // Nullable key to StringTable.EP(). The relationship declared later sets no
                    // OnDelete for it, so EF's default for optional links applies.
                    b.Property<int?>(StringTable.em())
                        .HasColumnType(StringTable.el());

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

                    // Required string whose default comes from StringTable.Cy(); a null value on
                    // insert is replaced by that default.
                    b.Property<string>(StringTable.Is())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.Cy());

                    b.Property<int>(StringTable.IT())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(1);

                    // The column Up adds: nullable, with the same 32-character cap.
                    b.Property<string>(StringTable.Fo())
                        .HasMaxLength(32)
                        .HasColumnType(StringTable.CN());

                    // Required and unbounded here. On StringTable.eP() the property of the same
                    // name is an int, a separate column in a separate table.
                    b.Property<string>(StringTable.fv())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    // Matches the false default Up gives this column, so new and existing rows
                    // agree.
                    b.Property<bool>(StringTable.FP())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(false);

                    // Bool default of true. Under the default rule, inserting false leaves the
                    // column out, so the row is stored with true.
                    b.Property<bool>(StringTable.It())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(true);

                    // Int default of 4. Under the default rule, an insert that sets 0 ends up
                    // stored as 4.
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

                    // Required string whose default comes from StringTable.CY(), the same call
                    // that supplies the default on StringTable.Ep().
                    b.Property<string>(StringTable.IV())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.CY());

                    // Decimal default of 10m. Under the default rule, an insert that sets 0m
                    // leaves the column out, so the row is stored with 10.
                    b.Property<decimal>(StringTable.Iv())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(10m);

                    // The nullable self-reference Up adds. Its Restrict relationship is declared
                    // at the StringTable.Ed() block in the relationship section.
                    b.Property<int?>(StringTable.eb())
                        .HasColumnType(StringTable.el());

                    // Int default of 6. As with the other non-zero int defaults, an insert that
                    // sets 0 ends up stored as 6.
                    b.Property<int>(StringTable.IW())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(6);

                    // Required string whose default comes from StringTable.Cx(); a null value on
                    // insert is replaced by that default.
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

                    // Required string whose default comes from StringTable.II(); a null value on
                    // insert is replaced by that default.
                    b.Property<string>(StringTable.eF())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.II());

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    // Each of the three nullable foreign keys on this entity gets its own index.
                    // The one on StringTable.eb() is the index Up creates.
                    b.HasIndex(StringTable.em());

                    b.HasIndex(StringTable.eq());

                    b.HasIndex(StringTable.eb());

                    b.ToTable(StringTable.CX(), (string)null);
                });

            // Depends on StringTable.Ec() and StringTable.Ed() through required cascades, so
            // deleting either principal removes these rows. From StringTable.Ed() they are also
            // reachable as the StringTable.Cz() collection.
            modelBuilder.Entity(StringTable.EE(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    // Two decimal defaults of 0m and two bool defaults of false. All four equal
                    // their CLR defaults, so the stored value is what the caller set.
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

                    b.Property<int>(StringTable.dX())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.eU())
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.iA())
                        .HasColumnType(StringTable.CN());

                    // Nullable int that no relationship uses. On StringTable.ET() the property of
                    // the same name is a required int.
                    b.Property<int?>(StringTable.ia())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.EB())
                        .HasColumnType(StringTable.el());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.dX());

                    b.HasIndex(StringTable.EB());

                    b.ToTable(StringTable.Cz(), (string)null);
                });

            // Shares many property names with StringTable.Ed() but is a separate table with its
            // own types and caps. Its only link is an optional SetNull key to StringTable.EP().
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

                    // Unique on the 100-character StringTable.EG(), so no two rows here may share
                    // that value.
                    b.HasIndex(StringTable.EG())
                        .IsUnique();

                    b.ToTable(StringTable.cA(), (string)null);
                });

            // Child of StringTable.Ed() through a required cascade, and principal of
            // StringTable.ET(). Deleting an StringTable.Ed() row therefore also removes the
            // StringTable.ET() rows of its StringTable.Et() rows.
            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    // Int default of 9. Under the default rule, an insert that sets 0 ends up
                    // stored as 9.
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

            // From here on each block adds only relationships and navigations to entities already
            // defined above. In every case the foreign key property declared earlier is nullable
            // exactly when the link is not marked IsRequired.
            modelBuilder.Entity(StringTable.Eo(), b =>
                {
                    // Required cascade: deleting a StringTable.EP() row deletes every
                    // StringTable.Eo() row whose StringTable.En() holds its key, including seeded
                    // rows.
                    b.HasOne(StringTable.EP(), StringTable.iE())
                        .WithMany(StringTable.ie())
                        .HasForeignKey(StringTable.En())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Navigation names the reference navigation already created by HasOne, so its
                    // settings become part of the recorded model. The other Navigation calls in
                    // this section do the same for their entities.
                    b.Navigation(StringTable.iE());
                });

            modelBuilder.Entity(StringTable.et(), b =>
                {
                    // Required cascade into StringTable.eT(). The inverse collection
                    // StringTable.Js() is registered on the principal at the end of this method.
                    b.HasOne(StringTable.eT(), StringTable.JS())
                        .WithMany(StringTable.Js())
                        .HasForeignKey(StringTable.eq())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.JS());
                });

            modelBuilder.Entity(StringTable.Ew(), b =>
                {
                    // Restrict on a required link: a StringTable.Ec() row cannot be deleted while
                    // any row here names it in StringTable.Eu(). WithMany() without a name means
                    // StringTable.Ec() has no collection for these rows.
                    b.HasOne(StringTable.Ec(), StringTable.iq())
                        .WithMany()
                        .HasForeignKey(StringTable.Eu())
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    // Optional, because StringTable.Ev() is nullable and IsRequired is absent, but
                    // still Restrict. A set value blocks deletion of that StringTable.Ec() row; a
                    // null value blocks nothing.
                    b.HasOne(StringTable.Ec(), StringTable.iR())
                        .WithMany()
                        .HasForeignKey(StringTable.Ev())
                        .OnDelete(DeleteBehavior.Restrict);

                    // Unlike the two Restrict links, deleting the StringTable.Ed() row removes
                    // these rows outright. Through the unique StringTable.Fb() key, that delete
                    // also reaches the StringTable.Ff() row pointing at each of them.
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
                    // Required cascade with no inverse collection: StringTable.Ec() has no
                    // navigation to these rows, so queries must start from this side.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.HQ());
                });

            modelBuilder.Entity(StringTable.ED(), b =>
                {
                    // The same cascade shape as above, but WithMany names StringTable.iB(), the
                    // collection declared on StringTable.Ec() at the end of this method.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany(StringTable.iB())
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.HQ());
                });

            modelBuilder.Entity(StringTable.ef(), b =>
                {
                    // SetNull on the optional link. For example, when StringTable.Ed() row 7 is
                    // deleted, rows whose StringTable.eb() is 7 keep existing with
                    // StringTable.eb() set to null, unless their StringTable.ec() is also 7.
                    b.HasOne(StringTable.Ed(), StringTable.Je())
                        .WithMany()
                        .HasForeignKey(StringTable.eb())
                        .OnDelete(DeleteBehavior.SetNull);

                    // Required cascade on StringTable.ec(). Rows whose StringTable.ec() names the
                    // deleted StringTable.Ed() row are removed, and that removal cascades on into
                    // StringTable.eG() through its StringTable.eE() link.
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
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Second required cascade, into StringTable.ef(). It forms the chain
                    // StringTable.Ed() to StringTable.ef() to StringTable.eG(), so deleting one
                    // StringTable.Ed() row can remove rows two tables away.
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
                    // Required cascade from StringTable.Ed(). These rows have no other link and go
                    // away with their StringTable.Ed() row.
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(StringTable.EB())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.Hq());
                });

            modelBuilder.Entity(StringTable.Ff(), b =>
                {
                    // Cascade from StringTable.Ew(). With the unique index on StringTable.Fb(), at
                    // most one row here goes with each deleted StringTable.Ew() row.
                    b.HasOne(StringTable.Ew(), StringTable.DS())
                        .WithMany()
                        .HasForeignKey(StringTable.Fb())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Restrict: a StringTable.FG() row cannot be deleted while a row here
                    // references it, so those rows must be removed or repointed first.
                    b.HasOne(StringTable.FG(), StringTable.JX())
                        .WithMany()
                        .HasForeignKey(StringTable.Fc())
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    // Direct cascade from StringTable.Ed(), in addition to the indirect path
                    // through StringTable.Ew(), whose rows also cascade from StringTable.Ed().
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
                    // Optional link with SetNull. Deleting a StringTable.Ec() row clears
                    // StringTable.dX() here and keeps the row.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.SetNull);

                    // Required cascade into StringTable.Et(), paired with the StringTable.iM()
                    // collection declared at the end of this method.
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
                    // No OnDelete on an optional link, so EF's default, ClientSetNull, applies.
                    // Tracked dependents get null in memory, but the database constraint takes no
                    // action. Deleting a StringTable.EP() row that untracked rows still reference
                    // is therefore rejected, unlike the explicit SetNull on StringTable.eP().
                    b.HasOne(StringTable.EP(), StringTable.JJ())
                        .WithMany()
                        .HasForeignKey(StringTable.em());

                    // Explicit SetNull: deleting a StringTable.eT() row clears StringTable.eq() on
                    // these rows. Rows of StringTable.et() that point at the same StringTable.eT()
                    // row are deleted instead.
                    b.HasOne(StringTable.eT(), StringTable.JT())
                        .WithMany()
                        .HasForeignKey(StringTable.eq())
                        .OnDelete(DeleteBehavior.SetNull);

                    // The self-link created by Up's AddForeignKey, with the same Restrict rule. A
                    // row referenced through StringTable.eb() by another row cannot be deleted
                    // until that reference is cleared.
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

                    // Required cascade whose inverse collection is StringTable.Cz() on
                    // StringTable.Ed(), registered near the end of this method.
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
                    // Explicit SetNull to StringTable.EP(). Deleting a StringTable.EP() row clears
                    // StringTable.em() here in the database.
                    b.HasOne(StringTable.EP(), StringTable.JJ())
                        .WithMany()
                        .HasForeignKey(StringTable.em())
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation(StringTable.JJ());
                });

            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    // Required cascade from StringTable.Ed(). Removing these rows in turn cascades
                    // to their StringTable.ET() rows through StringTable.ES().
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(StringTable.EB())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.Hq());
                });

            // These last blocks register, on the principal side, the collection navigations named
            // in earlier WithMany calls. Here StringTable.ie() pairs with the StringTable.Eo()
            // link, and each name is the same one passed to its WithMany.
            modelBuilder.Entity(StringTable.EP(), b =>
                {
                    b.Navigation(StringTable.ie());
                });

            modelBuilder.Entity(StringTable.eT(), b =>
                {
                    // Pairs with the required StringTable.et() link through StringTable.eq(),
                    // declared with WithMany(StringTable.Js()).
                    b.Navigation(StringTable.Js());
                });

            modelBuilder.Entity(StringTable.Ec(), b =>
                {
                    // Pairs with the StringTable.ED() link through StringTable.dX(); the other
                    // links to StringTable.Ec() use WithMany() with no name and have no collection
                    // here.
                    b.Navigation(StringTable.iB());
                });

            modelBuilder.Entity(StringTable.Ed(), b =>
                {
                    // Pairs with the StringTable.EE() link through StringTable.EB(), the only link
                    // to StringTable.Ed() that names a collection.
                    b.Navigation(StringTable.Cz());
                });

            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    // Pairs with the StringTable.ET() link through StringTable.ES(), the cascade
                    // that removes those rows when a StringTable.Et() row is deleted.
                    b.Navigation(StringTable.iM());
                });
        }
    }
}
