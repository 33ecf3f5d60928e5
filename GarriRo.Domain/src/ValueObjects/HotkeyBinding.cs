namespace GarriRo.Domain.ValueObjects;

/// <summary>
/// A keyboard chord: the key by its WPF name and the modifiers held. An empty key binds nothing.
/// </summary>
public sealed record HotkeyBinding(string Key, bool Ctrl, bool Shift, bool Alt)
{
    public HotkeyBinding() : this(string.Empty, false, false, false) { }

    public bool IsEmpty => string.IsNullOrEmpty(Key);

    public override string ToString() => IsEmpty
        ? string.Empty
        : (Ctrl ? "Ctrl+" : "") + (Shift ? "Shift+" : "") + (Alt ? "Alt+" : "") + Key;
}

/// <summary>
/// The shortcuts used until the user saves others.
/// </summary>
public static class HotkeyDefaults
{
    public static Dictionary<HotkeyAction, HotkeyBinding> Create() => new()
    {
        [HotkeyAction.StartStop] = new HotkeyBinding("Space", false, false, false),
        [HotkeyAction.NextLevel] = new HotkeyBinding("Right", true, false, false),
        [HotkeyAction.PrevLevel] = new HotkeyBinding("Left", true, false, false),
        [HotkeyAction.OpenDisplay] = new HotkeyBinding("F5", false, false, false),
        [HotkeyAction.ToggleFullScreen] = new HotkeyBinding("F11", false, false, false),
    };
}
