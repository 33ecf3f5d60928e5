/*
 * Defines an EF Core migration that, when applied, runs one raw SQL statement taken from
 * StringTable.fg(), and then records in BuildTargetModel the complete entity model as it stands
 * after that migration. EF Core compares the next scaffolded migration against this target model
 * rather than the live database, so edits here change what later migrations generate. The model is
 * built in three passes over modelBuilder. The first pass sets each entity's properties, keys,
 * indexes and table name, the second sets the relationships with their delete behaviours, and the
 * third sets the collection navigations on principal entities. Most entity, property and table
 * names come from StringTable members, and three entities carry seed rows through HasData, which
 * later migrations turn into inserts, updates or deletes when those rows change.
 */
using System;
using App.Text;
using App.Tournaments;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using GarriRo.Infrastructure.Persistence;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(GarriRoDbContext))]
    [Migration("20261110172356_RetireHandForHandCell")]
    public class RetireHandForHandCell : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Up changes the database only through migrationBuilder.Sql, which queues the text
            // returned by StringTable.fg() as a raw SQL operation executed as written when the
            // migration is applied. EF Core does not parse that text, so nothing the statement
            // does feeds into the model diff. The target model below is declared independently of
            // it.
            migrationBuilder.Sql(StringTable.fg());
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Stores the version of the EF Core tooling that produced this model as an annotation.
            // It is metadata only and creates no schema change.
            modelBuilder.HasAnnotation("ProductVersion", "10.0.7");

            // Configures the entity with literal names rather than StringTable lookups: an
            // auto-assigned Id, a unique RoleKey, a required text payload and an update timestamp.
            // No relationship later in the model refers to it.
            modelBuilder.Entity("GarriRo.Infrastructure.Persistence.Config.AuthRoleGuidanceEntity", b =>
                {
                    // ValueGeneratedOnAdd on the integer key makes EF Core leave Id out of the
                    // INSERT while it still holds 0 and then read back the value the database
                    // assigned. A nonzero Id set in code is inserted as given.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Booleans are kept in an INTEGER column, so the stored value is 0 or 1.
                    b.Property<bool>("IsSystem")
                        .HasColumnType("INTEGER");

                    // IsRequired makes the column NOT NULL. HasMaxLength(200) is model metadata on
                    // a TEXT column, and EF Core does not check length when saving, so the limit
                    // only holds if writers respect it.
                    b.Property<string>("RoleKey")
                        .IsRequired()
                        .HasMaxLength(200)
                        .HasColumnType("TEXT");

                    // DateTime is mapped to a TEXT column, so the provider converts it to and from
                    // a string on every write and read.
                    b.Property<DateTime>("UpdatedUtc")
                        .HasColumnType("TEXT");

                    // The column is required but has no length limit. Nothing in the model checks
                    // what format the text has.
                    b.Property<string>("WorkflowJsonPolicy")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Id alone is the primary key.
                    b.HasKey("Id");

                    // Unique index on RoleKey, so inserting a second row with an existing RoleKey
                    // fails with a constraint error at SaveChanges. Under the default binary
                    // collation, keys that differ only in letter case count as distinct.
                    b.HasIndex("RoleKey")
                        .IsUnique();

                    // The (string)null cast selects the ToTable overload that takes a schema and
                    // passes none, so the table goes in the default schema.
                    b.ToTable("AuthRoleGuidances", (string)null);
                });

            // Entity named by StringTable.Eq() with an Id key and three required scalar columns.
            // It has no index, and it takes part in none of the relationships declared further
            // down.
            modelBuilder.Entity(StringTable.Eq(), b =>
                {
                    // This uses the same auto-assigned integer key pattern as the other entities,
                    // so inserts leave Id at 0 and receive the generated value.
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<bool>(StringTable.@if()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.iG()).HasColumnType("INTEGER");
                    // A required string, so saving with this property null fails the NOT NULL
                    // constraint.
                    b.Property<string>(StringTable.ig()).IsRequired().HasColumnType("TEXT");
                    b.HasKey("Id");
                    // Calling ToTable without the schema argument places the table in the default
                    // schema, the same as the (string)null form used elsewhere.
                    b.ToTable(StringTable.EQ());
                });

            // Entity named by StringTable.Eo() with two nullable and six non-nullable integers, a
            // defaulted flag, and a required foreign key En to the entity configured at 121. It is
            // the only entity here whose seed rows depend on another entity's seed rows.
            modelBuilder.Entity(StringTable.Eo(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    // int? columns accept NULL. The plain int columns below are NOT NULL and store
                    // 0 when code never sets them.
                    b.Property<int?>(StringTable.Ek()).HasColumnType("INTEGER");
                    b.Property<int?>(StringTable.EL()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.El()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.EM()).HasColumnType("INTEGER");
                    // For a bool with a database default and ValueGeneratedOnAdd, EF Core treats
                    // false as not set and omits the column from the INSERT. Because the default
                    // is also false, the stored value matches what code set either way.
                    b.Property<bool>(StringTable.id()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                    b.Property<int>(StringTable.Em()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.EN()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.En()).HasColumnType("INTEGER");
                    b.HasKey("Id");
                    // Non-unique index on En, the foreign key of the relationship at 577. Lookups
                    // by parent row and the cascade delete from that parent can use it instead of
                    // scanning the table.
                    b.HasIndex(StringTable.En());
                    b.ToTable(StringTable.Ca(), (string)null);

                    // Seed rows need explicit keys, here Ids 1 to 28. Later migrations match rows
                    // on those Ids, turning a changed value into an UPDATE and a removed row into
                    // a DELETE. The rows form three runs by their last argument (1, 2, 3), each
                    // with a constant third argument (8, 12, 15) and a fifth argument counting up
                    // from 1. In every row the sixth argument is half the second: row 9 passes 200
                    // and 100, and row 22 passes 250 and 125.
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

            // Entity named by StringTable.EP(). It is the principal for the Eo rows (577), for Ed
            // through em (751) and for eP (802), and it seeds three rows.
            modelBuilder.Entity(StringTable.EP(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    // A non-nullable DateTime, so new rows store DateTime.MinValue in text form if
                    // code never sets it.
                    b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                    // For a required string with a database default, the CLR default is null. An
                    // insert that leaves Ef null therefore has the column omitted and receives the
                    // value of StringTable.aD() instead of failing NOT NULL.
                    b.Property<string>(StringTable.Ef()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.aD());
                    b.Property<string>(StringTable.EG()).IsRequired().HasColumnType("TEXT");
                    b.Property<DateTime>("UpdatedUtc").HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.ToTable(StringTable.CC(), (string)null);

                    // Seeds Ids 1, 2 and 3, and the Eo seed rows carry 1 to 3 as their last
                    // argument. Because En on Eo is a required foreign key to this entity with
                    // cascade delete, deleting one of these rows also deletes every Eo row that
                    // points to it. The seeded timestamps use DateTimeKind.Unspecified, so they
                    // carry no UTC or local marker.
                    b.HasData(
                        new TournamentSeries<int, DateTime, string, string, DateTime>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CD(), StringTable.Cc(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                        new TournamentSeries<int, DateTime, string, string, DateTime>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CE(), StringTable.Cd(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                        new TournamentSeries<int, DateTime, string, string, DateTime>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CF(), StringTable.Ce(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)));
                });

            // Entity named by StringTable.FN(), with a unique EG. Most of its property names and
            // defaults also appear on the entity at 189, but FH is capped at 10 characters here
            // and has no limit there.
            modelBuilder.Entity(StringTable.FN(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    // A required string capped at 10 characters in the model. The TEXT column does
                    // not enforce the cap.
                    b.Property<string>(StringTable.Jm()).IsRequired().HasMaxLength(10).HasColumnType("TEXT");
                    // The bool default is false, which matches the CLR default, so leaving the
                    // property unset and setting false store the same value.
                    b.Property<bool>(StringTable.ex()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                    b.Property<int>(StringTable.Fg()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.FH()).HasMaxLength(10).HasColumnType("TEXT");
                    b.Property<int>(StringTable.Fh()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.FI()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.Fi()).HasColumnType("INTEGER");
                    b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                    b.Property<string>(StringTable.eY()).HasMaxLength(80).HasColumnType("TEXT");
                    // A nullable integer, so rows may leave it empty. It is not a foreign key in
                    // this model.
                    b.Property<int?>(StringTable.ey()).HasColumnType("INTEGER");
                    // A required string whose database default comes from StringTable.bA().
                    // Leaving it null on insert stores that default, and Jp on the entity at 189
                    // declares the same default.
                    b.Property<string>(StringTable.Jp()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(10).HasColumnType("TEXT").HasDefaultValue(StringTable.bA());
                    b.Property<bool>(StringTable.eZ()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                    b.Property<int?>(StringTable.FL()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.Fl()).HasMaxLength(10).HasColumnType("TEXT");
                    b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(80).HasColumnType("TEXT");
                    b.Property<DateTime>("UpdatedUtc").HasColumnType("TEXT");
                    b.Property<string>(StringTable.ez()).IsRequired().HasMaxLength(10).HasColumnType("TEXT");
                    b.HasKey("Id");
                    // Unique index on EG, so two rows with the same EG value cannot coexist, and
                    // the second insert fails at SaveChanges.
                    b.HasIndex(StringTable.EG()).IsUnique();
                    b.ToTable(StringTable.Ch(), (string)null);
                });

            // Entity named by StringTable.Fn() with timestamps, an integer, a required text of up
            // to 500 characters and a decimal mapped to TEXT. It has no indexes and no
            // relationships.
            modelBuilder.Entity(StringTable.Fn(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                    b.Property<int>(StringTable.Jy()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.JZ()).IsRequired().HasMaxLength(500).HasColumnType("TEXT");
                    b.Property<DateTime>("UpdatedUtc").HasColumnType("TEXT");
                    b.Property<decimal>("WorkflowJsonPolicy").HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.ToTable(StringTable.Cf(), (string)null);
                });

            // Entity named by StringTable.eT(), the principal of the et rows (588) and of the
            // optional link from Ed through eq (755). Its EG name is unique.
            modelBuilder.Entity(StringTable.eT(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<string>(StringTable.eV()).HasMaxLength(500).HasColumnType("TEXT");
                    // A required string of up to 20 characters whose database default comes from
                    // StringTable.eW() when code leaves it null.
                    b.Property<string>(StringTable.ev()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(20).HasColumnType("TEXT").HasDefaultValue(StringTable.eW());
                    // A double with database default 1.0. EF Core treats 0.0 as not set, so a
                    // value of exactly 0 assigned in code is left out of the INSERT and the row
                    // stores 1.0. Only a later update keeps a 0.
                    b.Property<double>(StringTable.ew()).ValueGeneratedOnAdd().HasColumnType(StringTable.eX()).HasDefaultValue(1.0);
                    b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                    // The default false matches the CLR default, so an unset property and an
                    // explicit false both store 0.
                    b.Property<bool>(StringTable.JM()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                    b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(100).HasColumnType("TEXT");
                    b.Property<DateTime>("UpdatedUtc").HasColumnType("TEXT");
                    b.HasKey("Id");
                    // Unique index on EG; a duplicate EG is rejected by the database.
                    b.HasIndex(StringTable.EG()).IsUnique();
                    b.ToTable(StringTable.CG(), (string)null);
                });

            // Entity named by StringTable.et(). It has a required foreign key eq to eT with
            // cascade delete (588), a nullable Fk column, and several integer, boolean and string
            // settings with database defaults.
            modelBuilder.Entity(StringTable.et(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<string>(StringTable.Jm()).IsRequired().HasMaxLength(10).HasColumnType("TEXT");
                    b.Property<bool>(StringTable.ex()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                    b.Property<int>(StringTable.Fg()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.FH()).HasColumnType("TEXT");
                    b.Property<int>(StringTable.Fh()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.FI()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.Fi()).HasColumnType("INTEGER");
                    // Fk is nullable and indexed at 221, but no relationship in this model uses
                    // it, so the database does not check that its value matches any row.
                    b.Property<int?>(StringTable.Fk()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.eq()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.JN()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.Jn()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.JO()).HasMaxLength(200).HasColumnType("TEXT");
                    // Required and capped at 40 characters. Unlike Jp at 208, it has no default,
                    // so code must supply it.
                    b.Property<string>(StringTable.Jo()).IsRequired().HasMaxLength(40).HasColumnType("TEXT");
                    b.Property<string>(StringTable.eY()).HasMaxLength(80).HasColumnType("TEXT");
                    // Integer default 100. EF Core treats 0 as not set, so a row saved with 0
                    // stores 100 instead.
                    b.Property<int>(StringTable.JP()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(100);
                    b.Property<int?>(StringTable.ey()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.Jp()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(10).HasColumnType("TEXT").HasDefaultValue(StringTable.bA());
                    b.Property<bool>(StringTable.eZ()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                    b.Property<int?>(StringTable.FL()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.Fl()).HasMaxLength(10).HasColumnType("TEXT");
                    b.Property<string>(StringTable.JQ()).HasMaxLength(100).HasColumnType("TEXT");
                    b.Property<int>(StringTable.Jq()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.JR()).HasColumnType("INTEGER");
                    b.Property<bool>(StringTable.FJ()).HasColumnType("INTEGER");
                    // Bool default true. Because false is the CLR default, EF Core omits a false
                    // value on insert and the row stores true. A false only persists through a
                    // later update.
                    b.Property<bool>(StringTable.Jr()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(true);
                    b.Property<int>(StringTable.Fj()).HasColumnType("INTEGER");
                    // Integer default 10; as at 206, an explicit 0 on insert becomes 10.
                    b.Property<int>(StringTable.FO()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(10);
                    b.Property<string>(StringTable.ez()).IsRequired().HasMaxLength(10).HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.HasIndex(StringTable.Fk());
                    // Index on eq, the foreign key to eT. It supports the cascade from eT at 588
                    // and queries by parent.
                    b.HasIndex(StringTable.eq());
                    b.ToTable(StringTable.Cg(), (string)null);
                });

            // Entity named by StringTable.Ew(). It links two Ec rows through Eu (required) and Ev
            // (optional), and belongs to an Ed row through EB. Ff rows hang off it through Fb.
            modelBuilder.Entity(StringTable.Ew(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    // The column type comes from StringTable.Ci(), the same string used for most
                    // other money-like decimals in this model, so changing it affects all of them
                    // in the next diff.
                    b.Property<decimal>(StringTable.io()).HasColumnType(StringTable.Ci());
                    b.Property<decimal>(StringTable.iP()).HasColumnType(StringTable.Ci());
                    b.Property<int>(StringTable.Eu()).HasColumnType("INTEGER");
                    // Ev is nullable, which makes the second Ec relationship at 605 optional while
                    // the first through Eu is required.
                    b.Property<int?>(StringTable.Ev()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.ip()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.iQ()).HasColumnType("INTEGER");
                    // The name IQ is reused at 350 with a 500-character cap. Each entity's limit
                    // is independent.
                    b.Property<string>(StringTable.IQ()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
                    b.Property<DateTime>(StringTable.eh()).HasColumnType("TEXT");
                    b.Property<int>(StringTable.EB()).HasColumnType("INTEGER");
                    b.HasKey("Id");
                    // One index per foreign key column (Eu, Ev, EB), matching the three
                    // relationships at 599, 605 and 610. The Restrict checks and cascades on those
                    // keys can use them.
                    b.HasIndex(StringTable.Eu());
                    b.HasIndex(StringTable.Ev());
                    b.HasIndex(StringTable.EB());
                    b.ToTable(StringTable.CI(), (string)null);
                });

            // Entity named by StringTable.eA(), a dependent of Ec through dX with cascade delete
            // (625), holding a timestamp, a decimal and several integers.
            modelBuilder.Entity(StringTable.eA(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<DateTime>(StringTable.iT()).HasColumnType("TEXT");
                    b.Property<int>(StringTable.it()).HasColumnType("INTEGER");
                    // A required string of up to 20 characters. It is the leading column of the
                    // composite index at 258.
                    b.Property<string>(StringTable.Ex()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
                    b.Property<int>(StringTable.dX()).HasColumnType("INTEGER");
                    b.Property<decimal>(StringTable.fR()).HasColumnType(StringTable.Ci());
                    b.Property<int>(StringTable.EY()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.iU()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.fr()).HasColumnType("INTEGER");
                    b.HasKey("Id");
                    // Index on dX, the foreign key to Ec, used when an Ec row is deleted and its
                    // eA rows cascade.
                    b.HasIndex(StringTable.dX());
                    // Composite index with Ex first. It serves filters on Ex alone or on Ex
                    // together with EY, but not on EY alone.
                    b.HasIndex(StringTable.Ex(), StringTable.EY());
                    b.ToTable(StringTable.CJ(), (string)null);
                });

            // Entity named by StringTable.ea(), with decimal columns, required strings, an indexed
            // boolean and timestamps. No relationship refers to it.
            modelBuilder.Entity(StringTable.ea(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<decimal>(StringTable.iu()).HasColumnType(StringTable.Ci());
                    // This decimal uses the column type from StringTable.CK(), unlike the Ci()
                    // type on its neighbours.
                    b.Property<decimal>(StringTable.iV()).HasColumnType(StringTable.CK());
                    b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                    b.Property<string>(StringTable.iv()).IsRequired().HasColumnType("TEXT");
                    b.Property<decimal>(StringTable.iW()).HasColumnType(StringTable.Ci());
                    b.Property<bool>(StringTable.Ez()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(100).HasColumnType("TEXT");
                    b.Property<DateTime>("UpdatedUtc").HasColumnType("TEXT");
                    b.Property<decimal>(StringTable.iw()).HasColumnType(StringTable.Ci());
                    b.HasKey("Id");
                    // Index on the boolean Ez column, whose only values are 0 and 1.
                    b.HasIndex(StringTable.Ez());
                    b.ToTable(StringTable.Cj(), (string)null);
                });

            // Entity named by StringTable.fe(), a dependent of Ed through EB with cascade delete
            // (636). It has a decimal, a nullable timestamp and two nullable integers.
            modelBuilder.Entity(StringTable.fe(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<decimal>(StringTable.jB()).HasColumnType(StringTable.Ci());
                    b.Property<DateTime?>(StringTable.jb()).HasColumnType("TEXT");
                    // This Eu is nullable here, and no relationship is declared for it on this
                    // entity, unlike the required Eu on Ew at 599, so the database does not check
                    // it against Ec.
                    b.Property<int?>(StringTable.Eu()).HasColumnType("INTEGER");
                    b.Property<bool>(StringTable.jC()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.fd()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.EB()).HasColumnType("INTEGER");
                    b.Property<int?>(StringTable.jc()).HasColumnType("INTEGER");
                    b.HasKey("Id");
                    // Composite index (EB, fd): lookups of one Ed row's fe rows by fd use both
                    // columns, and lookups by EB alone use its prefix.
                    b.HasIndex(StringTable.EB(), StringTable.fd());
                    b.ToTable(StringTable.Ck(), (string)null);
                });

            // Entity named by StringTable.Ep(), with required text columns, two of them defaulted,
            // an integer EH and timestamps. It seeds three rows and takes part in no relationship.
            modelBuilder.Entity(StringTable.Ep(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                    b.Property<string>(StringTable.Ef()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.aD());
                    // Default from StringTable.CY(). Two of the three seed rows below also pass
                    // CY(), while the third passes Ej().
                    b.Property<string>(StringTable.EJ()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.CY());
                    b.Property<string>(StringTable.EG()).IsRequired().HasColumnType("TEXT");
                    // A non-nullable int with no default, so seed rows and inserts must supply it;
                    // an unset property is stored as 0.
                    b.Property<int>(StringTable.EH()).HasColumnType("INTEGER");
                    b.Property<DateTime>("UpdatedUtc").HasColumnType("TEXT");
                    b.Property<string>(StringTable.Eh()).IsRequired().HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.ToTable(StringTable.CL(), (string)null);

                    // Seeds Ids 1 to 3. The sixth argument is 10, 5 and 8 for the three rows, and
                    // each row passes its own StringTable values for the text columns. As at 90, a
                    // later change to these values becomes an UPDATE in the next migration.
                    b.HasData(
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CO(), StringTable.CY(), StringTable.Cn(), 10, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EI()),
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CP(), StringTable.CY(), StringTable.Co(), 5, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.Ei()),
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CQ(), StringTable.Ej(), StringTable.Cp(), 8, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EK()));
                });

            // Entity named by StringTable.Ec(), principal for eA, ED, eG, EE, ET and twice for Ew.
            // Its columns mix nullable timestamps and amounts, defaulted strings and decimals, a
            // filtered unique index and a two-column index.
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
                    // HasPrecision(18, 2) is model metadata on a TEXT column, and the column
                    // itself imposes no scale on what is stored.
                    b.Property<decimal?>(StringTable.FS()).HasPrecision(18, 2).HasColumnType("TEXT");
                    b.Property<int?>(StringTable.Fs()).HasColumnType("INTEGER");
                    b.Property<DateTime?>(StringTable.FT()).HasColumnType("TEXT");
                    b.Property<decimal?>(StringTable.Ft()).HasPrecision(18, 2).HasColumnType("TEXT");
                    b.Property<bool>(StringTable.FU()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                    b.Property<string>(StringTable.Fu()).HasMaxLength(500).HasColumnType("TEXT");
                    b.Property<string>(StringTable.dz()).IsRequired().HasMaxLength(100).HasColumnType("TEXT");
                    // A required string with no length cap and a default from StringTable.Fv()
                    // when left null on insert.
                    b.Property<string>(StringTable.FV()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.Fv());
                    // Capped at 5 characters in the model, with a default from StringTable.CS()
                    // applied when the property is left null.
                    b.Property<string>(StringTable.In()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(5).HasColumnType("TEXT").HasDefaultValue(StringTable.CS());
                    b.Property<string>(StringTable.IO()).HasMaxLength(100).HasColumnType("TEXT");
                    b.Property<string>(StringTable.Io()).HasMaxLength(2000).HasColumnType("TEXT");
                    b.Property<string>(StringTable.eF()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.IH());
                    // The decimal default 0m equals the CLR default, so leaving it unset and
                    // setting 0 store the same value.
                    b.Property<decimal>(StringTable.IP()).ValueGeneratedOnAdd().HasPrecision(18, 2).HasColumnType("TEXT").HasDefaultValue(0m);
                    b.Property<decimal>(StringTable.Ip()).ValueGeneratedOnAdd().HasPrecision(18, 2).HasColumnType("TEXT").HasDefaultValue(0m);
                    b.Property<DateTime>("UpdatedUtc").HasColumnType("TEXT");
                    b.HasKey("Id");
                    // A unique index limited by the filter text from StringTable.Cs(). Only rows
                    // that match the filter take part in the uniqueness check, so rows outside it
                    // may repeat a dY value.
                    b.HasIndex(StringTable.dY()).IsUnique().HasFilter(StringTable.Cs());
                    // Composite index on the two required strings dZ and dz, usable for lookups on
                    // dZ alone or on both.
                    b.HasIndex(StringTable.dZ(), StringTable.dz());
                    b.ToTable(StringTable.Cr(), (string)null);
                });

            // Entity named by StringTable.ED(), a dependent of Ec through dX with cascade delete.
            // Ec exposes it as the collection iB (647, 833).
            modelBuilder.Entity(StringTable.ED(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<DateTime?>(StringTable.Il()).HasColumnType("TEXT");
                    b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                    b.Property<int>(StringTable.dX()).HasColumnType("INTEGER");
                    // This IQ is required with a 500-character cap, while Ew's IQ at 235 is capped
                    // at 20.
                    b.Property<string>(StringTable.IQ()).IsRequired().HasMaxLength(500).HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.HasIndex(StringTable.dX());
                    b.ToTable(StringTable.Cq(), (string)null);
                });

            // Entity named by StringTable.ef(), with two foreign keys to Ed: eb is optional and
            // nulled on delete (658), and ec is required and cascades (663). eG rows depend on it
            // through eE.
            modelBuilder.Entity(StringTable.ef(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<bool>(StringTable.JA()).HasColumnType("INTEGER");
                    b.Property<bool>(StringTable.Ja()).HasColumnType("INTEGER");
                    b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                    b.Property<string>(StringTable.JB()).HasMaxLength(200).HasColumnType("TEXT");
                    // eb is nullable, which is what allows the SetNull delete behaviour at 658 to
                    // clear it.
                    b.Property<int?>(StringTable.eb()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.ec()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.Jb()).HasColumnType("INTEGER");
                    b.Property<decimal>(StringTable.JC()).HasColumnType(StringTable.Ci());
                    // A required string of up to 20 characters with no default, so every insert
                    // must set it.
                    b.Property<string>(StringTable.ei()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.HasIndex(StringTable.eb());
                    b.HasIndex(StringTable.ec());
                    b.ToTable(StringTable.CT(), (string)null);
                });

            // Entity named by StringTable.eG(), a dependent of both Ec (dX) and ef (eE), each with
            // cascade delete. It also has a required eF string and a decimal mapped with Ci().
            modelBuilder.Entity(StringTable.eG(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<DateTime>(StringTable.Jc()).HasColumnType("TEXT");
                    b.Property<string>(StringTable.Io()).HasMaxLength(500).HasColumnType("TEXT");
                    b.Property<int>(StringTable.dX()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.eE()).HasColumnType("INTEGER");
                    // The same name eF is required and capped at 20 here, but has database
                    // defaults on Ec (334) and Ed (493).
                    b.Property<string>(StringTable.eF()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
                    b.Property<DateTime?>(StringTable.JD()).HasColumnType("TEXT");
                    b.Property<int?>(StringTable.Jd()).HasColumnType("INTEGER");
                    b.Property<decimal>("WorkflowJsonPolicy").HasColumnType(StringTable.Ci());
                    b.HasKey("Id");
                    b.HasIndex(StringTable.dX());
                    b.HasIndex(StringTable.eE());
                    // Index on the required eF column, separate from the two foreign key indexes
                    // above it.
                    b.HasIndex(StringTable.eF());
                    b.ToTable(StringTable.Cv(), (string)null);
                });

            // Entity named by StringTable.eJ(), a dependent of Ed through EB with cascade delete
            // (695), with required text fields and a timestamp eh.
            modelBuilder.Entity(StringTable.eJ(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<string>(StringTable.JH()).IsRequired().HasColumnType("TEXT");
                    b.Property<int>(StringTable.iQ()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.Io()).HasMaxLength(500).HasColumnType("TEXT");
                    // A required string capped at 64 characters.
                    b.Property<string>(StringTable.Jh()).IsRequired().HasMaxLength(64).HasColumnType("TEXT");
                    b.Property<DateTime>(StringTable.eh()).HasColumnType("TEXT");
                    b.Property<int>(StringTable.EB()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.ei()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.HasIndex(StringTable.EB());
                    b.HasIndex(StringTable.ei());
                    // Composite (EB, eh) index for queries that select one Ed row's eJ rows and
                    // filter or order them by the timestamp eh.
                    b.HasIndex(StringTable.EB(), StringTable.eh());
                    b.ToTable(StringTable.Ct(), (string)null);
                });

            // Entity named by StringTable.Ff(). It ties one Ew row (Fb) to an FG row (Fc) within
            // an Ed row (EB) and records an integer dX and a timestamp JW.
            modelBuilder.Entity(StringTable.Ff(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<int>(StringTable.Fb()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.Fc()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.dX()).HasColumnType("INTEGER");
                    b.Property<DateTime>(StringTable.JW()).HasColumnType("TEXT");
                    b.Property<int>(StringTable.EB()).HasColumnType("INTEGER");
                    b.HasKey("Id");
                    // Unique index on Fb, so each Ew row can have at most one Ff row even though
                    // the relationship at 706 is declared with WithMany. A second Ff for the same
                    // Ew fails on insert.
                    b.HasIndex(StringTable.Fb()).IsUnique();
                    b.HasIndex(StringTable.Fc());
                    // Composite indexes (EB, Fc) and (EB, dX) support lookups inside one Ed row by
                    // either column.
                    b.HasIndex(StringTable.EB(), StringTable.Fc());
                    b.HasIndex(StringTable.EB(), StringTable.dX());
                    b.ToTable(StringTable.CU(), (string)null);
                });

            // Entity named by StringTable.FG(), referenced by Ff through Fc with Restrict (712),
            // holding a required name, a required 260-character text and an indexed integer FF.
            modelBuilder.Entity(StringTable.FG(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                    b.Property<string>(StringTable.Ef()).HasMaxLength(500).HasColumnType("TEXT");
                    // Bool default true. EF Core omits a false value on insert, so new rows start
                    // with Ez true unless a later update sets it false.
                    b.Property<bool>(StringTable.Ez()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(true);
                    b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(120).HasColumnType("TEXT");
                    b.Property<int>(StringTable.FF()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.Jw()).IsRequired().HasMaxLength(260).HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.HasIndex(StringTable.Ez());
                    b.HasIndex(StringTable.FF());
                    b.ToTable(StringTable.Cu(), (string)null);
                });

            // Entity named by StringTable.ET(), a dependent of Et through ES with cascade delete.
            // It optionally points at Ec through the nullable dX, which is nulled on delete (733).
            modelBuilder.Entity(StringTable.ET(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<bool>(StringTable.ij()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                    b.Property<bool>(StringTable.iK()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                    // dX is nullable here, unlike most other dX columns, which lets the SetNull
                    // behaviour at 733 keep ET rows when their Ec row is deleted.
                    b.Property<int?>(StringTable.dX()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.ia()).HasColumnType("INTEGER");
                    // The integer default 0 matches the CLR default, so an unset property and an
                    // explicit 0 store the same value.
                    b.Property<int>(StringTable.ik()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(0);
                    b.Property<int>(StringTable.ES()).HasColumnType("INTEGER");
                    b.HasKey("Id");
                    b.HasIndex(StringTable.dX());
                    b.HasIndex(StringTable.ES());
                    b.ToTable(StringTable.CV(), (string)null);
                });

            // Entity named by StringTable.Ed(), the principal for most dependents in this model
            // through their EB columns, and for itself through eb. It also points optionally at EP
            // (em) and eT (eq).
            modelBuilder.Entity(StringTable.Ed(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    // Integer default 1. EF Core treats 0 as not set, so an explicit 0 on insert
                    // becomes 1.
                    b.Property<int>(StringTable.Iq()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(1);
                    b.Property<int?>(StringTable.em()).HasColumnType("INTEGER");
                    // Decimal default 50m. A value of exactly 0m set in code is treated as not set
                    // and the row stores 50. The same rule gives 10m at 479.
                    b.Property<decimal>(StringTable.fb()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(50m);
                    b.Property<decimal>(StringTable.IR()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                    b.Property<decimal>(StringTable.Ir()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                    b.Property<string>(StringTable.IS()).IsRequired().HasColumnType("TEXT");
                    b.Property<int?>(StringTable.eq()).HasColumnType("INTEGER");
                    b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                    // A required string with a default from StringTable.Cy(). Leaving it null on
                    // insert stores that default instead of failing NOT NULL.
                    b.Property<string>(StringTable.Is()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.Cy());
                    b.Property<int>(StringTable.IT()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(1);
                    b.Property<decimal>(StringTable.fC()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                    b.Property<string>(StringTable.Fo()).HasMaxLength(32).HasColumnType("TEXT");
                    // A required string here. The entity at 538 has a property of the same name
                    // typed as int.
                    b.Property<string>(StringTable.fv()).IsRequired().HasColumnType("TEXT");
                    b.Property<bool>(StringTable.FP()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                    // Bool default true. An explicit false is left out of the INSERT, so new rows
                    // store true.
                    b.Property<bool>(StringTable.It()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(true);
                    // Integer defaults 4 here, 6 at 483 and 1 at 467. In each case a 0 set in code
                    // is replaced by the default on insert.
                    b.Property<int>(StringTable.IU()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(4);
                    b.Property<int>(StringTable.Iu()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.eL()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.eM()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.EG()).IsRequired().HasColumnType("TEXT");
                    b.Property<string>(StringTable.IV()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.CY());
                    b.Property<decimal>(StringTable.Iv()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(10m);
                    // eb is nullable and is the self-referencing key to another Ed row (760). Null
                    // means no such link.
                    b.Property<int?>(StringTable.eb()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.Fy()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.FZ()).IsRequired().HasColumnType("TEXT");
                    b.Property<int>(StringTable.IW()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(6);
                    b.Property<int>(StringTable.fA()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.FW()).IsRequired().HasColumnType("TEXT");
                    b.Property<string>(StringTable.Iw()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.Cx());
                    b.Property<decimal>(StringTable.IX()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                    b.Property<int>(StringTable.Fw()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.Ix()).IsRequired().HasColumnType("TEXT");
                    b.Property<bool>(StringTable.Fa()).HasColumnType("INTEGER");
                    b.Property<DateTime>(StringTable.IY()).HasColumnType("TEXT");
                    b.Property<int>(StringTable.Iy()).HasColumnType("INTEGER");
                    // Default from StringTable.II() for the required eF string when code leaves it
                    // null.
                    b.Property<string>(StringTable.eF()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.II());
                    b.Property<DateTime>("UpdatedUtc").HasColumnType("TEXT");
                    b.HasKey("Id");
                    // One index per optional foreign key (em, eq, eb), supporting the
                    // relationships at 751, 755 and 760.
                    b.HasIndex(StringTable.em());
                    b.HasIndex(StringTable.eq());
                    b.HasIndex(StringTable.eb());
                    b.ToTable(StringTable.CX(), (string)null);
                });

            // Entity named by StringTable.fF(), with no Id of its own. It holds two flags, an int,
            // a long and a timestamp for one Ed row.
            modelBuilder.Entity(StringTable.fF(), b =>
                {
                    // EB is the whole key and also the foreign key to Ed (774), so a row exists
                    // only for an existing Ed row and at most once per Ed row.
                    b.Property<int>(StringTable.EB()).HasColumnType("INTEGER");
                    b.Property<bool>(StringTable.jE()).HasColumnType("INTEGER");
                    b.Property<bool>(StringTable.je()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.jF()).HasColumnType("INTEGER");
                    // A long in an INTEGER column, which holds the full 64-bit range.
                    b.Property<long>(StringTable.jf()).HasColumnType("INTEGER");
                    b.Property<DateTime>(StringTable.jG()).HasColumnType("TEXT");
                    // EB is not ValueGeneratedOnAdd, so code must set it to the owning Ed row's Id
                    // before inserting. There is no navigation that could fill it in.
                    b.HasKey(StringTable.EB());
                    b.ToTable(StringTable.CW(), (string)null);
                });

            // Entity named by StringTable.EE(), a dependent of Ec (dX) and of Ed (EB), both with
            // cascade delete. Ed exposes it as a collection (789).
            modelBuilder.Entity(StringTable.EE(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<decimal>(StringTable.IZ()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                    // This decimal has no default, unlike its neighbours IZ and ep, so an unset
                    // value is stored as 0.
                    b.Property<decimal>(StringTable.ff()).HasColumnType("TEXT");
                    b.Property<decimal>(StringTable.ep()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                    b.Property<int?>(StringTable.Fx()).HasColumnType("INTEGER");
                    b.Property<bool>(StringTable.Iz()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                    b.Property<bool>(StringTable.eQ()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                    b.Property<string>(StringTable.Fq()).HasMaxLength(32).HasColumnType("TEXT");
                    b.Property<int>(StringTable.dX()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.FY()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.eU()).HasColumnType("INTEGER");
                    b.Property<DateTime>(StringTable.iA()).HasColumnType("TEXT");
                    // A required string defaulting to StringTable.Fr() when left null on insert.
                    b.Property<string>(StringTable.FR()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.Fr());
                    b.Property<int?>(StringTable.ia()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.EB()).HasColumnType("INTEGER");
                    b.Property<decimal>(StringTable.fG()).HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.HasIndex(StringTable.dX());
                    b.HasIndex(StringTable.EB());
                    b.ToTable(StringTable.Cz(), (string)null);
                });

            // Entity named by StringTable.eP(). Many of its property names match Ed's, but it
            // declares no database defaults, so every value comes from code. Its EG is unique, and
            // em is nulled when the referenced EP row is deleted.
            modelBuilder.Entity(StringTable.eP(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<int?>(StringTable.em()).HasColumnType("INTEGER");
                    b.Property<decimal>(StringTable.IR()).HasColumnType(StringTable.Ci());
                    b.Property<decimal>(StringTable.Ir()).HasColumnType(StringTable.Ci());
                    b.Property<string>(StringTable.IS()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
                    b.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                    b.Property<string>(StringTable.Ef()).IsRequired().HasMaxLength(500).HasColumnType("TEXT");
                    // fv is an int here but a required string on Ed (470), so values cannot move
                    // between the two without conversion.
                    b.Property<int>(StringTable.fv()).HasColumnType("INTEGER");
                    b.Property<bool>(StringTable.It()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.IU()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.Iu()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.eL()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.eM()).HasColumnType("INTEGER");
                    b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(100).HasColumnType("TEXT");
                    b.Property<int>(StringTable.IW()).HasColumnType("INTEGER");
                    b.Property<int>(StringTable.Iy()).HasColumnType("INTEGER");
                    b.Property<DateTime>("UpdatedUtc").HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.HasIndex(StringTable.em());
                    // Unique index on EG; inserting a second row with the same EG fails.
                    b.HasIndex(StringTable.EG()).IsUnique();
                    b.ToTable(StringTable.cA(), (string)null);
                });

            // Entity named by StringTable.Et(), a dependent of Ed through EB (810) and principal
            // of ET through ES (738), exposed as the collection iM.
            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    // Integer default 9. An explicit 0 on insert is replaced by 9.
                    b.Property<int>(StringTable.iL()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(9);
                    b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(64).HasColumnType("TEXT");
                    b.Property<string>(StringTable.eF()).IsRequired().HasMaxLength(20).HasColumnType("TEXT");
                    b.Property<int>(StringTable.EB()).HasColumnType("INTEGER");
                    b.HasKey("Id");
                    b.HasIndex(StringTable.EB());
                    b.ToTable(StringTable.ca(), (string)null);
                });

            // From here on, each block adds relationships. HasOne names the principal entity and
            // this side's navigation, WithMany names the principal's collection (or none), and
            // HasForeignKey names a column declared above.
            modelBuilder.Entity(StringTable.Eo(), b =>
                {
                    // Required cascade from EP to Eo: deleting an EP row deletes its Eo rows,
                    // seeded ones included. IsRequired matches the non-nullable En at 85.
                    b.HasOne(StringTable.EP(), StringTable.iE())
                        .WithMany(StringTable.ie())
                        .HasForeignKey(StringTable.En())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Navigation registers the navigation property in the model; it adds no
                    // constraint of its own.
                    b.Navigation(StringTable.iE());
                });

            modelBuilder.Entity(StringTable.et(), b =>
                {
                    // Deleting an eT row deletes its et rows. Ed rows that point at the same eT
                    // through eq are only nulled (755).
                    b.HasOne(StringTable.eT(), StringTable.JS())
                        .WithMany(StringTable.Js())
                        .HasForeignKey(StringTable.eq())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.JS());
                });

            modelBuilder.Entity(StringTable.Ew(), b =>
                {
                    // Restrict makes the database refuse to delete an Ec row while any Ew row
                    // points at it through Eu. Those Ew rows must be removed or repointed first.
                    b.HasOne(StringTable.Ec(), StringTable.iq())
                        .WithMany()
                        .HasForeignKey(StringTable.Eu())
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    // A second, optional link to Ec through Ev, also Restrict. The distinct
                    // navigations iq and iR keep EF Core from confusing the two relationships to
                    // the same entity.
                    b.HasOne(StringTable.Ec(), StringTable.iR())
                        .WithMany()
                        .HasForeignKey(StringTable.Ev())
                        .OnDelete(DeleteBehavior.Restrict);

                    // Deleting an Ed row deletes its Ew rows, and through 706 the Ff row attached
                    // to each of them.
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
                    // Deleting an Ec row deletes every eA row whose dX points at it.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.HQ());
                });

            modelBuilder.Entity(StringTable.fe(), b =>
                {
                    // A required cascade from Ed to fe through EB, with no collection on the Ed
                    // side.
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(StringTable.EB())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.Hq());
                });

            modelBuilder.Entity(StringTable.ED(), b =>
                {
                    // Cascade from Ec to ED. WithMany(iB) gives Ec a collection of these rows,
                    // which 833 registers.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany(StringTable.iB())
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.HQ());
                });

            modelBuilder.Entity(StringTable.ef(), b =>
                {
                    // Deleting the Ed row named by eb keeps the ef row and sets eb to NULL.
                    b.HasOne(StringTable.Ed(), StringTable.Je())
                        .WithMany()
                        .HasForeignKey(StringTable.eb())
                        .OnDelete(DeleteBehavior.SetNull);

                    // Deleting the Ed row named by ec deletes the ef row, and through 682 the eG
                    // rows that depend on it.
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
                    // eG rows are removed when either their Ec row (dX) or their ef row (eE) is
                    // deleted.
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
                    // A required cascade from Ed to eJ through EB.
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(StringTable.EB())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.Hq());
                });

            modelBuilder.Entity(StringTable.Ff(), b =>
                {
                    // Deleting an Ew row deletes its Ff row. The unique index on Fb at 418 limits
                    // this side to one row per Ew.
                    b.HasOne(StringTable.Ew(), StringTable.DS())
                        .WithMany()
                        .HasForeignKey(StringTable.Fb())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Restrict: an FG row cannot be deleted while any Ff row references it through
                    // Fc.
                    b.HasOne(StringTable.FG(), StringTable.JX())
                        .WithMany()
                        .HasForeignKey(StringTable.Fc())
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    // Ff is also removed directly when its Ed row is deleted, in addition to the
                    // path through Ew at 610.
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
                    // SetNull on the nullable dX: deleting an Ec row keeps its ET rows and clears
                    // their link.
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.SetNull);

                    // Deleting an Et row deletes its ET rows. Et exposes them as the collection iM
                    // (843).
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
                    // No OnDelete is given, so for the optional em EF Core uses ClientSetNull. EF
                    // Core nulls em only on tracked Ed rows when the EP row is deleted, and the
                    // database constraint rejects the delete while untracked rows still reference
                    // it.
                    b.HasOne(StringTable.EP(), StringTable.JJ())
                        .WithMany()
                        .HasForeignKey(StringTable.em());

                    // Deleting an eT row sets eq to NULL on Ed rows that reference it, leaving
                    // them in place.
                    b.HasOne(StringTable.eT(), StringTable.JT())
                        .WithMany()
                        .HasForeignKey(StringTable.eq())
                        .OnDelete(DeleteBehavior.SetNull);

                    // A self-reference with Restrict: an Ed row cannot be deleted while another Ed
                    // row points at it through eb. Those rows need eb cleared or must be deleted
                    // first.
                    b.HasOne(StringTable.Ed(), StringTable.Jz())
                        .WithMany()
                        .HasForeignKey(StringTable.eb())
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation(StringTable.JJ());

                    b.Navigation(StringTable.JT());

                    b.Navigation(StringTable.Jz());
                });

            modelBuilder.Entity(StringTable.fF(), b =>
                {
                    // A one-to-one link with no navigation on either side. The connection exists
                    // only as the shared EB key, so reaching it needs an explicit query or join on
                    // EB. Deleting the Ed row deletes the fF row.
                    b.HasOne(StringTable.Ed(), null)
                        .WithOne()
                        .HasForeignKey(StringTable.fF(), StringTable.EB())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity(StringTable.EE(), b =>
                {
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Cascade from Ed to EE. The collection on Ed is named by StringTable.Cz(),
                    // the same string 535 uses as this table's name.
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
                    // Deleting an EP row keeps its eP rows and sets their em to NULL.
                    b.HasOne(StringTable.EP(), StringTable.JJ())
                        .WithMany()
                        .HasForeignKey(StringTable.em())
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation(StringTable.JJ());
                });

            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    // Deleting an Ed row deletes its Et rows, and through 738 their ET rows.
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(StringTable.EB())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.Hq());
                });

            // Principal-side collections come last. Each call registers a collection that a
            // WithMany above named, so it appears on its principal in the model.
            modelBuilder.Entity(StringTable.EP(), b =>
                {
                    b.Navigation(StringTable.ie());
                });

            modelBuilder.Entity(StringTable.eT(), b =>
                {
                    // Registers the eT collection named at 588.
                    b.Navigation(StringTable.Js());
                });

            modelBuilder.Entity(StringTable.Ec(), b =>
                {
                    // Registers the Ec collection named at 647.
                    b.Navigation(StringTable.iB());
                });

            modelBuilder.Entity(StringTable.Ed(), b =>
                {
                    // Registers the Ed collection named at 789.
                    b.Navigation(StringTable.Cz());
                });

            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    // Registers the Et collection named at 738.
                    b.Navigation(StringTable.iM());
                });
#pragma warning restore 612, 618
        }
    }
}
