using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Dialog moderne — pour remplacer les MessageBox colorées W10.
///
/// API côté caller :
///   - GarriRoDialog.ShowInfo(message, title)
///   - GarriRoDialog.ShowWarning(message)
///   - GarriRoDialog.ShowError(message)
///   - GarriRoDialog.ShowQuestion(message, title) → bool
///   - GarriRoDialog.ShowConfirm(message, confirmLabel, title, destructive) → bool
///
/// Tous les labels sont localisés (langue active = service de localisation).
/// </summary>
public partial class GarriRoDialog : Window
{
    public enum DialogKind { Info, Question, Warning, Error }

    /// <summary>
    /// Quand <c>true</c>, le dialog s'ouvre en mode non-modal et ne fige PAS la
    /// fenêtre parent. Utilisé pour les messages transitoires (sync OK, etc.) qui
    /// ne doivent pas bloquer l'application.
    /// </summary>
    public bool IsModelessMode { get; set; }

    /// <summary>
    /// Read from the service provider each time; null before the container is built, and then T
    /// returns the French fallback text.
    /// </summary>
    private static ILocalizationService? Loc
    {
        get
        {
            return App.ServiceProvider?.GetService<ILocalizationService>();
        }
    }

    private static string T(string key, string fallback)
    {
        var loc = Loc;
        // Once the service exists its translation is used as is; the fallback applies only when
        // there is no service.
        return loc is null ? fallback : loc.T(key);
    }

    public GarriRoDialog(string title, string message, DialogKind kind = DialogKind.Info)
    {
        InitializeComponent();
        // Barre de titre sombre native (Win11) — sinon dialog clair dans thème dark.
        GarriRo.Presentation.Services.DarkTitleBar.Apply(this, false);
        TitleText.Text   = title;
        MessageText.Text = message;
        Title            = title;
        switch (kind)
        {
            case DialogKind.Question:
                IconText.Text = "❓";
                NoButton.Visibility = Visibility.Visible;
                // In question mode OK becomes Yes, and ShowDialog returns true only when it is
                // clicked.
                OkButton.Content = T("pokDialog.btn.yes", "OUI");
                NoButton.Content = T("pokDialog.btn.no", "NON");
                NoButton.IsCancel = true;
                // Both Enter and Esc choose No, so a stray keystroke never confirms.
                NoButton.IsDefault = true;
                OkButton.IsDefault = false;
                // Focus naturel sur NON pour destructif (forçage explicite — sinon
                // WPF pourrait choisir OUI selon ordre layout).
                Loaded += (_, _) => NoButton.Focus();
                break;
            case DialogKind.Warning:
                IconText.Text = "⚠";
                IconText.Foreground = System.Windows.Media.Brushes.Orange;
                // Warning = information critique → OK doit aussi répondre à Esc/Enter
                // (sinon utilisateur coincé sur le dialog, ne peut plus travailler).
                MakeAcknowledgeable();
                break;
            case DialogKind.Error:
                IconText.Text = "✗";
                IconText.Foreground = System.Windows.Media.Brushes.OrangeRed;
                MakeAcknowledgeable();
                break;
            default:
                IconText.Text = "✓";
                MakeAcknowledgeable();
                break;
        }
    }

    private void MakeAcknowledgeable()
    {
        // With only one button, Enter and Esc must both close the dialog, or the keyboard cannot
        // dismiss it.
        OkButton.IsDefault = true;
        OkButton.IsCancel = true;
    }

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
        // Setting DialogResult on a window opened with Show throws, so it is only set in modal
        // mode.
        if (!IsModelessMode) DialogResult = true;
        Close();
    }

    private void No_Click(object sender, RoutedEventArgs e)
    {
        if (!IsModelessMode) DialogResult = false;
        Close();
    }

    // Statics historiques : owner avec fallback CenterScreen si aucun owner viable.
    // Évite le blank flash WPF (HWND owner IsVisible=False → window invisible).
    public static void ShowInfo(string message, string? title = null)
    {
        var dlg = new GarriRoDialog(title ?? T("pokDialog.title.default", "GarriRo"), message, DialogKind.Info);
        ApplyOwner(dlg);
        dlg.ShowDialog();
    }

    /// <summary>
    /// Variante NON-MODALE de <see cref="ShowInfo"/> : le dialog s'ouvre au-dessus
    /// de l'owner sans le figer. Idéal pour notifications transitoires comme
    /// "Synchronisation réussie" — l'utilisateur peut continuer à cliquer ailleurs.
    /// </summary>
    public static GarriRoDialog ShowInfoModeless(string message, string? title = null)
    {
        var dlg = new GarriRoDialog(title ?? T("pokDialog.title.default", "GarriRo"), message, DialogKind.Info)
        {
            IsModelessMode = true,
        };
        ApplyOwner(dlg);
        // The caller gets the window back so it can close it or keep a reference to it.
        dlg.Show();                                      // non-bloquant
        return dlg;
    }

    public static void ShowWarning(string message, string? title = null)
    {
        var dlg = new GarriRoDialog(title ?? T("pokDialog.title.warning", "Avertissement"), message, DialogKind.Warning);
        ApplyOwner(dlg);
        dlg.ShowDialog();
    }

    public static void ShowError(string message, string? title = null)
    {
        var dlg = new GarriRoDialog(title ?? T("pokDialog.title.error", "Erreur"), message, DialogKind.Error);
        ApplyOwner(dlg);
        dlg.ShowDialog();
    }

    public static bool ShowQuestion(string message, string? title = null)
    {
        var dlg = new GarriRoDialog(title ?? T("pokDialog.title.confirm", "Confirmation"), message, DialogKind.Question);
        ApplyOwner(dlg);
        return dlg.ShowDialog() == true;
    }

    public static bool ShowConfirm(string message, string confirmLabel, string? title = null, bool destructive = true)
    {
        var dlg = new GarriRoDialog(title ?? T("pokDialog.title.confirm", "Confirmation"), message, DialogKind.Question);
        ApplyOwner(dlg);
        // The confirm label replaces the localized Yes after construction; No keeps its localized
        // text.
        dlg.OkButton.Content = confirmLabel;
        // The same title was already passed to the constructor, so this line leaves the title
        // unchanged.
        dlg.Title = title ?? dlg.Title;
        if (destructive)
        {
            // FindResource throws if DangerButtonStyle is not found in the dialog or application
            // resources.
            dlg.OkButton.Style = (Style)dlg.FindResource("DangerButtonStyle");
            dlg.IconText.Text = "⚠";
            dlg.IconText.Foreground = System.Windows.Media.Brushes.Orange;
        }
        return dlg.ShowDialog() == true;
    }

    /// <summary>
    /// Résout l'owner optimal via <see cref="ResolveOwner"/> :
    ///   - Owner viable trouvé → Owner=parent.
    ///   - Aucun owner viable → fallback <see cref="WindowStartupLocation.CenterScreen"/>.
    /// Évite le blank flash WPF (HWND owner IsVisible=False → window reste invisible).
    /// </summary>
    internal static void ApplyOwner(Window dialog)
    {
        var owner = ResolveOwner(dialog);
        if (owner is not null) { dialog.Owner = owner; return; }

        // With no owner the XAML's CenterOwner would have nothing to center on, so the window is
        // placed on the screen instead.
        dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
    }

    /// <summary>
    /// Trouve un owner valide pour modalité WPF : préfère une fenêtre active de l'app,
    /// puis <c>Application.Current.MainWindow</c>, sinon toute autre fenêtre visible de l'app.
    /// Retourne <c>null</c> si aucun owner candidat.
    /// </summary>
    private static Window? ResolveOwner(Window dialog)
    {
        // Null when no WPF application is running, for example in tests.
        var app = System.Windows.Application.Current;
        if (app is null) return null;

        // 1. Fenêtre active avec HWND réellement réservé (IsLoaded + handle).
        foreach (Window w in app.Windows)
            if (w.IsActive && IsViableOwner(w, dialog)) return w;

        // MainWindow is used even if it is not active, as long as it is loaded and has a window
        // handle.
        if (IsViableOwner(app.MainWindow, dialog)) return app.MainWindow;

        foreach (Window w in app.Windows)
            if (w.IsVisible && IsViableOwner(w, dialog)) return w;

        return null;
    }

    /// <summary>
    /// Candidat chargé + HWND réservé + pas le dialog lui-même.
    /// Évite l'erreur WPF
    /// "Owner must be set to a valid window. Window must be visible and top-level."
    /// </summary>
    internal static bool IsViableOwner(Window? w, Window dlg)
    {
        // The window handle is nonzero only once Win32 has created the native window; a loaded but
        // unshown window can still have none.
        return w is not null
            && w != dlg
            && w.IsLoaded
            && new System.Windows.Interop.WindowInteropHelper(w).Handle != IntPtr.Zero;
    }
}
