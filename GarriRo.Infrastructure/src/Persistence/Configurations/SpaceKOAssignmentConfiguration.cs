using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class SpaceKOAssignmentConfiguration : IEntityTypeConfiguration<SpaceKOAssignment>
{
    public void Configure(EntityTypeBuilder<SpaceKOAssignment> b)
    {
        b.ToTable("SpaceKOAssignments");
        b.HasKey(a => a.Id);
        b.Property(a => a.RevealedAt).IsRequired();
        // Reveals are kept per tournament and go with it.
        b.HasOne(a => a.Tournament)
            .WithMany()
            .HasForeignKey(a => a.TournamentId)
            .OnDelete(DeleteBehavior.Cascade);
        // A reveal belongs to the elimination that triggered it, so removing the eliminations
        // (EliminationRepository.DeleteByTournamentAsync) removes their reveals.
        b.HasOne(a => a.Elimination)
            .WithMany()
            .HasForeignKey(a => a.EliminationId)
            .OnDelete(DeleteBehavior.Cascade);
        // Gifts that were handed out are deactivated (IsActive), not deleted: a referenced gift
        // cannot be deleted.
        b.HasOne(a => a.Gift)
            .WithMany()
            .HasForeignKey(a => a.GiftId)
            .OnDelete(DeleteBehavior.Restrict);
        // PlayerId is a plain id without a navigation or relationship.
    }
}
