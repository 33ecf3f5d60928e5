using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Application.Licensing;
using GarriRo.Domain.Helpers;
using GarriRo.Presentation.Models;
using GarriRo.Presentation.Licensing;

namespace GarriRo.Presentation.ViewModels
{
    public class BlindStructureViewModel : INotifyPropertyChanged
    {
        private readonly IBlindService _blindService;
        private readonly BlindGeneratorService _generatorService;
        private string _generationMode = "Automatic";
        private BlindTemplate? _selectedTemplate;
        private PayoutStructure? _selectedPayoutStructure;
        private int _playersCount = 50;
        private decimal _buyInAmount = 100m;
        private int _autoLevelsCount = 8;
        private int _autoSmallBlind = 50;
        private int _autoBigBlind = 100;
        private int _autoDurationMinutes = 12;
        private double _autoProgressionRatio = 1.75;
        private decimal _rakeAmount = 0m;
        private decimal _rakePercentage = 0m;
        private decimal _prizePool = 0m;
        private string _message = string.Empty;
        private bool _hasUnsavedChanges;
        private bool _suppressDirtyTracking;
        private readonly ITournamentCoach? _coach;
        private readonly IEntitlementService? _entitlements;
        private TournamentCoachInsights? _coachInsights;

        // Paramètres utilisés par le Coach (alignés sur le formulaire automatique par
        // défaut).
        private int _coachStartingStack = 10_000;
        private int _coachExpectedPlayers = 50;
        private int _coachLateRegUntilLevel = 4;
        private readonly IBlindStructureAnalyzer? _analyzer;
        private BlindStructureProfile? _profile;

        public ObservableCollection<BlindTemplate> Templates { get; } = new();
        public ObservableCollection<PayoutStructure> PayoutStructures { get; } = new();
        public ObservableCollection<BlindLevel> EditableLevels { get; } = new();
        public ObservableCollection<PayoutPreviewRow> PreviewRows { get; } = new();

        public BlindStructureViewModel(
            IBlindService blindService,
            BlindGeneratorService generatorService,
            IBlindStructureAnalyzer? analyzer = null,
            ITournamentCoach? coach = null,
            IEntitlementService? entitlements = null)
        {
            _blindService = blindService;
            _generatorService = generatorService;
            _analyzer = analyzer;
            _coach = coach;
            _entitlements = entitlements;
            // Subscribed before any rows are added, so every later row gets its change hook.
            EditableLevels.CollectionChanged += EditableLevels_CollectionChanged;
            GenerationMode = "Automatic";
            // GenerationMode is already Automatic, so the setter exits before refreshing. The
            // table stays empty until LoadAsync, and this call analyzes an empty table.
            RecomputeProfile();
        }

        public string GenerationMode
        {
            get => _generationMode;
            set
            {
                if (_generationMode != value)
                {
                    _generationMode = value;
                    NotifyPropertyChanged();

                    // Changement de mode = action explicite de l'utilisateur.
                    // On regénère systématiquement à partir de la source.
                    //
                    // EXCEPTION : si on passe en mode "Manual" alors que la table
                    // contient déjà des niveaux, on conserve la structure en place
                    // pour qu'elle soit éditée à la main.
                    if (value != "Manual" || EditableLevels.Count <= 0)
                    {
                        RefreshLevels();
                    }
                    // Runs after the refresh on every mode change, including the Manual case that
                    // keeps the existing rows, so a mode change never leaves the flag set.
                    ResetDirty();
                }
            }
        }

        public BlindTemplate? SelectedTemplate
        {
            get => _selectedTemplate;
            set
            {
                if (_selectedTemplate != value)
                {
                    _selectedTemplate = value;
                    NotifyPropertyChanged();
                    // Le rafraîchissement n'est déclenché que si on est dans le bon mode :
                    // - Mode Template : on suit la sélection
                    // - Mode Manual   : on NE touche PAS au tableau, l'utilisateur l'a préchargé volontairement
                    if (_generationMode == "Template")
                    {
                        RefreshLevels();
                        ResetDirty();
                    }
                }
            }
        }

        public PayoutStructure? SelectedPayoutStructure
        {
            get => _selectedPayoutStructure;
            set
            {
                if (_selectedPayoutStructure != value)
                {
                    _selectedPayoutStructure = value;
                    NotifyPropertyChanged();
                    RefreshPayoutPreview();
                }
            }
        }

        public int PlayersCount
        {
            get => _playersCount;
            set
            {
                if (_playersCount != value)
                {
                    _playersCount = value;
                    NotifyPropertyChanged();
                    UpdatePrizePool();
                }
            }
        }

        public int AutoLevelsCount
        {
            get => _autoLevelsCount;
            set
            {
                // Zero and negative values are silently ignored and the old value stays, so the
                // generator never receives a non-positive count.
                if (value <= 0) return;
                if (_autoLevelsCount != value)
                {
                    _autoLevelsCount = value;
                    NotifyPropertyChanged();
                    if (GenerationMode == "Automatic") RefreshLevels();
                }
            }
        }

        public int AutoSmallBlind
        {
            get => _autoSmallBlind;
            set
            {
                if (value <= 0) return;
                if (_autoSmallBlind != value)
                {
                    _autoSmallBlind = value;
                    NotifyPropertyChanged();
                    if (GenerationMode == "Automatic") RefreshLevels();
                }
            }
        }

        public int AutoBigBlind
        {
            get => _autoBigBlind;
            set
            {
                if (value <= 0) return;
                if (_autoBigBlind != value)
                {
                    _autoBigBlind = value;
                    NotifyPropertyChanged();
                    if (GenerationMode == "Automatic") RefreshLevels();
                }
            }
        }

        public int AutoDurationMinutes
        {
            get => _autoDurationMinutes;
            set
            {
                if (value <= 0) return;
                if (_autoDurationMinutes != value)
                {
                    _autoDurationMinutes = value;
                    NotifyPropertyChanged();
                    if (GenerationMode == "Automatic") RefreshLevels();
                }
            }
        }

        public double AutoProgressionRatio
        {
            get => _autoProgressionRatio;
            set
            {
                // Doit être strictement supérieur à 1 (sinon le générateur boucle à l'infini
                // en mode PercentIncrease).
                if (value <= 1.0) return;
                // Compared with a 0.001 tolerance so tiny floating-point jitter from a slider or
                // text binding does not trigger a regeneration.
                if (Math.Abs(_autoProgressionRatio - value) > 0.001)
                {
                    _autoProgressionRatio = value;
                    NotifyPropertyChanged();
                    if (GenerationMode == "Automatic") RefreshLevels();
                }
            }
        }

        public decimal BuyInAmount
        {
            get => _buyInAmount;
            set
            {
                if (_buyInAmount != value)
                {
                    _buyInAmount = value;
                    NotifyPropertyChanged();
                    UpdatePrizePool();
                }
            }
        }

        public decimal RakeAmount
        {
            get => _rakeAmount;
            set
            {
                if (_rakeAmount != value)
                {
                    _rakeAmount = value;
                    NotifyPropertyChanged();
                    UpdatePrizePool();
                }
            }
        }

        public decimal RakePercentage
        {
            get => _rakePercentage;
            set
            {
                if (_rakePercentage != value)
                {
                    _rakePercentage = value;
                    NotifyPropertyChanged();
                    UpdatePrizePool();
                }
            }
        }

        public decimal PrizePool
        {
            get => _prizePool;
            set
            {
                if (_prizePool != value)
                {
                    _prizePool = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public string Message
        {
            get => _message;
            set
            {
                if (_message != value)
                {
                    _message = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Indique si la structure courante contient des modifications non sauvegardées
        /// en base. La source UI peut l'utiliser pour bloquer la création d'un nouveau
        /// tournoi tant que l'utilisateur n'a pas choisi entre "Enregistrer" / "Ignorer".
        /// </summary>
        public bool HasUnsavedChanges
        {
            get => _hasUnsavedChanges;
            private set
            {
                if (_hasUnsavedChanges != value)
                {
                    _hasUnsavedChanges = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private void MarkDirty()
        {
            if (_suppressDirtyTracking) return;
            HasUnsavedChanges = true;
        }

        /// <summary>
        /// Réinitialise le flag après un enregistrement DB ou à la création.
        /// </summary>
        public void ResetDirty() => HasUnsavedChanges = false;

        // ============================================================
        //  Expert Coach (Pro)
        // ============================================================

        /// <summary>
        /// True quand le Coach est disponible localement mais verrouillé côté licence.
        /// Cas typique : version officielle activée, joueur sur le mode Free → upsell.
        /// </summary>
        public bool CoachLocked => _coach != null && _entitlements != null
                                   && !_entitlements.Has(Feature.AiCoach);

        /// <summary>Badge affiché dans l'en-tête du panneau Coach.</summary>
        public string CoachLockBadge => FeatureGuard.LockBadge(Feature.AiCoach);

        /// <summary>Visibilité du bandeau d'upsell maintenant que CoachLocked est exposé.</summary>
        public Visibility CoachLockVisible => CoachLocked ? Visibility.Visible : Visibility.Collapsed;

        public int CoachStartingStack
        {
            get => _coachStartingStack;
            set
            {
                if (_coachStartingStack != value)
                {
                    _coachStartingStack = value;
                    NotifyPropertyChanged();
                    RecomputeCoach();
                }
            }
        }

        public int CoachExpectedPlayers
        {
            get => _coachExpectedPlayers;
            set
            {
                if (_coachExpectedPlayers != value)
                {
                    _coachExpectedPlayers = value;
                    NotifyPropertyChanged();
                    RecomputeCoach();
                }
            }
        }

        public int CoachLateRegUntilLevel
        {
            get => _coachLateRegUntilLevel;
            set
            {
                if (_coachLateRegUntilLevel != value)
                {
                    _coachLateRegUntilLevel = value;
                    NotifyPropertyChanged();
                    RecomputeCoach();
                }
            }
        }

        /// <summary>Snapshot du Coach sur la structure courante (null si pas de niveaux
        /// ou si le service Coach n'est pas injecté — ex. dans des tests qui ne le
        /// passent pas).</summary>
        public TournamentCoachInsights? CoachInsights
        {
            get => _coachInsights;
            private set
            {
                _coachInsights = value;
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(CoachDurationText));
                NotifyPropertyChanged(nameof(CoachPayoutText));
                NotifyPropertyChanged(nameof(CoachStackEarlyText));
                NotifyPropertyChanged(nameof(CoachAlertsText));
                NotifyPropertyChanged(nameof(CoachPanelVisible));
            }
        }

        /// <summary>Le panneau n'apparaît que si le service Coach est dispo et qu'on a
        /// des niveaux à analyser.</summary>
        public Visibility CoachPanelVisible =>
            _coachInsights != null && _coach != null && EditableLevels.Count > 0
                ? Visibility.Visible : Visibility.Collapsed;

        public string CoachDurationText
        {
            get
            {
                if (_coachInsights == null) return "—";
                var d = _coachInsights.EstimatedDurationTypical;
                var min = _coachInsights.EstimatedDurationMin;
                var max = _coachInsights.EstimatedDurationMax;
                // Hours, not TotalHours, so a duration of 24 hours or more wraps. For example,
                // 25h30 shows as 1h30.
                return $"{d.Hours}h{d.Minutes:D2}  (min {min.Hours}h{min.Minutes:D2}, max {max.Hours}h{max.Minutes:D2})";
            }
        }

        public string CoachPayoutText
        {
            get
            {
                if (_coachInsights == null) return "—";
                var p = _coachInsights.Payout;
                return $"{p.PaidPlaces} place(s) — répartition : " + string.Join(" / ", p.Percentages.Select(x => $"{x:0.#}%"));
            }
        }

        public string CoachStackEarlyText
        {
            get
            {
                if (_coachInsights == null) return "—";
                // The first entry stands for level 1's depth, regardless of its phase.
                var early = _coachInsights.StackEvolution.FirstOrDefault();
                var pushFold = _coachInsights.StackEvolution.FirstOrDefault(p => p.Phase == StackPhase.PushFold);
                var critical = _coachInsights.StackEvolution.FirstOrDefault(p => p.Phase == StackPhase.Critical);
                var parts = new List<string>();
                if (early != null) parts.Add($"L1 : {early.StartingStackInBB:0} BB");
                if (pushFold != null) parts.Add($"Push/fold dès L{pushFold.LevelNumber} ({pushFold.StartingStackInBB:0} BB)");
                if (critical != null) parts.Add($"Critique dès L{critical.LevelNumber} ({critical.StartingStackInBB:0} BB)");
                return string.Join("  •  ", parts);
            }
        }

        public string CoachAlertsText
        {
            get
            {
                if (_coachInsights == null || _coachInsights.Alerts.Count == 0) return "✓ Aucune alerte.";
                return string.Join("\n", _coachInsights.Alerts.Select(a => "⚠ " + a.Message));
            }
        }

        /// <summary>
        /// Le Coach effectue une analyse synchrone (rapide : petite liste). On l'appelle
        /// à chaque fois que les paramètres changent ou que la structure des niveaux
        /// est modifiée. Si l'utilisateur n'a pas la licence Pro (Coach unavailable),
        /// le panneau reste masqué mais on n'erreur pas.
        /// </summary>
        private void RecomputeCoach()
        {
            // Each early exit sets CoachInsights to null, which also refreshes the dependent text
            // properties and panel visibility.
            if (_coach == null) { CoachInsights = null; return; }
            // Without an entitlement service the coach is not gated at all. The gate applies only
            // when both services are injected.
            if (_entitlements != null && !_entitlements.Has(Feature.AiCoach))
            {
                CoachInsights = null;
                return;
            }
            if (EditableLevels.Count == 0) { CoachInsights = null; return; }

            CoachInsights = _coach.Analyze(new CoachAnalysisInput(
                StartingStack: _coachStartingStack,
                ExpectedPlayers: _coachExpectedPlayers,
                Levels: EditableLevels.ToList(),
                LateRegUntilLevel: _coachLateRegUntilLevel,
                PlayersPerTable: 9));
        }

        /// <summary>
        /// Profil de la structure courante (kind + métriques agrégées).
        /// Recalculé à chaque changement de niveaux. <c>null</c> si jamais chargé.
        /// </summary>
        public BlindStructureProfile? Profile
        {
            get => _profile;
            private set
            {
                _profile = value;
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(StructureKindLabel));
                NotifyPropertyChanged(nameof(StructureSubtitle));
                NotifyPropertyChanged(nameof(StructureKindColor));
                NotifyPropertyChanged(nameof(StructureKindBrush));
                NotifyPropertyChanged(nameof(StructureBadgeVisible));
            }
        }

        /// <summary>Label affiché dans le badge : "STANDARD", "TURBO", etc.</summary>
        public string StructureKindLabel => _profile?.Kind switch
        {
            BlindStructureKind.Hyper      => "HYPER",
            BlindStructureKind.Turbo      => "TURBO",
            BlindStructureKind.Standard   => "STANDARD",
            BlindStructureKind.DeepStack  => "DEEP STACK",
            _ => "—"
        };

        /// <summary>Sous-titre "dur. moy. 12 min · croissance ×1.75".</summary>
        public string StructureSubtitle
        {
            get
            {
                // A profile with zero levels gives an empty subtitle, matching the hidden badge.
                if (_profile == null || _profile.TotalLevels == 0) return "";
                return FormattableString.Invariant(
                    $"⌀ {_profile.AverageDurationMinutes:0.#} min · croissance ×{_profile.AverageGrowthRatio:0.00}");
            }
        }

        /// <summary>Couleur hex du badge. Orange-rouge HyperTurbo → Vert Deep.</summary>
        public string StructureKindColor => _profile?.Kind switch
        {
            BlindStructureKind.Hyper      => "#FF4500",
            BlindStructureKind.Turbo      => "#FF8C00",
            BlindStructureKind.Standard   => "#FFD700",
            BlindStructureKind.DeepStack  => "#2E7D32",
            _ => "#444444"
        };

        /// <summary>
        /// Brush prêt-à-l'emploi utilisé par la <c>Border</c>. Le XAML n'arrive pas à
        /// lier directement une string hex à <c>Background</c> sans convertisseur, donc
        /// on calcule côté VM. <c>Freeze()</c> pour économiser les résources.
        /// </summary>
        public SolidColorBrush StructureKindBrush
        {
            get
            {
                // A new brush is built on each read. Freezing makes it immutable and usable across
                // threads. The parse only sees the fixed hex strings above.
                var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StructureKindColor));
                brush.Freeze();
                return brush;
            }
        }

        public Visibility StructureBadgeVisible =>
            _profile != null && _profile.TotalLevels > 0 ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>Recalcule le profil à partir des niveaux courants. Appelé après
        /// chaque modification de la table.</summary>
        private void RecomputeProfile()
        {
            // Without an analyzer, Profile stays null and the badge stays hidden.
            if (_analyzer == null) return;
            Profile = _analyzer.Analyze(EditableLevels.ToArray());
        }

        /// <summary>
        /// Hooké sur la collection pour suivre les ajouts/retraits de niveaux depuis
        /// n'importe quelle source (QuickSetup, ajout manuel, génération auto).
        /// </summary>
        private void EditableLevels_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Subscribe to PropertyChanged for each new row so we can track edits.
            if (e.OldItems != null)
                foreach (BlindLevel removed in e.OldItems)
                    removed.PropertyChanged -= Level_PropertyChanged;
            if (e.NewItems != null)
                foreach (BlindLevel added in e.NewItems)
                    added.PropertyChanged += Level_PropertyChanged;

            // Any add or remove, whatever its source, marks the table dirty unless a refresh has
            // muted tracking; the profile and coach are recomputed either way.
            MarkDirty();
            RecomputeProfile();
            RecomputeCoach();
        }

        /// <summary>
        /// Hooké sur chaque <see cref="BlindLevel"/> quand il entre dans la collection,
        /// se déclenche à chaque modification d'un champ visible (blinds, durée, pause).
        /// </summary>
        private void Level_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only fields that change the structure count as edits. LevelNumber is excluded, so
            // renumbering after a removal does not mark the table dirty a second time. The coach
            // is not recomputed here, only on add or remove.
            if (e.PropertyName is "SmallBlind" or "BigBlind" or "Ante" or "BBAnte"
                                  or "DurationMinutes" or "IsBreak")
            {
                MarkDirty();
                RecomputeProfile();
            }
        }

        public async Task LoadAsync()
        {
            Templates.Clear();
            PayoutStructures.Clear();
            EditableLevels.Clear();
            PreviewRows.Clear();

            var templates = await _blindService.GetTemplatesAsync();
            foreach (var t in templates) Templates.Add(t);

            var payouts = await _blindService.GetPayoutStructuresAsync();
            foreach (var p in payouts) PayoutStructures.Add(p);

            // Setting the selection only refreshes in Template mode, and the constructor default
            // is Automatic, so the explicit RefreshLevels below still builds the table.
            SelectedTemplate = Templates.FirstOrDefault();
            SelectedPayoutStructure = PayoutStructures.FirstOrDefault();

            // UpdatePrizePool already refreshes the preview, and the payout setter did too; the
            // extra call at the end is redundant but harmless.
            UpdatePrizePool();
            RefreshLevels();
            RefreshPayoutPreview();
            ResetDirty();
        }

        public void RefreshLevels()
        {
            // Dirty tracking is muted while the table is rebuilt from its source, so a Clear plus
            // re-adds never count as user edits; the finally restores tracking even if the rebuild
            // throws, otherwise every later edit would go unnoticed.
            _suppressDirtyTracking = true;
            try { RefreshLevelsCore(); }
            finally
            {
                _suppressDirtyTracking = false;
            }
            // Raised after tracking is restored. The collection events already fired row by row
            // during the rebuild.
            NotifyPropertyChanged(nameof(EditableLevels));
        }

        private void RefreshLevelsCore()
        {
            EditableLevels.Clear();
            // Template mode with no selected template falls through to automatic generation
            // instead of leaving the table empty.
            if (GenerationMode == "Template" && SelectedTemplate != null)
            {
                // Levels are cloned so edits in the table never mutate the cached template objects
                // held in Templates.
                foreach (var level in SelectedTemplate.Levels)
                    EditableLevels.Add(CloneLevel(level));
            }
            else
            {
                // Any exception from the generator leaves the table empty. The profile and coach
                // then see zero levels, and the coach panel is hidden.
                try
                {
                    var tpl = _generatorService.GenerateAutomaticTemplate(
                        name: "Auto Generated",
                        levelsCount: AutoLevelsCount,
                        smallBlind: AutoSmallBlind,
                        bigBlind: AutoBigBlind,
                        ante: null,
                        durationMinutes: AutoDurationMinutes,
                        ratio: AutoProgressionRatio);
                    foreach (var level in tpl.Levels)
                        EditableLevels.Add(CloneLevel(level));
                }
                catch
                {
                    // Inputs invalides (BB ≤ SB, paramètres manquants…) : on
                    // laisse la table vide plutôt que de crasher l'UI.
                }
            }
        }

        /// <summary>
        /// Ajoute un nouveau palier en mode manuel.
        /// Le palier part du dernier palier de jeu (ou des valeurs auto si la table
        /// est vide) afin que l'utilisateur n'ait pas à repartir de zéro — il ajuste ensuite.
        /// </summary>
        /// <remarks>
        /// Le numéro de palier est calculé sur la longueur courante de la liste : pas
        /// de gap possible, pas besoin de recompter tous les niveaux.
        /// </remarks>
        public void AddManualLevel()
        {
            // Numbering relies on the table already being 1..n with no gaps, which
            // RemoveManualLevel restores after each removal.
            var nextNumber = EditableLevels.Count + 1;

            // On démarre à partir du dernier palier hors pause : la SB reprend l'ancienne
            // BB, la BB est multipliée par le ratio du panneau Auto, puis les deux sont
            // arrondies à des valeurs rondes. L'utilisateur pourra toujours éditer ensuite.
            var referenceLevel = EditableLevels.LastOrDefault(l => !l.IsBreak);
            int suggestedSb;
            int suggestedBb;
            int? suggestedAnte;
            int suggestedDuration;

            if (referenceLevel is null)
            {
                // Première ouverture de la table : on prend les valeurs auto
                // saisies par l'utilisateur dans le panneau Auto, avec des
                // valeurs rondes standard en repli.
                suggestedSb       = AutoSmallBlind > 0 ? AutoSmallBlind : 50;
                suggestedBb       = AutoBigBlind > 0 ? AutoBigBlind : 100;
                suggestedAnte     = null;
                suggestedDuration = AutoDurationMinutes > 0 ? AutoDurationMinutes : 12;
            }
            else
            {
                // The setter already rejects ratios of 1 or less, so the 1.75 fallback only
                // applies if the field was never valid.
                var multiplier = AutoProgressionRatio >= 1.0 ? AutoProgressionRatio : 1.75;
                // The new SB is the previous BB rounded. For example, a previous level of 200/400
                // suggests SB 400, and BB is 400 × 1.75 = 700 before rounding.
                suggestedSb   = PokerFriendlyValues.RoundToPokerValue(referenceLevel.BigBlind);
                // Capped at one billion before the int cast, since the product is a double and
                // could overflow the int range. For example, BB 400 with ratio 1.75 gives 700
                // before rounding to a poker value.
                var rawBb  = (int)Math.Min(Math.Round(referenceLevel.BigBlind * multiplier), 1_000_000_000);
                suggestedBb   = PokerFriendlyValues.RoundToPokerValue(rawBb);
                // Rounding can push BB below SB, so BB is raised to SB to keep BB ≥ SB.
                if (suggestedBb < suggestedSb) suggestedBb = suggestedSb;
                // An ante carries over only when the reference level had a positive one, and it is
                // set equal to the new BB.
                suggestedAnte = referenceLevel.Ante is > 0 ? suggestedBb : null;
                suggestedDuration = referenceLevel.DurationMinutes > 0 ? referenceLevel.DurationMinutes : 12;
            }

            var lvl = new BlindLevel
            {
                LevelNumber     = nextNumber,
                SmallBlind      = suggestedSb,
                BigBlind        = suggestedBb,
                Ante            = suggestedAnte,
                BBAnte          = null,
                DurationMinutes = suggestedDuration,
                IsBreak         = false
            };
            EditableLevels.Add(lvl);
            NotifyPropertyChanged(nameof(EditableLevels));
        }

        /// <summary>
        /// Supprime un palier de la table et renumérote les suivants pour rester
        /// 1, 2, 3, …, sans gap. Sans effet si le palier n'est pas dans la table.
        /// </summary>
        public void RemoveManualLevel(BlindLevel level)
        {
            if (EditableLevels.Contains(level))
            {
                EditableLevels.Remove(level);
                // Renumbers every remaining row so numbers stay 1..n. The LevelNumber changes do
                // not mark the table dirty, but the removal itself does.
                for (int i = 0; i < EditableLevels.Count; i++)
                {
                    EditableLevels[i].LevelNumber = i + 1;
                }
                NotifyPropertyChanged(nameof(EditableLevels));
            }
        }

        public void UseSelectedTemplate()
        {
            GenerationMode = "Template";
            RefreshLevels();
            Message = SelectedTemplate != null
                ? $"Template '{SelectedTemplate.Name}' chargé."
                : "Aucun template sélectionné.";
        }

        public void GenerateAutomaticStructure()
        {
            GenerationMode = "Automatic";
            RefreshLevels();
            Message = "Structure automatique générée.";
        }

        public void PreloadFromTemplate(BlindTemplate template)
        {
            if (template?.Levels == null || template.Levels.Count == 0) return;

            // Passer en mode Manual AVANT de vider la table : sinon la séquence
            // SelectedTemplate = null → RefreshLevels() pourrait vider
            // les niveaux préchargés.
            GenerationMode = "Manual";
            SelectedTemplate = null;

            // Rows are added while tracking is active, so the flag is raised here and only cleared
            // by the ResetDirty at the end; the profile and coach are recomputed on every Add
            // through the collection handler.
            EditableLevels.Clear();
            foreach (var lvl in template.Levels.OrderBy(x => x.LevelNumber))
            {
                // Copies without Id or TemplateId, so edits never touch the source template's rows
                // and a later save builds fresh rows.
                EditableLevels.Add(new BlindLevel
                {
                    LevelNumber     = lvl.LevelNumber,
                    SmallBlind      = lvl.SmallBlind,
                    BigBlind        = lvl.BigBlind,
                    Ante            = lvl.Ante,
                    BBAnte          = lvl.BBAnte,
                    DurationMinutes = lvl.DurationMinutes,
                    IsBreak         = lvl.IsBreak
                });
            }

            // Le preload est une action explicite de l'utilisateur : la table
            // reflète déjà ce qui est en base, donc on réinitialise le flag.
            ResetDirty();
        }

        public async Task<BlindTemplate?> SaveCurrentAsTemplateAsync(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                Message = "Nom du template requis.";
                return null;
            }

            if (EditableLevels.Count == 0)
            {
                Message = "Aucun niveau à enregistrer.";
                return null;
            }

            // Refus : si un template du même nom existe déjà, on NE l'écrase
            // pas. L'utilisateur a la TournamentsView pour gérer ses structures existantes.
            var trimmedName = name.Trim();
            // Names are compared trimmed and case-insensitively, so "Turbo" and " turbo " count as
            // the same template; an existing one is never overwritten.
            var existing = Templates.FirstOrDefault(t =>
                string.Equals(t.Name, trimmedName, StringComparison.OrdinalIgnoreCase));
            if (existing != null)
            {
                Message = $"✗ Une structure « {existing.Name} » existe déjà. Choisis un autre nom ou supprime l'existante d'abord.";
                return null;
            }

            var template = new BlindTemplate
            {
                Name = name.Trim(),
                Description = $"Template créé le {DateTime.Now:dd/MM/yyyy HH:mm}",
                Levels = EditableLevels.Select(l => new BlindLevel
                {
                    LevelNumber = l.LevelNumber,
                    SmallBlind = l.SmallBlind,
                    BigBlind = l.BigBlind,
                    Ante = l.Ante,
                    BBAnte = l.BBAnte,
                    DurationMinutes = l.DurationMinutes,
                    IsBreak = l.IsBreak
                }).ToList()
            };

            try
            {
                await _blindService.SaveTemplateAsync(template);
                // The list is reloaded from the service rather than adding the local object, so
                // Templates holds the stored instances with their Ids.
                Templates.Clear();
                foreach (var t in await _blindService.GetTemplatesAsync())
                    Templates.Add(t);

                // The saved template is looked up again by exact, case-sensitive name after the
                // reload, because the service may assign the Id. If nothing matches, the selection
                // is kept and null is returned even though the save succeeded.
                var saved = Templates.FirstOrDefault(t => t.Name == template.Name);
                if (saved != null)
                    SelectedTemplate = saved;

                ResetDirty();
                Message = $"✓ Template « {template.Name} » créé.";
                return saved;
            }
            catch (Exception ex)
            {
                Message = $"✗ {ex.Message}";
                return null;
            }
        }

        /// <summary>
        /// Remplace la structure du template actuellement sélectionné par la table
        /// courante (EditableLevels). S'il n'y a pas de template sélectionné →
        /// retourne false avec message explicite (l'utilisateur doit utiliser
        /// "Enregistrer comme nouveau template").
        /// </summary>
        public async Task<bool> UpdateSelectedTemplateAsync(string? newName = null)
        {
            if (SelectedTemplate == null)
            {
                Message = "Aucun template sélectionné.";
                return false;
            }
            if (EditableLevels.Count == 0)
            {
                Message = "Aucun niveau à enregistrer.";
                return false;
            }
            try
            {
                var targetId = SelectedTemplate.Id;
                string finalName = SelectedTemplate.Name;
                if (!string.IsNullOrWhiteSpace(newName))
                {
                    var trimmed = newName.Trim();
                    // A rename is checked only when the name really changes, using an ordinal
                    // comparison. A case-only rename skips the collision test against other
                    // templates, and the template itself is excluded from that test.
                    if (!string.Equals(trimmed, finalName, StringComparison.Ordinal))
                    {
                        var collision = Templates.FirstOrDefault(t =>
                            t.Id != targetId
                            && string.Equals(t.Name, trimmed, StringComparison.OrdinalIgnoreCase));
                        if (collision != null)
                        {
                            Message = $"✗ Le nom « {trimmed} » est déjà utilisé.";
                            return false;
                        }
                        finalName = trimmed;
                    }
                }

                // A new object is saved with the same Id instead of mutating SelectedTemplate, so
                // the cached instance is left unchanged if the save fails.
                var updated = new BlindTemplate
                {
                    Id = targetId,
                    Name = finalName,
                    Description = SelectedTemplate.Description,
                    CreatedAt = SelectedTemplate.CreatedAt,
                    UpdatedAt = DateTime.UtcNow,
                    Levels = EditableLevels.Select(l => new BlindLevel
                    {
                        TemplateId = targetId,
                        LevelNumber = l.LevelNumber,
                        SmallBlind = l.SmallBlind,
                        BigBlind = l.BigBlind,
                        Ante = l.Ante,
                        BBAnte = l.BBAnte,
                        DurationMinutes = l.DurationMinutes,
                        IsBreak = l.IsBreak
                    }).ToList()
                };

                await _blindService.SaveTemplateAsync(updated);

                Templates.Clear();
                foreach (var t in await _blindService.GetTemplatesAsync())
                    Templates.Add(t);

                // Reselecting by Id after the reload refreshes the table only in Template mode,
                // where it is rebuilt from the saved levels.
                SelectedTemplate = Templates.FirstOrDefault(t => t.Id == targetId);
                ResetDirty();
                Message = $"✓ Template « {finalName} » mis à jour.";
                return true;
            }
            catch (Exception ex)
            {
                Message = $"✗ {ex.Message}";
                return false;
            }
        }

        public async Task<bool> DeleteSelectedTemplateAsync()
        {
            if (SelectedTemplate == null)
            {
                Message = "Aucun template sélectionné.";
                return false;
            }
            try
            {
                var name = SelectedTemplate.Name;
                await _blindService.DeleteTemplateAsync(SelectedTemplate.Id);
                // Removal from the local list happens only after the service delete succeeds, so a
                // failure leaves the list untouched.
                Templates.Remove(SelectedTemplate);
                SelectedTemplate = Templates.FirstOrDefault();
                ResetDirty();
                Message = $"✓ Template « {name} » supprimé.";
                return true;
            }
            catch (Exception ex)
            {
                Message = $"✗ {ex.Message}";
                return false;
            }
        }

        public void PreviewPayouts()
        {
            UpdatePrizePool();
            RefreshPayoutPreview();
        }

        private void UpdatePrizePool()
        {
            // Every input that affects the pool funnels through here, so the payout preview always
            // follows the recomputed pool.
            PrizePool = _blindService.CalculatePrizePool(BuyInAmount, PlayersCount, RakeAmount, RakePercentage);
            RefreshPayoutPreview();
        }

        private void RefreshPayoutPreview()
        {
            PreviewRows.Clear();
            if (SelectedPayoutStructure == null) return;

            var payouts = _blindService.CalculatePayouts(PrizePool, SelectedPayoutStructure.Mode, SelectedPayoutStructure.Values);
            for (int i = 0; i < payouts.Count; i++)
            {
                var amount = payouts[i];
                PreviewRows.Add(new PayoutPreviewRow
                {
                    Place = i + 1,
                    Amount = amount,
                    Percentage = SelectedPayoutStructure.Mode == PayoutMode.Percentage
                        ? $"{SelectedPayoutStructure.Values[i]:0.##}%"
                        : string.Empty
                });
            }
            NotifyPropertyChanged(nameof(PreviewRows));
        }

        private static BlindLevel CloneLevel(BlindLevel level)
        {
            return new BlindLevel
            {
                Id = level.Id,
                TemplateId = level.TemplateId,
                LevelNumber = level.LevelNumber,
                SmallBlind = level.SmallBlind,
                BigBlind = level.BigBlind,
                Ante = level.Ante,
                BBAnte = level.BBAnte,
                DurationMinutes = level.DurationMinutes,
                IsBreak = level.IsBreak
            };
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
