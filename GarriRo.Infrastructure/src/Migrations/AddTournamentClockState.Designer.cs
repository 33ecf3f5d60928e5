using System;
using App.Text;
using App.Tournaments;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using GarriRo.Infrastructure.Persistence;

#nullable disable

namespace GarriRo.Infrastructure.Migrations
{
    [DbContext(typeof(GarriRoDbContext))]
    [Migration("20261110161957_AddTournamentClockState")]
    partial class AddTournamentClockState
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "10.0.8");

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

                    b.Property<DateTime>("UpdatedAt")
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

            modelBuilder.Entity("GarriRo.Domain.Entities.BlindLevel", b =>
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

                    b.Property<int>("StructureId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("StructureId");

                    b.ToTable("blind_levels", (string)null);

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

            modelBuilder.Entity("GarriRo.Domain.Entities.Structure", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.Ef())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.aD());

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("structures", (string)null);

                    b.HasData(
                        new TournamentSeries<int, DateTime, string, string, DateTime>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CD(), StringTable.Cc(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                        new TournamentSeries<int, DateTime, string, string, DateTime>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CE(), StringTable.Cd(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                        new TournamentSeries<int, DateTime, string, string, DateTime>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CF(), StringTable.Ce(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)));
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

                    b.Property<DateTime>("CreatedAt")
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
                        .HasDefaultValue(StringTable.bA());

                    b.Property<bool>(StringTable.eZ())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<int?>(StringTable.FL())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.Fl())
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.ez())
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("Name")
                        .IsUnique();

                    b.ToTable(StringTable.Ch(), (string)null);
                });

            modelBuilder.Entity(StringTable.Fn(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.Jy())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.JZ())
                        .IsRequired()
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedAt")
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
                        .HasColumnType("REAL")
                        .HasDefaultValue(1.0);

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT");

                    b.Property<bool>(StringTable.JM())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedAt")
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

                    b.Property<int?>(StringTable.Fk())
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
                        .HasDefaultValue(StringTable.bA());

                    b.Property<bool>(StringTable.eZ())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<int?>(StringTable.FL())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.Fl())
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

                    b.Property<int>(StringTable.FO())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(10);

                    b.Property<string>(StringTable.ez())
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.Fk());

                    b.HasIndex(StringTable.eq());

                    b.ToTable(StringTable.Cg(), (string)null);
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

                    b.Property<int>("TournamentId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.Eu());

                    b.HasIndex(StringTable.Ev());

                    b.HasIndex("TournamentId");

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

                    b.Property<DateTime>("CreatedAt")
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

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnType("TEXT");

                    b.Property<decimal>(StringTable.iw())
                        .HasColumnType(StringTable.Ci());

                    b.HasKey("Id");

                    b.HasIndex(StringTable.Ez());

                    b.ToTable(StringTable.Cj(), (string)null);
                });

            modelBuilder.Entity(StringTable.fe(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>(StringTable.jB())
                        .HasColumnType(StringTable.Ci());

                    b.Property<DateTime?>(StringTable.jb())
                        .HasColumnType("TEXT");

                    b.Property<int?>(StringTable.Eu())
                        .HasColumnType("INTEGER");

                    b.Property<bool>(StringTable.jC())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.fd())
                        .HasColumnType("INTEGER");

                    b.Property<int>("TournamentId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>(StringTable.jc())
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("TournamentId", StringTable.fd());

                    b.ToTable(StringTable.Ck(), (string)null);
                });

            modelBuilder.Entity(StringTable.Ep(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedAt")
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

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.Eh())
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable(StringTable.CL(), (string)null);

                    b.HasData(
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CO(), StringTable.CY(), StringTable.Cn(), 10, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EI()),
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CP(), StringTable.CY(), StringTable.Co(), 5, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.Ei()),
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CQ(), StringTable.Ej(), StringTable.Cp(), 8, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EK()));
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

                    b.Property<DateTime>("CreatedAt")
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

                    b.Property<decimal?>(StringTable.FS())
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<int?>(StringTable.Fs())
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>(StringTable.FT())
                        .HasColumnType("TEXT");

                    b.Property<decimal?>(StringTable.Ft())
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<bool>(StringTable.FU())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<string>(StringTable.Fu())
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.dz())
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.FV())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.Fv());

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

                    b.Property<DateTime>("UpdatedAt")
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

                    b.Property<DateTime>("CreatedAt")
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

                    b.Property<DateTime>("CreatedAt")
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

                    b.Property<int>("TournamentId")
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.ei())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("TournamentId");

                    b.HasIndex(StringTable.ei());

                    b.HasIndex("TournamentId", StringTable.eh());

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

                    b.Property<int>("TournamentId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.Fb())
                        .IsUnique();

                    b.HasIndex(StringTable.Fc());

                    b.HasIndex("TournamentId", StringTable.Fc());

                    b.HasIndex("TournamentId", StringTable.dX());

                    b.ToTable(StringTable.CU(), (string)null);
                });

            modelBuilder.Entity(StringTable.FG(), b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedAt")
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

            modelBuilder.Entity("GarriRo.Domain.Entities.Tournament", b =>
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

                    b.Property<decimal>(StringTable.fb())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(50m);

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

                    b.Property<DateTime>("CreatedAt")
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

                    b.Property<decimal>(StringTable.fC())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(0m);

                    b.Property<string>(StringTable.Fo())
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.fv())
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<bool>(StringTable.FP())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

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

                    b.Property<int?>(StringTable.eb())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.Fy())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.FZ())
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.IW())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(6);

                    b.Property<int>(StringTable.fA())
                        .HasColumnType("INTEGER");

                    b.Property<string>(StringTable.FW())
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.Iw())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.Cx());

                    b.Property<decimal>(StringTable.IX())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(0m);

                    b.Property<int>(StringTable.Fw())
                        .HasColumnType("INTEGER");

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

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.em());

                    b.HasIndex(StringTable.eq());

                    b.HasIndex(StringTable.eb());

                    b.ToTable("tournaments", (string)null);
                });

            modelBuilder.Entity("GarriRo.Domain.Entities.TournamentClockState", b =>
                {
                    b.Property<int>("TournamentId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>(StringTable.jE())
                        .HasColumnType("INTEGER");

                    b.Property<bool>(StringTable.je())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.jF())
                        .HasColumnType("INTEGER");

                    b.Property<long>(StringTable.jf())
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.jG())
                        .HasColumnType("TEXT");

                    b.HasKey("TournamentId");

                    b.ToTable("tournament_clock_states", (string)null);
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

                    b.Property<int?>(StringTable.Fx())
                        .HasColumnType("INTEGER");

                    b.Property<bool>(StringTable.Iz())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<bool>(StringTable.eQ())
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<string>(StringTable.Fq())
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>(StringTable.dX())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.FY())
                        .HasColumnType("INTEGER");

                    b.Property<int>(StringTable.eU())
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>(StringTable.iA())
                        .HasColumnType("TEXT");

                    b.Property<string>(StringTable.FR())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue(StringTable.Fr());

                    b.Property<int?>(StringTable.ia())
                        .HasColumnType("INTEGER");

                    b.Property<int>("TournamentId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex(StringTable.dX());

                    b.HasIndex("TournamentId");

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

                    b.Property<DateTime>("CreatedAt")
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

                    b.Property<DateTime>("UpdatedAt")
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

                    b.Property<int>("TournamentId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("TournamentId");

                    b.ToTable(StringTable.ca(), (string)null);
                });

            modelBuilder.Entity("GarriRo.Domain.Entities.BlindLevel", b =>
                {
                    b.HasOne("GarriRo.Domain.Entities.Structure", "Structure")
                        .WithMany("Levels")
                        .HasForeignKey("StructureId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Structure");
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

                    b.HasOne("GarriRo.Domain.Entities.Tournament", StringTable.Hq())
                        .WithMany()
                        .HasForeignKey("TournamentId")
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

            modelBuilder.Entity(StringTable.fe(), b =>
                {
                    b.HasOne("GarriRo.Domain.Entities.Tournament", StringTable.Hq())
                        .WithMany()
                        .HasForeignKey("TournamentId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.Hq());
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
                    b.HasOne("GarriRo.Domain.Entities.Tournament", StringTable.Je())
                        .WithMany()
                        .HasForeignKey(StringTable.eb())
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("GarriRo.Domain.Entities.Tournament", StringTable.JF())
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
                    b.HasOne("GarriRo.Domain.Entities.Tournament", StringTable.Hq())
                        .WithMany()
                        .HasForeignKey("TournamentId")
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

                    b.HasOne("GarriRo.Domain.Entities.Tournament", StringTable.Hq())
                        .WithMany()
                        .HasForeignKey("TournamentId")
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

            modelBuilder.Entity("GarriRo.Domain.Entities.Tournament", b =>
                {
                    b.HasOne("GarriRo.Domain.Entities.Structure", StringTable.JJ())
                        .WithMany()
                        .HasForeignKey(StringTable.em());

                    b.HasOne(StringTable.eT(), StringTable.JT())
                        .WithMany()
                        .HasForeignKey(StringTable.eq())
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("GarriRo.Domain.Entities.Tournament", StringTable.Jz())
                        .WithMany()
                        .HasForeignKey(StringTable.eb())
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation(StringTable.JJ());

                    b.Navigation(StringTable.JT());

                    b.Navigation(StringTable.Jz());
                });

            modelBuilder.Entity("GarriRo.Domain.Entities.TournamentClockState", b =>
                {
                    b.HasOne("GarriRo.Domain.Entities.Tournament", null)
                        .WithOne()
                        .HasForeignKey("GarriRo.Domain.Entities.TournamentClockState", "TournamentId")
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

                    b.HasOne("GarriRo.Domain.Entities.Tournament", StringTable.Hq())
                        .WithMany(StringTable.Cz())
                        .HasForeignKey("TournamentId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.HQ());

                    b.Navigation(StringTable.Hq());
                });

            modelBuilder.Entity(StringTable.eP(), b =>
                {
                    b.HasOne("GarriRo.Domain.Entities.Structure", StringTable.JJ())
                        .WithMany()
                        .HasForeignKey(StringTable.em())
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation(StringTable.JJ());
                });

            modelBuilder.Entity(StringTable.Et(), b =>
                {
                    b.HasOne("GarriRo.Domain.Entities.Tournament", StringTable.Hq())
                        .WithMany()
                        .HasForeignKey("TournamentId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation(StringTable.Hq());
                });

            modelBuilder.Entity("GarriRo.Domain.Entities.Structure", b =>
                {
                    b.Navigation("Levels");
                });

            modelBuilder.Entity(StringTable.eT(), b =>
                {
                    b.Navigation(StringTable.Js());
                });

            modelBuilder.Entity(StringTable.Ec(), b =>
                {
                    b.Navigation(StringTable.iB());
                });

            modelBuilder.Entity("GarriRo.Domain.Entities.Tournament", b =>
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
