/*
 * A first-run tour window that steps through a fixed array of slides chosen by interface language,
 * drawing each slide's icon, title and lines along with the navigation labels. Next and Back move
 * an index and redraw. Next on the last slide, or Skip on any earlier slide, calls FinishAsync,
 * which stores the completed flag through the settings service and closes the window. At startup
 * the static ShowIfFirstRunAsync reads that same flag, waits briefly, then shows the window
 * modally over the owner. Settings failures are swallowed in both places.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Tour d'accueil (onboarding) affiché au premier démarrage : présente le logiciel,
/// en quelques étapes, dans la langue de l'interface. Ne s'affiche qu'une seule fois
/// (drapeau persisté dans les paramètres sous la clé <see cref="CompletedKey"/>).
/// </summary>
public partial class OnboardingWindow : Window
{
    /// <summary>
    /// Settings key shared by the startup check in ShowIfFirstRunAsync and the write in
    /// FinishAsync. It holds a boolean, and a missing value reads as false.
    /// </summary>
    public const string CompletedKey = "onboarding.completed";

    private readonly Slide[] _slides;
    /// <summary>
    /// True for any language other than "en", compared case-insensitively, so French is the
    /// fallback. For example, "EN" selects English, while "de" or a null language selects French.
    /// </summary>
    private readonly bool _fr;
    /// <summary>
    /// Zero-based position in _slides. Next_Click and Prev_Click only change it inside 0 to Length
    /// - 1, so Render never indexes out of range.
    /// </summary>
    private int _index;

    public OnboardingWindow()
    {
        InitializeComponent();
        _fr = !string.Equals(LocalizationProxy.Instance.Language, "en", StringComparison.OrdinalIgnoreCase);
        _slides = _fr ? SlidesFr : SlidesEn;
        // Must run after InitializeComponent, because Render writes to the named XAML elements,
        // and after _slides is chosen.
        Render();
    }

    private void Render()
    {
        // If the slide's Icon string is not a PackIconKind name, TryParse fails and the icon from
        // the previous slide stays on screen.
        var s = _slides[_index];
        // Icône : nom du type PackIconKind (les slides sont des constantes vérifiées).
        if (Enum.TryParse<PackIconKind>(s.Icon, out var kind))
            SlideIcon.Kind = kind;
        SlideTitle.Text = s.Title;
        SlideLines.ItemsSource = s.Lines;

        // The first slide hides Back, and the last slide hides Skip and relabels Next as the start
        // button. With 6 slides and _index 5, the progress reads "Step 6 / 6".
        bool first = _index == 0, last = _index == _slides.Length - 1;
        PrevText.Text = _fr ? "← Précédent" : "← Back";
        PrevText.Visibility = first ? Visibility.Collapsed : Visibility.Visible;
        SkipText.Text = _fr ? "Passer" : "Skip";
        SkipText.Visibility = last ? Visibility.Collapsed : Visibility.Visible;
        NextBtn.Content = last ? (_fr ? "Commencer" : "Start") : (_fr ? "Suivant →" : "Next →");
        ProgressText.Text = _fr ? $"Étape {_index + 1} / {_slides.Length}" : $"Step {_index + 1} / {_slides.Length}";
    }

    private void Next_Click(object sender, RoutedEventArgs e)
    {
        // The task from FinishAsync is discarded rather than awaited. This does no harm here,
        // because FinishAsync catches settings errors itself before calling Close.
        if (_index < _slides.Length - 1) { _index++; Render(); } else _ = FinishAsync();
    }

    private void Prev_Click(object sender, MouseButtonEventArgs _)
    {
        // Does nothing on the first slide, where Render has also collapsed the Back text.
        if (_index > 0) { _index--; Render(); }
    }

    private void Skip_Click(object sender, MouseButtonEventArgs e) => _ = FinishAsync();

    private async Task FinishAsync()
    {
        // If there is no service provider or no registered settings service, nothing is saved and
        // the tour will appear again on the next start. A failing SetAsync is ignored. Close runs
        // only after the save attempt finishes.
        try { if (App.ServiceProvider?.GetService<ISettingsService>() is { } s)
                await s.SetAsync(CompletedKey, true); } catch { /* best-effort */ }
        Close();
    }

    /// <summary>À appeler au démarrage : ouvre l'onboarding si jamais vu. Best-effort.</summary>
    public static async Task ShowIfFirstRunAsync(IServiceProvider sp, Window owner)
    {
        try
        {
            // Returns silently when settings are unavailable, so the tour is never shown without a
            // way to remember it was seen.
            var settings = sp.GetService<ISettingsService>();
            if (settings is null) return;
            // Passing false as the default makes a first run, with no stored key, count as not yet
            // completed.
            if (await settings.GetAsync(CompletedKey, false)) return;

            // Léger délai pour laisser la fenêtre principale s'afficher d'abord.
            await Task.Delay(700);
            // Creates and shows the window through the owner's dispatcher, which puts it on that
            // window's UI thread whatever thread the continuation resumed on. ShowDialog blocks
            // until the tour closes, so the awaited operation completes only then.
            await owner.Dispatcher.InvokeAsync(() =>
            {
                var win = new OnboardingWindow { Owner = owner };
                win.ShowDialog();
            });
        }
        catch { /* l'onboarding ne doit jamais bloquer le démarrage */ }
    }

    /// <summary>
    /// Icon holds a PackIconKind member name that Render parses. Lines are bound as the items of
    /// SlideLines.
    /// </summary>
    private sealed record Slide(string Icon, string Title, string[] Lines);

    /// <summary>
    /// Parallel to SlidesEn: both arrays have 6 slides with the same icons in the same order.
    /// Render relies only on the length of whichever array was picked.
    /// </summary>
    private static readonly Slide[] SlidesFr =
    [
        new("Cards", "Bienvenue dans GarriRo", new[]
        {
            "Le gestionnaire de tournois de poker pensé pour les clubs, casinos et soirées entre amis.",
            "100 % hors-ligne — vos données restent sur votre PC.",
            "Voici un tour rapide en quelques étapes."
        }),
        new("AccountMultiplePlus", "1. Préparez votre tournoi", new[]
        {
            "Créez vos joueurs (ou importez un fichier CSV).",
            "Montez un tournoi en quelques clics : 12 formats (Freezeout, PKO, Mystery, Space KO, Satellite…).",
            "Définissez la structure de blinds : générateur intelligent, modèle réutilisable ou éditeur manuel."
        }),
        new("Timer", "2. Lancez la partie", new[]
        {
            "Une horloge haute précision + un Clock Display à projeter sur grand écran.",
            "Gérez les tables en direct : équilibrage automatique, éliminations, recaves.",
            "Annonces vocales et sons à chaque événement clé."
        }),
        new("Gift", "3. Ce qui rend GarriRo unique", new[]
        {
            "Space KO : un cadeau surprise animé à chaque élimination.",
            "PKO / Mystery KO calculés au centime, calculateur ICM pour les deals.",
            "Statistiques, leaderboard de saison, exports PDF & Excel."
        }),
        new("CellphoneLink", "4. Vos joueurs sur mobile", new[]
        {
            "Une app mobile (PWA) pour vos joueurs et vos croupiers, via QR code — rien à installer.",
            "En option, la présence cloud « Mon club » : page publique, inscriptions en ligne, classement."
        }),
        new("RocketLaunch", "C'est parti !", new[]
        {
            "Vous avez 6 mois d'essai gratuit, toutes les fonctions débloquées.",
            "Besoin d'aide ? Le guide complet est dans le menu Aide, en bas à gauche.",
            "Bon tournoi 🃏"
        }),
    ];

    private static readonly Slide[] SlidesEn =
    [
        new("Cards", "Welcome to GarriRo", new[]
        {
            "The poker tournament manager built for clubs, card rooms and home games.",
            "100% offline — your data stays on your PC.",
            "Here's a quick tour in a few steps."
        }),
        new("AccountMultiplePlus", "1. Prepare your tournament", new[]
        {
            "Create your players (or import a CSV file).",
            "Set up a tournament in a few clicks: 12 formats (Freezeout, PKO, Mystery, Space KO, Satellite…).",
            "Define the blind structure: smart generator, reusable template or manual editor."
        }),
        new("Timer", "2. Run the game", new[]
        {
            "A high-precision clock + a Clock Display to project on a big screen.",
            "Manage tables live: automatic balancing, eliminations, rebuys.",
            "Voice announcements and sounds for every key event."
        }),
        new("Gift", "3. What makes GarriRo unique", new[]
        {
            "Space KO: an animated surprise gift on every elimination.",
            "PKO / Mystery KO calculated to the cent, ICM calculator for deals.",
            "Statistics, season leaderboard, PDF & Excel exports."
        }),
        new("CellphoneLink", "4. Your players on mobile", new[]
        {
            "A mobile app (PWA) for your players and dealers, via QR code — nothing to install.",
            "Optionally, the cloud presence \"My Club\": public page, online registrations, ranking."
        }),
        new("RocketLaunch", "Let's go!", new[]
        {
            "You have a 6-month free trial, all features unlocked.",
            "Need help? The full guide is in the Help menu, bottom left.",
            "Enjoy your tournament 🃏"
        }),
    ];
}
