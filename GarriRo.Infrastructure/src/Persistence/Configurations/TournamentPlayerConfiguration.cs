using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class TournamentPlayerConfiguration : IEntityTypeConfiguration<TournamentPlayer>
{
    public void Configure(EntityTypeBuilder<TournamentPlayer> b)
    {
        b.ToTable("TournamentPlayers");
        b.HasKey(tp => tp.Id);
        // Stored by member name, so renaming a RegistrationStatus member breaks rows already saved.
        b.Property(tp => tp.RegistrationStatus).HasConversion<string>();
        // The Tournament relationship (cascade on tournament delete) is configured in
        // TournamentConfiguration through Tournament.TournamentPlayers.
        // A registration keeps the player's result in that tournament (finish, points, credited
        // money), so a player who is registered anywhere cannot be deleted, as with eliminations.
        b.HasOne(tp => tp.Player)
            .WithMany()
            .HasForeignKey(tp => tp.PlayerId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
