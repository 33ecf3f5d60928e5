using GarriRo.Domain.ValueObjects;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Service dédié aux raccourcis clavier globaux du tournoi.
/// Le KeyDown est capté par la fenêtre qui a le focus, puis délégué via HandleKey.
/// </summary>
public interface IHotkeyService
{
    Task ReloadAsync();
    /// <summary>
    /// Returns true when the key matched a binding, so the window can stop routing that key.
    /// </summary>
    bool HandleKey(System.Windows.Input.KeyEventArgs e);
    IReadOnlyDictionary<HotkeyAction, HotkeyBinding> Bindings { get; }
}
