using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Edits the background of a clock layout: image file, how it is fitted (BackgroundImageMode)
/// and its opacity. The layout is changed only on OK (ShowDialog() is true); the caller saves it.
/// </summary>
public partial class LayoutBackgroundDialog : Window
{
    private readonly ClockLayout _layout;
    private readonly ILocalizationService? _loc;
    /// <summary>
    /// False during construction, so UpdatePreview ignores the change events raised while the
    /// controls are filled.
    /// </summary>
    private bool _ready;

    public LayoutBackgroundDialog(ClockLayout layout)
    {
        InitializeComponent();
        DarkTitleBar.Apply(this);
        _layout = layout ?? throw new ArgumentNullException(nameof(layout));
        // With no service provider or no service, T returns the key itself as the text.
        _loc = App.ServiceProvider?.GetService<ILocalizationService>();

        Title = T("layoutBackground.title");
        ImageLabel.Text = T("layoutBackground.image");
        BrowseButton.Content = T("layoutBackground.browse");
        ClearButton.Content = T("layoutBackground.clear");
        ModeLabel.Text = T("layoutBackground.mode");
        OpacityLabel.Text = T("layoutBackground.opacity");
        CancelButton.Content = T("common.cancel");

        ModeCombo.ItemsSource = Enum.GetValues<BackgroundImageMode>();
        PathBox.Text = layout.BackgroundImagePath ?? "";
        ModeCombo.SelectedItem = layout.BackgroundMode;
        // Opacity is stored as 0–1 and shown as 0–100: 0.35 shows as 35. Values outside 0–1 are
        // clamped first.
        OpacitySlider.Value = Math.Round(Math.Clamp(layout.BackgroundOpacity, 0, 1) * 100);
        OpacityText.Text = $"{(int)OpacitySlider.Value} %";

        _ready = true;
        UpdatePreview();
    }

    private BackgroundImageMode Mode => ModeCombo.SelectedItem is BackgroundImageMode m ? m : BackgroundImageMode.None;

    private string ImagePath => PathBox.Text.Trim();

    private void Browse_Click(object sender, RoutedEventArgs e)
    {
        var dialog = new OpenFileDialog
        {
            Title = T("layoutBackground.image"),
            Filter = $"{T("layoutBackground.images")}|*.png;*.jpg;*.jpeg;*.bmp;*.gif|{T("layoutBackground.allFiles")}|*.*",
            CheckFileExists = true,
        };
        if (File.Exists(ImagePath)) dialog.InitialDirectory = System.IO.Path.GetDirectoryName(ImagePath);
        if (dialog.ShowDialog(this) != true) return;

        PathBox.Text = dialog.FileName;
        // A picked image with no mode would not show, so the "cover" mode is chosen.
        if (Mode == BackgroundImageMode.None) ModeCombo.SelectedItem = DefaultImageMode();
    }

    private void Clear_Click(object sender, RoutedEventArgs e)
    {
        PathBox.Text = "";
        ModeCombo.SelectedItem = BackgroundImageMode.None;
    }

    private void Path_Changed(object sender, TextChangedEventArgs e) => UpdatePreview();

    private void Mode_Changed(object sender, SelectionChangedEventArgs e) => UpdatePreview();

    private void Opacity_Changed(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
        if (OpacityText is not null) OpacityText.Text = $"{(int)e.NewValue} %";
        UpdatePreview();
    }

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
        // A missing file is refused only when a mode is chosen. A path with mode None is saved as
        // it is.
        if (Mode != BackgroundImageMode.None && !File.Exists(ImagePath))
        {
            ShowHint(T("layoutBackground.err.noFile"), error: true);
            return;
        }

        _layout.BackgroundImagePath = ImagePath.Length == 0 ? null : ImagePath;
        // An empty path always stores None, so a mode is never saved without an image.
        _layout.BackgroundMode = ImagePath.Length == 0 ? BackgroundImageMode.None : Mode;
        // The slider percentage goes back to 0–1: 35 gives 0.35.
        _layout.BackgroundOpacity = OpacitySlider.Value / 100.0;
        DialogResult = true;
    }

    /// <summary>Shows the image as the display will (same fitting, same opacity).</summary>
    private void UpdatePreview()
    {
        if (!_ready) return;
        ShowHint("", error: false);
        PreviewImage.Source = null;
        if (Mode == BackgroundImageMode.None || ImagePath.Length == 0) return;
        if (!File.Exists(ImagePath))
        {
            ShowHint(T("layoutBackground.err.noFile"), error: true);
            return;
        }

        try
        {
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            // OnLoad reads the whole file at EndInit, so the file is not held open afterwards.
            // Freeze makes the bitmap read-only.
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.UriSource = new Uri(ImagePath, UriKind.Absolute);
            bitmap.EndInit();
            bitmap.Freeze();
            PreviewImage.Source = bitmap;
            // The same mapping as the display window, so the preview fits the image the same way.
            PreviewImage.Stretch = ClockDisplayWindow.StretchOf(Mode);
            PreviewImage.Opacity = OpacitySlider.Value / 100.0;
        }
        catch (Exception ex)
        {
            // Any load failure, such as a file that is not an image, is shown as a hint instead of
            // being thrown.
            ShowHint(ex.Message, error: true);
        }
    }

    /// <summary>UniformToFill when the enum has it (or its newer names), else the first mode that shows an image.</summary>
    private static BackgroundImageMode DefaultImageMode()
    {
        // Names are tried in order and the first one the enum defines wins.
        foreach (var name in new[] { "UniformToFill", "Cover", "Fill" })
            if (Enum.TryParse<BackgroundImageMode>(name, out var mode)) return mode;
        return Enum.GetValues<BackgroundImageMode>().FirstOrDefault(m => m != BackgroundImageMode.None);
    }

    private void ShowHint(string text, bool error)
    {
        HintText.Text = text;
        HintText.SetResourceReference(TextBlock.ForegroundProperty, error ? "DangerStrongTextBrush" : "MutedBrush");
    }

    private string T(string key) => _loc?.T(key) ?? key;
}
