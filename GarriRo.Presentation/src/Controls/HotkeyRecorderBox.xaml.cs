/*
 * Records a keyboard shortcut. A mouse click puts the control into listening mode, which shows a
 * prompt and pulses a gold border. The next key press that is not ignored is turned into a
 * HotkeyBinding from the key and the current Ctrl, Shift and Alt state. That binding is written to
 * the two-way Binding property, listening stops, and BindingChanged is raised. Escape or losing
 * focus cancels without changing Binding. The _listening flag keeps RefreshText from overwriting
 * the prompt while recording.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using GarriRo.Domain.ValueObjects;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Controls;

public partial class HotkeyRecorderBox : UserControl
{
    /// <summary>
    /// Because the property binds two-way by default, a recorded shortcut flows back to the bound
    /// source without setting Mode=TwoWay. Changes from either side redraw the text through
    /// OnBindingChanged.
    /// </summary>
    public static readonly DependencyProperty BindingProperty =
        DependencyProperty.Register(nameof(Binding), typeof(HotkeyBinding), typeof(HotkeyRecorderBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnBindingChanged));

    public HotkeyBinding? Binding
    {
        get => (HotkeyBinding?)GetValue(BindingProperty);
        set => SetValue(BindingProperty, value);
    }

    public event EventHandler? BindingChanged;

    private bool _listening;
    private Storyboard? _pulseStory;

    public HotkeyRecorderBox()
    {
        InitializeComponent();
        Loaded += (_, _) => RefreshText();
        LostFocus += (_, _) => StopListening(cancel: true);
    }

    private static void OnBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((HotkeyRecorderBox)d).RefreshText();
    }

    private void RefreshText()
    {
        if (_listening) return;
        DisplayText.Text = Binding?.ToString() ?? "—";
        DisplayText.Foreground = ThemeBrushes.Text;
        RootBorder.BorderBrush = ThemeBrushes.Border;
        RootBorder.BorderThickness = new Thickness(1.5);
    }

    private void OnMouseDown(object sender, MouseButtonEventArgs e)
    {
        StartListening();
        Focus();
        Keyboard.Focus(this);
        e.Handled = true;
    }

    private void StartListening()
    {
        _listening = true;
        DisplayText.Text = "Appuyez sur une touche…";
        DisplayText.Foreground = ThemeBrushes.BrightGold;
        // The cloned brush gives this border its own instance, so animating its Opacity does not
        // touch the shared ThemeBrushes.BrightGold.
        RootBorder.BorderBrush = ThemeBrushes.BrightGold.Clone();
        RootBorder.BorderThickness = new Thickness(2);

        _pulseStory = new Storyboard
        {
            RepeatBehavior = RepeatBehavior.Forever,
            AutoReverse = true,
        };
        // Opacity runs from 1.0 to 0.35 over 700 ms and auto-reverses forever, so one full pulse
        // lasts 1.4 s.
        var anim = new DoubleAnimation(1.0, 0.35, TimeSpan.FromMilliseconds(700));
        Storyboard.SetTarget(anim, RootBorder);
        Storyboard.SetTargetProperty(anim, new PropertyPath("BorderBrush.Opacity"));
        _pulseStory.Children.Add(anim);
        _pulseStory.Begin();
    }

    private void StopListening(bool cancel)
    {
        _listening = false;
        _pulseStory?.Stop();
        _pulseStory = null;
        RefreshText();
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        if (!_listening) return;

        // Alt combinations arrive as Key.System, with the real key in SystemKey. For example,
        // Alt+F yields Key.System and SystemKey F.
        var key = e.Key == Key.System ? e.SystemKey : e.Key;

        // Esc cancels
        if (key == Key.Escape)
        {
            StopListening(cancel: true);
            e.Handled = true;
            return;
        }

        // Ignore modifier-only keys, Tab and Caps Lock
        if (IsIgnored(key))
        {
            e.Handled = true;
            return;
        }

        // Modifiers are read when the main key goes down. For example, Ctrl+Shift+K gives ("K",
        // true, true, false).
        var modifiers = Keyboard.Modifiers;
        var binding = new HotkeyBinding(
            key.ToString(),
            modifiers.HasFlag(ModifierKeys.Control),
            modifiers.HasFlag(ModifierKeys.Shift),
            modifiers.HasFlag(ModifierKeys.Alt));

        Binding = binding;
        StopListening(cancel: false);
        BindingChanged?.Invoke(this, EventArgs.Empty);
        e.Handled = true;
    }

    /// <summary>
    /// Because bare modifier keys are swallowed while listening continues, holding Ctrl first and
    /// then pressing a letter still records the combination.
    /// </summary>
    private static bool IsIgnored(Key k) => k switch
    {
        Key.None or Key.Tab or Key.CapsLock or Key.LeftCtrl or Key.RightCtrl or Key.LeftShift or Key.RightShift
            or Key.LeftAlt or Key.RightAlt or Key.LWin or Key.RWin => true,
        _ => false,
    };

    /// <summary>Highlight a recorded conflict.</summary>
    public void SetConflict(bool conflict, string? tooltip = null)
    {
        if (conflict)
        {
            RootBorder.BorderBrush = ThemeBrushes.WarningText;
            RootBorder.BorderThickness = new Thickness(2);
            DisplayText.Foreground = ThemeBrushes.WarningText;
            ToolTip = tooltip;
        }
        else
        {
            // Clearing a conflict goes through RefreshText, which restores the default text,
            // colours and 1.5 border. While listening, it leaves the prompt alone.
            RefreshText();
            ToolTip = null;
        }
    }
}
