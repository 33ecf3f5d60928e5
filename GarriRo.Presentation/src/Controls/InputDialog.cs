/*
 * Builds a modal text prompt entirely in code: a prompt label, a TextBox preset to the default
 * value, and OK and cancel buttons coloured from ThemeBrushes. The caller shows the dialog, then
 * reads DialogResult and Value. OK sets DialogResult to true. The cancel button or Escape closes
 * it without that. The cancel button reads "Annuler" unless another label is passed.
 */
using System.Windows;
using System.Windows.Controls;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Controls;

/// <summary>
/// Dialogue WPF modal affichant un TextBox simple avec OK / Annuler.
/// </summary>
internal sealed class InputDialog : Window
{
    private readonly TextBox _input;

    /// <summary>
    /// Reads the TextBox live, so it holds text even after a cancel; callers must check
    /// DialogResult first.
    /// </summary>
    public string Value => _input.Text;

    public InputDialog(string title, string prompt, string defaultValue, string? cancelLabel = null)
    {
        Title = title;
        Width = 460;
        MinHeight = 220;
        Background = ThemeBrushes.Surface;
        // Width stays fixed while height grows with a long prompt, never below MinHeight.
        SizeToContent = SizeToContent.Height;
        WindowStartupLocation = WindowStartupLocation.CenterOwner;
        ResizeMode = ResizeMode.NoResize;

        // An empty implicit Button style here takes precedence over any application-level implicit
        // Button style, so the buttons use only the properties set below.
        Resources.Add(typeof(Button), new Style(typeof(Button)));

        var stack = new StackPanel { Margin = new Thickness(20) };

        stack.Children.Add(new TextBlock
        {
            Text = prompt,
            Foreground = ThemeBrushes.Text,
            FontSize = 13,
            Margin = new Thickness(0, 0, 0, 12)
        });

        _input = new TextBox
        {
            Text = defaultValue,
            Padding = new Thickness(8, 6, 8, 6),
            FontSize = 13,
            MinHeight = 32,
        };
        stack.Children.Add(_input);

        var buttons = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 20, 0, 0)
        };

        var okButton = new Button
        {
            Content = "OK",
            Width = 100,
            MinHeight = 36,
            FontSize = 13,
            FontWeight = System.Windows.FontWeights.SemiBold,
            Margin = new Thickness(0, 0, 8, 0),
            IsDefault = true,
            Background = ThemeBrushes.ButtonBackground,
            Foreground = ThemeBrushes.ButtonForeground,
            BorderThickness = new Thickness(0),
            Cursor = System.Windows.Input.Cursors.Hand,
        };
        // IsDefault makes Enter trigger this handler too; DialogResult true is how a ShowDialog
        // caller recognises OK.
        okButton.Click += (_, _) => { DialogResult = true; Close(); };

        var cancelButton = new Button
        {
            Content = cancelLabel ?? "Annuler",
            Width = 100,
            MinHeight = 36,
            FontSize = 13,
            Foreground = ThemeBrushes.Text,
            BorderBrush = ThemeBrushes.StrongBorder,
            BorderThickness = new Thickness(1),
            Cursor = System.Windows.Input.Cursors.Hand,
        };
        // IsCancel lets Escape or this button close the dialog without DialogResult true, with no
        // Click handler needed.
        cancelButton.IsCancel = true;
        cancelButton.Background = ThemeBrushes.SurfaceHover;

        buttons.Children.Add(okButton);
        buttons.Children.Add(cancelButton);
        stack.Children.Add(buttons);

        Content = stack;

        // Select all text when dialog opens
        Loaded += (_, _) =>
        {
            // Done on Loaded because focus cannot be taken before the window is shown; with the
            // text selected, typing replaces the default value.
            _input.Focus();
            _input.SelectAll();
        };
    }
}
