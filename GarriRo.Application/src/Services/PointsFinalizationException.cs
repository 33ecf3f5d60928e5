/*
 * Carries a localization key, which is also the message, plus its format arguments; null arguments
 * become an empty array.
 */
namespace GarriRo.Application.Services;

public sealed class PointsFinalizationException : InvalidOperationException
{
    public string LocalizationKey { get; }
    public object[] Arguments { get; }

    public PointsFinalizationException(string localizationKey, params object[] arguments)
        : base(localizationKey)
    {
        LocalizationKey = localizationKey;
        Arguments = arguments ?? [];
    }
}
