/*
 * Code-behind for a seven-step tournament creation and editing wizard. It resolves its view model
 * and localization service from the application's service provider and shows one step panel at a
 * time as the view model's CurrentStep changes. It also keeps the selection cards, the SpaceKO
 * options panel and a text preview of the blind template in step with the view model after each
 * user choice. Templates and presets load once the control is loaded. A successful save sets Saved
 * and closes the host window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Controls;
using GarriRo.Presentation.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace GarriRo.Presentation.Views;

public partial class TournamentCreateView : System.Windows.Controls.UserControl
{
    /// <summary>
    /// Resolved in the constructor and used as the DataContext, so XAML bindings and this
    /// code-behind share one view model instance.
    /// </summary>
    private readonly GarriRo.Presentation.ViewModels.TournamentCreateViewModel _viewModel;
    private readonly GarriRo.Application.Services.ILocalizationService _loc;

    /// <summary>
    /// Wires all event handlers here, but step display, localization and card state wait for
    /// Loaded, so the edit constructor can call LoadForEdit before any of them run.
    /// </summary>
    public TournamentCreateView()
    {
        InitializeComponent();
        _viewModel = App.ServiceProvider?.GetService(typeof(GarriRo.Presentation.ViewModels.TournamentCreateViewModel)) as GarriRo.Presentation.ViewModels.TournamentCreateViewModel
            ?? throw new System.InvalidOperationException("TournamentCreateViewModel unavailable.");
        _loc = App.ServiceProvider!.GetRequiredService<GarriRo.Application.Services.ILocalizationService>();
        DataContext = _viewModel;

        Loaded += TournamentCreateView_Loaded;
        // Detaches from the shared LocalizationProxy singleton on unload, so the static instance
        // does not keep calling into a discarded view.
        Unloaded += (_, _) => GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
        WizardStepper.StepClicked += OnStepClicked;
    }

    /// <summary>
    /// Refreshes only on a language switch or an indexer change, reported under the name "Item[]".
    /// Changes to other properties are ignored.
    /// </summary>
    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
        {
            // BeginInvoke puts the refresh on this view's dispatcher queue instead of running it
            // inside the proxy's notification.
            Dispatcher.BeginInvoke(new System.Action(() => { ApplyLocalization(); UpdateTemplatePreview(); }));
        }
    }

    private void ApplyLocalization()
    {
        // Edit mode is only known after LoadForEdit, which is why this runs from Loaded and not
        // from the constructor.
        HeaderTitle.Text = _viewModel.IsEditMode ? _loc.T("tournamentEdit.header.title.edit") : _loc.T("tournamentEdit.header.title.create");
    }

    /// <summary>Click sur un step de la stepper → navigation directe.
    /// Permet de revenir aux étapes précédentes ou d'avancer d'un coup
    /// quand on connaît déjà l'arbre de décisions.</summary>
    private void OnStepClicked(int stepIndex)
    {
        // Valid indexes run from 1 to StepLabels.Count. Zero, negative or too-large values are
        // dropped without touching CurrentStep.
        if (stepIndex < 1 || stepIndex > _viewModel.StepLabels.Count) return;
        _viewModel.CurrentStep = stepIndex;
        ShowStep(stepIndex);
    }

    /// <summary>
    /// Chains to the default constructor, so the view model is resolved and handlers are wired
    /// before the tournament is loaded into it.
    /// </summary>
    public TournamentCreateView(Tournament tournamentToEdit) : this()
    {
        _viewModel.LoadForEdit(tournamentToEdit);
    }

    /// <summary>
    /// The step panel and card states are set from the view model before the awaits, so the form
    /// shows at once. The preview is built only after templates load, because its fallback looks
    /// the tournament's template up in AvailableTemplates.
    /// </summary>
    private async void TournamentCreateView_Loaded(object sender, RoutedEventArgs e)
    {
        ApplyLocalization();
        ShowStep(_viewModel.CurrentStep);
        UpdateSelectedCards();
        await _viewModel.LoadTemplatesAsync();
        await _viewModel.LoadPresetsAsync();
        UpdateTemplatePreview();
    }

    /// <summary>Quand l'utilisateur change de gabarit dans la combo, met à
    /// jour le résumé sous la combo (nom, nb niveaux, premiers niveaux).</summary>
    private void BlindTemplateCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
        UpdateTemplatePreview();
    }

    private void AddPointsRow_Click(object sender, System.Windows.RoutedEventArgs e) => _viewModel.AddPointsRow();
    /// <summary>
    /// The row to remove is read from the clicked element's Tag. A sender without a PointsRow tag
    /// does nothing.
    /// </summary>
    private void RemovePointsRow_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        if (sender is System.Windows.FrameworkElement fe && fe.Tag is TournamentCreateViewModel.PointsRow row)
            _viewModel.RemovePointsRow(row);
    }
    private void AddPercentRow_Click(object sender, System.Windows.RoutedEventArgs e) => _viewModel.AddPercentRow();
    /// <summary>
    /// Works the same way as RemovePointsRow_Click, but for PercentRow tags.
    /// </summary>
    private void RemovePercentRow_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        if (sender is System.Windows.FrameworkElement fe && fe.Tag is TournamentCreateViewModel.PercentRow row)
            _viewModel.RemovePercentRow(row);
    }

    /// <summary>
    /// Opens the blind structure editor, seeded with the tournament's current template id and a
    /// suggested name: "Structure perso" when the tournament has no name, or for example "Winter
    /// Cup — perso" when it is named "Winter Cup".
    /// </summary>
    private async void CustomizeBlinds_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        int? existingId = _viewModel.Tournament?.BlindTemplateId;
        string suggested = string.IsNullOrWhiteSpace(_viewModel.Tournament?.Name)
            ? "Structure perso"
            : _viewModel.Tournament!.Name + " — perso";
        var dlg = new BlindStructureDialog(existingId, suggested)
        {
            Owner = System.Windows.Window.GetWindow(this)
        };
        // Only a confirmed dialog that returns a template id changes anything. Cancelling, or
        // confirming without an id, leaves the tournament as it was.
        if (dlg.ShowDialog() == true && dlg.ResultTemplateId.HasValue)
        {
            int tid = dlg.ResultTemplateId.Value;
            // The template list is reloaded before the id is assigned, so a newly saved template
            // is already among the combo's items when SelectedValue is set.
            await _viewModel.LoadTemplatesAsync();
            _viewModel.Tournament.BlindTemplateId = tid;
            if (BlindTemplateCombo != null)
                BlindTemplateCombo.SelectedValue = tid;
            UpdateTemplatePreview();
            _viewModel.Message = _loc.T("tournamentEdit.blinds.customize.applied");
        }
    }

    /// <summary>
    /// Builds a plain-text summary of the selected preset and shows it in an info dialog. Without a
    /// selected preset it shows a warning instead.
    /// </summary>
    private void PresetDetails_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        var preset = PresetCombo?.SelectedItem as TournamentPreset;
        if (preset is null)
        {
            GarriRoDialog.ShowWarning(_loc.T("tournamentEdit.preset.details.selectFirst"),
                _loc.T("tournamentEdit.preset.details.title"));
            return;
        }
        var sb = new System.Text.StringBuilder();
        sb.AppendLine(preset.Description);
        sb.AppendLine();
        sb.AppendLine("─────────────────────────────");
        sb.AppendLine();
        sb.AppendLine($"{_loc.T("tournamentEdit.preset.details.format")}          : {preset.Format}");
        sb.AppendLine($"{_loc.T("tournamentEdit.preset.details.buyInType")}     : {preset.BuyInType}");
        sb.AppendLine($"{_loc.T("tournamentEdit.preset.details.buyIn")}          : {GarriRo.Application.Services.MoneyFormat.Euros(preset.BuyInAmount),10}");
        sb.AppendLine($"{_loc.T("tournamentEdit.preset.details.fees")}           : {GarriRo.Application.Services.MoneyFormat.Euros(preset.BuyInFees),10}");
        // The total entry is the sum of buy-in and fees. A 20 buy-in with 2 in fees shows 22,
        // right-aligned in a 10-character column like the two lines above.
        sb.AppendLine($"{_loc.T("tournamentEdit.preset.details.totalEntry")}    : {GarriRo.Application.Services.MoneyFormat.Euros(preset.BuyInAmount + preset.BuyInFees),10}");
        sb.AppendLine();
        sb.AppendLine($"{_loc.T("tournamentEdit.preset.details.maxPlayers")}     : {preset.MaxPlayers}");
        sb.AppendLine($"{_loc.T("tournamentEdit.preset.details.playersPerTable")} : {preset.PlayersPerTable}");
        sb.AppendLine($"{_loc.T("tournamentEdit.preset.details.startStack")}    : {preset.StartingStack:N0}");
        sb.AppendLine();
        var unlimited = _loc.T("tournamentEdit.preset.details.unlimited");
        // A limit of 0 is shown as the localized "unlimited" text, not as the number 0. The
        // re-entry line below uses the same rule.
        sb.AppendLine($"{_loc.T("tournamentEdit.preset.details.maxRebuys")}      : {(preset.MaxRebuys == 0 ? unlimited : preset.MaxRebuys.ToString())}");
        sb.AppendLine($"{_loc.T("tournamentEdit.preset.details.maxReEntries")}  : {(preset.MaxReEntries == 0 ? unlimited : preset.MaxReEntries.ToString())}");
        sb.AppendLine();
        var lateOff = _loc.T("tournamentEdit.preset.details.lateRegOff");
        // Both late-registration texts are always built. Only the one matching LateRegEnabled is
        // printed, and the "on" text takes LateRegUntilLevel as its format argument.
        var lateOn = _loc.T("tournamentEdit.preset.details.lateRegOn", preset.LateRegUntilLevel);
        sb.AppendLine($"{_loc.T("tournamentEdit.preset.details.lateReg")}        : {(preset.LateRegEnabled ? lateOn : lateOff)}");
        sb.AppendLine();
        // A preset without a linked blind template falls back to the localized "not linked" text.
        sb.AppendLine($"{_loc.T("tournamentEdit.preset.details.blinds")}          : {preset.BlindTemplate?.Name ?? _loc.T("tournamentEdit.preset.details.notLinked")}");
        sb.AppendLine();
        sb.AppendLine("─────────────────────────────");
        sb.AppendLine(_loc.T("tournamentEdit.preset.details.tip"));

        GarriRoDialog.ShowInfo(sb.ToString(),
            _loc.T("tournamentEdit.preset.details.windowTitle", preset.Name));
    }

    private void PresetCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
        // Also returns when the selection is cleared, so clearing the combo leaves the fields set
        // by the last preset in place.
        if (PresetCombo?.SelectedItem is not TournamentPreset preset) return;
        _viewModel.ApplyPreset(preset);
        // Met à jour le hint visible (sinon il garde l'ancien texte).
        if (PresetDescriptionText != null) PresetDescriptionText.Text = preset.Description;
        // Coche les bonnes SelectionCard + ajuste les toggles dépendants.
        UpdateSelectedCards();
        // Applying a preset can change the tournament's template id, so the preview is rebuilt
        // from the new state.
        UpdateTemplatePreview();
    }

    /// <summary>Met à jour le bloc de résumé du gabarit sélectionné
    /// (nom, nombre de niveaux, 8 premiers niveaux). Prend le gabarit
    /// sélectionné dans la combo, sinon celui du tournoi parmi les
    /// gabarits disponibles.</summary>
    private void UpdateTemplatePreview()
    {
        // The named elements are checked for null because this can be reached from
        // SelectionChanged handlers that may fire before the template is fully built.
        if (BlindTemplateCombo == null || TemplatePreviewText == null) return;
        var sel = BlindTemplateCombo.SelectedItem as BlindTemplate;
        // En l'absence de sélection, on prend le gabarit du tournoi
        // (Tournament.BlindTemplateId).
        if (sel == null && _viewModel.Tournament.BlindTemplateId is not null)
            sel = _viewModel.AvailableTemplates.FirstOrDefault(x => x.Id == _viewModel.Tournament.BlindTemplateId.Value);
        // Covers three cases with the same empty-preview text: no template found, a null level
        // list, or a template with zero levels.
        if (sel == null || sel.Levels == null || sel.Levels.Count == 0)
        {
            TemplatePreviewText.Text = _loc.T("tournamentEdit.blinds.previewEmpty");
            return;
        }
        var sb = new System.Text.StringBuilder();
        sb.AppendLine($"{sel.Name}  —  {sel.Levels.Count} {_loc.T("tournamentEdit.blinds.previewLevels")}");
        sb.AppendLine();
        var levelLabel = _loc.T("tournamentEdit.blinds.previewLevel");
        var minuteLabel = _loc.T("tournamentEdit.blinds.previewMin");
        // For a template with 12 levels, eight lines are printed and the "more" label gets 12 - 8
        // = 4 as its argument. With 8 or fewer levels there is no such line.
        var moreLabel = sel.Levels.Count > 8 ? _loc.T("tournamentEdit.blinds.previewMore", sel.Levels.Count - 8) : null;
        // Levels are sorted by LevelNumber and not taken in stored order, so the preview starts at
        // the lowest level number.
        foreach (var level in sel.Levels.OrderBy(x => x.LevelNumber).Take(8))
        {
            // The ante shows only when it is present and positive. A null or zero ante leaves the
            // column blank.
            string anteText = (level.Ante.HasValue && level.Ante.Value > 0) ? $" / {level.Ante}" : "";
            // Small blinds are right-aligned in 5 characters and big blinds left-aligned in 5, so
            // the " / " separators line up when the preview uses a monospaced font.
            sb.AppendLine($"  {levelLabel} {level.LevelNumber,-3}  {level.SmallBlind,5} / {level.BigBlind,-5}{anteText,-6}  {level.DurationMinutes} {minuteLabel}");
        }
        if (moreLabel != null) sb.AppendLine($"  {moreLabel}");
        TemplatePreviewText.Text = sb.ToString();
    }

    /// <summary>
    /// Panels exist only for steps 1 to 7. Any other value collapses all seven.
    /// </summary>
    private void ShowStep(int step)
    {
        Step1Panel.Visibility = step == 1 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        Step2Panel.Visibility = step == 2 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        Step3Panel.Visibility = step == 3 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        Step4Panel.Visibility = step == 4 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        Step5Panel.Visibility = step == 5 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        Step6Panel.Visibility = step == 6 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        Step7Panel.Visibility = step == 7 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
    }

    private void PreviousButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        _viewModel.PreviousStep();
        ShowStep(_viewModel.CurrentStep);
    }

    /// <summary>
    /// On the last step this button saves instead of advancing. Otherwise the view model moves the
    /// step and the matching panel is shown.
    /// </summary>
    private void NextButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        if (_viewModel.IsLastStep)
        {
            CreateTournamentAsync();
            return;
        }
        _viewModel.NextStep();
        ShowStep(_viewModel.CurrentStep);
    }

    private async void CreateTournamentAsync()
    {
        // On failure the view model's Message is shown as the error text, so SaveAsync is expected
        // to fill it in.
        if (await _viewModel.SaveAsync())
        {
            var msg = _viewModel.IsEditMode ? _loc.T("tournamentEdit.save.updated") : _loc.T("tournamentEdit.save.created");
            // Saved is set before the host window closes, so whoever opened the window can read it
            // after closing.
            Saved = true;
            GarriRoDialog.ShowInfo(msg, _loc.T("common.success"));
            Window.GetWindow(this)?.Close();
        }
        else
        {
            GarriRoDialog.ShowError(_viewModel.Message, _loc.T("common.error"));
        }
    }

    private void CreateButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        CreateTournamentAsync();
    }

    public bool Saved { get; private set; } = false;

    private void BackButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        Window.GetWindow(this)?.Close();
    }

    // ─── Gestion SelectionCard ─────────────────────────────────────

    private void FormatCard_Selected(object sender, RoutedEventArgs e)
    {
        // The card's Tag must be a string holding a TournamentFormat name. Any other tag leaves
        // the format unchanged.
        if (sender is SelectionCard card && card.Tag is string tag)
        {
            if (Enum.TryParse<TournamentFormat>(tag, out var format))
            {
                _viewModel.SelectFormat(format);
                UpdateSelectedCards();
                // Affiche ou masque les options SpaceKO selon le nouveau format.
                UpdateSpaceKOPanelVisibility();
                // Pré-sélection du gabarit recommandé pour ce format dans la combo :
                // l'utilisateur voit directement le bon template sans avoir à chercher,
                // mais peut toujours le changer manuellement.
                if (BlindTemplateCombo != null && _viewModel.Tournament.BlindTemplateId is not null)
                {
                    BlindTemplateCombo.SelectedValue = _viewModel.Tournament.BlindTemplateId.Value;
                    UpdateTemplatePreview(); // la SelectionChanged peut n'avoir jamais firé
                }
            }
        }
    }

    /// <summary>Affiche le panel d'options SpaceKO uniquement quand
    /// `Tournament.Format` contient le flag SpaceKO.
    /// Appelé après chaque changement de Format via FormatCard ou via la
    /// SelectionChanged du preset.</summary>
    private void UpdateSpaceKOPanelVisibility()
    {
        if (SpaceKOOptionsPanel == null) return;
        // HasFlag tests one bit of a composite format, so the panel also stays visible when
        // SpaceKO is combined with other formats.
        var hasSpaceKo = _viewModel.Tournament.Format.HasFlag(GarriRo.Domain.Enums.TournamentFormat.SpaceKO);
        SpaceKOOptionsPanel.Visibility = hasSpaceKo
            ? System.Windows.Visibility.Visible
            : System.Windows.Visibility.Collapsed;
    }

    private void BuyInTypeCard_Selected(object sender, RoutedEventArgs e)
    {
        if (sender is SelectionCard card && card.Tag is string tag)
        {
            if (Enum.TryParse<BuyInType>(tag, out var buyInType))
            {
                _viewModel.SelectBuyInType(buyInType);
                UpdateSelectedCards();
            }
        }
    }

    private void DisplayModeCard_Selected(object sender, RoutedEventArgs e)
    {
        if (sender is SelectionCard card && card.Tag is string tag)
        {
            // The display mode is passed as the raw tag string, with no parsing or check against a
            // fixed list.
            _viewModel.SelectDisplayMode(tag);
            UpdateSelectedCards();
        }
    }

    /// <summary>
    /// Recomputes IsSelected on every SelectionCard found under this control.
    /// </summary>
    private void UpdateSelectedCards()
    {
        // Parcourir tous les SelectionCard du parent et mettre à jour leur état IsSelected
        // basé sur les valeurs actuelles du ViewModel.
        foreach (var card in FindVisualChildren<SelectionCard>(this))
        {
            if (card.Tag is string tag)
            {
                // The order of the tests matters. A tag that parses as a TournamentFormat is never
                // checked as a BuyInType, and any string that parses as neither is treated as a
                // display mode.
                if (Enum.TryParse<TournamentFormat>(tag, out var format))
                {
                    // Coche toutes les flags du Format composite.
                    card.IsSelected = _viewModel.IsFormatSelected(format);
                }
                else if (Enum.TryParse<BuyInType>(tag, out var buyInType))
                {
                    card.IsSelected = _viewModel.Tournament.BuyInType == buyInType;
                }
                else if (card.Tag is string displayTag)
                {
                    card.IsSelected = _viewModel.Tournament.DisplayMode == displayTag;
                }
            }
        }
        // Also refreshes the SpaceKO panel, so every path that updates the cards, such as applying
        // a preset, keeps that panel in step with the format.
        UpdateSpaceKOPanelVisibility();
    }

    /// <summary>
    /// A recursive depth-first walk of the visual tree that yields each T before its descendants. A
    /// null root yields nothing, and elements not yet in the visual tree are not found.
    /// </summary>
    private static IEnumerable<T> FindVisualChildren<T>(DependencyObject? dependencyObject) where T : DependencyObject
    {
        if (dependencyObject == null) yield break;
        for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
        {
            var child = System.Windows.Media.VisualTreeHelper.GetChild(dependencyObject, i);
            if (child is T t) yield return t;
            foreach (var grandChild in FindVisualChildren<T>(child))
                yield return grandChild;
        }
    }
}
