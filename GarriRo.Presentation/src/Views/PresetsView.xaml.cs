/*
 * A WPF control for editing local tournament presets. It loads blind templates and presets from
 * the services, fills a form from the selected or newly created preset, parses the form back into
 * that preset on save, and deletes stored presets. It also shares presets with a club through the
 * API client. Publishing sends the preset's settings and its blind template's ordered levels under
 * a slug built from the name. Importing lists the club's structures, stores the chosen one's
 * levels as a new blind template and saves a new preset linked to it. The _current field is the
 * preset the form edits; save, publish and delete act on it, and each successful write reloads
 * both lists.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class PresetsView : UserControl
{
    private readonly ITournamentPresetService _service;
    private readonly IBlindService _blindService;
    private readonly ILocalizationService _loc;
    /// <summary>
    /// Resolved with GetService, so it is null when no API client is registered; publish and import
    /// then show a warning instead of calling it.
    /// </summary>
    private readonly IGarriRoApiClient? _api;
    /// <summary>
    /// When null, IsClubAdmin reads as not true, so the club buttons stay collapsed.
    /// </summary>
    private readonly IApiAuthState? _auth;
    /// <summary>
    /// Presets from the last LoadAsync, bound as the list's items source and replaced on each
    /// reload.
    /// </summary>
    private List<TournamentPreset> _all = [];
    /// <summary>
    /// The preset the form edits: null blocks saving, and an Id of 0 marks a preset not yet stored,
    /// which publish and delete refuse.
    /// </summary>
    private TournamentPreset? _current;

    public PresetsView()
    {
        InitializeComponent();
        // The provider must be set before the control is constructed; the required lookups throw
        // when a service is missing.
        var sp = App.ServiceProvider!;
        _service = sp.GetRequiredService<ITournamentPresetService>();
        _blindService = sp.GetRequiredService<IBlindService>();
        _loc = sp.GetRequiredService<ILocalizationService>();
        _api = sp.GetService<IGarriRoApiClient>();
        _auth = sp.GetService<IApiAuthState>();

        // Loaded fires each time the control enters the visual tree; the visibility check is
        // started without being awaited because it is async void, then both lists are reloaded.
        Loaded += async (_, _) =>
        {
            ApplyClubSharingVisibility();
            await LoadAsync();
        };
        Unloaded += (_, _) => LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        // Initial et langue changée à chaud
        LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    /// <summary>
    /// Cache les boutons "Importer du club" / "Publier sur le club" aux non-admins
    /// du club.
    /// </summary>
    private async void ApplyClubSharingVisibility()
    {
        // The token is refreshed first, as the club rights expire with it.
        try { if (_auth is not null) await _auth.EnsureFreshAsync(); } catch { }
        // A failed refresh is swallowed above, so the flag is read as it stands.
        var visibility = _auth?.IsClubAdmin == true ? Visibility.Visible : Visibility.Collapsed;
        ImportFromClubButton.Visibility = visibility;
        PublishToClubButton.Visibility  = visibility;
    }

    /// <summary>
    /// Reacts to the indexer change name "Item[]" used by WPF bindings or to a Language change, and
    /// queues ApplyLocalization on the dispatcher so the work runs on the UI thread.
    /// </summary>
    private void LocalizationProxy_PropertyChanged(object? sender,
        System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "Item[]" || e.PropertyName == nameof(LocalizationProxy.Language))
        {
            _ = Dispatcher.BeginInvoke(new Action(ApplyLocalization));
        }
    }

    private void ApplyLocalization()
    {
    }

    /// <summary>
    /// Templates are loaded before presets; if either call throws, the message goes to the status
    /// line with a ✗ prefix, and a template failure also skips the preset load.
    /// </summary>
    private async Task LoadAsync()
    {
        try
        {
            // Sources de blindes : templates en DB
            var templates = await _blindService.GetTemplatesAsync();
            BlindTemplateCombo.ItemsSource = templates;

            _all = await _service.GetAllAsync();
            PresetsListBox.ItemsSource = _all;
        }
        catch (Exception ex) { StatusText.Text = $"✗ {ex.Message}"; }
    }

    /// <summary>
    /// Any selection that is not a preset, including none, disables the form and clears _current;
    /// DeleteButton keeps its previous state.
    /// </summary>
    private void PresetsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (PresetsListBox.SelectedItem is not TournamentPreset p)
        {
            FormPanel.IsEnabled = false;
            _current = null;
            return;
        }
        _current = p;
        FormPanel.IsEnabled = true;
        // Presets picked from the list come from storage, so they can be deleted.
        DeleteButton.IsEnabled = true;
        FillForm(p);
    }

    private void NewPreset_Click(object sender, RoutedEventArgs e)
    {
        // Clearing the selection runs SelectionChanged synchronously, which nulls _current and
        // disables the form, so it is done before the new preset and the form state are set.
        PresetsListBox.SelectedItem = null;
        // A new preset with no Id set; the form then shows a buy-in of 50 with fees of 5, 100
        // players, 9 per table, a stack of 10000 and late registration until level 5.
        _current = new TournamentPreset
        {
            Name = _loc.T("presets.newPreset.defaultName"),
            Format = TournamentFormat.None,
            BuyInType = BuyInType.SeparateFees,
            BuyInAmount = 50,
            BuyInFees = 5,
            MaxPlayers = 100,
            PlayersPerTable = 9,
            StartingStack = 10000,
            LateRegEnabled = true,
            LateRegUntilLevel = 5
        };
        FormPanel.IsEnabled = true;
        // An unsaved preset cannot be deleted, so the button stays off until the preset is saved
        // and picked from the list.
        DeleteButton.IsEnabled = false;
        FillForm(_current);
        // Focusing and selecting the default name lets the first keystrokes replace it.
        NameTextBox.Focus();
        NameTextBox.SelectAll();
    }

    private void FillForm(TournamentPreset p)
    {
        NameTextBox.Text = p.Name;
        DescriptionTextBox.Text = p.Description ?? string.Empty;
        // Amounts are written with the invariant culture, as Save_Click parses them, so 12.5 shows
        // as "12.5" whatever the user's locale.
        BuyInTextBox.Text = p.BuyInAmount.ToString(System.Globalization.CultureInfo.InvariantCulture);
        FeesTextBox.Text = p.BuyInFees.ToString(System.Globalization.CultureInfo.InvariantCulture);
        StackTextBox.Text = p.StartingStack.ToString();
        MaxPlayersTextBox.Text = p.MaxPlayers.ToString();
        PerTableTextBox.Text = p.PlayersPerTable.ToString();
        RebuysTextBox.Text = p.MaxRebuys.ToString();
        ReEntriesTextBox.Text = p.MaxReEntries.ToString();
        LateRegCheckBox.IsChecked = p.LateRegEnabled;
        LateRegLevelTextBox.Text = p.LateRegUntilLevel.ToString();
        // When the enum prints a combined value as comma-separated names, removing the spaces
        // gives the comma list that Save_Click splits.
        FormatTextBox.Text = p.Format.ToString().Replace(" ", "");

        // Every combo item must be a ComboBoxItem holding a string, or the casts throw; with no
        // matching name the previous selection stays.
        foreach (ComboBoxItem item in BuyInTypeCombo.Items)
            if ((string)item.Content == p.BuyInType.ToString())
            { item.IsSelected = true; break; }

        // Matched against the combo's selected value path; a null id clears the selection.
        BlindTemplateCombo.SelectedValue = p.BlindTemplateId;
        StatusText.Text = string.Empty;
    }

    /// <summary>
    /// Writes the form into _current field by field, so a parse error stops at the first bad field
    /// and leaves the earlier fields updated; errors go to both the status line and a dialog.
    /// </summary>
    private async void Save_Click(object sender, RoutedEventArgs e)
    {
        // Nothing is saved until a preset is selected or created.
        if (_current is null) return;
        try
        {
            _current.Name = NameTextBox.Text?.Trim() ?? string.Empty;
            _current.Description = DescriptionTextBox.Text?.Trim() ?? string.Empty;
            // The invariant culture matches FillForm, so the decimal separator is '.'.
            _current.BuyInAmount = decimal.Parse(BuyInTextBox.Text, System.Globalization.CultureInfo.InvariantCulture);
            _current.BuyInFees = decimal.Parse(FeesTextBox.Text, System.Globalization.CultureInfo.InvariantCulture);
            _current.StartingStack = int.Parse(StackTextBox.Text);
            _current.MaxPlayers = int.Parse(MaxPlayersTextBox.Text);
            _current.PlayersPerTable = int.Parse(PerTableTextBox.Text);
            _current.MaxRebuys = int.Parse(RebuysTextBox.Text);
            _current.MaxReEntries = int.Parse(ReEntriesTextBox.Text);
            _current.LateRegEnabled = LateRegCheckBox.IsChecked == true;
            _current.LateRegUntilLevel = int.Parse(LateRegLevelTextBox.Text);

            // The buy-in type changes only when an entry is selected and its text is a BuyInType
            // name; otherwise the old value is kept.
            if (BuyInTypeCombo.SelectedItem is ComboBoxItem bci &&
                Enum.TryParse<BuyInType>((string)bci.Content, out var bt))
                _current.BuyInType = bt;

            // Format : tokens séparés par virgule (ex. "TexasHoldem,Turbo,Bounty")
            var formatTokens = (FormatTextBox.Text ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
            // Each recognised token is OR-ed in, case-insensitively, and unknown tokens are
            // ignored: "TexasHoldem, turbo,foo" gives TexasHoldem | Turbo, and an empty box gives
            // the zero value.
            var resultFormat = default(TournamentFormat); // base (0)
            foreach (var token in formatTokens)
            {
                var t = token.Trim();
                if (Enum.TryParse<TournamentFormat>(t, ignoreCase: true, out var f))
                    resultFormat |= f;
            }
            _current.Format = resultFormat;

            // With no selection, or a value that is not an int, this stores null and unlinks the
            // template.
            _current.BlindTemplateId = BlindTemplateCombo.SelectedValue as int?;

            await _service.SaveAsync(_current);
            // LoadAsync rebinds the list, which can raise SelectionChanged and null _current, so
            // the name is copied first for the messages.
            var savedName = _current.Name;
            await LoadAsync();
            StatusText.Text = _loc.T("presets.msg.savedStatus", savedName);
            GarriRoDialog.ShowInfo(
                _loc.T("presets.msg.savedBody", savedName),
                _loc.T("presets.dlg.success.title"));
        }
        catch (Exception ex)
        {
            StatusText.Text = $"✗ {ex.Message}";
            GarriRoDialog.ShowError(ex.Message, _loc.T("presets.dlg.errorSave.title"));
        }
    }

    /// <summary>
    /// Publie le modèle courant sur ton club vers le cloud (visible par tous les PC
    /// du club via "Importer du club"). Le slug est généré depuis le nom du preset.
    /// </summary>
    private async void PublishToClub_Click(object sender, RoutedEventArgs e)
    {
        // Publishing needs the API client and a stored preset. The values sent come from _current,
        // so form edits not yet saved are not included.
        if (_api is null || _current is null || _current.Id == 0)
        {
            GarriRoDialog.ShowWarning(
                "Sélectionne un modèle existant (sauvegardé) avant de publier.",
                "Publier sur le club");
            return;
        }

        // Disabled while the call runs so it cannot be clicked again; the finally block re-enables
        // it on every path, including the early returns.
        PublishToClubButton.IsEnabled = false;
        try
        {
            // On résout la BlindTemplate associée au preset pour avoir le niveau de blinds réels
            BlindTemplate? blindTemplate = null;
            // The template is fetched by the stored id, not taken from the combo.
            if (_current.BlindTemplateId is int bid)
                blindTemplate = await _blindService.GetTemplateByIdAsync(bid);
            // Garde défensive : si pas de BlindTemplate, on ne peut pas publier (la structure
            // sur le cloud serait vide). L'utilisateur doit d'abord associer un template.
            if (blindTemplate is null || blindTemplate.Levels.Count == 0)
            {
                GarriRoDialog.ShowWarning(
                    "Ce modèle n'a pas de blinds associés (BlindTemplate manquant ou vide). " +
                    "Ajoute des blinds avant de publier.",
                    "Publier sur le club");
                return;
            }

            // Enums are sent by name, which the import parses back with Enum.TryParse; levels are
            // ordered by LevelNumber before sending.
            var settings = new GarriRo.Application.Contracts.GarriRoApi.ClubStructureSettings(
                Description: _current.Description ?? string.Empty,
                Format: _current.Format.ToString(),
                BuyInType: _current.BuyInType.ToString(),
                BuyInAmount: _current.BuyInAmount,
                BuyInFees: _current.BuyInFees,
                MaxPlayers: _current.MaxPlayers,
                PlayersPerTable: _current.PlayersPerTable,
                StartingStack: _current.StartingStack,
                LateRegEnabled: _current.LateRegEnabled,
                LateRegUntilLevel: _current.LateRegUntilLevel,
                MaxRebuys: _current.MaxRebuys,
                MaxReEntries: _current.MaxReEntries,
                BlindLevels: blindTemplate.Levels
                    .OrderBy(l => l.LevelNumber)
                    .Select(l => new GarriRo.Application.Contracts.GarriRoApi.ClubStructureBlindLevel(
                        LevelNumber:     l.LevelNumber,
                        SmallBlind:      l.SmallBlind,
                        BigBlind:        l.BigBlind,
                        Ante:            l.Ante,
                        BBAnte:          l.BBAnte,
                        DurationMinutes: l.DurationMinutes,
                        IsBreak:         l.IsBreak))
                    .ToList());

            var slug = Slugify(_current.Name);
            var request = new GarriRo.Application.Contracts.GarriRoApi.CreateClubStructureRequest(
                Slug: slug,
                Name: _current.Name,
                Kind: "club",
                Settings: settings);

            // The request is limited to ten seconds; if the client throws on cancellation, the
            // catch below shows it.
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
            var result = await _api.CreateStructureAsync(request, cts.Token);

            if (!result.Success)
            {
                // Two error codes get their own message; any other shows the code, or "erreur"
                // when it is null, followed by the detail.
                var msg = result.ErrorCode switch
                {
                    "slug_taken"     => "Un modèle partagé existe déjà avec ce nom dans ton club. Renomme ton modèle puis réessaie.",
                    "club_not_found" => "Ton club est introuvable côté serveur. Voir avec le super-admin.",
                    _                => $"{result.ErrorCode ?? "erreur"} {result.ErrorDetail}"
                };
                GarriRoDialog.ShowError(msg, "Publication échouée");
                return;
            }

            StatusText.Text = $"✓ Modèle « {_current.Name} » publié sur le club.";
            GarriRoDialog.ShowInfo(
                $"Le modèle « {_current.Name} » est maintenant visible/importable depuis les autres PC du club.",
                "Publication réussie");
        }
        catch (Exception ex)
        {
            GarriRoDialog.ShowError(ex.Message, "Publication échouée");
        }
        finally
        {
            PublishToClubButton.IsEnabled = true;
        }
    }

    /// <summary>
    /// Liste les structures partagées de ton club et propose de les importer comme
    /// TournamentPreset local. Les niveaux de blindes importés sont enregistrés dans
    /// une BlindTemplate Custom liée au nouveau preset.
    /// </summary>
    private async void ImportFromClub_Click(object sender, RoutedEventArgs e)
    {
        // Import needs only the API client; it does not use _current.
        if (_api is null)
        {
            GarriRoDialog.ShowWarning("API non disponible.", "Importer du club");
            return;
        }

        ImportFromClubButton.IsEnabled = false;
        try
        {
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
            // Only one page of up to 200 structures is requested.
            var result = await _api.ListStructuresAsync(limit: 200, offset: 0, cts.Token);
            if (!result.Success || result.Data is null)
            {
                GarriRoDialog.ShowError($"{result.ErrorCode ?? "erreur"} {result.ErrorDetail}",
                    "Liste des modèles partagés");
                return;
            }

            if (result.Data.Structures.Count == 0)
            {
                GarriRoDialog.ShowInfo(
                    "Aucun modèle partagé sur ton club pour l'instant. Publie ton premier modèle pour démarrer.",
                    "Importer du club");
                return;
            }

            var dlg = new ImportStructureDialog(result.Data.Structures)
            {
                Owner = Window.GetWindow(this)
            };
            // The dialog is modal and owned by the hosting window; cancelling or choosing nothing
            // ends the import with nothing stored.
            if (dlg.ShowDialog() != true || dlg.Selected is null) return;

            // Désérialise le settings JSON et le mappe vers TournamentPreset
            var settings = System.Text.Json.JsonSerializer.Deserialize<GarriRo.Application.Contracts.GarriRoApi.ClubStructureSettings>(
                dlg.Selected.Settings.GetRawText(),
                new System.Text.Json.JsonSerializerOptions(System.Text.Json.JsonSerializerDefaults.Web));
            // Settings arrive as raw JSON and are read with the web defaults (camelCase,
            // case-insensitive names); a JSON null comes back as null and is reported here, while
            // malformed JSON throws into the catch.
            if (settings is null)
            {
                GarriRoDialog.ShowError("Format settings invalide.", "Import");
                return;
            }

            // On crée d'abord la BlindTemplate Custom associée (les BlindLevels rapatriés serveur).
            var blindLevels = settings.BlindLevels
                .OrderBy(b => b.LevelNumber)
                .Select(b => new BlindLevel
                {
                    LevelNumber     = b.LevelNumber,
                    SmallBlind      = b.SmallBlind,
                    BigBlind        = b.BigBlind,
                    Ante            = b.Ante,
                    BBAnte          = b.BBAnte,
                    DurationMinutes = b.DurationMinutes,
                    IsBreak         = b.IsBreak,
                })
                .ToList();
            // The template is created first so that its Id can be linked; its name adds a suffix,
            // so "Deep" becomes "Deep (importé)".
            var importedTemplate = await _blindService.CreateManualTemplateAsync(
                dlg.Selected.Name + " (importé)", blindLevels);

            // Enum.TryParse accepts comma-separated names, so "TexasHoldem, Turbo" combines both;
            // unknown or missing names fall back to None and SeparateFees, the same defaults
            // NewPreset_Click uses.
            var newPreset = new TournamentPreset
            {
                Name              = dlg.Selected.Name,
                Description       = settings.Description,
                Format            = Enum.TryParse<TournamentFormat>(settings.Format, ignoreCase: true, out var f)
                                       ? f : TournamentFormat.None,
                BuyInType         = Enum.TryParse<BuyInType>(settings.BuyInType, ignoreCase: true, out var bt)
                                       ? bt : BuyInType.SeparateFees,
                BuyInAmount       = settings.BuyInAmount,
                BuyInFees         = settings.BuyInFees,
                MaxPlayers        = settings.MaxPlayers,
                PlayersPerTable   = settings.PlayersPerTable,
                StartingStack     = settings.StartingStack,
                LateRegEnabled    = settings.LateRegEnabled,
                LateRegUntilLevel = settings.LateRegUntilLevel,
                MaxRebuys         = settings.MaxRebuys,
                MaxReEntries      = settings.MaxReEntries,
                BlindTemplateId   = importedTemplate.Id
            };

            // The preset has no Id, so it is saved as a new entry; the reload lists it but does
            // not select it.
            await _service.SaveAsync(newPreset);
            await LoadAsync();

            // Feedback : StatusText + popup de confirmation
            StatusText.Text = $"✓ Modèle « {newPreset.Name} » importé depuis le club.";
            GarriRoDialog.ShowInfo(
                $"Le modèle « {newPreset.Name} » est maintenant disponible localement. " +
                "Sélectionne-le dans la liste pour l'utiliser.",
                "Import réussi");
        }
        catch (Exception ex)
        {
            GarriRoDialog.ShowError(ex.Message, "Importer du club");
        }
        finally
        {
            ImportFromClubButton.IsEnabled = true;
        }
    }

    /// <summary>
    /// Slugifie un nom de modèle pour le champ Slug serveur : minuscule, sans accent,
    /// non-alphanumérique → '-'.
    /// </summary>
    private static string Slugify(string input)
    {
        // Empty or whitespace names give "modele", and so does a name with no letters or digits,
        // such as "###".
        if (string.IsNullOrWhiteSpace(input)) return "modele";
        // FormD splits an accented letter into its base letter plus a combining mark, and skipping
        // NonSpacingMark drops the accent: "Été Turbo #2" becomes "ete-turbo-2".
        var normalized = input.Normalize(System.Text.NormalizationForm.FormD);
        var sb = new System.Text.StringBuilder(normalized.Length);
        foreach (var c in normalized)
        {
            var cat = System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c);
            if (cat == System.Globalization.UnicodeCategory.NonSpacingMark) continue;
            // Letters and digits are lowercased. A run of other characters adds one '-', none is
            // added at the start, and the Trim below removes a trailing one.
            if (char.IsLetterOrDigit(c)) sb.Append(char.ToLowerInvariant(c));
            else if (sb.Length > 0 && sb[^1] != '-') sb.Append('-');
        }
        var slug = sb.ToString().Trim('-');
        return string.IsNullOrEmpty(slug) ? "modele" : slug;
    }

    /// <summary>
    /// Only stored presets can be deleted, and only after a yes/no confirmation.
    /// </summary>
    private async void Delete_Click(object sender, RoutedEventArgs e)
    {
        if (_current is null || _current.Id == 0)
        {
            GarriRoDialog.ShowWarning(_loc.T("presets.msg.selectExisting"), _loc.T("presets.dlg.delete.title"));
            return;
        }
        // The name is copied because _current is cleared once the delete succeeds.
        var name = _current.Name;
        if (!GarriRoDialog.ShowQuestion(
                _loc.T("presets.delete.confirm", name),
                _loc.T("presets.dlg.delete.title")))
        {
            return;
        }
        try
        {
            // If the delete throws, _current and the form stay as they were, and the message goes
            // to the status line.
            await _service.DeleteAsync(_current.Id);
            _current = null;
            FormPanel.IsEnabled = false;
            await LoadAsync();
            StatusText.Text = _loc.T("presets.msg.deletedStatus", name);
        }
        catch (Exception ex) { StatusText.Text = $"✗ {ex.Message}"; }
    }
}
