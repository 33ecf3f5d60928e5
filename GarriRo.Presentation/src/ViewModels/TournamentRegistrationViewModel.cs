/*
 * Backs a tournament registration panel. LoadAsync fetches the tournament and all players, then
 * builds two row sets. Players not yet registered go into a cached list, which ApplyFilter narrows
 * into Available using the search text and the blacklist toggle. Non-cancelled registrations go
 * into Registered. Register, unregister, buy-in and pending validate/reject actions each call a
 * service and then reload through LoadAsync, which rebuilds both lists and the counters. Selection
 * lives on the row objects, so every reload starts with nothing checked. The registration service
 * and the state notifier are optional.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;

namespace GarriRo.Presentation.ViewModels;

/// <summary>Ligne liste de sélection (joueurs disponibles).</summary>
public class PlayerRow : INotifyPropertyChanged
{
    public int Id { get; set; }
    public string FullName { get; set; } = string.Empty;
    public string? Nickname { get; set; }
    public string? Email { get; set; }
    public string? FFP { get; set; }
    public bool IsBlacklisted { get; set; }
    public string? BlacklistReason { get; set; }

    private bool _isSelected;
    /// <summary>
    /// Notifies on every assignment, even an unchanged value. The other properties raise nothing,
    /// so rows are filled once when created.
    /// </summary>
    public bool IsSelected { get => _isSelected; set { _isSelected = value; OnChanged(nameof(IsSelected)); } }

    /// <summary>
    /// Null parts interpolate as empty text. Because ApplyFilter uses a substring test, the extra
    /// spaces do not matter.
    /// </summary>
    public string SearchHaystack => $"{FullName} {Nickname} {Email} {FFP}".ToLowerInvariant();
    public event PropertyChangedEventHandler? PropertyChanged;
    private void OnChanged([CallerMemberName] string? n = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(n));
}

/// <summary>Ligne du panneau de droite : joueur déjà inscrit dans le tournoi.</summary>
public class RegisteredRow : INotifyPropertyChanged
{
    public int PlayerId { get; set; }
    public int TournamentPlayerId { get; set; }
    public string FullName { get; set; } = string.Empty;
    public bool IsConfirmed { get; set; }
    /// <summary>
    /// StatusLabel checks this status first: Pending and Cancelled override payment state. Only
    /// other statuses fall back to IsConfirmed, showing either paid or awaiting payment.
    /// </summary>
    public Domain.Entities.RegistrationStatus RegistrationStatus { get; set; }
    public string? PhoneNumber { get; set; }

    /// <summary>Libellé calculé : "En attente PWA" pour les inscriptions en attente de validation.</summary>
    public string StatusLabel => RegistrationStatus switch
    {
        Domain.Entities.RegistrationStatus.Pending => "⏳ En attente PWA",
        Domain.Entities.RegistrationStatus.Cancelled => "✕ Annulé",
        _ => IsConfirmed ? "✓ Buy-in payé" : "En attente paiement",
    };

    /// <summary>Vrai si l'inscription est en attente de validation PWA.</summary>
    public bool IsPendingPwa => RegistrationStatus == Domain.Entities.RegistrationStatus.Pending;

    /// <summary>Visibilité des boutons ✓/✗ PWA (uniquement sur inscriptions en attente).</summary>
    public System.Windows.Visibility PwaActionsVisible =>
        IsPendingPwa ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

    private bool _isSelected;
    /// <summary>
    /// Only IsSelected raises notifications. Labels and visibility are computed from values set
    /// when the row is built.
    /// </summary>
    public bool IsSelected { get => _isSelected; set { _isSelected = value; OnChanged(nameof(IsSelected)); } }
    public event PropertyChangedEventHandler? PropertyChanged;
    private void OnChanged([CallerMemberName] string? n = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(n));
}

/// <summary>
/// VM du panneau d'inscription d'un tournoi : liste des joueurs disponibles
/// (avec recherche) + liste des joueurs déjà inscrits + actions bulk.
/// </summary>
public class TournamentRegistrationViewModel : INotifyPropertyChanged
{
    private readonly ITournamentService _tournaments;
    private readonly IPlayerService _players;
    /// <summary>
    /// When this is null, ValidatePendingAsync and RejectPendingAsync return without doing
    /// anything.
    /// </summary>
    private readonly IRegistrationService? _registration;
    /// <summary>
    /// Every call site uses the null-conditional operator, so changes are still saved and reloaded
    /// when no notifier is given.
    /// </summary>
    private readonly IPlayerStateNotifier? _notifier;
    /// <summary>
    /// Unfiltered source for Available. LoadAsync rebuilds it, and ApplyFilter copies matching rows
    /// from it.
    /// </summary>
    private List<PlayerRow> _allAvailable = new();
    private GarriRo.Domain.Entities.Tournament? _tournament;
    private bool _activeOnly;
    private string _search = string.Empty;
    private string _message = string.Empty;

    public TournamentRegistrationViewModel(
        ITournamentService tournaments,
        IPlayerService players,
        IRegistrationService? registration = null,
        IPlayerStateNotifier? notifier = null)
    {
        _tournaments = tournaments;
        _players = players;
        _registration = registration;
        _notifier = notifier;

        Available = new ObservableCollection<PlayerRow>();
        Registered = new ObservableCollection<RegisteredRow>();
    }

    /// <summary>Valide une inscription PWA en attente.</summary>
    public async Task ValidatePendingAsync(int tournamentPlayerId)
    {
        // Returns silently, with no Message, when a dependency or the tournament is missing. There
        // is no try/catch here, so service exceptions reach the caller, unlike the bulk actions.
        if (_registration is null || Tournament is null) return;
        await _registration.ValidateAsync(tournamentPlayerId);
        // Listeners are told before the reload starts, not after it finishes.
        _notifier?.NotifyPlayersChanged(Tournament.Id, PlayerStateChangeKind.Registration);
        await LoadAsync(Tournament.Id);
    }

    /// <summary>Rejette (annule) une inscription PWA en attente.</summary>
    public async Task RejectPendingAsync(int tournamentPlayerId)
    {
        if (_registration is null || Tournament is null) return;
        await _registration.RejectAsync(tournamentPlayerId);
        _notifier?.NotifyPlayersChanged(Tournament.Id, PlayerStateChangeKind.Registration);
        await LoadAsync(Tournament.Id);
    }

    public ObservableCollection<PlayerRow> Available { get; }
    public ObservableCollection<RegisteredRow> Registered { get; }

    public GarriRo.Domain.Entities.Tournament? Tournament
    {
        get => _tournament;
        // Also raises the computed names that read _tournament, so bound labels refresh even when
        // the value becomes null.
        set { _tournament = value; OnChanged(nameof(Tournament)); OnChanged(nameof(TournamentName)); OnChanged(nameof(CounterText)); OnChanged(nameof(MaxPlayers)); }
    }
    public string TournamentName => _tournament?.Name ?? "—";
    public int MaxPlayers => _tournament?.MaxPlayers ?? 0;
    /// <summary>
    /// Counts rows in Registered, so pending rows are included and cancelled ones are not. For
    /// example, 3 paid plus 1 pending with MaxPlayers 10 gives "4 / 10 inscrits".
    /// </summary>
    public string CounterText => $"{Registered.Count} / {MaxPlayers} inscrits";

    public string Search
    {
        get => _search;
        // Null is stored as empty text. Each change rebuilds Available immediately.
        set { _search = value ?? string.Empty; OnChanged(nameof(Search)); ApplyFilter(); }
    }

    public bool ActiveOnly
    {
        get => _activeOnly;
        // Hides only blacklisted players; players with any other status stay visible.
        set { _activeOnly = value; OnChanged(nameof(ActiveOnly)); ApplyFilter(); }
    }

    public string Message
    {
        get => _message;
        set { _message = value; OnChanged(nameof(Message)); }
    }

    public async Task LoadAsync(int tournamentId)
    {
        // Assigning through the property raises its notifications at once, even when the result is
        // null.
        Tournament = await _tournaments.GetByIdAsync(tournamentId);
        // On a missing tournament, Available and Registered keep their previous contents. Because
        // Tournament is now null, the action methods return early.
        if (Tournament is null) { Message = "Tournoi introuvable."; return; }

        var allPlayers = await _players.GetAllAsync();
        // A HashSet keeps the per-player exclusion test in the next query constant-time.
        var registeredIds = Tournament.TournamentPlayers.Select(tp => tp.PlayerId).ToHashSet();

        // Disponibles = tous les joueurs non déjà inscrits dans CE tournoi.
        _allAvailable = allPlayers
            .Where(p => !registeredIds.Contains(p.Id))
            .Select(p => new PlayerRow
            {
                Id = p.Id,
                FullName = p.FullName,
                Nickname = string.IsNullOrWhiteSpace(p.FirstName + p.LastName) ? null : p.Nickname,
                Email = p.Email,
                FFP = p.FFPLicenseNumber,
                IsBlacklisted = p.Status == GarriRo.Domain.Enums.PlayerStatus.Blacklisted,
                BlacklistReason = p.BlacklistReason,
            })
            .ToList();
        // New rows pass through the current search and ActiveOnly values, so the filter survives a
        // reload.
        ApplyFilter();

        // Inscrits
        RefreshRegistered(allPlayers);

        OnChanged(nameof(CounterText));
    }

    /// <summary>
    /// Clears and rebuilds from the tournament's registrations, skipping Cancelled ones and
    /// ordering by RegisteredAt.
    /// </summary>
    private void RefreshRegistered(List<GarriRo.Domain.Entities.Player> allPlayers)
    {
        Registered.Clear();
        if (Tournament is null) return;
        foreach (var tp in Tournament.TournamentPlayers.Where(tp => tp.RegistrationStatus != RegistrationStatus.Cancelled).OrderBy(tp => tp.RegisteredAt))
        {
            // When the player is missing from allPlayers, the row falls back to a placeholder
            // name, e.g. id 42 shows "P#42".
            var p = allPlayers.FirstOrDefault(x => x.Id == tp.PlayerId);
            Registered.Add(new RegisteredRow
            {
                PlayerId = tp.PlayerId,
                TournamentPlayerId = tp.Id,
                FullName = p?.FullName ?? $"P#{tp.PlayerId}",
                IsConfirmed = tp.IsConfirmed,
                RegistrationStatus = tp.RegistrationStatus,
                PhoneNumber = tp.PhoneNumber,
            });
        }
        // These values are computed from Registered, so they are raised only after the collection
        // is fully rebuilt.
        OnChanged(nameof(CounterText));
        OnChanged(nameof(PendingCount));
        OnChanged(nameof(HasPending));
        OnChanged(nameof(PendingBannerText));
        OnChanged(nameof(PendingBannerVisible));
    }

    /// <summary>
    /// Nombre d'inscriptions PWA en attente de validation.
    /// </summary>
    public int PendingCount => Registered.Count(r => r.IsPendingPwa);

    /// <summary>
    /// Vrai s'il y a des inscriptions en attente.
    /// </summary>
    public bool HasPending => PendingCount > 0;

    /// <summary>
    /// Texte du bandeau d'alerte. Vide s'il n'y a rien en attente.
    /// </summary>
    public string PendingBannerText =>
        PendingCount > 0 ? $"⏳ {PendingCount} inscription(s) PWA en attente de validation" : string.Empty;

    /// <summary>
    /// Collapsed exactly when PendingBannerText is empty, since both depend on the same count.
    /// </summary>
    public System.Windows.Visibility PendingBannerVisible =>
        HasPending ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

    /// <summary>
    /// Clears and refills Available. The query is trimmed and lowercased, then matched as a
    /// substring of SearchHaystack. For example, " 123 " becomes "123" and matches a row whose
    /// licence number contains it.
    /// </summary>
    private void ApplyFilter()
    {
        Available.Clear();
        var q = (_search ?? string.Empty).Trim().ToLowerInvariant();
        foreach (var a in _allAvailable)
        {
            // The blacklist test runs before the text test, so with ActiveOnly set a blacklisted
            // row never shows, whatever the query.
            if (_activeOnly && a.IsBlacklisted) continue;
            // An empty query keeps every row that passed the blacklist test.
            if (!string.IsNullOrEmpty(q) && !a.SearchHaystack.Contains(q)) continue;
            Available.Add(a);
        }
    }

    public void SelectAllAvailable(bool select)
    {
        // Touches only rows currently visible. Rows hidden by the filter keep their previous
        // selection.
        foreach (var a in Available) a.IsSelected = select;
    }

    /// <summary>Inscrit les joueurs cochés dans Available. Retourne le nombre inscrit.</summary>
    public async Task<int> RegisterSelectedAsync(bool acceptBlacklisted = false)
    {
        if (Tournament is null) return 0;
        // Reads the filtered Available, so a row checked earlier but now hidden by the search is
        // not registered.
        var ids = Available.Where(a => a.IsSelected).Select(a => a.Id).ToList();
        if (ids.Count == 0) return 0;
        try
        {
            // The count comes from the service and can be smaller than ids.Count.
            // acceptBlacklisted is passed through as given, and AnyBlacklistedSelected can be
            // checked first to choose it.
            var added = await _tournaments.RegisterManyAsync(Tournament.Id, ids, acceptBlacklisted);
            Message = $"✓ {added} nouveau(x) joueur(s) inscrit(s).";
            _notifier?.NotifyPlayersChanged(Tournament.Id, PlayerStateChangeKind.Registration);
            await LoadAsync(Tournament.Id);
            return added;
        }
        catch (Exception ex) { Message = "✗ " + ex.Message; return 0; }
    }

    /// <summary>Désinscrit les joueurs cochés dans Registered. Retourne le nombre retiré.</summary>
    public async Task<int> UnregisterSelectedAsync()
    {
        if (Tournament is null) return 0;
        // Collects PlayerId, not TournamentPlayerId, because the unregister call takes the
        // tournament id and the player id.
        var ids = Registered.Where(r => r.IsSelected).Select(r => r.PlayerId).ToList();
        if (ids.Count == 0) return 0;
        try
        {
            // Removals run one at a time. An exception jumps to the catch, which sets Message,
            // skips the reload and returns 0.
            foreach (var id in ids) await _tournaments.UnregisterPlayerAsync(Tournament.Id, id);
            Message = $"✓ {ids.Count} joueur(s) retiré(s).";
            _notifier?.NotifyPlayersChanged(Tournament.Id, PlayerStateChangeKind.Registration);
            await LoadAsync(Tournament.Id);
            return ids.Count;
        }
        catch (Exception ex) { Message = "✗ " + ex.Message; return 0; }
    }

    /// <summary>Marque le buy-in d'un joueur déjà inscrit comme payé.</summary>
    public async Task MarkBuyInPaidAsync(int playerId)
    {
        if (Tournament is null) return;
        try
        {
            // Unlike the registration changes, this path sends nothing to the notifier.
            await _tournaments.MarkBuyInPaidAsync(Tournament.Id, playerId);
            await LoadAsync(Tournament.Id);
        }
        catch (Exception ex) { Message = "✗ " + ex.Message; }
    }

    /// <summary>
    /// Computed on each read and never raised through PropertyChanged, so callers must query it
    /// directly.
    /// </summary>
    public bool AnyBlacklistedSelected => Available.Any(a => a.IsSelected && a.IsBlacklisted);

    public event PropertyChangedEventHandler? PropertyChanged;
    private void OnChanged([CallerMemberName] string? n = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(n));
}
