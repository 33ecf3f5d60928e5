using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Infrastructure.Notifications;

namespace GarriRo.Presentation.ViewModels;

public class TournamentCreateViewModel : INotifyPropertyChanged
{
    private readonly ITournamentService _tournamentService;
    private readonly IBlindService? _blindService;
    private readonly GarriRo.Application.Licensing.IEntitlementService? _entitlements;
    private readonly GarriRo.Application.Services.ActiveTournamentContext? _activeContext;
    private readonly ITournamentPresetService? _presetService;
    private readonly GarriRo.Application.Interfaces.ISettingsService? _settings;
    /// <summary>
    /// Set only by LoadForEdit. It stays 0 for a new tournament, so it never raises the cap there.
    /// </summary>
    private int _originalMaxPlayers;   // for edit mode: don't flag existing tournaments as over-cap

    // ---------- Récompenses, étape dédiée ----------
    // Mirrors the source APP "Classement" tab: Money/Points → SubTabLayout
    // (paid places + payout structure), Points → SubPointsLayout (pool),
    // Fixed → Custom{Points,Percent}AwardLayout (editable per-place grid).

    public bool RewardIsMoney
    {
        get => Tournament.RewardType == RewardType.Money;
        // A false assignment from the unchecked radio is ignored, so only the radio being checked
        // changes the type.
        set { if (value) { Tournament.RewardType = RewardType.Money; SeedCustomRowsIfNeeded(); NotifyRewardChanged(); } }
    }
    public bool RewardIsPoints
    {
        get => Tournament.RewardType == RewardType.Points;
        set { if (value) { Tournament.RewardType = RewardType.Points; SeedCustomRowsIfNeeded(); NotifyRewardChanged(); } }
    }

    // SubTab.radioGroup2 — fewCol ("Joueurs payés") / fewPourCol ("Pourcentage")
    // APP: the percent side's radio is HIDDEN when the distribution type forces
    // percent ("Places payées"), and the fewCol side is repurposed as the
    // low-buy-in (<10×bi) marker.
    public bool PaidPlacesIsCount
    {
        // Any value other than "Fixed" (case-insensitive), including null, reads as percent.
        get => string.Equals(Tournament.PaidPlacesType, GarriRo.Application.Services.PaidPlaceTypes.Absolute, StringComparison.OrdinalIgnoreCase);
        set { if (value) { Tournament.PaidPlacesType = GarriRo.Application.Services.PaidPlaceTypes.Absolute; NotifyRewardChanged(); } }
    }
    public bool PaidPlacesIsPercent
    {
        // This is defined as the negation of PaidPlacesIsCount, so exactly one of the two radios
        // is always true.
        get => !PaidPlacesIsCount;
        set { if (value) { Tournament.PaidPlacesType = GarriRo.Application.Services.PaidPlaceTypes.Percentage; NotifyRewardChanged(); } }
    }

    /// <summary>Paid-places count OR percent, numeric-only in the view —
    /// `inPrTxt` + `isNumericOrFutPourcentage`.</summary>
    public decimal PaidPlacesValue
    {
        get => Tournament.PaidPlacesValue;
        // Negative input is clamped to 0.
        set { Tournament.PaidPlacesValue = Math.Max(0m, value); NotifyRewardChanged(); }
    }

    // RadioGroup_budgetPoolType — "repartPrix" (Standard) | "repartMan" (Manuelle)
    public bool DistributionIsStandard
    {
        get => Tournament.PayoutDistribution == PayoutDistribution.Standard;
        set { if (value) { Tournament.PayoutDistribution = PayoutDistribution.Standard; NotifyRewardChanged(); } }
    }
    public bool DistributionIsCustom
    {
        get => Tournament.PayoutDistribution == PayoutDistribution.Custom;
        set
        {
            if (!value) return;
            Tournament.PayoutDistribution = PayoutDistribution.Custom;
            SeedCustomRowsIfNeeded();
            NotifyRewardChanged();
        }
    }

    /// <summary>SubPointsLayout.inPtPri — single pool in Standard points mode.</summary>
    public int PointsPool
    {
        get => Tournament.PointsPool;
        // Negative input is clamped to 0.
        set { Tournament.PointsPool = Math.Max(0, value); NotifyRewardChanged(); }
    }

    // ---------- Panel visibility (frame child swap) ----------
    public Visibility MoneyPanelVisibility => RewardIsMoney ? Visibility.Visible : Visibility.Collapsed;
    public Visibility PointsPanelVisibility => RewardIsPoints ? Visibility.Visible : Visibility.Collapsed;

    public Visibility PaidPlacesVisibility => Visible(DistributionIsStandard);
    public Visibility PointsPoolVisibility => Visible(RewardIsPoints && DistributionIsStandard);
    public Visibility CustomPointsVisibility => Visible(RewardIsPoints && DistributionIsCustom);
    public Visibility CustomPercentVisibility => Visible(RewardIsMoney && DistributionIsCustom);
    private static Visibility Visible(bool shown) => shown ? Visibility.Visible : Visibility.Collapsed;

    // ---------- Live % total — SubPercentLayout.inTotPa ----------
    public decimal PercentTotal => PercentRows.Sum(r => r.Percent);

    /// <summary>Must equal 100 before the user may proceed — SubPercentLayout.inTotOK.</summary>
    public bool PercentTotalIsValid => PercentTotal == 100m;

    /// <summary>Read-only preview of the resulting award.
    /// Uses the SAME PrizeDistributionCalculator as the tournament screen and
    /// table bottom pane, so preview === tournament result.</summary>
    public IReadOnlyList<string> RewardPreviewLines
    {
        get
        {
            // A negative MaxPlayers is treated as 0 entrants. The preview uses MaxPlayers rather
            // than a registered count, and uses a draft so the live Tournament's JSON fields are
            // not touched.
            int entrants = Math.Max(0, Tournament.MaxPlayers);
            var dist = GarriRo.Application.Services.PrizeDistributionCalculator.ForTournament(
                RewardDraft(), entrants, GarriRo.Application.Services.TournamentFinances.For(Tournament, entrants).PrizePool);
            return dist.Places.Select(p => $"{p.Place}.  {GarriRo.Application.Services.PrizeDistributionCalculator.Format(p.Amount, dist.Unit, false)}  ({p.Percentage:0.##} %)").ToList();
        }
    }

    /// <summary>The live entrant count for the recap preview.</summary>
    public int RewardPreviewEntrants => Math.Max(0, Tournament.MaxPlayers);

    private void NotifyRewardChanged()
    {
        NotifyPropertyChanged(nameof(RewardIsMoney));
        NotifyPropertyChanged(nameof(RewardIsPoints));
        NotifyPropertyChanged(nameof(PaidPlacesIsCount));
        NotifyPropertyChanged(nameof(PaidPlacesIsPercent));
        NotifyPropertyChanged(nameof(PaidPlacesValue));
        NotifyPropertyChanged(nameof(DistributionIsStandard));
        NotifyPropertyChanged(nameof(DistributionIsCustom));
        NotifyPropertyChanged(nameof(PointsPool));
        NotifyPropertyChanged(nameof(MoneyPanelVisibility));
        NotifyPropertyChanged(nameof(PointsPanelVisibility));
        NotifyPropertyChanged(nameof(PaidPlacesVisibility));
        NotifyPropertyChanged(nameof(PointsPoolVisibility));
        NotifyPropertyChanged(nameof(CustomPointsVisibility));
        NotifyPropertyChanged(nameof(CustomPercentVisibility));
        NotifyPropertyChanged(nameof(PercentTotal));
        NotifyPropertyChanged(nameof(PercentTotalIsValid));
        NotifyPropertyChanged(nameof(RewardPreviewLines));
        NotifyPropertyChanged(nameof(RewardPreviewEntrants));
    }

    /// <summary>Call when the entrant count changes (rebuilds the preview).</summary>
    public void RefreshRewardPreview() => NotifyRewardChanged();

    /// <summary>Manual mode starts empty; seed the per-place catalogue default
    /// (top-10 points / standard percentages of the configured paid places).</summary>
    private void SeedCustomRowsIfNeeded()
    {
        // Seeding only ever fills an empty collection. Rows the user already edited are never
        // overwritten, including when the reward type is switched back and forth.
        if (!DistributionIsCustom) return;
        if (RewardIsPoints && PointsRows.Count == 0)
        {
            // Eight default rows, places 1 to 8.
            int[] defaults = { 100, 80, 60, 50, 40, 30, 20, 10 };
            for (int i = 0; i < defaults.Length; i++)
                AddRow(PointsRows, new PointsRow { Place = i + 1, Points = defaults[i] });
        }
        if (RewardIsMoney && PercentRows.Count == 0)
        {
            // Max(1, …) keeps the paid-places calculation from running on a zero or negative
            // entrant count.
            int paid = GarriRo.Application.Services.PrizeDistributionCalculator.PaidPlaces(
                Tournament.PaidPlacesType, Tournament.PaidPlacesValue, Math.Max(1, Tournament.MaxPlayers));
            // At most 10 standard rows are seeded, whatever the paid-places count. Each percent is
            // rounded to 2 decimals, so the seeded rows may not total exactly 100 and
            // PercentTotalIsValid can start false.
            IReadOnlyList<decimal> std = GarriRo.Application.Services.PrizeDistributionCalculator.StandardPercentages(Math.Min(paid, 10));
            for (int i = 0; i < std.Count; i++)
                AddRow(PercentRows, new PercentRow { Place = i + 1, Percent = decimal.Round(std[i], 2) });
        }
    }

    private void AddRow<T>(ObservableCollection<T> rows, T row) where T : INotifyPropertyChanged
    {
        // Every row edit re-raises the whole reward notification set, so the % total and the
        // preview stay live. Rows added any other way would not refresh them.
        row.PropertyChanged += (_, _) => NotifyRewardChanged();
        rows.Add(row);
    }

    /// <summary>Add-a-row control. Rows are edited inline and serialized on
    /// Save — APP behaviour (no literal add/remove button existed).</summary>
    public void AddPointsRow()
    {
        AddRow(PointsRows, new PointsRow { Place = PointsRows.Count + 1, Points = 0 });
        NotifyRewardChanged();
    }
    public void RemovePointsRow(PointsRow row)
    {
        if (row == null) return;
        PointsRows.Remove(row);
        // After a removal, places are renumbered 1..n so they stay contiguous, e.g. removing place
        // 2 of 4 gives places 1, 2, 3.
        for (int i = 0; i < PointsRows.Count; i++) PointsRows[i].Place = i + 1;
        NotifyRewardChanged();
    }
    public void AddPercentRow()
    {
        AddRow(PercentRows, new PercentRow { Place = PercentRows.Count + 1, Percent = 0m });
        NotifyRewardChanged();
    }
    public void RemovePercentRow(PercentRow row)
    {
        if (row == null) return;
        PercentRows.Remove(row);
        // Same 1..n renumbering as for points rows.
        for (int i = 0; i < PercentRows.Count; i++) PercentRows[i].Place = i + 1;
        NotifyRewardChanged();
    }

    /// <summary>Serialize the custom rows back onto the Tournament before save.</summary>
    public void SyncPointsToTournament()
    {
        Tournament.PointsStructureJson = PointsJson();
        Tournament.PayoutPercentagesJson = PercentJson();
    }

    /// <summary>
    /// Only the active reward type serializes its rows. The other type is written as "[]", so
    /// saving in Money mode clears any stored points structure, and the reverse.
    /// </summary>
    private string PointsJson() => !RewardIsPoints ? "[]" :
        GarriRo.Application.Services.PrizeDistributionCalculator.SerializePoints(
            PointsRows.Select(r => new GarriRo.Application.Services.PrizeDistributionCalculator.PointsRow(r.Place, r.Points)));
    private string PercentJson() => !RewardIsMoney ? "[]" :
        GarriRo.Application.Services.PrizeDistributionCalculator.SerializePercentages(
            PercentRows.Select(r => new GarriRo.Application.Services.PrizeDistributionCalculator.PercentRow(r.Place, r.Percent)));

    /// <summary>Draft entity carrying the live reward fields for previews.</summary>
    private Tournament RewardDraft() => new()
    {
        RewardType = Tournament.RewardType,
        PayoutDistribution = Tournament.PayoutDistribution,
        PaidPlacesType = Tournament.PaidPlacesType,
        PaidPlacesValue = Tournament.PaidPlacesValue,
        PointsPool = Tournament.PointsPool,
        PointsStructureJson = PointsJson(),
        PayoutPercentagesJson = PercentJson()
    };

    /// <summary>Deserialize JSON back into the two row sets (drawer / edit open).</summary>
    private void LoadPointsFromTournament()
    {
        PointsRows.Clear();
        // Rows are ordered by Place on load, whatever order the stored JSON holds.
        foreach (var r in GarriRo.Application.Services.PrizeDistributionCalculator.ParsePoints(Tournament.PointsStructureJson).OrderBy(x => x.Place))
            AddRow(PointsRows, new PointsRow { Place = r.Place, Points = r.Points });
        PercentRows.Clear();
        foreach (var r in GarriRo.Application.Services.PrizeDistributionCalculator.ParsePercentages(Tournament.PayoutPercentagesJson).OrderBy(x => x.Place))
            AddRow(PercentRows, new PercentRow { Place = r.Place, Percent = r.Percent });
        NotifyRewardChanged();
    }

    // ---------- Navigation ----------
    private int _currentStep = 1;
    /// <summary>
    /// A step change also re-raises the reward set, so the preview recomputes when the user reaches
    /// the payouts or recap step.
    /// </summary>
    public int CurrentStep { get => _currentStep; set { if (_currentStep != value) { _currentStep = value; NotifyPropertyChanged(); NotifyPropertyChanged(nameof(IsFirstStep)); NotifyPropertyChanged(nameof(IsLastStep)); NotifyPropertyChanged(nameof(CurrentStepLabel)); NotifyRewardChanged(); } } }
    /// <summary>
    /// Steps are 1-based; CurrentStep must stay within 1..StepLabels.Count or this index throws.
    /// </summary>
    public string CurrentStepLabel => StepLabels[CurrentStep - 1];

    public bool IsFirstStep => CurrentStep == 1;
    public bool IsLastStep => CurrentStep == StepLabels.Count;

    private string _message = string.Empty;
    public string Message { get => _message; set { if (_message != value) { _message = value; NotifyPropertyChanged(); } } }

    public Tournament Tournament { get; set; } = new();

    public ObservableCollection<BlindTemplate> AvailableTemplates { get; } = new();
    public ObservableCollection<TournamentPreset> AvailablePresets { get; } = new();

    /// <summary>Custom Points-mode rows — JsonPointRow{place,points} equivalent
    /// Bound to the points data grid.</summary>
    public ObservableCollection<PointsRow> PointsRows { get; } = new();
    /// <summary>Custom Percent-mode rows — APP SubPercentLayout equivalent
    /// Must sum to 100 before proceeding.</summary>
    public ObservableCollection<PercentRow> PercentRows { get; } = new();

    public sealed class PointsRow : INotifyPropertyChanged
    {
        private int _place;
        private int _points;
        public int Place { get => _place; set { _place = value; OnChanged(nameof(Place)); } }
        public int Points { get => _points; set { _points = value; OnChanged(nameof(Points)); } }

        public event PropertyChangedEventHandler? PropertyChanged;
        private void OnChanged(string n) => PropertyChanged?.Invoke(this, new(n));
    }

    public sealed class PercentRow : INotifyPropertyChanged
    {
        private int _place;
        private decimal _percent;
        public int Place { get => _place; set { _place = value; OnChanged(nameof(Place)); } }
        public decimal Percent { get => _percent; set { _percent = value; OnChanged(nameof(Percent)); } }

        public event PropertyChangedEventHandler? PropertyChanged;
        private void OnChanged(string n) => PropertyChanged?.Invoke(this, new(n));
    }

    public IReadOnlyList<string> StepLabels { get; } = new[]
    {
        "Informations",
        "Format",
        "Buy-in",
        "Structure",
        "Blinds",
        "Paiements",
        "Récapitulatif"
    };

    public IEnumerable<TournamentFormat> Formats { get; } = Enum.GetValues<TournamentFormat>();
    public IEnumerable<BuyInType> BuyInTypes { get; } = Enum.GetValues<BuyInType>();
    public IEnumerable<string> DisplayModes { get; } = new[] { "SingleLaptop", "DualScreen", "InRoom", "MobileViewer" };

    public TournamentCreateViewModel(ITournamentService tournamentService,
                                          IBlindService? blindService = null,
                                          ITournamentPresetService? presetService = null,
                                          GarriRo.Application.Services.ActiveTournamentContext? activeContext = null,
                                          GarriRo.Application.Interfaces.ISettingsService? settings = null,
                                          GarriRo.Application.Licensing.IEntitlementService? entitlements = null)
    {
        _tournamentService = tournamentService;
        _blindService = blindService;
        _presetService = presetService;
        _activeContext = activeContext;
        _settings = settings;
        _entitlements = entitlements;

        Tournament.Format = TournamentFormat.Freezeout;
        Tournament.BuyInType = BuyInType.Freeroll;
        Tournament.DisplayMode = "SingleLaptop";
        Tournament.MaxPlayers = 50;
        Tournament.PlayersPerTable = 6;
        Tournament.StartingStack = 5000;
        Tournament.BuyInAmount = 0m;
        Tournament.BuyInFees = 0m;
        Tournament.RakeValue = 0m;

        // Defaults to 20:00 today when no start is set.
        if (Tournament.StartDateTime == default)
            Tournament.StartDateTime = DateTime.Now.Date.AddHours(20);
    }

    /// <summary>StartDateTime sépare en date d'un côté, heure de l'autre pour
    /// la saisie WPF (DatePicker + TextBox HH:mm).</summary>
    public DateTime? StartDateOnly
    {
        get => Tournament.StartDateTime.Date;
        set
        {
            if (!value.HasValue) return;
            var time = Tournament.StartDateTime.TimeOfDay;
            // The existing time of day is kept when only the date changes. A null date from the
            // picker is ignored.
            Tournament.StartDateTime = value.Value.Date + time;
            NotifyPropertyChanged();
            NotifyPropertyChanged(nameof(StartTimeText));
            NotifyPropertyChanged(nameof(Tournament));
        }
    }

    public string StartTimeText
    {
        get => Tournament.StartDateTime.ToString("HH:mm");
        set
        {
            // The strict hh:mm form is tried first, then a bare hour, then a general invariant
            // parse. On failure, or when the result is not a time of day, the value is ignored and
            // the previous time stays.
            if ((TimeSpan.TryParseExact(value, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture, out var t) ||
                 TimeSpan.TryParseExact(value, "%h", System.Globalization.CultureInfo.InvariantCulture, out t) ||
                 TimeSpan.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, out t)) &&
                t >= TimeSpan.Zero && t < TimeSpan.FromDays(1))
            {
                Tournament.StartDateTime = Tournament.StartDateTime.Date + t;
                NotifyPropertyChanged();
                // The summary binds Tournament.StartDateTime, which only a change of Tournament refreshes.
                NotifyPropertyChanged(nameof(Tournament));
            }
        }
    }

    private bool _webhookEnabled = true;
    private bool _webhookEventStarted = true;
    private bool _webhookEventPreview = true;
    private bool _webhookEventFinalTable = true;
    private bool _webhookEventFinished = true;

    public bool WebhookEnabled
    {
        get => _webhookEnabled;
        set { if (_webhookEnabled != value) { _webhookEnabled = value; NotifyPropertyChanged(); } }
    }
    public bool WebhookEventStarted
    {
        get => _webhookEventStarted;
        set { if (_webhookEventStarted != value) { _webhookEventStarted = value; NotifyPropertyChanged(); } }
    }
    public bool WebhookEventPreview
    {
        get => _webhookEventPreview;
        set { if (_webhookEventPreview != value) { _webhookEventPreview = value; NotifyPropertyChanged(); } }
    }
    public bool WebhookEventFinalTable
    {
        get => _webhookEventFinalTable;
        set { if (_webhookEventFinalTable != value) { _webhookEventFinalTable = value; NotifyPropertyChanged(); } }
    }
    public bool WebhookEventFinished
    {
        get => _webhookEventFinished;
        set { if (_webhookEventFinished != value) { _webhookEventFinished = value; NotifyPropertyChanged(); } }
    }

    /// <summary>Load persisted webhook settings for the given tournament.</summary>
    public async Task LoadWebhookSettingsAsync(int tournamentId)
    {
        if (_settings is null) return;
        // A missing "enabled" key defaults to true.
        WebhookEnabled = await _settings.GetAsync(WebhookNotifier.KeyTournamentEnabled(tournamentId), true);
        var events = await _settings.GetAsync(WebhookNotifier.KeyTournamentEvents(tournamentId));
        // An empty or blank events list means all four events are enabled.
        if (string.IsNullOrWhiteSpace(events))
        {
            WebhookEventStarted = WebhookEventPreview = WebhookEventFinalTable = WebhookEventFinished = true;
        }
        else
        {
            // This is a substring test on the comma-joined list written by
            // PersistWebhookSettingsAsync.
            WebhookEventPreview   = events.Contains("preview",   StringComparison.OrdinalIgnoreCase);
            WebhookEventStarted   = events.Contains("started",   StringComparison.OrdinalIgnoreCase);
            WebhookEventFinalTable = events.Contains("finalTable", StringComparison.OrdinalIgnoreCase);
            WebhookEventFinished  = events.Contains("finished",  StringComparison.OrdinalIgnoreCase);
        }
    }

    private async Task PersistWebhookSettingsAsync()
    {
        // The settings key needs a real Id, so nothing is stored for a tournament whose Id is
        // still 0 or negative.
        if (_settings is null || Tournament.Id <= 0) return;
        try
        {
            await _settings.SetAsync(WebhookNotifier.KeyTournamentEnabled(Tournament.Id), WebhookEnabled);
            var events = new List<string>();
            if (WebhookEventPreview)    events.Add("preview");
            if (WebhookEventStarted)    events.Add("started");
            if (WebhookEventFinalTable) events.Add("finalTable");
            if (WebhookEventFinished)   events.Add("finished");
            // Events are stored comma-joined. An empty string means none were ticked, but
            // LoadWebhookSettingsAsync reads an empty value back as all enabled.
            await _settings.SetAsync(WebhookNotifier.KeyTournamentEvents(Tournament.Id), string.Join(",", events));
        }
        catch { /* best-effort */ }
    }

    /// <summary>
    /// The reward fields, display mode and start date are left untouched by a preset.
    /// BlindTemplateId changes only when the preset has one.
    /// </summary>
    public void ApplyPreset(TournamentPreset preset)
    {
        if (preset == null) return;
        Tournament.Format = preset.Format;
        Tournament.BuyInType = preset.BuyInType;
        Tournament.BuyInAmount = preset.BuyInAmount;
        Tournament.BuyInFees = preset.BuyInFees;
        Tournament.MaxPlayers = preset.MaxPlayers;
        Tournament.PlayersPerTable = preset.PlayersPerTable;
        Tournament.StartingStack = preset.StartingStack;
        Tournament.LateRegEnabled = preset.LateRegEnabled;
        Tournament.LateRegUntilLevel = preset.LateRegUntilLevel;
        Tournament.MaxRebuys = preset.MaxRebuys;
        Tournament.MaxReEntries = preset.MaxReEntries;
        if (preset.BlindTemplateId.HasValue)
            Tournament.BlindTemplateId = preset.BlindTemplateId;
        Message = "✓ Preset « " + preset.Name + " » appliqué — personnalise les étapes si besoin.";
        NotifyPropertyChanged(nameof(Tournament));
    }

    public async Task LoadPresetsAsync()
    {
        if (_presetService == null) return;
        try
        {
            var presets = await _presetService.GetAllAsync();
            AvailablePresets.Clear();
            foreach (var p in presets) AvailablePresets.Add(p);
            NotifyPropertyChanged(nameof(AvailablePresets));
        }
        catch (Exception ex)
        {
            Message = "Erreur chargement modèles : " + ex.Message;
        }
    }

    public async Task LoadTemplatesAsync()
    {
        if (_blindService == null) return;
        try
        {
            var templates = await _blindService.GetTemplatesAsync();
            AvailableTemplates.Clear();
            foreach (var t in templates) AvailableTemplates.Add(t);
            NotifyPropertyChanged(nameof(AvailableTemplates));
        }
        catch (Exception ex)
        {
            Message = "Erreur chargement templates : " + ex.Message;
        }
    }
    /// <summary>True when this VM is editing an existing tournament rather than
    /// creating a new one. Drives button labels and the Save path.</summary>
    public bool IsEditMode => Tournament.Id > 0;

    public string SaveButtonLabel => IsEditMode ? "💾 Sauvegarder les modifications" : "🏆 Créer le tournoi";

    /// <summary>Pre-fill the wizard with an existing tournament for edit mode.
    /// Sets CurrentStep = 1 (Infos) so the user can review/modify all fields.</summary>
    public void LoadForEdit(GarriRo.Domain.Entities.Tournament existing)
    {
        // This replaces the entity instance instead of copying into it, so edits apply directly to
        // the object passed in.
        Tournament = existing;
        _originalMaxPlayers = existing.MaxPlayers;
        // Setting the step fires NotifyRewardChanged before the rows are reloaded.
        // LoadPointsFromTournament then notifies again with the loaded rows.
        CurrentStep = 1;
        LoadPointsFromTournament();   // custom mode reloads its saved rows
        NotifyPropertyChanged(nameof(Tournament));
        NotifyPropertyChanged(nameof(IsEditMode));
        NotifyPropertyChanged(nameof(SaveButtonLabel));
        // This call is not awaited, so the webhook toggles may update after LoadForEdit returns.
        LoadWebhookSettingsAsync(existing.Id);
    }

    /// <summary>
    /// Blocks saving when the tournament's player count exceeds the current
    /// tier's per-tournament limit (or the original count in edit mode) and
    /// sets a localized message naming the tier and its limit.
    /// </summary>
    private bool EnforcePlayerCap()
    {
        if (_entitlements is null) return true;
        int max = _entitlements.MaxPlayersPerTournament;
        // Edit mode: an existing tournament may grandfather a cap above the
        // current tier's limit - only flag a GROWTH beyond the original value.
        int effective = Math.Max(max, _originalMaxPlayers);
        if (Tournament.MaxPlayers > effective)
        {
            Message = GarriRo.Presentation.Services.LocalizationProxy.Instance.T(
                "gating.players.capReached",
                GarriRo.Presentation.Licensing.FeatureGuard.TierDisplayName(_entitlements.CurrentTier), max);
            return false;
        }
        return true;
    }

    /// <summary>Create or Update based on whether Tournament.Id is positive.
    /// After an update the active tournament context is refreshed with the
    /// reloaded entity so edits propagate immediately.</summary>
    public async Task<bool> SaveAsync()
    {
        try
        {
            // The cap check runs before serialization and before any service call, so a blocked
            // save leaves the JSON fields unchanged.
            if (!EnforcePlayerCap()) return false;
            // Rows must be serialized onto the entity before Create or Update, or the stored JSON
            // would be stale.
            SyncPointsToTournament();   // Custom rows ship with the wizard
            bool creating = !IsEditMode;
            if (IsEditMode)
            {
                await _tournamentService.UpdateAsync(Tournament);
                Message = "Tournoi mis à jour.";
                // The context is refreshed only when the edited tournament is the active one. It
                // is refilled from a reload rather than from the edited instance.
                if (_activeContext?.CurrentId == Tournament.Id)
                {
                    // Pull the fresh entity for the active context
                    // (timers/dashboard re-sync).
                    var fresh = await _tournamentService.GetByIdAsync(Tournament.Id);
                    if (fresh is not null) _activeContext.SetActive(fresh);
                }
            }
            else
            {
                await _tournamentService.CreateAsync(Tournament);
                Message = "Tournoi créé avec succès.";
            }
            // Webhook settings are saved after Create, so Tournament.Id is already set. They are
            // skipped if Id stays 0 or negative.
            await PersistWebhookSettingsAsync();
            // The preview of a new tournament goes out once the wizard's webhook flags are stored.
            if (creating) await _tournamentService.NotifyPreviewAsync(Tournament);
            return true;
        }
        catch (Exception ex)
        {
            Message = ex.Message;
            return false;
        }
    }

    public void NextStep()
    {
        if (CurrentStep < StepLabels.Count) CurrentStep++;
    }

    public void PreviousStep()
    {
        if (CurrentStep > 1) CurrentStep--;
    }

    public async Task<bool> CreateTournamentAsync()
    {
        try
        {
            // This path neither serializes the custom rows nor persists webhook settings, unlike
            // SaveAsync.
            if (!EnforcePlayerCap()) return false;
            await _tournamentService.CreateAsync(Tournament);
            await _tournamentService.NotifyPreviewAsync(Tournament);
            Message = "Tournoi créé avec succès.";
            return true;
        }
        catch (Exception ex)
        {
            Message = ex.Message;
            return false;
        }
    }

    public void SelectFormat(TournamentFormat format)
    {
        // Toggle semantics: clicking an already-selected format deselects it
        bool wasSelected = (Tournament.Format & format) == format;
        if (wasSelected)
        {
            // Already selected: clear only this flag and leave the rest of the combination.
            // Auto-sync of the blind template runs only when a flag is added, never on deselect.
            Tournament.Format &= ~format;
        }
        else
        {
            // Mutually exclusive within a group — replace any sibling before adding the new one
            TournamentFormat group = default;
            if ((BaseGroup & format) != 0)
                group = BaseGroup;
            else if ((KoGroup & format) != 0)
                group = KoGroup;
            else if ((SpeedGroup & format) != 0)
                group = SpeedGroup;
            else if ((TypeGroup & format) != 0)
                group = TypeGroup;
            if (group != 0)
            {
                // Clear every sibling in the group first, so that selecting TurboLong after
                // TurboShort leaves only TurboLong set. A flag in no group, such as MTT, leaves
                // group at zero and is simply OR-ed on top.
                Tournament.Format &= ~group;
            }
            Tournament.Format |= format;
        }

        if (!wasSelected)
            AutoSyncBlindTemplateForSpeed(format);

        NotifyPropertyChanged(nameof(Tournament));
    }

    /// <summary>Auto-switches the BlindTemplate to match the selected turbo
    /// structure (TurboShort→5 min, TurboMedium→10 min, TurboLong→20 min).
    /// User feedback 2026-05-16: "lors du choix de la vitesse des blindes
    /// la liste des blindes selectionnees doit suivre par defaut".
    /// Best-effort: if the template catalog doesn't contain a matching
    /// duration, the closest one is used; with no usable template the
    /// existing BlindTemplateId is left untouched and the user gets a
    /// Message hint.</summary>
    private void AutoSyncBlindTemplateForSpeed(TournamentFormat addedFlag)
    {
        // The auto-sync needs the template catalogue, so it does nothing before LoadTemplatesAsync
        // has filled it.
        if (AvailableTemplates.Count == 0) return;
        var targetMinutes = addedFlag switch
        {
            TournamentFormat.Hyper  => 5,
            TournamentFormat.Turbo => 10,
            TournamentFormat.DeepStack   => 20,
            _                            => (int?)null
        };
        // Only the three turbo flags map to a duration. Every other flag leaves the template
        // alone.
        if (targetMinutes is null) return;

        // Exact-match a template whose first non-break level has the target
        // duration. Fall back to the closest duration if no exact match.
        var match = AvailableTemplates.FirstOrDefault(t =>
            t.Levels?.FirstOrDefault(l => !l.IsBreak)?.DurationMinutes == targetMinutes.Value);
        if (match is null)
        {
            // The fallback picks the closest first-level duration, considering only templates with
            // at least one non-break level. On a tie the earlier template in the catalogue wins.
            match = AvailableTemplates
                .Where(t => t.Levels?.Any(l => !l.IsBreak) == true)
                .OrderBy(t => Math.Abs(t.Levels!.First(l => !l.IsBreak).DurationMinutes - targetMinutes.Value))
                .FirstOrDefault();
        }

        if (match is not null)
        {
            Tournament.BlindTemplateId = match.Id;
            var firstLevel = match.Levels?.FirstOrDefault(l => !l.IsBreak);
            int durationMin = firstLevel?.DurationMinutes ?? 0;
            Message = $"Template aligné : « {match.Name} » ({durationMin} min/niveau)";
        }
        else
        {
            // This is reached only when no template has any non-break level. BlindTemplateId then
            // stays as it was.
            Message = $"Aucun template {targetMinutes} min trouvé — crée-le dans le menu Blinds.";
        }
    }

    /// <summary>
    /// True when every bit of the flag is set, so this works for combined formats.
    /// </summary>
    public bool IsFormatSelected(TournamentFormat format) => (Tournament.Format & format) == format;

    public void SelectBuyInType(BuyInType buyInType)
    {
        Tournament.BuyInType = buyInType;
        NotifyPropertyChanged(nameof(Tournament));
    }

    public void SelectDisplayMode(string displayMode)
    {
        Tournament.DisplayMode = displayMode;
        NotifyPropertyChanged(nameof(Tournament));
    }

    // Mutual-exclusion groups for the single-click colour selectors.
    // MTT belongs to no group so it can be selected on top of any base.
    private static readonly TournamentFormat BaseGroup  = TournamentFormat.Freezeout | TournamentFormat.Rebuy | TournamentFormat.Satellite;
    private static readonly TournamentFormat KoGroup    = TournamentFormat.Mystery | TournamentFormat.SpaceKO | TournamentFormat.PKO | TournamentFormat.FixedKO;
    private static readonly TournamentFormat SpeedGroup = TournamentFormat.Hyper | TournamentFormat.Turbo | TournamentFormat.DeepStack;
    private static readonly TournamentFormat TypeGroup  = TournamentFormat.Progressive | TournamentFormat.SitAndGo;

    public event PropertyChangedEventHandler? PropertyChanged;

    private void NotifyPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
