/*
 * Adds a required MembershipType text column to the Players table, and Down removes it again, as
 * one Entity Framework Core migration tied to GarriRoDbContext by its attributes. Up adds the
 * column with a default so that player rows already stored get a value, and Down drops it.
 * BuildTargetModel rebuilds the whole model as it stands once Up has run. It works in three
 * passes: first each entity's properties, key, indexes, table and seed rows, then the foreign keys
 * between entities, and last the collection navigations on the principal side. Almost every
 * entity, property, table and annotation name comes from a StringTable call; the only names
 * written out literally are the new column and its table.
 */
using System;
using App.Text;
using App.Tournaments;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using GarriRo.Infrastructure.Persistence;

#nullable disable

namespace GarriRo.Infrastructure.Migrations;

/// <inheritdoc />
[DbContext(typeof(GarriRoDbContext))]
[Migration("20260528175914_AddPlayerMembershipType")]
public partial class AddPlayerMembershipType : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The column is non-nullable, so the default from StringTable.Fv() is what fills it for
        // rows already in Players when the column is added. The same call sets the default on the
        // Players entity in BuildTargetModel, so the two must stay identical, or the next
        // migration will detect a model change.
        migrationBuilder.AddColumn<string>(
            name: "MembershipType",
            table: "Players",
            type: "TEXT",
            nullable: false,
            defaultValue: StringTable.Fv());
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the column discards every stored MembershipType value. Running Up again refills
        // existing rows with the default rather than restoring what they held.
        migrationBuilder.DropColumn(
            name: "MembershipType",
            table: "Players");
    }

    /// <inheritdoc />
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
        // Records a model-level annotation; both its key and its value come from StringTable
        // calls.
        modelBuilder.HasAnnotation(StringTable.Eb(), StringTable.FK());

        // A small entity whose only index is the unique one on eK(). No relationship in the later
        // passes refers to it.
        modelBuilder.Entity(StringTable.ek(), b =>
        {
            // Ee() names the key property on every entity in this model, each an int generated on
            // add. el() is the column type for that key, and also for every bool and nullable int
            // below, so integers and booleans share one stored column type.
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<bool>(StringTable.Ji()).HasColumnType(StringTable.el());
            // The 200-character cap on eK() is recorded in the model alongside its TEXT column
            // type.
            b.Property<string>(StringTable.eK()).IsRequired().HasMaxLength(200).HasColumnType("TEXT");
            b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
            b.Property<string>(StringTable.JE()).IsRequired().HasColumnType("TEXT");
            // Declaring Ee() as the key is what allows the generated-on-add setting above to
            // produce a new value for each inserted row.
            b.HasKey(StringTable.Ee());
            // The unique index makes the database reject a second row whose eK() value equals an
            // existing one.
            b.HasIndex(StringTable.eK()).IsUnique();
            // A null schema puts the table in the provider's default schema. The one-argument
            // ToTable on the next entity has the same effect.
            b.ToTable(StringTable.bz(), (string)null);
        });

        // Has no index beyond its key and takes part in none of the relationships configured
        // later.
        modelBuilder.Entity(StringTable.Eq(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<bool>(StringTable.@if()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.iG()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.ig()).IsRequired().HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            b.ToTable(StringTable.EQ());
        });

        // The index on En() backs the required foreign key to EP() set up in the relationship
        // pass. That foreign key makes deleting an EP() row cascade to its rows here.
        modelBuilder.Entity(StringTable.Eo(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            // Ek() and EL() are nullable ints, so the seed rows below can leave them out; they
            // then stay null.
            b.Property<int?>(StringTable.Ek()).HasColumnType(StringTable.el());
            b.Property<int?>(StringTable.EL()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.El()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.EM()).HasColumnType(StringTable.el());
            // The false default is stored as a database default, so a row inserted without this
            // column reads false.
            b.Property<bool>(StringTable.id()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
            b.Property<int>(StringTable.Em()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.EN()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.En()).HasColumnType(StringTable.el());
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.En());
            b.ToTable(StringTable.Ca(), (string)null);
            // Twenty-eight fixed rows keyed 1 to 28 by their first value. The last value splits
            // them into three runs: 1 for rows 1–8, 2 for rows 9–18 and 3 for rows 19–28. Within
            // each run the fifth value counts up from 1 and the third value stays constant (8,
            // then 12, then 15). The fourth value is always false, and the sixth is always half
            // the second; row 22, for example, has 250 and 125.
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

        // In the relationship pass, deleting an EP() row cascades to its Eo() rows. It sets the
        // reference to null on eP() rows, and on Ed() rows it leaves that reference alone at the
        // database level.
        modelBuilder.Entity(StringTable.EP(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
            // ValueGeneratedOnAdd together with a default from aD() marks this required string as
            // filled by the database when an insert leaves it out. Ep() declares Ef() the same
            // way.
            b.Property<string>(StringTable.Ef()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.aD());
            b.Property<string>(StringTable.EG()).IsRequired().HasColumnType("TEXT");
            b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            b.ToTable(StringTable.CC(), (string)null);
            // Three fixed rows keyed 1 to 3. Each row gives five values whose types match, in
            // order, the five properties declared above. Seed values are literals in the model, so
            // applying them reads no clock and uses no database default.
            b.HasData(
                new TournamentSeries<int, DateTime, string, string, DateTime>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CD(), StringTable.Cc(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                new TournamentSeries<int, DateTime, string, string, DateTime>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CE(), StringTable.Cd(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                new TournamentSeries<int, DateTime, string, string, DateTime>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CF(), StringTable.Ce(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)));
        });

        // Most of its property calls recur on et() with the same CLR types. et() also carries many
        // more properties, its own indexes and a required link to eT().
        modelBuilder.Entity(StringTable.FN(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            // Jm() is required and capped at 10 characters, the same as on et(). FH(), Fl() and
            // ez() carry the same 10-character cap here.
            b.Property<string>(StringTable.Jm()).IsRequired().HasMaxLength(10).HasColumnType("TEXT");
            b.Property<bool>(StringTable.ex()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
            b.Property<int>(StringTable.Fg()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.FH()).HasMaxLength(10).HasColumnType("TEXT");
            b.Property<int>(StringTable.Fh()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.FI()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.Fi()).HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
            b.Property<string>(StringTable.eY()).HasMaxLength(80).HasColumnType("TEXT");
            b.Property<int?>(StringTable.ey()).HasColumnType(StringTable.el());
            // Required, with a default from bA(). et() declares Jp() with the same cap and the
            // same default.
            b.Property<string>(StringTable.Jp()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(10).HasColumnType("TEXT").HasDefaultValue(StringTable.bA());
            b.Property<bool>(StringTable.eZ()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
            b.Property<int?>(StringTable.FL()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.Fl()).HasMaxLength(10).HasColumnType("TEXT");
            b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(80).HasColumnType("TEXT");
            b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
            b.Property<string>(StringTable.ez()).IsRequired().HasMaxLength(10).HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            // Unique index on EG(), which is required and capped at 80 characters, so two rows
            // can't share a value.
            b.HasIndex(StringTable.EG()).IsUnique();
            b.ToTable(StringTable.Ch(), (string)null);
        });

        // Not referenced by any relationship below.
        modelBuilder.Entity(StringTable.Fn(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
            b.Property<int>(StringTable.Jy()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.JZ()).IsRequired().HasMaxLength(500).HasColumnType("TEXT");
            b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
            // This entity declares JE() as a decimal stored as TEXT; ek() declares it as a string
            // and eG() as a decimal with the Ci() column type.
            b.Property<decimal>(StringTable.JE()).HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            b.ToTable(StringTable.Cf(), (string)null);
        });

        // The principal for two links below: a required cascade from et() and an optional set-null
        // from Ed().
        modelBuilder.Entity(StringTable.eT(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<string>(StringTable.eV()).HasMaxLength(500).HasColumnType("TEXT");
            // Required, capped at 20 characters, with a default from eW() applied when an insert
            // omits it.
            b.Property<string>(StringTable.ev()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(20).HasColumnType("TEXT").HasDefaultValue(StringTable.eW());
            // The only double in the model. Its column type comes from eX(), and rows inserted
            // without it read 1.0.
            b.Property<double>(StringTable.ew()).ValueGeneratedOnAdd().HasColumnType(StringTable.eX()).HasDefaultValue(1.0);
            b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
            b.Property<bool>(StringTable.JM()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
            b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(100).HasColumnType("TEXT");
            b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            // Unique on EG(), which is capped at 100 characters here.
            b.HasIndex(StringTable.EG()).IsUnique();
            b.ToTable(StringTable.CG(), (string)null);
        });

        // eq() is the required foreign key to eT(): deleting an eT() row deletes these rows.
        modelBuilder.Entity(StringTable.et(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<string>(StringTable.Jm()).IsRequired().HasMaxLength(10).HasColumnType("TEXT");
            b.Property<bool>(StringTable.ex()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
            b.Property<int>(StringTable.Fg()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.FH()).HasColumnType("TEXT");
            b.Property<int>(StringTable.Fh()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.FI()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.Fi()).HasColumnType(StringTable.el());
            // Fk() is a nullable int with its own index. No relationship is configured for it in
            // this model, so the database enforces no reference on it.
            b.Property<int?>(StringTable.Fk()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.eq()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.JN()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.Jn()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.JO()).HasMaxLength(200).HasColumnType("TEXT");
            b.Property<string>(StringTable.Jo()).IsRequired().HasMaxLength(40).HasColumnType("TEXT");
            b.Property<string>(StringTable.eY()).HasMaxLength(80).HasColumnType("TEXT");
            // Rows inserted without this column get 100.
            b.Property<int>(StringTable.JP()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(100);
            b.Property<int?>(StringTable.ey()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.Jp()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(10).HasColumnType("TEXT").HasDefaultValue(StringTable.bA());
            b.Property<bool>(StringTable.eZ()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
            b.Property<int?>(StringTable.FL()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.Fl()).HasMaxLength(10).HasColumnType("TEXT");
            b.Property<string>(StringTable.JQ()).HasMaxLength(100).HasColumnType("TEXT");
            b.Property<int>(StringTable.Jq()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.JR()).HasColumnType(StringTable.el());
            b.Property<bool>(StringTable.FJ()).HasColumnType(StringTable.el());
            // This boolean defaults to true, so a row inserted without it reads true.
            b.Property<bool>(StringTable.Jr()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(true);
            b.Property<int>(StringTable.Fj()).HasColumnType(StringTable.el());
            // Rows inserted without this column get 10.
            b.Property<int>(StringTable.FO()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(10);
            b.Property<string>(StringTable.ez()).IsRequired().HasMaxLength(10).HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.Fk());
            b.HasIndex(StringTable.eq());
            b.ToTable(StringTable.Cg(), (string)null);
        });

        // Refers to Ec() twice, through required Eu() and optional Ev(), and to Ed() through EB().
        // One index per foreign key supports those joins and the delete checks.
        modelBuilder.Entity(StringTable.Ew(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            // The decimals here use the column type from Ci(); ea() also uses CK() for one column.
            b.Property<decimal>(StringTable.io()).HasColumnType(StringTable.Ci());
            b.Property<decimal>(StringTable.iP()).HasColumnType(StringTable.Ci());
            b.Property<int>(StringTable.Eu()).HasColumnType(StringTable.el());
            b.Property<int?>(StringTable.Ev()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.ip()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.iQ()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.IQ()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
            b.Property<DateTime>(StringTable.eh()).HasColumnType("TEXT");
            b.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.Eu());
            b.HasIndex(StringTable.Ev());
            b.HasIndex(StringTable.EB());
            b.ToTable(StringTable.CI(), (string)null);
        });

        // Depends on Ec() through the required dX(), which cascades on delete.
        modelBuilder.Entity(StringTable.eA(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.iT()).HasColumnType("TEXT");
            b.Property<int>(StringTable.it()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.Ex()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
            b.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
            b.Property<decimal>(StringTable.fR()).HasColumnType(StringTable.Ci());
            b.Property<int>(StringTable.EY()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.iU()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.fr()).HasColumnType(StringTable.el());
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.dX());
            // A composite index ordered Ex() then EY(). It serves lookups on Ex() alone or on both
            // columns, but not on EY() alone.
            b.HasIndex(StringTable.Ex(), StringTable.EY());
            b.ToTable(StringTable.CJ(), (string)null);
        });

        // Not referenced by any relationship; the index on the bool Ez() is its only secondary
        // index.
        modelBuilder.Entity(StringTable.ea(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<decimal>(StringTable.iu()).HasColumnType(StringTable.Ci());
            // iV() is the one decimal in this entity stored with the CK() column type rather than
            // Ci().
            b.Property<decimal>(StringTable.iV()).HasColumnType(StringTable.CK());
            b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
            b.Property<string>(StringTable.iv()).IsRequired().HasColumnType("TEXT");
            b.Property<decimal>(StringTable.iW()).HasColumnType(StringTable.Ci());
            b.Property<bool>(StringTable.Ez()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(100).HasColumnType("TEXT");
            b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
            b.Property<decimal>(StringTable.iw()).HasColumnType(StringTable.Ci());
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.Ez());
            b.ToTable(StringTable.Cj(), (string)null);
        });

        // Like EP(), it has Ef() with a default from aD(), and it also adds EJ() with a default
        // from CY().
        modelBuilder.Entity(StringTable.Ep(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
            b.Property<string>(StringTable.Ef()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.aD());
            b.Property<string>(StringTable.EJ()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.CY());
            b.Property<string>(StringTable.EG()).IsRequired().HasColumnType("TEXT");
            b.Property<int>(StringTable.EH()).HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
            b.Property<string>(StringTable.Eh()).IsRequired().HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            b.ToTable(StringTable.CL(), (string)null);
            // Three rows keyed 1 to 3, each with eight values whose types match, in order, the
            // eight properties above. The fourth value is StringTable.CY() in rows 1 and 2, the
            // same call that gives EJ() its default, and Ej() in row 3. The int sixth value is 10,
            // 5 and 8.
            b.HasData(
                new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CO(), StringTable.CY(), StringTable.Cn(), 10, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EI()),
                new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CP(), StringTable.CY(), StringTable.Co(), 5, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.Ei()),
                new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CQ(), StringTable.Ej(), StringTable.Cp(), 8, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EK()));
        });

        // Maps to the literal Players table that Up alters. It is the principal for Ew(), eA(),
        // ED(), eG(), ET() and EE(), and for ED() it also holds the iB() collection.
        modelBuilder.Entity(StringTable.Ec(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<DateTime?>(StringTable.Il()).HasColumnType("TEXT");
            b.Property<string>(StringTable.IM()).HasMaxLength(500).HasColumnType("TEXT");
            b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
            b.Property<DateTime?>(StringTable.Im()).HasColumnType("TEXT");
            b.Property<string>(StringTable.dY()).HasMaxLength(200).HasColumnType("TEXT");
            b.Property<string>(StringTable.IN()).HasMaxLength(100).HasColumnType("TEXT");
            b.Property<string>(StringTable.dZ()).IsRequired().HasMaxLength(100).HasColumnType("TEXT");
            // Precision 18 with scale 2 allows 16 digits before the point and 2 after; for example
            // 1234.56 fits, and a third decimal place falls outside the declared scale.
            b.Property<decimal?>(StringTable.FS()).HasPrecision(18, 2).HasColumnType("TEXT");
            b.Property<int?>(StringTable.Fs()).HasColumnType(StringTable.el());
            b.Property<DateTime?>(StringTable.FT()).HasColumnType("TEXT");
            b.Property<decimal?>(StringTable.Ft()).HasPrecision(18, 2).HasColumnType("TEXT");
            // Rows inserted without this bool read false.
            b.Property<bool>(StringTable.FU()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
            b.Property<string>(StringTable.Fu()).HasMaxLength(500).HasColumnType("TEXT");
            b.Property<string>(StringTable.dz()).IsRequired().HasMaxLength(100).HasColumnType("TEXT");
            // Must stay the same as the column Up adds: required TEXT with the StringTable.Fv()
            // default, and no length cap.
            b.Property<string>("MembershipType").IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.Fv());
            // Required and capped at 5 characters, with a default from CS().
            b.Property<string>(StringTable.In()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(5).HasColumnType("TEXT").HasDefaultValue(StringTable.CS());
            b.Property<string>(StringTable.IO()).HasMaxLength(100).HasColumnType("TEXT");
            b.Property<string>(StringTable.Io()).HasMaxLength(2000).HasColumnType("TEXT");
            // eF() appears on several entities with different rules: here it has a default from
            // IH(), on Ed() a default from II(), and on eG() and Et() a 20-character cap with no
            // default.
            b.Property<string>(StringTable.eF()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.IH());
            // Both decimals default to 0 and keep precision 18 with scale 2, like the nullable
            // decimals above.
            b.Property<decimal>(StringTable.IP()).ValueGeneratedOnAdd().HasPrecision(18, 2).HasColumnType("TEXT").HasDefaultValue(0m);
            b.Property<decimal>(StringTable.Ip()).ValueGeneratedOnAdd().HasPrecision(18, 2).HasColumnType("TEXT").HasDefaultValue(0m);
            b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            // Unique only among rows that satisfy the filter from StringTable.Cs(). dY() is
            // optional, so rows outside the filter never collide with one another.
            b.HasIndex(StringTable.dY()).IsUnique().HasFilter(StringTable.Cs());
            // A composite index on the two required 100-character strings, led by dZ().
            b.HasIndex(StringTable.dZ(), StringTable.dz());
            b.ToTable("Players", (string)null);
        });

        // Cascades from Ec() through dX(). It is the dependent side of the iB() collection that
        // Ec() exposes.
        modelBuilder.Entity(StringTable.ED(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<DateTime?>(StringTable.Il()).HasColumnType("TEXT");
            b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
            b.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.IQ()).IsRequired().HasMaxLength(500).HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.dX());
            b.ToTable(StringTable.Cq(), (string)null);
        });

        // Holds two foreign keys to Ed(): an optional eb() and a required ec(). They are
        // configured with different delete rules in the relationship pass.
        modelBuilder.Entity(StringTable.ef(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<bool>(StringTable.JA()).HasColumnType(StringTable.el());
            b.Property<bool>(StringTable.Ja()).HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
            b.Property<string>(StringTable.JB()).HasMaxLength(200).HasColumnType("TEXT");
            b.Property<int?>(StringTable.eb()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.ec()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.Jb()).HasColumnType(StringTable.el());
            b.Property<decimal>(StringTable.JC()).HasColumnType(StringTable.Ci());
            b.Property<string>(StringTable.ei()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.eb());
            b.HasIndex(StringTable.ec());
            b.ToTable(StringTable.CT(), (string)null);
        });

        // Required cascades from both Ec() and ef(). Each foreign key, plus the string eF(), has
        // its own index.
        modelBuilder.Entity(StringTable.eG(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.Jc()).HasColumnType("TEXT");
            b.Property<string>(StringTable.Io()).HasMaxLength(500).HasColumnType("TEXT");
            b.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.eE()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.eF()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
            b.Property<DateTime?>(StringTable.JD()).HasColumnType("TEXT");
            b.Property<int?>(StringTable.Jd()).HasColumnType(StringTable.el());
            b.Property<decimal>(StringTable.JE()).HasColumnType(StringTable.Ci());
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.dX());
            b.HasIndex(StringTable.eE());
            b.HasIndex(StringTable.eF());
            b.ToTable(StringTable.Cv(), (string)null);
        });

        // Cascades from Ed() through EB(). Jh() is required and capped at 64 characters.
        modelBuilder.Entity(StringTable.eJ(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<string>(StringTable.JH()).IsRequired().HasColumnType("TEXT");
            b.Property<int>(StringTable.iQ()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.Io()).HasMaxLength(500).HasColumnType("TEXT");
            b.Property<string>(StringTable.Jh()).IsRequired().HasMaxLength(64).HasColumnType("TEXT");
            b.Property<DateTime>(StringTable.eh()).HasColumnType("TEXT");
            b.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.ei()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.EB());
            b.HasIndex(StringTable.ei());
            // With EB() leading, queries can filter by EB() and range over or order by eh()
            // straight from the index.
            b.HasIndex(StringTable.EB(), StringTable.eh());
            b.ToTable(StringTable.Ct(), (string)null);
        });

        // Links Ew(), FG() and Ed() rows, each through a required foreign key with its own index.
        modelBuilder.Entity(StringTable.Ff(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<int>(StringTable.Fb()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.Fc()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.JW()).HasColumnType("TEXT");
            b.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());
            b.HasKey(StringTable.Ee());
            // The unique index on Fb() means each Ew() row has at most one row here, even though
            // the relationship is declared WithMany().
            b.HasIndex(StringTable.Fb()).IsUnique();
            b.HasIndex(StringTable.Fc());
            // These composite indexes both lead with EB(), then Fc() or dX().
            b.HasIndex(StringTable.EB(), StringTable.Fc());
            b.HasIndex(StringTable.EB(), StringTable.dX());
            b.ToTable(StringTable.CU(), (string)null);
        });

        // Referenced by Ff() under Restrict, so an FG() row can't be deleted while any Ff() row
        // points to it.
        modelBuilder.Entity(StringTable.FG(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
            b.Property<string>(StringTable.Ef()).HasMaxLength(500).HasColumnType("TEXT");
            // The bool Ez() defaults to true here, whereas on ea() it has no default.
            b.Property<bool>(StringTable.Ez()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(true);
            b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(120).HasColumnType("TEXT");
            b.Property<int>(StringTable.FF()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.Jw()).IsRequired().HasMaxLength(260).HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.Ez());
            b.HasIndex(StringTable.FF());
            b.ToTable(StringTable.Cu(), (string)null);
        });

        // dX() is a nullable link to Ec() that is cleared when that player row is deleted. ES()
        // ties each row to Et() and cascades.
        modelBuilder.Entity(StringTable.ET(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<bool>(StringTable.ij()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
            b.Property<bool>(StringTable.iK()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
            b.Property<int?>(StringTable.dX()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.ia()).HasColumnType(StringTable.el());
            // Rows inserted without this column get 0, and the two bools above default to false.
            b.Property<int>(StringTable.ik()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(0);
            b.Property<int>(StringTable.ES()).HasColumnType(StringTable.el());
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.dX());
            b.HasIndex(StringTable.ES());
            b.ToTable(StringTable.CV(), (string)null);
        });

        // The entity with the most links in this model. It refers to EP() through em(), to eT()
        // through eq(), and to itself through eb(), and seven entities point back to it.
        modelBuilder.Entity(StringTable.Ed(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            // Iq() and IT() default to 1, IU() to 4 and IW() to 6. A row inserted without these
            // columns takes those values.
            b.Property<int>(StringTable.Iq()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(1);
            b.Property<int?>(StringTable.em()).HasColumnType(StringTable.el());
            b.Property<decimal>(StringTable.IR()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
            b.Property<decimal>(StringTable.Ir()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
            b.Property<string>(StringTable.IS()).IsRequired().HasColumnType("TEXT");
            b.Property<int?>(StringTable.eq()).HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
            b.Property<string>(StringTable.Is()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.Cy());
            b.Property<int>(StringTable.IT()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(1);
            b.Property<string>(StringTable.Fo()).HasMaxLength(32).HasColumnType("TEXT");
            // fv() is a required string here but an int on eP(). Each entity keeps its own type
            // under the same name.
            b.Property<string>(StringTable.fv()).IsRequired().HasColumnType("TEXT");
            b.Property<bool>(StringTable.FP()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
            b.Property<bool>(StringTable.It()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(true);
            b.Property<int>(StringTable.IU()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(4);
            b.Property<int>(StringTable.Iu()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.eL()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.eM()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.EG()).IsRequired().HasColumnType("TEXT");
            b.Property<string>(StringTable.IV()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.CY());
            // The decimal defaults on this entity are 0 for IR(), Ir() and IX(), and 10 for Iv().
            b.Property<decimal>(StringTable.Iv()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(10m);
            b.Property<int?>(StringTable.eb()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.IW()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(6);
            b.Property<string>(StringTable.Iw()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.Cx());
            b.Property<decimal>(StringTable.IX()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
            b.Property<string>(StringTable.Ix()).IsRequired().HasColumnType("TEXT");
            b.Property<bool>(StringTable.Fa()).HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.IY()).HasColumnType("TEXT");
            b.Property<int>(StringTable.Iy()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.eF()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.II());
            b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.em());
            b.HasIndex(StringTable.eq());
            b.HasIndex(StringTable.eb());
            b.ToTable(StringTable.CX(), (string)null);
        });

        // The table name comes from Cz(), the same call that later names Ed()'s collection of
        // these rows.
        modelBuilder.Entity(StringTable.EE(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<decimal>(StringTable.IZ()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
            b.Property<decimal>(StringTable.ep()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
            b.Property<bool>(StringTable.Iz()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
            b.Property<bool>(StringTable.eQ()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
            b.Property<string>(StringTable.Fq()).HasMaxLength(32).HasColumnType("TEXT");
            b.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.eU()).HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.iA()).HasColumnType("TEXT");
            // Required, with a default from Fr(), filled by the database when an insert leaves it
            // out.
            b.Property<string>(StringTable.FR()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.Fr());
            b.Property<int?>(StringTable.ia()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.dX());
            b.HasIndex(StringTable.EB());
            b.ToTable(StringTable.Cz(), (string)null);
        });

        // Uses many of Ed()'s property names, but without their defaults, with caps on IS(), Ef()
        // and EG(), and with a unique index on EG().
        modelBuilder.Entity(StringTable.eP(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            b.Property<int?>(StringTable.em()).HasColumnType(StringTable.el());
            b.Property<decimal>(StringTable.IR()).HasColumnType(StringTable.Ci());
            b.Property<decimal>(StringTable.Ir()).HasColumnType(StringTable.Ci());
            b.Property<string>(StringTable.IS()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
            b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
            b.Property<string>(StringTable.Ef()).IsRequired().HasMaxLength(500).HasColumnType("TEXT");
            b.Property<int>(StringTable.fv()).HasColumnType(StringTable.el());
            b.Property<bool>(StringTable.It()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.IU()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.Iu()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.eL()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.eM()).HasColumnType(StringTable.el());
            b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(100).HasColumnType("TEXT");
            b.Property<int>(StringTable.IW()).HasColumnType(StringTable.el());
            b.Property<int>(StringTable.Iy()).HasColumnType(StringTable.el());
            b.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.em());
            b.HasIndex(StringTable.EG()).IsUnique();
            b.ToTable(StringTable.cA(), (string)null);
        });

        // Cascades from Ed() and is the principal for ET() rows through the iM() collection.
        modelBuilder.Entity(StringTable.Et(), b =>
        {
            b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
            // Rows inserted without this column get 9.
            b.Property<int>(StringTable.iL()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(9);
            b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(64).HasColumnType("TEXT");
            b.Property<string>(StringTable.eF()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
            b.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());
            b.HasKey(StringTable.Ee());
            b.HasIndex(StringTable.EB());
            b.ToTable(StringTable.ca(), (string)null);
        });

        // From here on, each block adds foreign keys to an entity declared above. The principal
        // types and foreign-key properties it names already exist in the model with the types
        // given there.
        modelBuilder.Entity(StringTable.Eo(), b =>
        {
            // Required cascade: deleting an EP() row deletes its Eo() rows, seeded ones included.
            // ie() is the collection on EP() that holds them.
            b.HasOne(StringTable.EP(), StringTable.iE()).WithMany(StringTable.ie()).HasForeignKey(StringTable.En()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            b.Navigation(StringTable.iE());
        });

        modelBuilder.Entity(StringTable.et(), b =>
        {
            // Required cascade from eT(), whose Js() collection lists these rows.
            b.HasOne(StringTable.eT(), StringTable.JS()).WithMany(StringTable.Js()).HasForeignKey(StringTable.eq()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            b.Navigation(StringTable.JS());
        });

        modelBuilder.Entity(StringTable.Ew(), b =>
        {
            // Restrict makes the database refuse to delete an Ec() row while any Ew() row
            // references it through Eu(). The optional Ev() link on the next line has the same
            // rule.
            b.HasOne(StringTable.Ec(), StringTable.iq()).WithMany().HasForeignKey(StringTable.Eu()).OnDelete(DeleteBehavior.Restrict).IsRequired();
            b.HasOne(StringTable.Ec(), StringTable.iR()).WithMany().HasForeignKey(StringTable.Ev()).OnDelete(DeleteBehavior.Restrict);
            // Deleting an Ed() row, by contrast, removes its Ew() rows, and through Ff() below
            // that removal continues further.
            b.HasOne(StringTable.Ed(), StringTable.Hq()).WithMany().HasForeignKey(StringTable.EB()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            b.Navigation(StringTable.iq());
            b.Navigation(StringTable.iR());
            b.Navigation(StringTable.Hq());
        });

        modelBuilder.Entity(StringTable.eA(), b =>
        {
            // Required cascade: deleting a player row in Ec() removes its eA() rows.
            b.HasOne(StringTable.Ec(), StringTable.HQ()).WithMany().HasForeignKey(StringTable.dX()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            b.Navigation(StringTable.HQ());
        });

        modelBuilder.Entity(StringTable.ED(), b =>
        {
            // The iB() collection on Ec() is the other side of this cascade.
            b.HasOne(StringTable.Ec(), StringTable.HQ()).WithMany(StringTable.iB()).HasForeignKey(StringTable.dX()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            b.Navigation(StringTable.HQ());
        });

        modelBuilder.Entity(StringTable.ef(), b =>
        {
            // Deleting an Ed() row sets eb() to null on ef() rows that merely point to it, but
            // deletes ef() rows whose required ec() points to it.
            b.HasOne(StringTable.Ed(), StringTable.Je()).WithMany().HasForeignKey(StringTable.eb()).OnDelete(DeleteBehavior.SetNull);
            b.HasOne(StringTable.Ed(), StringTable.JF()).WithMany().HasForeignKey(StringTable.ec()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            b.Navigation(StringTable.Je());
            b.Navigation(StringTable.JF());
        });

        modelBuilder.Entity(StringTable.eG(), b =>
        {
            b.HasOne(StringTable.Ec(), StringTable.HQ()).WithMany().HasForeignKey(StringTable.dX()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            // eG() cascades from ef(), which in turn cascades from Ed() through ec(). Deleting an
            // Ed() row can therefore remove eG() rows two steps away.
            b.HasOne(StringTable.ef(), StringTable.Jf()).WithMany().HasForeignKey(StringTable.eE()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            b.Navigation(StringTable.HQ());
            b.Navigation(StringTable.Jf());
        });

        modelBuilder.Entity(StringTable.eJ(), b =>
        {
            // Required cascade from Ed() through EB().
            b.HasOne(StringTable.Ed(), StringTable.Hq()).WithMany().HasForeignKey(StringTable.EB()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            b.Navigation(StringTable.Hq());
        });

        modelBuilder.Entity(StringTable.Ff(), b =>
        {
            // Cascades from both Ew() and Ed(). Because Ew() also cascades from Ed(), deleting an
            // Ed() row reaches Ff() rows both directly and through Ew().
            b.HasOne(StringTable.Ew(), StringTable.DS()).WithMany().HasForeignKey(StringTable.Fb()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            // Restrict blocks deleting an FG() row that any Ff() row still uses.
            b.HasOne(StringTable.FG(), StringTable.JX()).WithMany().HasForeignKey(StringTable.Fc()).OnDelete(DeleteBehavior.Restrict).IsRequired();
            b.HasOne(StringTable.Ed(), StringTable.Hq()).WithMany().HasForeignKey(StringTable.EB()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            b.Navigation(StringTable.DS());
            b.Navigation(StringTable.JX());
            b.Navigation(StringTable.Hq());
        });

        modelBuilder.Entity(StringTable.ET(), b =>
        {
            // Optional link to Ec(): deleting the player row nulls dX() and keeps the ET() row.
            b.HasOne(StringTable.Ec(), StringTable.HQ()).WithMany().HasForeignKey(StringTable.dX()).OnDelete(DeleteBehavior.SetNull);
            // ET() rows cascade from Et(), which cascades from Ed(). Deleting an Ed() row
            // therefore removes both levels.
            b.HasOne(StringTable.Et(), StringTable.il()).WithMany(StringTable.iM()).HasForeignKey(StringTable.ES()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            b.Navigation(StringTable.HQ());
            b.Navigation(StringTable.il());
        });

        modelBuilder.Entity(StringTable.Ed(), b =>
        {
            // No OnDelete is given for this optional link. EF Core's default for optional
            // relationships, ClientSetNull, leaves the database column untouched; only dependents
            // that are tracked get em() nulled.
            b.HasOne(StringTable.EP(), StringTable.JJ()).WithMany().HasForeignKey(StringTable.em());
            // Deleting an eT() row clears eq() on Ed() rows, while the et() rows tied to it are
            // deleted.
            b.HasOne(StringTable.eT(), StringTable.JT()).WithMany().HasForeignKey(StringTable.eq()).OnDelete(DeleteBehavior.SetNull);
            // Self-reference under Restrict: an Ed() row can't be deleted while another Ed() row
            // points to it through eb().
            b.HasOne(StringTable.Ed(), StringTable.Jz()).WithMany().HasForeignKey(StringTable.eb()).OnDelete(DeleteBehavior.Restrict);
            b.Navigation(StringTable.JJ());
            b.Navigation(StringTable.JT());
            b.Navigation(StringTable.Jz());
        });

        modelBuilder.Entity(StringTable.EE(), b =>
        {
            b.HasOne(StringTable.Ec(), StringTable.HQ()).WithMany().HasForeignKey(StringTable.dX()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            // The collection name Cz() matches this entity's table name call, and Ed() registers
            // it as a navigation in the last pass.
            b.HasOne(StringTable.Ed(), StringTable.Hq()).WithMany(StringTable.Cz()).HasForeignKey(StringTable.EB()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            b.Navigation(StringTable.HQ());
            b.Navigation(StringTable.Hq());
        });

        modelBuilder.Entity(StringTable.eP(), b =>
        {
            // Deleting an EP() row nulls em() on eP() rows instead of removing them.
            b.HasOne(StringTable.EP(), StringTable.JJ()).WithMany().HasForeignKey(StringTable.em()).OnDelete(DeleteBehavior.SetNull);
            b.Navigation(StringTable.JJ());
        });

        modelBuilder.Entity(StringTable.Et(), b =>
        {
            // Required cascade from Ed() to Et().
            b.HasOne(StringTable.Ed(), StringTable.Hq()).WithMany().HasForeignKey(StringTable.EB()).OnDelete(DeleteBehavior.Cascade).IsRequired();
            b.Navigation(StringTable.Hq());
        });

        // Each of these closing blocks registers the collection named in a WithMany call above:
        // ie(), Js(), iB(), Cz() and iM(). Every two-sided relationship thus has both navigations
        // in the model.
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
    }
}
