#nullable disable

using System;
using App.Text;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using GarriRo.Infrastructure.Persistence;

#pragma warning disable CA1861

namespace GarriRo.Infrastructure.Migrations
{
    [DbContext(typeof(GarriRoDbContext))]
    [Migration("20260515020906_AddCellStylePresetsAndLabelStyling")]
    public partial class AddCellStylePresetsAndLabelStyling : Migration
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.HasAnnotation(StringTable.Eb(), StringTable.FK());

            modelBuilder.Entity(StringTable.ek(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>(StringTable.Ji())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.eK())
                        .IsRequired()
                        .HasMaxLength(200)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.JE())
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.eK())
                        .IsUnique();

                    b.ToTable(StringTable.bz(), (string)null);
                });

            modelBuilder.Entity(StringTable.Eq(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>(StringTable.@if())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.iG())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.ig())
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable(StringTable.EQ());
                });

            modelBuilder.Entity(StringTable.Eo(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>(StringTable.Ek())
                        .HasColumnType("INTEGER");

                    b.Property<int?>(StringTable.EL())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.El())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.EM())
                        .HasColumnType("INTEGER");

                    b.Property<bool>(StringTable.id())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<int>(StringTable.Em())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.EN())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.En())
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.En());

                    b.ToTable(StringTable.Ca(), (string)null);

                    b.HasData(
                        new { Id = 1, BigBlind = 100, DurationMinutes = 8, IsBreak = false, LevelNumber = 1, SmallBlind = 50, StructureId = 1 },
                        new { Id = 2, BigBlind = 150, DurationMinutes = 8, IsBreak = false, LevelNumber = 2, SmallBlind = 75, StructureId = 1 },
                        new { Id = 3, BigBlind = 200, DurationMinutes = 8, IsBreak = false, LevelNumber = 3, SmallBlind = 100, StructureId = 1 },
                        new { Id = 4, BigBlind = 300, DurationMinutes = 8, IsBreak = false, LevelNumber = 4, SmallBlind = 150, StructureId = 1 },
                        new { Id = 5, BigBlind = 400, DurationMinutes = 8, IsBreak = false, LevelNumber = 5, SmallBlind = 200, StructureId = 1 },
                        new { Id = 6, BigBlind = 600, DurationMinutes = 8, IsBreak = false, LevelNumber = 6, SmallBlind = 300, StructureId = 1 },
                        new { Id = 7, BigBlind = 800, DurationMinutes = 8, IsBreak = false, LevelNumber = 7, SmallBlind = 400, StructureId = 1 },
                        new { Id = 8, BigBlind = 1000, DurationMinutes = 8, IsBreak = false, LevelNumber = 8, SmallBlind = 500, StructureId = 1 },
                        new { Id = 9, BigBlind = 200, DurationMinutes = 12, IsBreak = false, LevelNumber = 1, SmallBlind = 100, StructureId = 2 },
                        new { Id = 10, BigBlind = 300, DurationMinutes = 12, IsBreak = false, LevelNumber = 2, SmallBlind = 150, StructureId = 2 },
                        new { Id = 11, BigBlind = 400, DurationMinutes = 12, IsBreak = false, LevelNumber = 3, SmallBlind = 200, StructureId = 2 },
                        new { Id = 12, BigBlind = 500, DurationMinutes = 12, IsBreak = false, LevelNumber = 4, SmallBlind = 250, StructureId = 2 },
                        new { Id = 13, BigBlind = 600, DurationMinutes = 12, IsBreak = false, LevelNumber = 5, SmallBlind = 300, StructureId = 2 },
                        new { Id = 14, BigBlind = 800, DurationMinutes = 12, IsBreak = false, LevelNumber = 6, SmallBlind = 400, StructureId = 2 },
                        new { Id = 15, BigBlind = 1000, DurationMinutes = 12, IsBreak = false, LevelNumber = 7, SmallBlind = 500, StructureId = 2 },
                        new { Id = 16, BigBlind = 1200, DurationMinutes = 12, IsBreak = false, LevelNumber = 8, SmallBlind = 600, StructureId = 2 },
                        new { Id = 17, BigBlind = 1600, DurationMinutes = 12, IsBreak = false, LevelNumber = 9, SmallBlind = 800, StructureId = 2 },
                        new { Id = 18, BigBlind = 2000, DurationMinutes = 12, IsBreak = false, LevelNumber = 10, SmallBlind = 1000, StructureId = 2 },
                        new { Id = 19, BigBlind = 100, DurationMinutes = 15, IsBreak = false, LevelNumber = 1, SmallBlind = 50, StructureId = 3 },
                        new { Id = 20, BigBlind = 150, DurationMinutes = 15, IsBreak = false, LevelNumber = 2, SmallBlind = 75, StructureId = 3 },
                        new { Id = 21, BigBlind = 200, DurationMinutes = 15, IsBreak = false, LevelNumber = 3, SmallBlind = 100, StructureId = 3 },
                        new { Id = 22, BigBlind = 250, DurationMinutes = 15, IsBreak = false, LevelNumber = 4, SmallBlind = 125, StructureId = 3 },
                        new { Id = 23, BigBlind = 300, DurationMinutes = 15, IsBreak = false, LevelNumber = 5, SmallBlind = 150, StructureId = 3 },
                        new { Id = 24, BigBlind = 400, DurationMinutes = 15, IsBreak = false, LevelNumber = 6, SmallBlind = 200, StructureId = 3 },
                        new { Id = 25, BigBlind = 500, DurationMinutes = 15, IsBreak = false, LevelNumber = 7, SmallBlind = 250, StructureId = 3 },
                        new { Id = 26, BigBlind = 600, DurationMinutes = 15, IsBreak = false, LevelNumber = 8, SmallBlind = 300, StructureId = 3 },
                        new { Id = 27, BigBlind = 800, DurationMinutes = 15, IsBreak = false, LevelNumber = 9, SmallBlind = 400, StructureId = 3 },
                        new { Id = 28, BigBlind = 1000, DurationMinutes = 15, IsBreak = false, LevelNumber = 10, SmallBlind = 500, StructureId = 3 });
                });

            modelBuilder.Entity(StringTable.EP(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.Ef())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.aD());

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable(StringTable.CC(), (string)null);

                    b.HasData(
                        new { Id = 1, CreatedAt = new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), Description = StringTable.CD(), Name = StringTable.Cc(), UpdatedAt = new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified) },
                        new { Id = 2, CreatedAt = new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), Description = StringTable.CE(), Name = StringTable.Cd(), UpdatedAt = new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified) },
                        new { Id = 3, CreatedAt = new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), Description = StringTable.CF(), Name = StringTable.Ce(), UpdatedAt = new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified) });
                });

            modelBuilder.Entity(StringTable.FN(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.Jm())
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<bool>(StringTable.ex())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<int>(StringTable.Fg())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.FH())
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.Fh())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.FI())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.Fi())
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.eY())
                        .HasMaxLength(80)
                        .HasColumnType("TEXT");

                    b.Property<int?>(StringTable.ey())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.Jp())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT")
                        .HasDefaultValue("Inter");

                    b.Property<bool>(StringTable.eZ())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<int?>("TextItalicWeight")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TextUnderline")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.ez())
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("Name")
                        .IsUnique();

                    b.ToTable("Workberthcellstylepresets", (string)null);
                });

            modelBuilder.Entity(StringTable.Fn(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.Jy())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.JZ())
                        .IsRequired()
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType("TEXT");

                    b.Property<decimal>(StringTable.JE())
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable(StringTable.Cf(), (string)null);
                });

            modelBuilder.Entity(StringTable.eT(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.eV())
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.ev())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.eW());

                    b.Property<double>(StringTable.ew())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.eX())
                        .HasDefaultValue(1.0);

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType("TEXT");

                    b.Property<bool>(StringTable.JM())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("Name")
                        .IsUnique();

                    b.ToTable(StringTable.CG(), (string)null);
                });

            modelBuilder.Entity(StringTable.et(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.Jm())
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<bool>(StringTable.ex())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<int>(StringTable.Fg())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.FH())
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.Fh())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.FI())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.Fi())
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TextBoldWeight")
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.eq())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.JN())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.Jn())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.JO())
                        .HasMaxLength(200)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.Jo())
                        .IsRequired()
                        .HasMaxLength(40)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.eY())
                        .HasMaxLength(80)
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.JP())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(100);

                    b.Property<int?>(StringTable.ey())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.Jp())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT")
                        .HasDefaultValue("Inter");

                    b.Property<bool>(StringTable.eZ())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<int?>("TextItalicWeight")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TextUnderline")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.JQ())
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.Jq())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.JR())
                        .HasColumnType("INTEGER");

                    b.Property<bool>(StringTable.FJ())
                        .HasColumnType("INTEGER");

                    b.Property<bool>(StringTable.Jr())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<int>(StringTable.Fj())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.ez())
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("TextBoldWeight");

                    b.HasIndex(StringTable.eq());

                    b.ToTable("Workberthcells", (string)null);
                });

            modelBuilder.Entity(StringTable.Ew(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>(StringTable.io())
                        .HasColumnType(StringTable.Ci());

                    b.Property<decimal>(StringTable.iP())
                        .HasColumnType(StringTable.Ci());

                    b.Property<int>(StringTable.Eu())
                        .HasColumnType("INTEGER");

                    b.Property<int?>(StringTable.Ev())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.ip())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.iQ())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.IQ())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>(StringTable.eh())
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.EB())
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.Eu());

                    b.HasIndex(StringTable.Ev());

                    b.HasIndex(StringTable.EB());

                    b.ToTable(StringTable.CI(), (string)null);
                });

            modelBuilder.Entity(StringTable.eA(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.iT())
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.it())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.Ex())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.dX())
                        .HasColumnType("INTEGER");

                    b.Property<decimal>(StringTable.fR())
                        .HasColumnType(StringTable.Ci());

                    b.Property<int>(StringTable.EY())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.iU())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.fr())
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.dX());

                    b.HasIndex(StringTable.Ex(), StringTable.EY());

                    b.ToTable(StringTable.CJ(), (string)null);
                });

            modelBuilder.Entity(StringTable.ea(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>(StringTable.iu())
                        .HasColumnType(StringTable.Ci());

                    b.Property<decimal>(StringTable.iV())
                        .HasColumnType(StringTable.CK());

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.iv())
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<decimal>(StringTable.iW())
                        .HasColumnType(StringTable.Ci());

                    b.Property<bool>(StringTable.Ez())
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType("TEXT");

                    b.Property<decimal>(StringTable.iw())
                        .HasColumnType(StringTable.Ci());

                    b.HasKey("Id");

                    b.HasIndex(StringTable.Ez());

                    b.ToTable(StringTable.Cj(), (string)null);
                });

            modelBuilder.Entity(StringTable.Ep(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.Ef())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.aD());

                    b.Property<string>(StringTable.EJ())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.CY());

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.EH())
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.Eh())
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable(StringTable.CL(), (string)null);

                    b.HasData(
                        new { Id = 1, CreatedAt = new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), Description = StringTable.CO(), Category = StringTable.CY(), Name = StringTable.Cn(), SortOrder = 10, UpdatedAt = new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), Value = StringTable.EI() },
                        new { Id = 2, CreatedAt = new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), Description = StringTable.CP(), Category = StringTable.CY(), Name = StringTable.Co(), SortOrder = 5, UpdatedAt = new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), Value = StringTable.Ei() },
                        new { Id = 3, CreatedAt = new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), Description = StringTable.CQ(), Category = StringTable.Ej(), Name = StringTable.Cp(), SortOrder = 8, UpdatedAt = new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), Value = StringTable.EK() });
                });

            modelBuilder.Entity(StringTable.Ec(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>(StringTable.Il())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.IM())
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>(StringTable.Im())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.dY())
                        .HasMaxLength(200)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.IN())
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.dZ())
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.dz())
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.In())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(5)
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.CS());

                    b.Property<string>(StringTable.IO())
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.Io())
                        .HasMaxLength(2000)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.eF())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.IH());

                    b.Property<decimal>(StringTable.IP())
                        .ValueGeneratedOnAdd()
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT")
                        .HasDefaultValue(0m);

                    b.Property<decimal>(StringTable.Ip())
                        .ValueGeneratedOnAdd()
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT")
                        .HasDefaultValue(0m);

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.dY())
                        .IsUnique()
                        .HasFilter(StringTable.Cs());

                    b.HasIndex(StringTable.dZ(), StringTable.dz());

                    b.ToTable(StringTable.Cr(), (string)null);
                });

            modelBuilder.Entity(StringTable.ED(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>(StringTable.Il())
                        .HasColumnType("TEXT");

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.dX())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.IQ())
                        .IsRequired()
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.dX());

                    b.ToTable(StringTable.Cq(), (string)null);
                });

            modelBuilder.Entity(StringTable.ef(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>(StringTable.JA())
                        .HasColumnType("INTEGER");

                    b.Property<bool>(StringTable.Ja())
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.JB())
                        .HasMaxLength(200)
                        .HasColumnType("TEXT");

                    b.Property<int?>(StringTable.eb())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.ec())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.Jb())
                        .HasColumnType("INTEGER");

                    b.Property<decimal>(StringTable.JC())
                        .HasColumnType(StringTable.Ci());

                    b.Property<string>(StringTable.ei())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.eb());

                    b.HasIndex(StringTable.ec());

                    b.ToTable(StringTable.CT(), (string)null);
                });

            modelBuilder.Entity(StringTable.eG(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.Jc())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.Io())
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.dX())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.eE())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.eF())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>(StringTable.JD())
                        .HasColumnType("TEXT");

                    b.Property<int?>(StringTable.Jd())
                        .HasColumnType("INTEGER");

                    b.Property<decimal>(StringTable.JE())
                        .HasColumnType(StringTable.Ci());

                    b.HasKey("Id");

                    b.HasIndex(StringTable.dX());

                    b.HasIndex(StringTable.eE());

                    b.HasIndex(StringTable.eF());

                    b.ToTable(StringTable.Cv(), (string)null);
                });

            modelBuilder.Entity(StringTable.eJ(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.JH())
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.iQ())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.Io())
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.Jh())
                        .IsRequired()
                        .HasMaxLength(64)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>(StringTable.eh())
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.EB())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.ei())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.EB());

                    b.HasIndex(StringTable.ei());

                    b.HasIndex(StringTable.EB(), StringTable.eh());

                    b.ToTable(StringTable.Ct(), (string)null);
                });

            modelBuilder.Entity(StringTable.Ff(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.Fb())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.Fc())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.dX())
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.JW())
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.EB())
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.Fb())
                        .IsUnique();

                    b.HasIndex(StringTable.Fc());

                    b.HasIndex(StringTable.EB(), StringTable.Fc());

                    b.HasIndex(StringTable.EB(), StringTable.dX());

                    b.ToTable(StringTable.CU(), (string)null);
                });

            modelBuilder.Entity(StringTable.FG(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.Ef())
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.Property<bool>(StringTable.Ez())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(120)
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.FF())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.Jw())
                        .IsRequired()
                        .HasMaxLength(260)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.Ez());

                    b.HasIndex(StringTable.FF());

                    b.ToTable(StringTable.Cu(), (string)null);
                });

            modelBuilder.Entity(StringTable.ET(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>(StringTable.ij())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<bool>(StringTable.iK())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<int?>(StringTable.dX())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.ia())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.ik())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.Property<int>(StringTable.ES())
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.dX());

                    b.HasIndex(StringTable.ES());

                    b.ToTable(StringTable.CV(), (string)null);
                });

            modelBuilder.Entity(StringTable.Ed(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.Iq())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(1);

                    b.Property<int?>(StringTable.em())
                        .HasColumnType("INTEGER");

                    b.Property<decimal>(StringTable.IR())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(0m);

                    b.Property<decimal>(StringTable.Ir())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(0m);

                    b.Property<string>(StringTable.IS())
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int?>(StringTable.eq())
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.Is())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.Cy());

                    b.Property<int>(StringTable.IT())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(1);

                    b.Property<string>(StringTable.fv())
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<bool>(StringTable.It())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<int>(StringTable.IU())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(4);

                    b.Property<int>(StringTable.Iu())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.eL())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.eM())
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.IV())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.CY());

                    b.Property<decimal>(StringTable.Iv())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(10m);

                    b.Property<int>(StringTable.IW())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(6);

                    b.Property<string>(StringTable.Iw())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.Cx());

                    b.Property<decimal>(StringTable.IX())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(0m);

                    b.Property<string>(StringTable.Ix())
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<bool>(StringTable.Fa())
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.IY())
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.Iy())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.eF())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.II());

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.em());

                    b.HasIndex(StringTable.eq());

                    b.ToTable(StringTable.CX(), (string)null);
                });

            modelBuilder.Entity(StringTable.EE(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>(StringTable.IZ())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(0m);

                    b.Property<decimal>(StringTable.ep())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(0m);

                    b.Property<bool>(StringTable.Iz())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<bool>(StringTable.eQ())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<int>(StringTable.dX())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.eU())
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.iA())
                        .HasColumnType("TEXT");

                    b.Property<int?>(StringTable.ia())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.EB())
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.dX());

                    b.HasIndex(StringTable.EB());

                    b.ToTable(StringTable.Cz(), (string)null);
                });

            modelBuilder.Entity(StringTable.eP(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>(StringTable.em())
                        .HasColumnType("INTEGER");

                    b.Property<decimal>(StringTable.IR())
                        .HasColumnType(StringTable.Ci());

                    b.Property<decimal>(StringTable.Ir())
                        .HasColumnType(StringTable.Ci());

                    b.Property<string>(StringTable.IS())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>(StringTable.EF())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.Ef())
                        .IsRequired()
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.fv())
                        .HasColumnType("INTEGER");

                    b.Property<bool>(StringTable.It())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.IU())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.Iu())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.eL())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.eM())
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.IW())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.Iy())
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.em());

                    b.HasIndex("Name")
                        .IsUnique();

                    b.ToTable(StringTable.cA(), (string)null);
                });

            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.iL())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(9);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(64)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.eF())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.EB())
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.EB());

                    b.ToTable(StringTable.ca(), (string)null);
                });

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
                    b.HasOne(StringTable.eT(), StringTable.JS())
                        .WithMany(StringTable.Js())
                        .HasForeignKey(StringTable.eq())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.JS());
                });

            modelBuilder.Entity(StringTable.Ew(), b =>
                {
                    b.HasOne(StringTable.Ec(), StringTable.iq())
                        .WithMany()
                        .HasForeignKey(StringTable.Eu())
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne(StringTable.Ec(), StringTable.iR())
                        .WithMany()
                        .HasForeignKey(StringTable.Ev())
                        .OnDelete(DeleteBehavior.Restrict);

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
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.HQ());
                });

            modelBuilder.Entity(StringTable.ED(), b =>
                {
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany(StringTable.iB())
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.HQ());
                });

            modelBuilder.Entity(StringTable.ef(), b =>
                {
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
                    b.HasOne(StringTable.EP(), StringTable.JJ())
                        .WithMany()
                        .HasForeignKey(StringTable.em());

                    b.HasOne(StringTable.eT(), StringTable.JT())
                        .WithMany()
                        .HasForeignKey(StringTable.eq())
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation(StringTable.JJ());

                    b.Navigation(StringTable.JT());
                });

            modelBuilder.Entity(StringTable.EE(), b =>
                {
                    b.HasOne(StringTable.Ec(), StringTable.HQ())
                        .WithMany()
                        .HasForeignKey(StringTable.dX())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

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
                    b.HasOne(StringTable.EP(), StringTable.JJ())
                        .WithMany()
                        .HasForeignKey(StringTable.em())
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation(StringTable.JJ());
                });

            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    b.HasOne(StringTable.Ed(), StringTable.Hq())
                        .WithMany()
                        .HasForeignKey(StringTable.EB())
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.Hq());
                });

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
}
