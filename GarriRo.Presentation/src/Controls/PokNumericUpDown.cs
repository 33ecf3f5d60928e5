/*
 * Keeps a nullable integer Value in step with a borderless TextBox and two arrow RepeatButtons,
 * all drawn inside one Border that the control measures and arranges itself as its only visual
 * child. Typed text flows through CommitFromText into Value, where CoerceValue clamps it to
 * Minimum..Maximum. Every accepted change then passes through OnValueChanged, which rewrites the
 * text and raises the bubbling ValueChanged event. The _suppress flag is shared by both directions
 * so that a write from one side does not bounce back into the other. Arrow clicks go through Step,
 * and changing either bound coerces the current Value again.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace GarriRo.Presentation.Controls;

/// <summary>
/// Contrôle numérique entier : la saisie clavier est filtrée (chiffres et
/// signe '-' uniquement, collage d'un texte non numérique refusé) et une
/// paire de boutons à flèches incrémente ou décrémente la valeur, bornée
/// par <see cref="Minimum" /> et <see cref="Maximum" />.
///
/// Implémentation : un <see cref="TextBox" /> + une paire de boutons à
/// flèches, le tout dans un cadre qui reprend Background, BorderBrush et
/// Foreground du contrôle. La propriété <see cref="Value" /> est bindable.
/// </summary>
public class PokNumericUpDown : Control
{
    /// <summary>
    /// Two-way by default, so a binding writes typed or stepped values back to its source; null
    /// means an empty box and skips coercion.
    /// </summary>
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register(nameof(Value), typeof(int?), typeof(PokNumericUpDown),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnValueChanged, CoerceValue));

    /// <summary>
    /// Changing either bound runs CoerceValue on Value again. WPF keeps the uncoerced base value,
    /// so with Maximum 100 a Value set to 150 shows 100, and raising Maximum to 200 brings it back
    /// to 150.
    /// </summary>
    public static readonly DependencyProperty MinimumProperty =
        DependencyProperty.Register(nameof(Minimum), typeof(int), typeof(PokNumericUpDown),
            new PropertyMetadata(int.MinValue, OnRangeChanged));

    public static readonly DependencyProperty MaximumProperty =
        DependencyProperty.Register(nameof(Maximum), typeof(int), typeof(PokNumericUpDown),
            new PropertyMetadata(int.MaxValue, OnRangeChanged));

    public static readonly DependencyProperty IncrementProperty =
        DependencyProperty.Register(nameof(Increment), typeof(int), typeof(PokNumericUpDown),
            new PropertyMetadata(1));

    public static readonly DependencyProperty AllowSpinProperty =
        DependencyProperty.Register(nameof(AllowSpin), typeof(bool), typeof(PokNumericUpDown),
            new PropertyMetadata(true));

    /// <summary>
    /// The callback only runs on a change away from the default true, and by then the constructor
    /// has created _spinner.
    /// </summary>
    public static readonly DependencyProperty ShowButtonSpinnerProperty =
        DependencyProperty.Register(nameof(ShowButtonSpinner), typeof(bool), typeof(PokNumericUpDown),
            new PropertyMetadata(true, (d, e) => ((PokNumericUpDown)d)._spinner.Visibility =
                (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

    /// <summary>
    /// Raised after the text has been resynchronised, with the old and new values, and bubbles up
    /// to ancestors.
    /// </summary>
    public static readonly RoutedEvent ValueChangedEvent =
        EventManager.RegisterRoutedEvent(nameof(ValueChanged), RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<int?>), typeof(PokNumericUpDown));

    private readonly TextBox _text;
    private readonly StackPanel _spinner;
    /// <summary>
    /// Re-entrancy guard shared by CommitFromText and SyncTextFromValue: while one is writing, the
    /// other returns at once. Typed text is therefore not reformatted under the caret, and a
    /// programmatic text update is not parsed again.
    /// </summary>
    private bool _suppress;
    private readonly UIElement _visualRoot;

    public PokNumericUpDown()
    {
        _text = new TextBox
        {
            BorderThickness = new Thickness(0),
            Background = Brushes.Transparent, // le cadre externe fournit le fond
            Height = double.NaN,
            VerticalContentAlignment = VerticalAlignment.Center,
            MinWidth = 40,
            Padding = new Thickness(6, 0, 4, 0),
        };
        // Bound rather than copied, so later Foreground changes on the control reach the text.
        _text.SetBinding(TextBox.ForegroundProperty,
            new Binding(nameof(Foreground)) { Source = this });
        // Saisie clavier filtrée : seuls les chiffres et le signe '-' passent.
        _text.PreviewTextInput += (_, e) => e.Handled = !IsIntegerInput(e.Text);
        DataObject.AddPastingHandler(_text, OnPaste);
        _text.TextChanged += (_, _) => CommitFromText();
        // The text is normalised only when focus leaves: "007" typed while focused becomes "7",
        // and an out-of-range entry is replaced by the clamped value.
        _text.LostFocus += (_, _) => SyncTextFromValue();

        // Not focusable, so clicking an arrow does not take focus from the text box and trigger
        // its LostFocus resync.
        var up = new RepeatButton { Content = "▲", FontSize = 7, Padding = new Thickness(5, 1, 5, 0), Focusable = false };
        var down = new RepeatButton { Content = "▼", FontSize = 7, Padding = new Thickness(5, 0, 5, 1), Focusable = false };
        up.Click += (_, _) => Step(1);
        down.Click += (_, _) => Step(-1);

        _spinner = new StackPanel { Orientation = Orientation.Vertical, VerticalAlignment = VerticalAlignment.Stretch };
        _spinner.Children.Add(up);
        _spinner.Children.Add(down);

        var grid = new Grid();
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        Grid.SetColumn(_text, 0);
        Grid.SetColumn(_spinner, 1);
        grid.Children.Add(_text);
        grid.Children.Add(_spinner);

        var border = new Border
        {
            Child = grid,
            BorderThickness = new Thickness(1),
            CornerRadius = new CornerRadius(4),
        };
        border.SetBinding(Border.BackgroundProperty, new Binding(nameof(Background)) { Source = this });
        border.SetBinding(Border.BorderBrushProperty, new Binding(nameof(BorderBrush)) { Source = this });

        // The border becomes the only visual child; VisualChildrenCount, GetVisualChild and the
        // measure and arrange overrides all route to it.
        AddVisualChild(border);
        _visualRoot = border;
    }

    protected override int VisualChildrenCount => 1;
    /// <summary>
    /// The index is ignored because there is exactly one child.
    /// </summary>
    protected override System.Windows.Media.Visual GetVisualChild(int index) => _visualRoot;

    protected override Size MeasureOverride(Size constraint)
    {
        _visualRoot.Measure(constraint);
        return _visualRoot.DesiredSize;
    }

    protected override Size ArrangeOverride(Size arrangeBounds)
    {
        _visualRoot.Arrange(new Rect(arrangeBounds));
        // The border fills whatever space the parent grants.
        return arrangeBounds;
    }

    public int? Value
    {
        get => (int?)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public int Minimum { get => (int)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
    public int Maximum { get => (int)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
    public int Increment { get => (int)GetValue(IncrementProperty); set => SetValue(IncrementProperty, value); }
    public bool AllowSpin { get => (bool)GetValue(AllowSpinProperty); set => SetValue(AllowSpinProperty, value); }
    public bool ShowButtonSpinner { get => (bool)GetValue(ShowButtonSpinnerProperty); set => SetValue(ShowButtonSpinnerProperty, value); }

    public event RoutedPropertyChangedEventHandler<int?> ValueChanged
    {
        add => AddHandler(ValueChangedEvent, value);
        remove => RemoveHandler(ValueChangedEvent, value);
    }

    private static object? CoerceValue(DependencyObject d, object? baseValue)
    {
        // Null is returned unchanged. When Minimum exceeds Maximum, the second test wins: with
        // bounds 10 and 5, a value of 7 becomes 10 and then 5.
        if (baseValue is not int v) return baseValue;
        var c = (PokNumericUpDown)d;
        if (v < c.Minimum) v = c.Minimum;
        if (v > c.Maximum) v = c.Maximum;
        return v;
    }

    private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var c = (PokNumericUpDown)d;
        c.SyncTextFromValue();
        c.RaiseEvent(new RoutedPropertyChangedEventArgs<int?>((int?)e.OldValue, (int?)e.NewValue, ValueChangedEvent));
    }

    private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
        d.CoerceValue(ValueProperty);

    private void Step(int direction)
    {
        // A null Value starts from Minimum, or from 0 when Minimum is left at int.MinValue, and
        // the step is applied to that start. With Minimum 5, an up-click on an empty box gives 6.
        var v = Value ?? (Minimum > int.MinValue ? Minimum : 0);
        // Working in long avoids overflow: int.MaxValue + 1 becomes 2147483648 and is clamped to
        // Maximum instead of wrapping.
        long next = (long)v + (long)direction * Increment;
        Value = (int)Math.Max(Minimum, Math.Min(Maximum, next));
    }

    private void CommitFromText()
    {
        // Returns when SyncTextFromValue is the one changing the text.
        if (_suppress) return;
        _suppress = true;
        try
        {
            var t = (_text.Text ?? string.Empty).Trim();
            if (t.Length == 0)
            {
                // Clearing the box clears Value.
                Value = null;
            }
            else if (int.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out var parsed))
            {
                // Coercion may store a different number from the one shown. Because _suppress
                // blocks the resync, typing 150 with Maximum 100 leaves "150" in the box and 100
                // in Value until focus leaves.
                Value = parsed;
            }
            // saisie invalide en cours de frappe : on attend la suite sans
            // écraser l'utilisateur (la valeur précédente est conservée).
        }
        finally { _suppress = false; }
    }

    private void SyncTextFromValue()
    {
        if (_suppress) return;
        _suppress = true;
        try
        {
            // Invariant culture gives the same form the parser accepts, such as "-5", with no
            // group separators.
            var s = Value?.ToString(CultureInfo.InvariantCulture) ?? string.Empty;
            if (_text.Text != s) _text.Text = s;
        }
        finally { _suppress = false; }
    }

    private static bool IsIntegerInput(string text)
    {
        // Autorise chiffres et signe '-' ; rejette tout le reste.
        foreach (char c in text)
        {
            // '-' is accepted in any position, so "1-" can be typed; such text fails to parse in
            // CommitFromText and Value is kept.
            if (!char.IsDigit(c) && c != '-') return false;
        }
        // Empty input counts as rejected.
        return text.Length > 0;
    }

    private void OnPaste(object sender, DataObjectPastingEventArgs e)
    {
        // Coller un texte non numérique annule l'opération.
        if (!e.SourceDataObject.GetDataPresent(DataFormats.UnicodeText, true))
        {
            // Cancels when the pasted data offers no Unicode text, even after conversion.
            e.CancelCommand();
            return;
        }
        var raw = e.SourceDataObject.GetData(DataFormats.UnicodeText) as string ?? string.Empty;
        // Only the pasted fragment is checked, not the text it will form with what is already in
        // the box; surrounding whitespace passes because it is trimmed.
        if (!int.TryParse(raw.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out _))
            e.CancelCommand();
    }
}
