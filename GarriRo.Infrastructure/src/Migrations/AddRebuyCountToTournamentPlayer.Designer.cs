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
    [DbContext(typeof(GarriRoDbContext))]
    [Migration("20260503171000_AddRebuyCountToTournamentPlayer")]
    public class AddRebuyCountToTournamentPlayer : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(StringTable.eU(), StringTable.Cz(), StringTable.el(), nullable: false, defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(StringTable.eU(), StringTable.Cz());
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation(StringTable.Eb(), StringTable.eu());

            modelBuilder.Entity(StringTable.ek(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<bool>(StringTable.Ji()).HasColumnType(StringTable.el());
                t.Property<string>(StringTable.eK()).IsRequired().HasMaxLength(200).HasColumnType(StringTable.CN());
                t.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.JE()).IsRequired().HasColumnType(StringTable.CN());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.eK()).IsUnique();
                t.ToTable(StringTable.bz());
            });

            modelBuilder.Entity(StringTable.Eq(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<bool>(StringTable.@if()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.iG()).HasColumnType(StringTable.el());
                t.Property<string>(StringTable.ig()).IsRequired().HasColumnType(StringTable.CN());
                t.HasKey(StringTable.Ee());
                t.ToTable(StringTable.EQ());
            });

            modelBuilder.Entity(StringTable.Eo(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<int?>(StringTable.Ek()).HasColumnType(StringTable.el());
                t.Property<int?>(StringTable.EL()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.El()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.EM()).HasColumnType(StringTable.el());
                t.Property<bool>(StringTable.id()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                t.Property<int>(StringTable.Em()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.EN()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.En()).HasColumnType(StringTable.el());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.En());
                t.ToTable(StringTable.Ca());
                t.HasData(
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

            modelBuilder.Entity(StringTable.EP(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.Ef()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.aD());
                t.Property<string>(StringTable.EG()).IsRequired().HasColumnType(StringTable.CN());
                t.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());
                t.HasKey(StringTable.Ee());
                t.ToTable(StringTable.CC());

                t.HasData(
                    new TournamentSeries<int, DateTime, string, string, DateTime>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CD(), StringTable.Cc(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                    new TournamentSeries<int, DateTime, string, string, DateTime>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CE(), StringTable.Cd(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)),
                    new TournamentSeries<int, DateTime, string, string, DateTime>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CF(), StringTable.Ce(), new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified)));
            });

            modelBuilder.Entity(StringTable.eT(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                t.Property<bool>(StringTable.JM()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                t.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(100).HasColumnType(StringTable.CN());
                t.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.EG()).IsUnique();
                t.ToTable(StringTable.CG());
            });

            modelBuilder.Entity(StringTable.et(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<string>(StringTable.Jm()).IsRequired().HasMaxLength(10).HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.eq()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.JN()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.Jn()).HasColumnType(StringTable.el());
                t.Property<string>(StringTable.JO()).HasMaxLength(200).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.Jo()).IsRequired().HasMaxLength(40).HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.JP()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(100);
                t.Property<string>(StringTable.Jp()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(10).HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.bA());
                t.Property<string>(StringTable.JQ()).HasMaxLength(100).HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.Jq()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.JR()).HasColumnType(StringTable.el());
                t.Property<bool>(StringTable.Jr()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(true);
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.eq());
                t.ToTable(StringTable.Cg());
            });

            modelBuilder.Entity(StringTable.Ew(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<decimal>(StringTable.io()).HasColumnType(StringTable.Ci());
                t.Property<decimal>(StringTable.iP()).HasColumnType(StringTable.Ci());
                t.Property<int>(StringTable.Eu()).HasColumnType(StringTable.el());
                t.Property<int?>(StringTable.Ev()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.ip()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.iQ()).HasColumnType(StringTable.el());
                t.Property<string>(StringTable.IQ()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());
                t.Property<DateTime>(StringTable.eh()).HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.Eu());
                t.HasIndex(StringTable.Ev());
                t.HasIndex(StringTable.EB());
                t.ToTable(StringTable.CI());
            });

            modelBuilder.Entity(StringTable.eA(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<DateTime>(StringTable.iT()).HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.it()).HasColumnType(StringTable.el());
                t.Property<string>(StringTable.Ex()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
                t.Property<decimal>(StringTable.fR()).HasColumnType(StringTable.Ci());
                t.Property<int>(StringTable.EY()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.iU()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.fr()).HasColumnType(StringTable.el());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.dX());
                t.HasIndex(StringTable.Ex(), StringTable.EY());
                t.ToTable(StringTable.CJ());
            });

            modelBuilder.Entity(StringTable.ea(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<decimal>(StringTable.iu()).HasColumnType(StringTable.Ci());
                t.Property<decimal>(StringTable.iV()).HasColumnType(StringTable.CK());
                t.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.iv()).IsRequired().HasColumnType(StringTable.CN());
                t.Property<decimal>(StringTable.iW()).HasColumnType(StringTable.Ci());
                t.Property<bool>(StringTable.Ez()).HasColumnType(StringTable.el());
                t.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(100).HasColumnType(StringTable.CN());
                t.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());
                t.Property<decimal>(StringTable.iw()).HasColumnType(StringTable.Ci());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.Ez());
                t.ToTable(StringTable.Cj());
            });

            modelBuilder.Entity(StringTable.Ep(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.Ef()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.aD());
                t.Property<string>(StringTable.EJ()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.CY());
                t.Property<string>(StringTable.EG()).IsRequired().HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.EH()).HasColumnType(StringTable.el());
                t.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.Eh()).IsRequired().HasColumnType(StringTable.CN());
                t.HasKey(StringTable.Ee());
                t.ToTable(StringTable.CL());

                t.HasData(
                    new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(1, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CO(), StringTable.CY(), StringTable.Cn(), 10, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EI()),
                    new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(2, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CP(), StringTable.CY(), StringTable.Co(), 5, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.Ei()),
                    new TournamentRecord2<int, DateTime, string, string, string, int, DateTime, string>(3, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.CQ(), StringTable.Ej(), StringTable.Cp(), 8, new DateTime(2026, 4, 7, 0, 0, 0, 0, DateTimeKind.Unspecified), StringTable.EK()));
            });

            modelBuilder.Entity(StringTable.Ec(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<DateTime?>(StringTable.Il()).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.IM()).HasMaxLength(500).HasColumnType(StringTable.CN());
                t.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                t.Property<DateTime?>(StringTable.Im()).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.dY()).HasMaxLength(200).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.IN()).HasMaxLength(100).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.dZ()).IsRequired().HasMaxLength(100).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.dz()).IsRequired().HasMaxLength(100).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.In()).IsRequired().ValueGeneratedOnAdd().HasMaxLength(5).HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.CS());
                t.Property<string>(StringTable.IO()).HasMaxLength(100).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.Io()).HasMaxLength(2000).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.eF()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.IH());
                t.Property<decimal>(StringTable.IP()).ValueGeneratedOnAdd().HasPrecision(18, 2).HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                t.Property<decimal>(StringTable.Ip()).ValueGeneratedOnAdd().HasPrecision(18, 2).HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                t.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.dY()).IsUnique().HasFilter(StringTable.Cs());
                t.HasIndex(StringTable.dZ(), StringTable.dz());
                t.ToTable(StringTable.Cr());
            });

            modelBuilder.Entity(StringTable.ED(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<DateTime?>(StringTable.Il()).HasColumnType(StringTable.CN());
                t.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
                t.Property<string>(StringTable.IQ()).IsRequired().HasMaxLength(500).HasColumnType(StringTable.CN());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.dX());
                t.ToTable(StringTable.Cq());
            });

            modelBuilder.Entity(StringTable.ef(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<bool>(StringTable.JA()).HasColumnType(StringTable.el());
                t.Property<bool>(StringTable.Ja()).HasColumnType(StringTable.el());
                t.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.JB()).HasMaxLength(200).HasColumnType(StringTable.CN());
                t.Property<int?>(StringTable.eb()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.ec()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.Jb()).HasColumnType(StringTable.el());
                t.Property<decimal>(StringTable.JC()).HasColumnType(StringTable.Ci());
                t.Property<string>(StringTable.ei()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.eb());
                t.HasIndex(StringTable.ec());
                t.ToTable(StringTable.CT());
            });

            modelBuilder.Entity(StringTable.eG(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<DateTime>(StringTable.Jc()).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.Io()).HasMaxLength(500).HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.eE()).HasColumnType(StringTable.el());
                t.Property<string>(StringTable.eF()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());
                t.Property<DateTime?>(StringTable.JD()).HasColumnType(StringTable.CN());
                t.Property<int?>(StringTable.Jd()).HasColumnType(StringTable.el());
                t.Property<decimal>(StringTable.JE()).HasColumnType(StringTable.Ci());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.dX());
                t.HasIndex(StringTable.eE());
                t.HasIndex(StringTable.eF());
                t.ToTable(StringTable.Cv());
            });

            modelBuilder.Entity(StringTable.eJ(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<string>(StringTable.JH()).IsRequired().HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.iQ()).HasColumnType(StringTable.el());
                t.Property<string>(StringTable.Io()).HasMaxLength(500).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.Jh()).IsRequired().HasMaxLength(64).HasColumnType(StringTable.CN());
                t.Property<DateTime>(StringTable.eh()).HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());
                t.Property<string>(StringTable.ei()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.EB());
                t.HasIndex(StringTable.ei());
                t.HasIndex(StringTable.EB(), StringTable.eh());
                t.ToTable(StringTable.Ct());
            });

            modelBuilder.Entity(StringTable.ET(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<bool>(StringTable.ij()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                t.Property<bool>(StringTable.iK()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                t.Property<int?>(StringTable.dX()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.ia()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.ik()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(0);
                t.Property<int>(StringTable.ES()).HasColumnType(StringTable.el());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.dX());
                t.HasIndex(StringTable.ES());
                t.ToTable(StringTable.CV());
            });

            modelBuilder.Entity(StringTable.Ed(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<int>(StringTable.Iq()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(1);
                t.Property<int?>(StringTable.em()).HasColumnType(StringTable.el());
                t.Property<decimal>(StringTable.IR()).ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                t.Property<decimal>(StringTable.Ir()).ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                t.Property<string>(StringTable.IS()).IsRequired().HasColumnType(StringTable.CN());
                t.Property<int?>(StringTable.eq()).HasColumnType(StringTable.el());
                t.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.Is()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.Cy());
                t.Property<int>(StringTable.IT()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(1);
                t.Property<string>(StringTable.fv()).IsRequired().HasColumnType(StringTable.CN());
                t.Property<bool>(StringTable.It()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(true);
                t.Property<int>(StringTable.IU()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(4);
                t.Property<int>(StringTable.Iu()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.eL()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.eM()).HasColumnType(StringTable.el());
                t.Property<string>(StringTable.EG()).IsRequired().HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.IV()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.CY());
                t.Property<decimal>(StringTable.Iv()).ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(10m);
                t.Property<int>(StringTable.IW()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(6);
                t.Property<string>(StringTable.Iw()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.Cx());
                t.Property<decimal>(StringTable.IX()).ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                t.Property<string>(StringTable.Ix()).IsRequired().HasColumnType(StringTable.CN());
                t.Property<DateTime>(StringTable.IY()).HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.Iy()).HasColumnType(StringTable.el());
                t.Property<string>(StringTable.eF()).IsRequired().ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(StringTable.II());
                t.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.em());
                t.HasIndex(StringTable.eq());
                t.ToTable(StringTable.CX());
            });

            modelBuilder.Entity(StringTable.EE(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<decimal>(StringTable.IZ()).ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                t.Property<decimal>(StringTable.ep()).ValueGeneratedOnAdd().HasColumnType(StringTable.CN()).HasDefaultValue(0m);
                t.Property<bool>(StringTable.Iz()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                t.Property<bool>(StringTable.eQ()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(false);
                t.Property<int>(StringTable.dX()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.eU()).HasColumnType(StringTable.el());
                t.Property<DateTime>(StringTable.iA()).HasColumnType(StringTable.CN());
                t.Property<int?>(StringTable.ia()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.dX());
                t.HasIndex(StringTable.EB());
                t.ToTable(StringTable.Cz());
            });

            modelBuilder.Entity(StringTable.eP(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<int?>(StringTable.em()).HasColumnType(StringTable.el());
                t.Property<decimal>(StringTable.IR()).HasColumnType(StringTable.Ci());
                t.Property<decimal>(StringTable.Ir()).HasColumnType(StringTable.Ci());
                t.Property<string>(StringTable.IS()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());
                t.Property<DateTime>(StringTable.EF()).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.Ef()).IsRequired().HasMaxLength(500).HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.fv()).HasColumnType(StringTable.el());
                t.Property<bool>(StringTable.It()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.IU()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.Iu()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.eL()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.eM()).HasColumnType(StringTable.el());
                t.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(100).HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.IW()).HasColumnType(StringTable.el());
                t.Property<int>(StringTable.Iy()).HasColumnType(StringTable.el());
                t.Property<DateTime>(StringTable.Eg()).HasColumnType(StringTable.CN());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.em());
                t.HasIndex(StringTable.EG()).IsUnique();
                t.ToTable(StringTable.cA());
            });

            modelBuilder.Entity(StringTable.Et(), t =>
            {
                t.Property<int>(StringTable.Ee()).ValueGeneratedOnAdd().HasColumnType(StringTable.el());
                t.Property<int>(StringTable.iL()).ValueGeneratedOnAdd().HasColumnType(StringTable.el()).HasDefaultValue(9);
                t.Property<string>(StringTable.EG()).IsRequired().HasMaxLength(64).HasColumnType(StringTable.CN());
                t.Property<string>(StringTable.eF()).IsRequired().HasMaxLength(20).HasColumnType(StringTable.CN());
                t.Property<int>(StringTable.EB()).HasColumnType(StringTable.el());
                t.HasKey(StringTable.Ee());
                t.HasIndex(StringTable.EB());
                t.ToTable(StringTable.ca());
            });

            modelBuilder.Entity(StringTable.Eo(), t =>
            {
                t.HasOne(StringTable.EP(), StringTable.iE())
                    .WithMany(StringTable.ie())
                    .HasForeignKey(StringTable.En())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                t.Navigation(StringTable.iE());
            });

            modelBuilder.Entity(StringTable.et(), t =>
            {
                t.HasOne(StringTable.eT(), StringTable.JS())
                    .WithMany(StringTable.Js())
                    .HasForeignKey(StringTable.eq())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                t.Navigation(StringTable.JS());
            });

            modelBuilder.Entity(StringTable.Ew(), t =>
            {
                t.HasOne(StringTable.Ec(), StringTable.iq())
                    .WithMany()
                    .HasForeignKey(StringTable.Eu())
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                t.HasOne(StringTable.Ec(), StringTable.iR())
                    .WithMany()
                    .HasForeignKey(StringTable.Ev())
                    .OnDelete(DeleteBehavior.Restrict);

                t.HasOne(StringTable.Ed(), StringTable.Hq())
                    .WithMany()
                    .HasForeignKey(StringTable.EB())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                t.Navigation(StringTable.iq());
                t.Navigation(StringTable.iR());
                t.Navigation(StringTable.Hq());
            });

            modelBuilder.Entity(StringTable.eA(), t =>
            {
                t.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany()
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                t.Navigation(StringTable.HQ());
            });

            modelBuilder.Entity(StringTable.ED(), t =>
            {
                t.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany(StringTable.iB())
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                t.Navigation(StringTable.HQ());
            });

            modelBuilder.Entity(StringTable.ef(), t =>
            {
                t.HasOne(StringTable.Ed(), StringTable.Je())
                    .WithMany()
                    .HasForeignKey(StringTable.eb())
                    .OnDelete(DeleteBehavior.SetNull);

                t.HasOne(StringTable.Ed(), StringTable.JF())
                    .WithMany()
                    .HasForeignKey(StringTable.ec())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                t.Navigation(StringTable.Je());
                t.Navigation(StringTable.JF());
            });

            modelBuilder.Entity(StringTable.eG(), t =>
            {
                t.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany()
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                t.HasOne(StringTable.ef(), StringTable.Jf())
                    .WithMany()
                    .HasForeignKey(StringTable.eE())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                t.Navigation(StringTable.HQ());
                t.Navigation(StringTable.Jf());
            });

            modelBuilder.Entity(StringTable.eJ(), t =>
            {
                t.HasOne(StringTable.Ed(), StringTable.Hq())
                    .WithMany()
                    .HasForeignKey(StringTable.EB())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                t.Navigation(StringTable.Hq());
            });

            modelBuilder.Entity(StringTable.ET(), t =>
            {
                t.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany()
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.SetNull);

                t.HasOne(StringTable.Et(), StringTable.il())
                    .WithMany(StringTable.iM())
                    .HasForeignKey(StringTable.ES())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                t.Navigation(StringTable.HQ());
                t.Navigation(StringTable.il());
            });

            modelBuilder.Entity(StringTable.Ed(), t =>
            {
                t.HasOne(StringTable.EP(), StringTable.JJ())
                    .WithMany()
                    .HasForeignKey(StringTable.em());

                t.HasOne(StringTable.eT(), StringTable.JT())
                    .WithMany()
                    .HasForeignKey(StringTable.eq())
                    .OnDelete(DeleteBehavior.SetNull);

                t.Navigation(StringTable.JJ());
                t.Navigation(StringTable.JT());
            });

            modelBuilder.Entity(StringTable.EE(), t =>
            {
                t.HasOne(StringTable.Ec(), StringTable.HQ())
                    .WithMany()
                    .HasForeignKey(StringTable.dX())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                t.HasOne(StringTable.Ed(), StringTable.Hq())
                    .WithMany(StringTable.Cz())
                    .HasForeignKey(StringTable.EB())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                t.Navigation(StringTable.HQ());
                t.Navigation(StringTable.Hq());
            });

            modelBuilder.Entity(StringTable.eP(), t =>
            {
                t.HasOne(StringTable.EP(), StringTable.JJ())
                    .WithMany()
                    .HasForeignKey(StringTable.em())
                    .OnDelete(DeleteBehavior.SetNull);

                t.Navigation(StringTable.JJ());
            });

            modelBuilder.Entity(StringTable.Et(), t =>
            {
                t.HasOne(StringTable.Ed(), StringTable.Hq())
                    .WithMany()
                    .HasForeignKey(StringTable.EB())
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                t.Navigation(StringTable.Hq());
            });

            modelBuilder.Entity(StringTable.EP(), t =>
            {
                t.Navigation(StringTable.ie());
            });

            modelBuilder.Entity(StringTable.eT(), t =>
            {
                t.Navigation(StringTable.Js());
            });

            modelBuilder.Entity(StringTable.Ec(), t =>
            {
                t.Navigation(StringTable.iB());
            });

            modelBuilder.Entity(StringTable.Ed(), t =>
            {
                t.Navigation(StringTable.Cz());
            });

            modelBuilder.Entity(StringTable.Et(), t =>
            {
                t.Navigation(StringTable.iM());
            });
#pragma warning restore 612, 618
        }
    }
}
