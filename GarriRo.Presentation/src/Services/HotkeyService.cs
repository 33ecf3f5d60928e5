using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.ValueObjects;
using GarriRo.Presentation.Views;

namespace GarriRo.Presentation.Services;

/// <summary>Whether a hotkey should fire or yield to a focused control.</summary>
public static class HotkeyScope
{
    /// <summary>
    /// Unmodified navigation keys belong to a focused selector or radio button. Everywhere
    /// else, including while a text box has focus, the hotkeys still fire.
    /// </summary>
    public static bool ShouldYieldToFocusedControl(Key key, ModifierKeys modifiers,
        DependencyObject? focused)
    {
        // Any modifier makes the press a hotkey chord, so only bare keys can yield; with nothing
        // focused there is no control to yield to.
        if (modifiers != ModifierKeys.None || focused is null) return false;
        if (!IsNavigationKey(key)) return false;
        for (var node = focused; node is not null; node = Parent(node))
        {
            if (node is System.Windows.Controls.Primitives.Selector or System.Windows.Controls.RadioButton)
                return true;
            // The climb stops at the window, so a Selector that holds the whole window's content
            // never swallows the hotkeys.
            if (node is Window) break;
        }

        return false;
    }

    private static bool IsNavigationKey(Key key) => key is
        Key.Left or Key.Right or Key.Up or Key.Down or
        Key.Home or Key.End or Key.PageUp or Key.PageDown or Key.Space;

    /// <summary>
    /// Climbs through both trees: the logical one rejoins parentless elements (a Selector
    /// reached through its popup) and the visual one sees the Selector when the logical
    /// parent is a selectable item (a ComboBoxItem under ListBox.SelectedItem).
    /// </summary>
    private static DependencyObject? Parent(DependencyObject element)
    {
        // The visual parent is tried first; only elements with no visual parent, or that are not
        // visuals at all (content elements such as a Run), fall back to the logical tree.
        if (element is System.Windows.Media.Visual or System.Windows.Media.Media3D.Visual3D)
        {
            var visual = System.Windows.Media.VisualTreeHelper.GetParent(element);
            if (visual is not null) return visual;
        }

        return System.Windows.LogicalTreeHelper.GetParent(element);
    }
}

public sealed class HotkeyService : IHotkeyService, IHotkeyDisplayTarget
{
    private readonly ISettingsService _settings;
    private readonly IClockService _clock;
    private readonly IClockDisplayWindowRegistry _registry;
    private readonly Func<ClockDisplayWindow>? _displayFactory;
    private readonly HotkeyDispatcher _dispatcher;

    public IReadOnlyDictionary<HotkeyAction, HotkeyBinding> Bindings => _bindings;

    private Dictionary<HotkeyAction, HotkeyBinding> _bindings = HotkeyDefaults.Create();

    public HotkeyService(
        ISettingsService settings,
        IClockService clock,
        IClockDisplayWindowRegistry registry,
        Func<ClockDisplayWindow>? displayFactory = null)
    {
        _settings = settings;
        _clock = clock;
        _registry = registry;
        _displayFactory = displayFactory;
        _dispatcher = new HotkeyDispatcher(clock, this);
    }

    public async Task ReloadAsync()
    {
        _bindings = await _settings.GetHotkeysAsync();
    }

    /// <summary>
    /// Handles a key-down. Returns true when the key matched a hotkey (and was dispatched).
    /// </summary>
    public bool HandleKey(KeyEventArgs e)
    {
        var binding = KeyEventToBinding(e);
        if (binding is null) return false;

        var action = HotkeyDispatcher.FindAction(_bindings, binding);
        if (action is null) return false;

        // The dispatch is not awaited, so the key is reported as handled at once even if the
        // action is still running.
        _dispatcher.DispatchAsync(action.Value);
        return true;
    }

    bool IHotkeyDisplayTarget.IsDisplayOpen => _registry.IsOpen;

    internal static HotkeyBinding? KeyEventToBinding(KeyEventArgs e)
    {
        // With Alt held, WPF reports Key.System and puts the real key in SystemKey; without this,
        // every Alt chord would look like the same key.
        var key = e.Key == Key.System ? e.SystemKey : e.Key;

        // Skip modifier-only presses, Tab and Caps Lock.
        if (key is Key.LeftCtrl or Key.RightCtrl or Key.LeftShift or Key.RightShift
            or Key.LeftAlt or Key.RightAlt or Key.LWin or Key.RWin or Key.None
            or Key.Tab or Key.CapsLock)
        {
            return null;
        }

        // Modifiers are read from the live keyboard state, not from the event.
        var modifiers = Keyboard.Modifiers;

        // The key is stored by its enum name, so saved bindings match only while that name stays
        // the same.
        return new HotkeyBinding(
            key.ToString(),
            modifiers.HasFlag(ModifierKeys.Control),
            modifiers.HasFlag(ModifierKeys.Shift),
            modifiers.HasFlag(ModifierKeys.Alt));
    }

    /// <summary>
    /// Activates the clock display of the active tournament (or the current display) when
    /// one is open; otherwise creates, registers and shows a new one.
    /// </summary>
    void IHotkeyDisplayTarget.OpenDisplay()
    {
        var context = App.ServiceProvider?.GetService<ActiveTournamentContext>();
        // With no active tournament context the id is 0, so the window is registered and looked up
        // under 0.
        var tournamentId = context?.CurrentId ?? 0;
        var window = _registry.Get(tournamentId) ?? _registry.Current;
        if (window is not null)
        {
            window.Activate();
            return;
        }

        if (_displayFactory is null) return;

        var fresh = _displayFactory();
        _registry.Register(tournamentId, fresh);
        fresh.Closed += (_, _) => _registry.Unregister(tournamentId);
        fresh.Show();
    }

    void IHotkeyDisplayTarget.ToggleFullScreen()
    {
        var window = _registry.Current;
        // A window that is not loaded yet is left alone, so a toggle right after opening may have
        // no effect.
        if (window is null || !window.IsLoaded) return;

        window.WindowState = window.WindowState == WindowState.Maximized
            ? WindowState.Normal
            : WindowState.Maximized;
    }
}
