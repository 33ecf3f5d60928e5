/*
 * Adds two string columns to the table named by StringTable.Cz(), removes them again on rollback,
 * and records the complete model that results. Up adds one nullable column capped at 32 characters
 * and one required column whose default value fills rows already in the table; Down drops both.
 * BuildTargetModel rebuilds the whole model in three passes over one ModelBuilder. The first pass
 * sets each entity's scalar properties, key, indexes, table and seed rows, the second its
 * foreign-key relationships, and the third the collection navigations left on principal entities.
 * All entity, property, table and column-type names come from StringTable methods.
 */
using System;
using App.Text;
using App.Tournaments;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(global::GarriRo.Infrastructure.Persistence.GarriRoDbContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20260517192400_AddSelfRegistration")]
    public class AddSelfRegistration : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The column is nullable and has no default, so rows already in the table hold NULL
            // here after Up runs. The length cap of 32 matches the same property in the
            // StringTable.EE() entity mapped to this table in the target model, which keeps the
            // schema and the recorded model in step.
            migrationBuilder.AddColumn<string>(
                name: StringTable.Fq(),
                table: StringTable.Cz(),
                type: StringTable.CN(),
                maxLength: 32,
                nullable: true);

            // This column is non-nullable, so the defaultValue is what the database writes into
            // every existing row when the column is added; a NOT NULL column with no default
            // cannot be added to a table that already holds rows. The model below gives this
            // property the same default, so inserts that omit it get the same value.
            migrationBuilder.AddColumn<string>(
                name: StringTable.FR(),
                table: StringTable.Cz(),
                type: StringTable.CN(),
                nullable: false,
                defaultValue: StringTable.Fr());
        }

        /// <inheritdoc />
        protected override void Down(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Down undoes Up by dropping both columns, and any data written to them is lost.
            // Neither column is part of an index or key in the model, so nothing else has to be
            // dropped first and the two drops can run in either order.
            migrationBuilder.DropColumn(
                name: StringTable.Fq(),
                table: StringTable.Cz());

            migrationBuilder.DropColumn(
                name: StringTable.FR(),
                table: StringTable.Cz());
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(global::Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Warnings 612 and 618, disabled just above, are the compiler's obsolete-member
            // warnings, so obsolete model-building calls in this method build quietly. This
            // annotation applies to the whole model, with its key and value both taken from
            // StringTable.
            modelBuilder.HasAnnotation(StringTable.Eb(), StringTable.FK());

            // The first pass starts here: each Entity call in it declares one entity's properties,
            // primary key, indexes and table. Relationships between these entities are declared
            // only in the later pass, once every entity has been named.
            modelBuilder.Entity(StringTable.ek(), b =>
            {
                // Every entity in this model uses the StringTable.Ee() property as an int key with
                // ValueGeneratedOnAdd, so the database assigns it on insert. The same
                // StringTable.el() column type serves int, int? and bool properties throughout,
                // while StringTable.CN() serves strings, DateTime values and some decimals.
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<bool>(StringTable.Ji()).HasColumnType(StringTable.el());
                // IsRequired makes the column NOT NULL, and the length cap of 200 limits the
                // stored text. The unique index below is also built on this property.
                b.Property<string>(StringTable.eK()).IsRequired().HasMaxLength(200).HasColumnType(StringTable.CN());
                b.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());
                // Property names are scoped to their entity: the StringTable.JE() name is a
                // required string here but a decimal in the StringTable.Fn() and StringTable.eG()
                // entities.
                b.Property<string>(StringTable.JE()).IsRequired().HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                // The unique index makes the database reject any insert or update that would give
                // two rows the same value in this column.
                b.HasIndex(StringTable.eK())
                    .IsUnique();

                // Passing a null schema leaves the table in the database's default schema. Every
                // other entity except StringTable.Eq() passes null the same way.
                b.ToTable(StringTable.bz(), (string)null);
            });

            modelBuilder.Entity(StringTable.Eq(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<bool>(StringTable.@if()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.iG()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.ig()).IsRequired().HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                // This ToTable call has no schema argument, which has the same effect as the
                // explicit null schema used by the other entities.
                b.ToTable(StringTable.EQ());
            });

            modelBuilder.Entity(StringTable.Eo(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<int?>(StringTable.Ek()).HasColumnType(StringTable.el());
                b.Property<int?>(StringTable.EL()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.El()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.EM()).HasColumnType(StringTable.el());
                // ValueGeneratedOnAdd together with HasDefaultValue(false) means the database
                // supplies false when an insert does not send this column.
                b.Property<bool>(StringTable.id()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                b.Property<int>(StringTable.Em()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.EN()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.En()).HasColumnType(StringTable.el());

                b.HasKey(StringTable.Ee());

                // This non-unique index covers the column that the relationship pass makes the
                // required, cascading foreign key to the StringTable.EP() entity, so lookups and
                // cascade deletes by that key can use the index.
                b.HasIndex(StringTable.En());

                b.ToTable(StringTable.Ca(), (string)null);

                // The seed rows have keys 1 to 28 in order, and every row passes false as its
                // fourth value. Rows fall into three groups by the last value: 1 for eight rows
                // and 2 and 3 for ten rows each. Within a group the fifth value counts up from 1
                // and the third value stays fixed (8, 12, 15). In every row the second value is
                // exactly twice the sixth: row 22 is (22, 250, 15, false, 4, 125, 3), and 250 = 2
                // × 125. The last values 1 to 3 are the keys seeded for StringTable.EP().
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

            modelBuilder.Entity(StringTable.EP(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                // The string is required and has a database default, so an insert that leaves it
                // out still stores the StringTable.aD() value instead of failing the NOT NULL
                // rule. The same default appears on the StringTable.Ep() entity.
                b.Property<string>(StringTable.Ef()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.aD());
                b.Property<string>(StringTable.EG()).IsRequired().HasColumnType(StringTable.CN());
                b.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                b.ToTable(StringTable.CC(), (string)null);

                // HasData rows must carry explicit keys even though the key is database-generated,
                // so these rows use 1 to 3. In each row both DateTime arguments hold the same
                // fixed value with DateTimeKind.Unspecified. A later migration that edits these
                // values emits updates for the seeded rows.
                b.HasData(
                    new TournamentSeries<int, DateTime, string, string, DateTime>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CD(), StringTable.Cc(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                    new TournamentSeries<int, DateTime, string, string, DateTime>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CE(), StringTable.Cd(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                    new TournamentSeries<int, DateTime, string, string, DateTime>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CF(), StringTable.Ce(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)));
            });

            modelBuilder.Entity(StringTable.FN(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                // The length caps on this entity are 10 for several short strings and 80 for two
                // longer ones. Properties without IsRequired, such as StringTable.FH(), accept
                // NULL.
                b.Property<string>(StringTable.Jm()).IsRequired().HasMaxLength(10).HasColumnType(StringTable.CN());
                b.Property<bool>(StringTable.ex()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                b.Property<int>(StringTable.Fg()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.FH()).HasMaxLength(10).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.Fh()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.FI()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.Fi()).HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.eY()).HasMaxLength(80).HasColumnType(StringTable.CN());
                b.Property<int?>(StringTable.ey()).HasColumnType(StringTable.el());
                // This required string defaults to the StringTable.bA() value in the database. The
                // StringTable.et() entity declares the same property with the same cap and
                // default.
                b.Property<string>(StringTable.Jp()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(10).HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.bA());
                b.Property<bool>(StringTable.eZ()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                b.Property<int?>(StringTable.FL()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.Fl()).HasMaxLength(10).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(80).HasColumnType(StringTable.CN());
                b.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.ez()).IsRequired().HasMaxLength(10).HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                // A unique index on StringTable.EG(): two rows of this entity cannot share a value
                // for it.
                b.HasIndex(StringTable.EG())
                    .IsUnique();

                b.ToTable(StringTable.Ch(), (string)null);
            });

            modelBuilder.Entity(StringTable.Fn(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.Jy()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.JZ()).IsRequired().HasMaxLength(500).HasColumnType(StringTable.CN());
                b.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());
                // This decimal uses the StringTable.CN() column type, unlike the decimals on
                // several other entities that use StringTable.Ci(). The stored precision therefore
                // depends on which of the two type strings is in force.
                b.Property<decimal>(StringTable.JE()).HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                b.ToTable(StringTable.Cf(), (string)null);
            });

            modelBuilder.Entity(StringTable.eT(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<string>(StringTable.eV()).HasMaxLength(500).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.ev()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(20).HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.eW());
                // This is the only double in the model, with its own column type from
                // StringTable.eX(). Its database default of 1.0 is used when an insert leaves the
                // column out.
                b.Property<double>(StringTable.ew()).ValueGeneratedOnAdd().HasColumnType(StringTable.eX()).HasDefaultValue(1.0);
                b.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                // The flag defaults to false in the database, and the unique index below stops two
                // rows of this entity from sharing a StringTable.EG() value.
                b.Property<bool>(StringTable.JM()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(100).HasColumnType(StringTable.CN());
                b.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                b.HasIndex(StringTable.EG())
                    .IsUnique();

                b.ToTable(StringTable.CG(), (string)null);
            });

            modelBuilder.Entity(StringTable.et(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<string>(StringTable.Jm()).IsRequired().HasMaxLength(10).HasColumnType(StringTable.CN());
                b.Property<bool>(StringTable.ex()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                b.Property<int>(StringTable.Fg()).HasColumnType(StringTable.el());
                // Most properties here repeat those of the StringTable.FN() entity with the same
                // lengths and defaults, but here StringTable.FH() has no length cap, while on
                // StringTable.FN() it is capped at 10.
                b.Property<string>(StringTable.FH()).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.Fh()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.FI()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.Fi()).HasColumnType(StringTable.el());
                b.Property<int?>(StringTable.Fk()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.eq()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.JN()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.Jn()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.JO()).HasMaxLength(200).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.Jo()).IsRequired().HasMaxLength(40).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.eY()).HasMaxLength(80).HasColumnType(StringTable.CN());
                // The database default of 100 applies when the insert sends no value. Further
                // down, StringTable.FO() defaults to 10 in the same way.
                b.Property<int>(StringTable.JP()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(100);
                b.Property<int?>(StringTable.ey()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.Jp()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(10).HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.bA());
                b.Property<bool>(StringTable.eZ()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                b.Property<int?>(StringTable.FL()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.Fl()).HasMaxLength(10).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.JQ()).HasMaxLength(100).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.Jq()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.JR()).HasColumnType(StringTable.el());
                b.Property<bool>(StringTable.FJ()).HasColumnType(StringTable.el());
                // Because this bool is generated on add with a default of true, the database
                // writes true whenever EF sends no value for the column on insert.
                b.Property<bool>(StringTable.Jr()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(true);
                b.Property<int>(StringTable.Fj()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.FO()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(10);
                b.Property<string>(StringTable.ez()).IsRequired().HasMaxLength(10).HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                // StringTable.Fk() is a nullable int with its own index. StringTable.eq() is
                // indexed next; the relationship pass makes it the required foreign key to
                // StringTable.eT(), with cascade delete.
                b.HasIndex(StringTable.Fk());

                b.HasIndex(StringTable.eq());

                b.ToTable(StringTable.Cg(), (string)null);
            });

            modelBuilder.Entity(StringTable.Ew(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                // The decimals on this entity use the StringTable.Ci() column type.
                // StringTable.Ev() is the only nullable int here, and the relationship pass makes
                // it an optional foreign key.
                b.Property<decimal>(StringTable.io()).HasColumnType(StringTable.Ci());
                b.Property<decimal>(StringTable.iP()).HasColumnType(StringTable.Ci());
                b.Property<int>(StringTable.Eu()).HasColumnType(StringTable.el());
                b.Property<int?>(StringTable.Ev()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.ip()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.iQ()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.IQ()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());
                b.Property<DateTime>(StringTable.eh()).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());

                b.HasKey(StringTable.Ee());

                // Each of these three single-column indexes sits on a foreign key column that the
                // relationship pass declares: two point to StringTable.Ec() and one to
                // StringTable.Ed().
                b.HasIndex(StringTable.Eu());

                b.HasIndex(StringTable.Ev());

                b.HasIndex(StringTable.EB());

                b.ToTable(StringTable.CI(), (string)null);
            });

            modelBuilder.Entity(StringTable.eA(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.iT()).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.it()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.Ex()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
                b.Property<decimal>(StringTable.fR()).HasColumnType(StringTable.Ci());
                b.Property<int>(StringTable.EY()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.iU()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.fr()).HasColumnType(StringTable.el());

                b.HasKey(StringTable.Ee());

                // StringTable.dX() is indexed alone and is also the required foreign key to
                // StringTable.Ec().
                b.HasIndex(StringTable.dX());

                // In a composite index column order matters: this index serves filters on
                // StringTable.Ex() alone or on StringTable.Ex() together with StringTable.EY(),
                // but not filters on StringTable.EY() alone.
                b.HasIndex(StringTable.Ex(), StringTable.EY());

                b.ToTable(StringTable.CJ(), (string)null);
            });

            modelBuilder.Entity(StringTable.ea(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<decimal>(StringTable.iu()).HasColumnType(StringTable.Ci());
                // This decimal uses the StringTable.CK() column type, while the other decimals on
                // this entity use StringTable.Ci(), so its storage can differ from theirs.
                b.Property<decimal>(StringTable.iV()).HasColumnType(StringTable.CK());
                b.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.iv()).IsRequired().HasColumnType(StringTable.CN());
                b.Property<decimal>(StringTable.iW()).HasColumnType(StringTable.Ci());
                b.Property<bool>(StringTable.Ez()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(100).HasColumnType(StringTable.CN());
                b.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());
                b.Property<decimal>(StringTable.iw()).HasColumnType(StringTable.Ci());

                b.HasKey(StringTable.Ee());

                // The bool StringTable.Ez() has no database default here, but on StringTable.FG()
                // the same name defaults to true. Each entity keeps its own setting.
                b.HasIndex(StringTable.Ez());

                b.ToTable(StringTable.Cj(), (string)null);
            });

            modelBuilder.Entity(StringTable.Ep(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.Ef()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.aD());
                // This required string defaults to StringTable.CY() in the database. The first two
                // seed rows below pass that same value as their fourth argument, and the third
                // passes StringTable.Ej().
                b.Property<string>(StringTable.EJ()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.CY());
                b.Property<string>(StringTable.EG()).IsRequired().HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.EH()).HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.Eh()).IsRequired().HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                b.ToTable(StringTable.CL(), (string)null);

                // Three seed rows with keys 1 to 3. Their integer arguments are 10, 5 and 8, and
                // the DateTime arguments repeat one fixed Unspecified-kind value. As with every
                // HasData set, removing a row here makes a later migration delete it from the
                // table.
                b.HasData(
                    new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CO(), StringTable.CY(), StringTable.Cn(), 10, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EI()),
                    new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CP(), StringTable.CY(), StringTable.Co(), 5, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.Ei()),
                    new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CQ(), StringTable.Ej(), StringTable.Cp(), 8, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EK()));
            });

            modelBuilder.Entity(StringTable.Ec(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<DateTime?>(StringTable.Il()).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.IM()).HasMaxLength(500).HasColumnType(StringTable.CN());
                b.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                b.Property<DateTime?>(StringTable.Im()).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.dY()).HasMaxLength(200).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.IN()).HasMaxLength(100).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.dZ()).IsRequired().HasMaxLength(100).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.dz()).IsRequired().HasMaxLength(100).HasColumnType(StringTable.CN());
                // A required string capped at 5 characters that defaults to StringTable.CS() in
                // the database when an insert leaves it out.
                b.Property<string>(StringTable.In()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(5).HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.CS());
                b.Property<string>(StringTable.IO()).HasMaxLength(100).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.Io()).HasMaxLength(2000).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.eF()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.IH());
                // HasPrecision(18, 2) allows 18 digits in total with 2 after the point, so values
                // must stay below 10^16 in magnitude. Inserts that omit the column get 0.
                b.Property<decimal>(StringTable.IP()).ValueGeneratedOnAdd().HasPrecision(18, 2).HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                b.Property<decimal>(StringTable.Ip()).ValueGeneratedOnAdd().HasPrecision(18, 2).HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                b.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                // A filtered unique index: uniqueness of StringTable.dY() is checked only among
                // rows that pass the StringTable.Cs() filter, so rows outside the filter may
                // repeat values. The column is nullable with a cap of 200.
                b.HasIndex(StringTable.dY())
                    .IsUnique()
                    .HasFilter(StringTable.Cs());

                // This composite index on two required strings, capped at 100 each, serves lookups
                // on StringTable.dZ() alone or on both columns together.
                b.HasIndex(StringTable.dZ(), StringTable.dz());

                b.ToTable(StringTable.Cr(), (string)null);
            });

            modelBuilder.Entity(StringTable.ED(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<DateTime?>(StringTable.Il()).HasColumnType(StringTable.CN());
                b.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
                // On this entity StringTable.IQ() is capped at 500, while on StringTable.Ew() the
                // same name is capped at 20.
                b.Property<string>(StringTable.IQ()).IsRequired().HasMaxLength(500).HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                b.HasIndex(StringTable.dX());

                b.ToTable(StringTable.Cq(), (string)null);
            });

            modelBuilder.Entity(StringTable.ef(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<bool>(StringTable.JA()).HasColumnType(StringTable.el());
                b.Property<bool>(StringTable.Ja()).HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.JB()).HasMaxLength(200).HasColumnType(StringTable.CN());
                // StringTable.eb() is a nullable int and StringTable.ec() is a required int. The
                // relationship pass makes both of them foreign keys to StringTable.Ed(), with
                // different delete rules.
                b.Property<int?>(StringTable.eb()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.ec()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.Jb()).HasColumnType(StringTable.el());
                b.Property<decimal>(StringTable.JC()).HasColumnType(StringTable.Ci());
                b.Property<string>(StringTable.ei()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                b.HasIndex(StringTable.eb());

                b.HasIndex(StringTable.ec());

                b.ToTable(StringTable.CT(), (string)null);
            });

            modelBuilder.Entity(StringTable.eG(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.Jc()).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.Io()).HasMaxLength(500).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.eE()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.eF()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());
                b.Property<DateTime?>(StringTable.JD()).HasColumnType(StringTable.CN());
                b.Property<int?>(StringTable.Jd()).HasColumnType(StringTable.el());
                b.Property<decimal>(StringTable.JE()).HasColumnType(StringTable.Ci());

                b.HasKey(StringTable.Ee());

                // Each of the three indexes here sits on a column used for lookup. The first two
                // are also the required cascading foreign keys to StringTable.Ec() and
                // StringTable.ef().
                b.HasIndex(StringTable.dX());

                b.HasIndex(StringTable.eE());

                b.HasIndex(StringTable.eF());

                b.ToTable(StringTable.Cv(), (string)null);
            });

            modelBuilder.Entity(StringTable.eJ(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<string>(StringTable.JH()).IsRequired().HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.iQ()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.Io()).HasMaxLength(500).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.Jh()).IsRequired().HasMaxLength(64).HasColumnType(StringTable.CN());
                b.Property<DateTime>(StringTable.eh()).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.ei()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                // The single index on StringTable.EB() repeats the leading column of the composite
                // (StringTable.EB(), StringTable.eh()) index below. The composite one also serves
                // queries that filter on StringTable.EB() and then sort or range on
                // StringTable.eh().
                b.HasIndex(StringTable.EB());

                b.HasIndex(StringTable.ei());

                b.HasIndex(StringTable.EB(), StringTable.eh());

                b.ToTable(StringTable.Ct(), (string)null);
            });

            modelBuilder.Entity(StringTable.Ff(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<int>(StringTable.Fb()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.Fc()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.JW()).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());

                b.HasKey(StringTable.Ee());

                // Because StringTable.Fb() is unique and is the foreign key to StringTable.Ew(),
                // each StringTable.Ew() row has at most one row of this entity, even though the
                // relationship is declared with WithMany().
                b.HasIndex(StringTable.Fb())
                    .IsUnique();

                b.HasIndex(StringTable.Fc());

                b.HasIndex(StringTable.EB(), StringTable.Fc());

                b.HasIndex(StringTable.EB(), StringTable.dX());

                b.ToTable(StringTable.CU(), (string)null);
            });

            modelBuilder.Entity(StringTable.FG(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.Ef()).HasMaxLength(500).HasColumnType(StringTable.CN());
                // The database default of true is written when an insert sends no value for this
                // flag. The StringTable.Jw() string has the widest cap on this entity, 260.
                b.Property<bool>(StringTable.Ez()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(true);
                b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(120).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.FF()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.Jw()).IsRequired().HasMaxLength(260).HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                b.HasIndex(StringTable.Ez());

                b.HasIndex(StringTable.FF());

                b.ToTable(StringTable.Cu(), (string)null);
            });

            modelBuilder.Entity(StringTable.ET(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<bool>(StringTable.ij()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                b.Property<bool>(StringTable.iK()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                b.Property<int?>(StringTable.dX()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.ia()).HasColumnType(StringTable.el());
                // Three properties here are generated on add with defaults: two flags default to
                // false and one int defaults to 0. StringTable.dX() is nullable, which the SetNull
                // relationship declared later depends on.
                b.Property<int>(StringTable.ik()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(0);
                b.Property<int>(StringTable.ES()).HasColumnType(StringTable.el());

                b.HasKey(StringTable.Ee());

                b.HasIndex(StringTable.dX());

                b.HasIndex(StringTable.ES());

                b.ToTable(StringTable.CV(), (string)null);
            });

            modelBuilder.Entity(StringTable.Ed(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                // This entity carries many database defaults: ints 1, 1, 4 and 6, decimals 0 and
                // 10, flags false and true, and several strings from StringTable. Each applies
                // only when an insert omits that column. StringTable.em() is a nullable foreign
                // key.
                b.Property<int>(StringTable.Iq()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(1);
                b.Property<int?>(StringTable.em()).HasColumnType(StringTable.el());
                b.Property<decimal>(StringTable.IR()).ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                b.Property<decimal>(StringTable.Ir()).ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                b.Property<string>(StringTable.IS()).IsRequired().HasColumnType(StringTable.CN());
                b.Property<int?>(StringTable.eq()).HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.Is()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.Cy());
                b.Property<int>(StringTable.IT()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(1);
                // StringTable.Fo() is capped at 32 characters, the same cap that the new
                // StringTable.Fq() column gets in Up.
                b.Property<string>(StringTable.Fo()).HasMaxLength(32).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.fv()).IsRequired().HasColumnType(StringTable.CN());
                b.Property<bool>(StringTable.FP()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                b.Property<bool>(StringTable.It()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(true);
                b.Property<int>(StringTable.IU()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(4);
                b.Property<int>(StringTable.Iu()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.eL()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.eM()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.EG()).IsRequired().HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.IV()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.CY());
                b.Property<decimal>(StringTable.Iv()).ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(10m);
                b.Property<int?>(StringTable.eb()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.IW()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(6);
                b.Property<string>(StringTable.Iw()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.Cx());
                b.Property<decimal>(StringTable.IX()).ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                b.Property<string>(StringTable.Ix()).IsRequired().HasColumnType(StringTable.CN());
                b.Property<bool>(StringTable.Fa()).HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.IY()).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.Iy()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.eF()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.II());
                b.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                // The three indexed columns are all nullable ints. Each becomes an optional
                // foreign key in the relationship pass: to StringTable.EP(), to StringTable.eT(),
                // and back to StringTable.Ed() itself.
                b.HasIndex(StringTable.em());

                b.HasIndex(StringTable.eq());

                b.HasIndex(StringTable.eb());

                b.ToTable(StringTable.CX(), (string)null);
            });

            modelBuilder.Entity(StringTable.EE(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<decimal>(StringTable.IZ()).ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                b.Property<decimal>(StringTable.ep()).ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                b.Property<bool>(StringTable.Iz()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                b.Property<bool>(StringTable.eQ()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                // This property and the StringTable.FR() property below are the two columns that
                // Up adds to the StringTable.Cz() table this entity maps to. Their length cap,
                // nullability and default here must match the AddColumn calls.
                b.Property<string>(StringTable.Fq()).HasMaxLength(32).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.eU()).HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.iA()).HasColumnType(StringTable.CN());
                // The default here matches the defaultValue in Up. Changing one without the other
                // would make the next migration see a difference and emit an AlterColumn.
                b.Property<string>(StringTable.FR()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.Fr());
                b.Property<int?>(StringTable.ia()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());

                b.HasKey(StringTable.Ee());

                b.HasIndex(StringTable.dX());

                b.HasIndex(StringTable.EB());

                b.ToTable(StringTable.Cz(), (string)null);
            });

            modelBuilder.Entity(StringTable.eP(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                b.Property<int?>(StringTable.em()).HasColumnType(StringTable.el());
                b.Property<decimal>(StringTable.IR()).HasColumnType(StringTable.Ci());
                b.Property<decimal>(StringTable.Ir()).HasColumnType(StringTable.Ci());
                b.Property<string>(StringTable.IS()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());
                b.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.Ef()).IsRequired().HasMaxLength(500).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.fv()).HasColumnType(StringTable.el());
                b.Property<bool>(StringTable.It()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.IU()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.Iu()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.eL()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.eM()).HasColumnType(StringTable.el());
                b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(100).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.IW()).HasColumnType(StringTable.el());
                b.Property<int>(StringTable.Iy()).HasColumnType(StringTable.el());
                b.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());

                b.HasKey(StringTable.Ee());

                b.HasIndex(StringTable.em());

                // The unique index on StringTable.EG() makes duplicate values fail at the
                // database. StringTable.em() becomes a SetNull foreign key to StringTable.EP()
                // later in the model.
                b.HasIndex(StringTable.EG())
                    .IsUnique();

                b.ToTable(StringTable.cA(), (string)null);
            });

            modelBuilder.Entity(StringTable.Et(), b =>
            {
                b.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                // An int that defaults to 9 when omitted, plus two required strings capped at 64
                // and 20 characters.
                b.Property<int>(StringTable.iL()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(9);
                b.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(64).HasColumnType(StringTable.CN());
                b.Property<string>(StringTable.eF()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());
                b.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());

                b.HasKey(StringTable.Ee());

                b.HasIndex(StringTable.EB());

                b.ToTable(StringTable.ca(), (string)null);
            });

            // The second pass starts here and declares foreign keys. With cascade delete, deleting
            // a StringTable.EP() row also deletes every StringTable.Eo() row that points to it,
            // including seeded ones.
            modelBuilder.Entity(StringTable.Eo(), b =>
            {
                b.HasOne(StringTable.EP(), StringTable.iE())
                    .WithMany(StringTable.ie())
                    .HasForeignKey(StringTable.En())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation(StringTable.iE());
            });

            modelBuilder.Entity(StringTable.et(), b =>
            {
                // Deleting a StringTable.eT() row cascades to the StringTable.et() rows that point
                // to it. IsRequired matches the non-nullable int StringTable.eq() on this entity.
                b.HasOne(StringTable.eT(), StringTable.JS())
                    .WithMany(StringTable.Js())
                    .HasForeignKey(StringTable.eq())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation(StringTable.JS());
            });

            modelBuilder.Entity(StringTable.Ew(), b =>
            {
                // Both links to StringTable.Ec() use Restrict, so a StringTable.Ec() row cannot be
                // deleted while any StringTable.Ew() row points to it through either
                // StringTable.Eu() or StringTable.Ev(). The second link has no IsRequired because
                // StringTable.Ev() is nullable.
                b.HasOne(StringTable.Ec(), StringTable.iq())
                    .WithMany()
                    .HasForeignKey(StringTable.Eu())
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.HasOne(StringTable.Ec(), StringTable.iR())
                    .WithMany()
                    .HasForeignKey(StringTable.Ev())
                    .OnDelete(DeleteBehavior.Restrict);

                // Deleting a StringTable.Ed() row deletes its StringTable.Ew() rows. Those deletes
                // then cascade further to StringTable.Ff() rows through StringTable.Fb().
                b.HasOne(StringTable.Ed(), StringTable.Hq())
                    .WithMany()
                    .HasForeignKey(StringTable.EB())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation(StringTable.iq());

                b.Navigation(StringTable.iR());

                b.Navigation(StringTable.Hq());
            });

            // WithMany() with no argument means StringTable.Ec() has no collection navigation back
            // to these rows; the link is reachable only from this side.
            modelBuilder.Entity(StringTable.eA(), b =>
            {
                b.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany()
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation(StringTable.HQ());
            });

            modelBuilder.Entity(StringTable.ED(), b =>
            {
                // Unlike the other links to StringTable.Ec(), this one names StringTable.iB() as
                // the inverse collection, which the third pass declares on StringTable.Ec().
                b.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany(StringTable.iB())
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation(StringTable.HQ());
            });

            modelBuilder.Entity(StringTable.ef(), b =>
            {
                // Deleting a StringTable.Ed() row sets StringTable.eb() to NULL in rows that
                // pointed to it but deletes rows whose StringTable.ec() pointed to it. A row that
                // points to one StringTable.Ed() row through both keys is deleted.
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
                b.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany()
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // The cascades chain: deleting a StringTable.Ed() row deletes StringTable.ef()
                // rows through StringTable.ec(), and each of those deletes the StringTable.eG()
                // rows whose StringTable.eE() points to it.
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
                b.HasOne(StringTable.Ed(), StringTable.Hq())
                    .WithMany()
                    .HasForeignKey(StringTable.EB())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation(StringTable.Hq());
            });

            modelBuilder.Entity(StringTable.Ff(), b =>
            {
                b.HasOne(StringTable.Ew(), StringTable.DS())
                    .WithMany()
                    .HasForeignKey(StringTable.Fb())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Restrict blocks deleting a StringTable.FG() row while any row here references it
                // through StringTable.Fc(). The other two links cascade, so StringTable.Ed()
                // reaches this entity both directly and through StringTable.Ew().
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
                // SetNull clears StringTable.dX() when its StringTable.Ec() row is deleted, which
                // needs the nullable int declared earlier. Deleting a StringTable.Et() row instead
                // deletes the rows linked through StringTable.ES().
                b.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany()
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.SetNull);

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
                // No OnDelete is given for this optional key, so EF's default for an optional
                // relationship applies rather than an explicit database action.
                b.HasOne(StringTable.EP(), StringTable.JJ())
                    .WithMany()
                    .HasForeignKey(StringTable.em());

                b.HasOne(StringTable.eT(), StringTable.JT())
                    .WithMany()
                    .HasForeignKey(StringTable.eq())
                    .OnDelete(DeleteBehavior.SetNull);

                // A self-reference: StringTable.eb() points to another StringTable.Ed() row.
                // Restrict blocks deleting a row while another row still points to it, so the
                // reference has to be cleared first.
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

                // StringTable.Cz() names both the table this entity maps to and the inverse
                // collection on StringTable.Ed(). Deleting either an StringTable.Ec() row or an
                // StringTable.Ed() row deletes the matching rows here.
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
                // Deleting a StringTable.EP() row sets StringTable.em() to NULL here, while the
                // StringTable.Eo() rows that reference it are deleted instead.
                b.HasOne(StringTable.EP(), StringTable.JJ())
                    .WithMany()
                    .HasForeignKey(StringTable.em())
                    .OnDelete(DeleteBehavior.SetNull);

                b.Navigation(StringTable.JJ());
            });

            modelBuilder.Entity(StringTable.Et(), b =>
            {
                // Together with the earlier StringTable.ES() link, deleting a StringTable.Ed() row
                // deletes its StringTable.Et() rows, and those deletes remove the linked
                // StringTable.ET() rows.
                b.HasOne(StringTable.Ed(), StringTable.Hq())
                    .WithMany()
                    .HasForeignKey(StringTable.EB())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation(StringTable.Hq());
            });

            // The third pass declares the five collection navigations named in WithMany calls
            // above: StringTable.ie(), StringTable.Js(), StringTable.iB(), StringTable.Cz() and
            // StringTable.iM(). Each must match a name given in its relationship.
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
