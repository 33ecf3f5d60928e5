// Small stand-in for the MaterialDesignThemes PackIcon, covering only what OnboardingWindow uses,
// drawing Material.Icons geometry.
namespace MaterialDesignThemes.Wpf;

/// <summary>
/// The icon kinds OnboardingWindow names in its slide tables (parsed from strings with
/// <c>Enum.TryParse&lt;PackIconKind&gt;</c>), so the member names must match those strings exactly.
/// Each maps to the <c>Material.Icons.MaterialIconKind</c> member of the same name.
/// </summary>
public enum PackIconKind
{
    Cards,
    AccountMultiplePlus,
    Timer,
    Gift,
    CellphoneLink,
    RocketLaunch,
}
