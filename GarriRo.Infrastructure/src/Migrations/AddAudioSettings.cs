/*
 * Defines an Entity Framework Core migration for a SQLite database. Up creates one table with an
 * auto-incrementing integer key, a bool, an int and a required string column, and Down drops that
 * table again. BuildTargetModel runs no SQL; it rebuilds the model as it stands after this step,
 * with entity types, column types, keys, indexes, seed rows and cascading relationships. Up, Down
 * and the matching entity in BuildTargetModel all take the table name from StringTable.EQ(), so
 * the three must stay in step. Table, column and constraint names come from StringTable methods
 * rather than literals.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using App.Text;
using App.Tournaments;
using GarriRo.Infrastructure.Persistence;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
using BlindLevelRow = App.Tournaments.BlindLevelSummary<int, int, int, bool, int, int, int>;
using SeriesRow = App.Tournaments.TournamentSeries<int, System.DateTime, string, string, System.DateTime>;
using RecordRow = App.Tournaments.TournamentRecord2<int, System.DateTime, string, string, string, int, System.DateTime, string>;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <summary>
    /// DbContext ties this migration to GarriRoDbContext. EF Core orders migrations by the
    /// Migration identifier and records that identifier in the history table once Up has run.
    /// </summary>
    [DbContext(typeof(GarriRoDbContext))]
    [Migration("20260407121033_AddAudioSettings")]
    public class AddAudioSettings : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No column builder passes a name, so EF Core names each column after the matching
            // property of the SoundSettings object the lambda returns. Renaming a property of that
            // type renames the column this migration would create.
            migrationBuilder.CreateTable(
                name: StringTable.EQ(),
                columns: table => new SoundSettings<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<bool>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", nullable: false)),
                constraints: table =>
                {
                    // The key is the property reached as x.Id. It must be the auto-increment
                    // column built first above, because SQLite only allows AUTOINCREMENT on an
                    // INTEGER PRIMARY KEY.
                    table.PrimaryKey(StringTable.iF(), x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down undoes Up only by dropping the table, so any rows stored in it are lost when
            // the migration is reverted.
            migrationBuilder.DropTable(
                name: StringTable.EQ());
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Model-level annotation. Its key and value both come from StringTable.
            modelBuilder.HasAnnotation(StringTable.Eb(), StringTable.EC());

            // Mirrors the table Up creates, and must match it column for column: generated int
            // key, bool, int and required string.
            modelBuilder.Entity(StringTable.Eq(), x =>
            {
                // ValueGeneratedOnAdd on the integer key corresponds to the Sqlite:Autoincrement
                // annotation in Up. Inserts leave the key to the database.
                x.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType("INTEGER");
                x.Property<bool>(StringTable.@if()).HasColumnType("INTEGER");
                x.Property<int>(StringTable.iG()).HasColumnType("INTEGER");
                x.Property<string>(StringTable.ig()).IsRequired().HasColumnType("TEXT");

                // The key property name StringTable.Ee() is reused as the key of every entity type
                // in this model.
                x.HasKey(StringTable.Ee());
                x.ToTable(StringTable.EQ());
            });

            // Entity type with two nullable ints, several required ints, a defaulted bool and a
            // foreign key on StringTable.En(). Its relationship is configured further down, once
            // every entity type exists.
            modelBuilder.Entity(StringTable.Eo(), x =>
            {
                x.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType("INTEGER");
                x.Property<int?>(StringTable.Ek()).HasColumnType("INTEGER");
                x.Property<int?>(StringTable.EL()).HasColumnType("INTEGER");
                x.Property<int>(StringTable.El()).HasColumnType("INTEGER");
                x.Property<int>(StringTable.EM()).HasColumnType("INTEGER");
                // HasDefaultValue comes with ValueGeneratedOnAdd. When the property still holds
                // its CLR default (false here) on insert, EF omits the column and the database
                // default applies.
                x.Property<bool>(StringTable.id()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                x.Property<int>(StringTable.Em()).HasColumnType("INTEGER");
                x.Property<int>(StringTable.EN()).HasColumnType("INTEGER");
                x.Property<int>(StringTable.En()).HasColumnType("INTEGER");

                x.HasKey(StringTable.Ee());
                // Index on the foreign-key column StringTable.En(). It serves lookups and cascade
                // deletes from the parent rows.
                x.HasIndex(StringTable.En());
                x.ToTable(StringTable.Ca(), (string)null);

                // Up inserts none of these rows; they only record the seeded state the model holds
                // after this step. The seventh argument puts rows 1–8, 9–18 and 19–28 under the
                // values 1, 2 and 3, the same keys seeded for StringTable.EP(). The fifth argument
                // restarts at 1 in each group, and the third is constant per group (8, 12, 15).
                // The second is always twice the sixth, e.g. row 22 has 250 and 125.
                x.HasData(
                    new BlindLevelRow(1, 100, 8, false, 1, 50, 1),
                    new BlindLevelRow(2, 150, 8, false, 2, 75, 1),
                    new BlindLevelRow(3, 200, 8, false, 3, 100, 1),
                    new BlindLevelRow(4, 300, 8, false, 4, 150, 1),
                    new BlindLevelRow(5, 400, 8, false, 5, 200, 1),
                    new BlindLevelRow(6, 600, 8, false, 6, 300, 1),
                    new BlindLevelRow(7, 800, 8, false, 7, 400, 1),
                    new BlindLevelRow(8, 1000, 8, false, 8, 500, 1),
                    new BlindLevelRow(9, 200, 12, false, 1, 100, 2),
                    new BlindLevelRow(10, 300, 12, false, 2, 150, 2),
                    new BlindLevelRow(11, 400, 12, false, 3, 200, 2),
                    new BlindLevelRow(12, 500, 12, false, 4, 250, 2),
                    new BlindLevelRow(13, 600, 12, false, 5, 300, 2),
                    new BlindLevelRow(14, 800, 12, false, 6, 400, 2),
                    new BlindLevelRow(15, 1000, 12, false, 7, 500, 2),
                    new BlindLevelRow(16, 1200, 12, false, 8, 600, 2),
                    new BlindLevelRow(17, 1600, 12, false, 9, 800, 2),
                    new BlindLevelRow(18, 2000, 12, false, 10, 1000, 2),
                    new BlindLevelRow(19, 100, 15, false, 1, 50, 3),
                    new BlindLevelRow(20, 150, 15, false, 2, 75, 3),
                    new BlindLevelRow(21, 200, 15, false, 3, 100, 3),
                    new BlindLevelRow(22, 250, 15, false, 4, 125, 3),
                    new BlindLevelRow(23, 300, 15, false, 5, 150, 3),
                    new BlindLevelRow(24, 400, 15, false, 6, 200, 3),
                    new BlindLevelRow(25, 500, 15, false, 7, 250, 3),
                    new BlindLevelRow(26, 600, 15, false, 8, 300, 3),
                    new BlindLevelRow(27, 800, 15, false, 9, 400, 3),
                    new BlindLevelRow(28, 1000, 15, false, 10, 500, 3));
            });

            // Entity with created and updated DateTime columns and two required strings. SQLite
            // has no date type, so both DateTime properties are stored as TEXT.
            modelBuilder.Entity(StringTable.EP(), x =>
            {
                x.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType("INTEGER");
                x.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                x.Property<string>(StringTable.Ef()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.aD());
                x.Property<string>(StringTable.EG()).IsRequired().HasColumnType("TEXT");
                x.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");

                x.HasKey(StringTable.Ee());
                x.ToTable(StringTable.CC(), (string)null);

                // Fixed DateTime values with DateTimeKind.Unspecified keep the seeded rows
                // identical each time the model is built. Values computed at run time would differ
                // on every build.
                x.HasData(
                    new SeriesRow(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CD(), StringTable.Cc(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                    new SeriesRow(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CE(), StringTable.Cd(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                    new SeriesRow(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CF(), StringTable.Ce(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)));
            });

            // Shares the key, timestamp and StringTable.Ef() columns with the entity above, and
            // adds two more required strings and an int.
            modelBuilder.Entity(StringTable.Ep(), x =>
            {
                x.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType("INTEGER");
                x.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                x.Property<string>(StringTable.Ef()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.aD());
                x.Property<string>(StringTable.EJ()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.CY());
                x.Property<string>(StringTable.EG()).IsRequired().HasColumnType("TEXT");
                x.Property<int>(StringTable.EH()).HasColumnType("INTEGER");
                x.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");
                x.Property<string>(StringTable.Eh()).IsRequired().HasColumnType("TEXT");

                x.HasKey(StringTable.Ee());
                x.ToTable(StringTable.CL(), (string)null);

                x.HasData(
                    new RecordRow(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CO(), StringTable.CY(), StringTable.Cn(), 10, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EI()),
                    new RecordRow(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CP(), StringTable.CY(), StringTable.Co(), 5, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.Ei()),
                    new RecordRow(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CQ(), StringTable.Ej(), StringTable.Cp(), 8, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EK()));
            });

            // The widest entity here: nullable DateTimes, length-limited strings, defaulted
            // strings and two decimal columns. Both of its indexes are declared below.
            modelBuilder.Entity(StringTable.Ec(), x =>
            {
                x.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType("INTEGER");
                x.Property<DateTime?>(StringTable.Il()).HasColumnType("TEXT");
                // SQLite does not enforce lengths on TEXT. HasMaxLength values are kept in the
                // model and only checked where EF or a provider enforces them.
                x.Property<string>(StringTable.IM()).HasMaxLength(500).HasColumnType("TEXT");
                x.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                x.Property<DateTime?>(StringTable.Im()).HasColumnType("TEXT");
                x.Property<string>(StringTable.dY()).HasMaxLength(200).HasColumnType("TEXT");
                x.Property<string>(StringTable.IN()).HasMaxLength(100).HasColumnType("TEXT");
                x.Property<string>(StringTable.dZ()).IsRequired().HasMaxLength(100).HasColumnType("TEXT");
                x.Property<string>(StringTable.dz()).IsRequired().HasMaxLength(100).HasColumnType("TEXT");
                // Required, at most 5 characters, with the default StringTable.CS(). Any value
                // written here, the default included, should fit that length.
                x.Property<string>(StringTable.In()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(5).HasColumnType("TEXT").HasDefaultValue(StringTable.CS());
                x.Property<string>(StringTable.IO()).HasMaxLength(100).HasColumnType("TEXT");
                x.Property<string>(StringTable.Io()).HasMaxLength(2000).HasColumnType("TEXT");
                x.Property<string>(StringTable.eF()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.IH());
                // SQLite has no decimal column type, so decimals are stored as TEXT. Precision
                // (18, 2) is kept as model metadata, and the default is 0m.
                x.Property<decimal>(StringTable.IP()).ValueGeneratedOnAdd().HasPrecision(18, 2).HasColumnType("TEXT").HasDefaultValue(0m);
                x.Property<decimal>(StringTable.Ip()).ValueGeneratedOnAdd().HasPrecision(18, 2).HasColumnType("TEXT").HasDefaultValue(0m);
                x.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");

                x.HasKey(StringTable.Ee());
                // Unique index limited by the SQL filter StringTable.Cs(). Uniqueness on
                // StringTable.dY() applies only to rows that match the filter, so rows outside it
                // may repeat a value.
                x.HasIndex(StringTable.dY()).IsUnique().HasFilter(StringTable.Cs());
                // Composite index in the order dZ then dz. It serves queries on dZ alone or on
                // both columns, but not on dz alone.
                x.HasIndex(StringTable.dZ(), StringTable.dz());
                x.ToTable(StringTable.Cr(), (string)null);
            });

            // Child entity holding a foreign key StringTable.dX() and a required string of up to
            // 500 characters. The key is indexed and tied to StringTable.Ec() below.
            modelBuilder.Entity(StringTable.ED(), x =>
            {
                x.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType("INTEGER");
                x.Property<DateTime?>(StringTable.Il()).HasColumnType("TEXT");
                x.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                x.Property<int>(StringTable.dX()).HasColumnType("INTEGER");
                x.Property<string>(StringTable.IQ()).IsRequired().HasMaxLength(500).HasColumnType("TEXT");

                x.HasKey(StringTable.Ee());
                x.HasIndex(StringTable.dX());
                x.ToTable(StringTable.Cq(), (string)null);
            });

            // Many of its columns carry database defaults: 1, 0m, true, 4, 10m, 6 and several
            // StringTable strings. When a property still holds its CLR default on insert, EF
            // leaves the column out and the database value is stored.
            modelBuilder.Entity(StringTable.Ed(), x =>
            {
                x.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType("INTEGER");
                x.Property<int>(StringTable.Iq()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(1);
                x.Property<decimal>(StringTable.IR()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                x.Property<decimal>(StringTable.Ir()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                x.Property<string>(StringTable.IS()).IsRequired().HasColumnType("TEXT");
                x.Property<DateTime>(StringTable.EF()).HasColumnType("TEXT");
                x.Property<string>(StringTable.Is()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.Cy());
                x.Property<int>(StringTable.IT()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(1);
                x.Property<string>(StringTable.fv()).IsRequired().HasColumnType("TEXT");
                // With a default of true, inserting false is the CLR default for bool, so EF omits
                // the column and the database stores true.
                x.Property<bool>(StringTable.It()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(true);
                x.Property<int>(StringTable.IU()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(4);
                x.Property<int>(StringTable.Iu()).HasColumnType("INTEGER");
                x.Property<string>(StringTable.EG()).IsRequired().HasColumnType("TEXT");
                x.Property<string>(StringTable.IV()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.CY());
                x.Property<decimal>(StringTable.Iv()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(10m);
                x.Property<int>(StringTable.IW()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(6);
                x.Property<string>(StringTable.Iw()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.Cx());
                x.Property<decimal>(StringTable.IX()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                x.Property<string>(StringTable.Ix()).IsRequired().HasColumnType("TEXT");
                x.Property<DateTime>(StringTable.IY()).HasColumnType("TEXT");
                x.Property<int>(StringTable.Iy()).HasColumnType("INTEGER");
                x.Property<string>(StringTable.eF()).IsRequired().ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(StringTable.II());
                x.Property<DateTime>(StringTable.Eg()).HasColumnType("TEXT");

                x.HasKey(StringTable.Ee());
                x.ToTable(StringTable.CX(), (string)null);
            });

            // Entity with two required foreign keys, StringTable.dX() and StringTable.EB(), each
            // indexed. It holds a decimal, a bool, a DateTime and a nullable int.
            modelBuilder.Entity(StringTable.EE(), x =>
            {
                x.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType("INTEGER");
                x.Property<decimal>(StringTable.IZ()).ValueGeneratedOnAdd().HasColumnType("TEXT").HasDefaultValue(0m);
                x.Property<bool>(StringTable.Iz()).ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                x.Property<int>(StringTable.dX()).HasColumnType("INTEGER");
                x.Property<DateTime>(StringTable.iA()).HasColumnType("TEXT");
                x.Property<int?>(StringTable.ia()).HasColumnType("INTEGER");
                x.Property<int>(StringTable.EB()).HasColumnType("INTEGER");

                x.HasKey(StringTable.Ee());
                x.HasIndex(StringTable.dX());
                x.HasIndex(StringTable.EB());
                x.ToTable(StringTable.Cz(), (string)null);
            });

            // Relationships are configured only after every entity type is declared, so each
            // HasOne names a type already in the model.
            modelBuilder.Entity(StringTable.Eo(), x =>
            {
                // Required many-to-one from this entity to StringTable.EP(), keyed by
                // StringTable.En(). Deleting a parent row also deletes its child rows.
                x.HasOne(StringTable.EP(), StringTable.iE())
                    .WithMany(StringTable.ie())
                    .HasForeignKey(StringTable.En())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                x.Navigation(StringTable.iE());
            });

            modelBuilder.Entity(StringTable.ED(), x =>
            {
                // Each StringTable.ED() row requires a StringTable.Ec() parent through dX.
                // Deleting the parent cascades to these rows, and the parent exposes them through
                // the collection StringTable.iB().
                x.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany(StringTable.iB())
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                x.Navigation(StringTable.HQ());
            });

            modelBuilder.Entity(StringTable.EE(), x =>
            {
                // WithMany() with no argument gives the parent StringTable.Ec() no collection back
                // to these rows, but the cascade delete still applies through dX.
                x.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany()
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // A second required parent, StringTable.Ed(), through StringTable.EB(). A row is
                // removed when either of its two parents is deleted.
                x.HasOne(StringTable.Ed(), StringTable.Hq())
                    .WithMany(StringTable.Cz())
                    .HasForeignKey(StringTable.EB())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Registers both reference navigations set up by the HasOne calls above.
                x.Navigation(StringTable.HQ());
                x.Navigation(StringTable.Hq());
            });

            modelBuilder.Entity(StringTable.EP(), x =>
            {
                x.Navigation(StringTable.ie());
            });

            modelBuilder.Entity(StringTable.Ec(), x =>
            {
                x.Navigation(StringTable.iB());
            });

            modelBuilder.Entity(StringTable.Ed(), x =>
            {
                x.Navigation(StringTable.Cz());
            });
        }

    }
}
