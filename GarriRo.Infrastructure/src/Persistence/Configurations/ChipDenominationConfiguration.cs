/*
 * Entity Framework mapping for ChipDenomination: table name, key and required columns, with no
 * relationships or column types set.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

public class ChipDenominationConfiguration : IEntityTypeConfiguration<ChipDenomination>
{
    public void Configure(EntityTypeBuilder<ChipDenomination> b)
    {
        b.ToTable("ChipDenominations");
        b.HasKey(c => c.Id);
        b.Property(c => c.Value).IsRequired();
        // ChipService always stores the path of the copied image file.
        b.Property(c => c.ImagePath).IsRequired();
        // Required but not unique here, so two chips may share a DisplayOrder.
        b.Property(c => c.DisplayOrder).IsRequired();
        b.Property(c => c.CreatedAt).IsRequired();
        b.Property(c => c.UpdatedAt).IsRequired();
    }
}
