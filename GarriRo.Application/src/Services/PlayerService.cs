using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Application.Interfaces;

namespace GarriRo.Application.Services;

public class PlayerService : IPlayerService
{
    private readonly IPlayerRepository                     _repository;
    private readonly CsvImportService                      _csvImportService;
    private readonly Interfaces.IPlayerStatsLookup?        _externalLookup;

    public PlayerService(IPlayerRepository                   repository,
                         CsvImportService                    csvImportService,
                         Interfaces.IPlayerStatsLookup?      externalLookup  = null)
    {
        _repository       = repository;
        _csvImportService = csvImportService;
        _externalLookup   = externalLookup;
    }

    /// <summary>
    /// Force-refreshes a player's HendonMob data: resolves the profile URL
    /// (existing one, or a fresh search by name), fetches the page, and
    /// overwrites HendonMobUrl / LiveEarnings / Best Cash / Cash Count. Returns
    /// true when the player ends up with a HendonMob profile URL. Returns
    /// false — without touching the player's fields — when there's no URL and
    /// the search is ambiguous or empty, or when the lookup fails.
    /// Bumps HendonMobLastUpdatedAt so the per-player refresh cooldown
    /// applies to manual refreshes too.
    /// </summary>
    public async Task<bool> TryRefreshHendonMobAsync(int playerId, CancellationToken ct = default)
    {
        if (_externalLookup is null) return false;

        var player = await _repository.GetByIdAsync(playerId, ct);
        if (player is null) return false;

        try
        {
            PlayerExternalStats? stats = null;
            if (!string.IsNullOrWhiteSpace(player.HendonMobUrl))
            {
                stats = await _externalLookup.FetchPlayerStatsAsync(player.HendonMobUrl, ct);
            }
            else
            {
                var matches = await _externalLookup.SearchByNameAsync(player.FirstName, player.LastName, ct);
                // Stats are fetched only for an unambiguous match; with zero or several results
                // nothing about the profile is written.
                if (matches.Count == 1)
                    stats = await _externalLookup.FetchPlayerStatsAsync(matches[0].ProfileUrl, ct);
            }

            if (stats is not null)
            {
                ApplyStatsToPlayer(player, stats);
            }

            // The lookup is marked as tried and timestamped even when no single match was found,
            // so an ambiguous or empty name search still counts toward the refresh cooldown.
            player.HendonMobLookupTried    = true;
            player.HendonMobLastUpdatedAt  = DateTime.UtcNow;
            player.UpdatedAt               = DateTime.UtcNow;
            await _repository.UpdateAsync(player, ct);
            // The result reports whether a profile URL is stored, not whether this call fetched
            // stats: a player who already had a URL returns true even when the page yielded no
            // stats.
            return player.HendonMobUrl != null;
        }
        catch
        {
            // UpdatedAt is left alone on failure because no player data changed; only the attempt
            // markers are recorded.
            player.HendonMobLookupTried    = true;
            player.HendonMobLastUpdatedAt  = DateTime.UtcNow;
            // A failed save here is swallowed so the caller always gets false rather than a second
            // exception.
            try { await _repository.UpdateAsync(player, ct); } catch { /* best effort */ }
            return false;
        }
    }

    private static void ApplyStatsToPlayer(Player target, PlayerExternalStats s)
    {
        target.HendonMobUrl          = s.ProfileUrl;
        target.HendonMobLiveEarnings = s.LiveEarnings;
        target.HendonMobBestCash     = s.BestCash;
        target.HendonMobCashCount    = s.CashCount;
    }

    public Task<List<Player>> GetAllAsync(CancellationToken cancellationToken = default) =>
        _repository.GetAllAsync(cancellationToken);

    public Task<Player?> GetByIdAsync(int id, CancellationToken cancellationToken = default) =>
        _repository.GetByIdAsync(id, cancellationToken);

    public async Task<Player> CreateAsync(Player player, CancellationToken cancellationToken = default)
    {
        ValidateHasName(player);
        await ThrowIfConflictAsync(player, cancellationToken);
        player.CreatedAt = DateTime.UtcNow;
        player.UpdatedAt = DateTime.UtcNow;
        // New players always start Active, whatever Status the caller set.
        player.Status    = PlayerStatus.Active;
        await _repository.AddAsync(player, cancellationToken);

        if (_externalLookup is not null)
        {
            // Awaited: the lookup shares the caller's database context, which takes one operation
            // at a time. CancellationToken.None keeps the caller's token from cancelling it, and a
            // failed lookup does not fail the creation.
            try { await TryRefreshHendonMobAsync(player.Id, CancellationToken.None); } catch { }
        }

        return player;
    }

    public async Task<Player> UpdateAsync(Player player, CancellationToken cancellationToken = default)
    {
        ValidateHasName(player);
        await ThrowIfConflictAsync(player, cancellationToken);
        player.UpdatedAt = DateTime.UtcNow;
        await _repository.UpdateAsync(player, cancellationToken);
        return player;
    }

    /// <summary>
    /// Scans for an existing player that collides with the candidate's Nickname
    /// or Email. Returns the first conflict found, or null. Used by both the UI
    /// (to pre-validate so the user can be asked before saving) and the service
    /// layer (to refuse silently clashing writes from CSV import or other paths).
    /// </summary>
    public async Task<PlayerConflict?> FindConflictAsync(Player candidate, CancellationToken cancellationToken = default)
    {
        string? nick  = candidate.Nickname?.Trim();
        string? email = candidate.Email?.Trim();

        // With neither a nickname nor an e-mail there is nothing that can clash, so the repository
        // is not loaded.
        if (string.IsNullOrEmpty(nick) && string.IsNullOrEmpty(email))
            return null;

        // Excluding the candidate's own Id lets an update keep its existing nickname and e-mail
        // without clashing with itself.
        var others = (await _repository.GetAllAsync(cancellationToken))
            .Where(p => p.Id != candidate.Id)
            .ToList();

        // Nickname is checked before Email, so when both clash only the nickname conflict is
        // reported.
        if (!string.IsNullOrEmpty(nick))
        {
            // Values are compared trimmed but case-sensitive, so "Ace" and "ace" do not count as a
            // clash.
            var hit = others.FirstOrDefault(p => string.Equals(p.Nickname?.Trim(), nick, StringComparison.Ordinal));
            if (hit is not null)
                return new PlayerConflict(PlayerConflictField.Nickname, nick, hit.Id, hit.FullName);
        }

        if (!string.IsNullOrEmpty(email))
        {
            var hit = others.FirstOrDefault(p => string.Equals(p.Email?.Trim(), email, StringComparison.Ordinal));
            if (hit is not null)
                return new PlayerConflict(PlayerConflictField.Email, email, hit.Id, hit.FullName);
        }

        return null;
    }

    // Belt-and-braces name floor. Mirrors `Player.HasAName` — kept here so
    // CSV import and any caller that bypasses the UI MessageBox still surface
    // a data error rather than a row with every column blank.
    private static void ValidateHasName(Player player)
    {
        if (!Player.HasAName(player.FirstName, player.LastName, player.Nickname))
            throw new ArgumentException(Loc.Get("PlayerService.Validation.NameRequired"), nameof(player));
    }

    // Both the UI and CSV callers route their forms through here. If the
    // save would silently clobber another player's Nickname or Email, the
    // freshly-tracked change is discarded and a PlayerConflictException is
    // thrown — UI code can present a friendly choice; CSV code maps it to a
    // per-row RowConflict.
    private async Task ThrowIfConflictAsync(Player player, CancellationToken cancellationToken)
    {
        var conflict = await FindConflictAsync(player, cancellationToken);
        if (conflict is null) return;

        // The pending change is discarded before throwing so the rejected edits are not persisted
        // by a later save of the same tracked entity.
        _repository.DiscardChanges(player);
        throw new PlayerConflictException(conflict);
    }

    public async Task DeleteAsync(int id, CancellationToken cancellationToken = default)
    {
        await _repository.DeleteAsync(id, cancellationToken);
    }

    public async Task<Player> BlacklistAsync(int id, string? reason, DateTime? endDate, CancellationToken cancellationToken = default)
    {
        var player = await _repository.GetByIdAsync(id, cancellationToken)
            ?? throw new InvalidOperationException(Loc.Get("PlayerService.Validation.NotFound"));
        player.Status            = PlayerStatus.Blacklisted;
        player.BlacklistReason   = reason;
        // A null end date is stored as given.
        player.BlacklistEndDate  = endDate;
        player.UpdatedAt         = DateTime.UtcNow;
        await _repository.UpdateAsync(player, cancellationToken);
        return player;
    }

    public async Task<Player> UnblacklistAsync(int id, CancellationToken cancellationToken = default)
    {
        var player = await _repository.GetByIdAsync(id, cancellationToken)
            ?? throw new InvalidOperationException(Loc.Get("PlayerService.Validation.NotFound"));
        player.Status            = PlayerStatus.Active;
        // Reason and end date are cleared so a later bar starts from empty fields.
        player.BlacklistReason   = null;
        player.BlacklistEndDate  = null;
        player.UpdatedAt         = DateTime.UtcNow;
        await _repository.UpdateAsync(player, cancellationToken);
        return player;
    }

    public async Task<CsvImportResult> ImportCsvAsync(string filePath, CancellationToken cancellationToken = default) =>
        await _csvImportService.ImportAsync(filePath, cancellationToken);
}
