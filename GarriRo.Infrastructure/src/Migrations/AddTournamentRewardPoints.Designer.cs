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
    [Migration("20260703205546_AddTournamentRewardPoints")]
    public partial class AddTournamentRewardPoints : Migration
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.HasAnnotation(StringTable.Eb(), StringTable.FX());

            modelBuilder.Entity(StringTable.ek(), b =>
                {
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

                    b.HasIndex(StringTable.eK())
                        .IsUnique();

                    b.ToTable(StringTable.bz());
                });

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

                    b.HasIndex(StringTable.En());

                    b.ToTable(StringTable.Ca());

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

                    b.Property<string>(StringTable.EG())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.ToTable(StringTable.CC());

                    b.HasData(
                        new TournamentSeries<int, DateTime, string, string, DateTime>(
                            1,
                            new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified),
                            StringTable.CD(),
                            StringTable.Cc(),
                            new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                        new TournamentSeries<int, DateTime, string, string, DateTime>(
                            2,
                            new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified),
                            StringTable.CE(),
                            StringTable.Cd(),
                            new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                        new TournamentSeries<int, DateTime, string, string, DateTime>(
                            3,
                            new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified),
                            StringTable.CF(),
                            StringTable.Ce(),
                            new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)));
                });

            modelBuilder.Entity(StringTable.FN(), b =>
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

                    b.HasIndex(StringTable.EG())
                        .IsUnique();

                    b.ToTable(StringTable.Ch());
                });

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

                    b.ToTable(StringTable.Cf());
                });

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

                    b.ToTable(StringTable.CG());
                });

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

                    b.Property<bool>(StringTable.Jr())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(true);

                    b.Property<int>(StringTable.Fj())
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.FO())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(10);

                    b.Property<string>(StringTable.ez())
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.Fk());

                    b.HasIndex(StringTable.eq());

                    b.ToTable(StringTable.Cg());
                });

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

                    b.Property<string>(StringTable.IQ())
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType(StringTable.CN());

                    b.Property<DateTime>(StringTable.eh())
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.EB())
                        .HasColumnType(StringTable.el());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.Eu());

                    b.HasIndex(StringTable.Ev());

                    b.HasIndex(StringTable.EB());

                    b.ToTable(StringTable.CI());
                });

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

                    b.HasIndex(StringTable.Ex(), StringTable.EY());

                    b.ToTable(StringTable.CJ());
                });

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

                    b.ToTable(StringTable.Cj());
                });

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

                    b.ToTable(StringTable.CL());

                    b.HasData(
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(
                            1,
                            new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified),
                            StringTable.CO(),
                            StringTable.CY(),
                            StringTable.Cn(),
                            10,
                            new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified),
                            StringTable.EI()),
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(
                            2,
                            new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified),
                            StringTable.CP(),
                            StringTable.CY(),
                            StringTable.Co(),
                            5,
                            new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified),
                            StringTable.Ei()),
                        new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(
                            3,
                            new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified),
                            StringTable.CQ(),
                            StringTable.Ej(),
                            StringTable.Cp(),
                            8,
                            new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified),
                            StringTable.EK()));
                });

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

                    b.Property<string>(StringTable.FV())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.Fv());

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

                    b.Property<string>(StringTable.eF())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.IH());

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

                    b.HasIndex(StringTable.dY())
                        .IsUnique()
                        .HasFilter(StringTable.Cs());

                    b.HasIndex(StringTable.dZ(), StringTable.dz());

                    b.ToTable(StringTable.Cr());
                });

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

                    b.ToTable(StringTable.Cq());
                });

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

                    b.ToTable(StringTable.CT());
                });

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

                    b.ToTable(StringTable.Cv());
                });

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

                    b.HasIndex(StringTable.EB(), StringTable.eh());

                    b.ToTable(StringTable.Ct());
                });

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

                    b.HasIndex(StringTable.Fb())
                        .IsUnique();

                    b.HasIndex(StringTable.Fc());

                    b.HasIndex(StringTable.EB(), StringTable.Fc());

                    b.HasIndex(StringTable.EB(), StringTable.dX());

                    b.ToTable(StringTable.CU());
                });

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

                    b.ToTable(StringTable.Cu());
                });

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

                    b.Property<int>(StringTable.ik())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(0);

                    b.Property<int>(StringTable.ES())
                        .HasColumnType(StringTable.el());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.dX());

                    b.HasIndex(StringTable.ES());

                    b.ToTable(StringTable.CV());
                });

            modelBuilder.Entity(StringTable.Ed(), b =>
                {
                    b.Property<int>(StringTable.Ee())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el());

                    b.Property<int>(StringTable.Iq())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.el())
                        .HasDefaultValue(1);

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

                    b.Property<string>(StringTable.FW())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.Property<string>(StringTable.Iw())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.Cx());

                    b.Property<decimal>(StringTable.IX())
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(0m);

                    b.Property<int>(StringTable.Fw())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.Ix())
                        .IsRequired()
                        .HasColumnType(StringTable.CN());

                    b.Property<bool>(StringTable.Fa())
                        .HasColumnType(StringTable.el());

                    b.Property<DateTime>(StringTable.IY())
                        .HasColumnType(StringTable.CN());

                    b.Property<int>(StringTable.Iy())
                        .HasColumnType(StringTable.el());

                    b.Property<string>(StringTable.eF())
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType(StringTable.CN())
                        .HasDefaultValue(StringTable.II());

                    b.Property<DateTime>(StringTable.Eg())
                        .HasColumnType(StringTable.CN());

                    b.HasKey(StringTable.Ee());

                    b.HasIndex(StringTable.em());

                    b.HasIndex(StringTable.eq());

                    b.HasIndex(StringTable.eb());

                    b.ToTable(StringTable.CX());
                });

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

                    b.ToTable(StringTable.Cz());
                });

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

                    b.ToTable(StringTable.cA());
                });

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

                    b.ToTable(StringTable.ca());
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
#pragma warning restore 612, 618
        }
    }
}
