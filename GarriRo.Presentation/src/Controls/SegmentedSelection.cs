/*
 * Setting the attached flag on a RadioButton hooks its GotKeyboardFocus event. The handler checks
 * the button only if an arrow key is down at that moment, so focus reached with Tab or a click
 * leaves the selection unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarriRo.Presentation.Controls;

/// <summary>
/// Fa sì che un <see cref="RadioButton"/> diventi selezionato quando riceve il focus da tastiera
/// mentre è premuta una freccia.
/// </summary>
public static class SegmentedSelection
{
    public static readonly DependencyProperty SelectOnArrowFocusProperty =
        DependencyProperty.RegisterAttached(
            "SelectOnArrowFocus",
            typeof(bool),
            typeof(SegmentedSelection),
            new PropertyMetadata(false, OnSelectOnArrowFocusChanged));

    public static bool GetSelectOnArrowFocus(DependencyObject element)
        => (bool)element.GetValue(SelectOnArrowFocusProperty);

    public static void SetSelectOnArrowFocus(DependencyObject element, bool value)
        => element.SetValue(SelectOnArrowFocusProperty, value);

    private static void OnSelectOnArrowFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not RadioButton button)
            return;

        // Removing before adding keeps at most one subscription, even when the flag is set to true
        // repeatedly. Setting it to false only removes. Elements that are not RadioButtons are
        // ignored.
        button.GotKeyboardFocus -= OnGotKeyboardFocus;
        if (e.NewValue is true)
            button.GotKeyboardFocus += OnGotKeyboardFocus;
    }

    private static void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        if (sender is RadioButton button && IsArrowKeyDown())
            button.IsChecked = true;
    }

    /// <summary>
    /// Reads the live keyboard state rather than the key that moved focus. Holding any of the four
    /// arrows counts.
    /// </summary>
    internal static bool IsArrowKeyDown()
        => Keyboard.IsKeyDown(Key.Left)
           || Keyboard.IsKeyDown(Key.Right)
           || Keyboard.IsKeyDown(Key.Up)
           || Keyboard.IsKeyDown(Key.Down);
}
