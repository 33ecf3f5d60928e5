using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class SpaceKOGiftConfiguration : IEntityTypeConfiguration<SpaceKOGift>
{
    public void Configure(EntityTypeBuilder<SpaceKOGift> b)
    {
        b.ToTable("SpaceKOGifts");
        b.HasKey(g => g.Id);
        b.Property(g => g.Name).IsRequired();
        // SpaceKOCatalogSyncer identifies a gift by rarity and video file name.
        b.Property(g => g.VideoFileName).IsRequired();
        // Rarity keeps the default numeric storage, unlike the other enums: SpaceKORepository
        // orders the catalogue by Rarity (Common, Rare, Epic, Legend in member order, which a
        // stored name would sort alphabetically) and filters with (int)g.Rarity.
        b.Property(g => g.IsActive).IsRequired();
    }
}
