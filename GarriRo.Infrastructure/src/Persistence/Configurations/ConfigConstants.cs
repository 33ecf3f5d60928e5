namespace GarriRo.Infrastructure.Persistence.Configurations;

/// <summary>
/// Column types shared by the entity configurations.
/// </summary>
public static class ConfigConstants
{
    /// <summary>Money amounts: two decimals.</summary>
    public const string DecimalType = "decimal(18,2)";
}
