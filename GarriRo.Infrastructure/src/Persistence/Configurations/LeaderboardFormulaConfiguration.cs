using App.Text;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Configurations;

/// <summary>
/// Configuration Entity Framework pour l'entite LeaderboardFormula.
/// Formules mathematiques pour calcul des classements.
/// </summary>
public class LeaderboardFormulaConfiguration : IEntityTypeConfiguration<LeaderboardFormula>
{
    /// <summary>
    /// Configure la table et les proprietes de LeaderboardFormula.
    /// </summary>
    public void Configure(EntityTypeBuilder<LeaderboardFormula> b)
    {
        // Each formula maps to one row of the LeaderboardFormulas table, keyed by Id.
        b.ToTable("LeaderboardFormulas");
        b.HasKey(x => x.Id);

        b.Property(x => x.Name).IsRequired().HasMaxLength(100);
        b.Property(x => x.Expression).IsRequired();

        // The three bonus amounts share one column type, so a change to it applies to all of them
        // together.
        b.Property(x => x.WinnerBonus).HasColumnType(StringTable.Ci());
        b.Property(x => x.FinalTableBonus).HasColumnType(StringTable.Ci());
        b.Property(x => x.BubbleKillerBonus).HasColumnType(StringTable.Ci());
        b.Property(x => x.BuyInMultiplier).HasColumnType(StringTable.CK());

        // The index on IsActive serves lookups that filter formulas by that flag.
        b.HasIndex(x => x.IsActive);
    }
}
