namespace GarriRo.Application.Services;

/// <summary>Abstrait l'ouverture/bascule de l'affichage client
/// pour que le gestionnaire de raccourcis reste découplé de l'UI.</summary>
public interface IHotkeyDisplayTarget
{
    /// <summary>
    /// Lets the hotkey handler check whether the display is open before toggling full screen.
    /// </summary>
    bool IsDisplayOpen { get; }

    void OpenDisplay();

    void ToggleFullScreen();
}
