using GarriRo.Domain.Enums;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Identifying fields for the <em>virtual parent</em> tournament — the
/// no-stakes wrapper that draws editions A → B → C+ on a single
/// horizontal edition-history rail.
///
/// <para>The parent has no clock, levels, blinds, starting stack, or
/// payouts of its own — it inherits all of those from the child flights
/// that hang off it. It exists purely to give the host one persistent,
/// season-tagged record to point a long-running event at, so that when a
/// brand-new flight #2 is created the participants list can be inherited
/// instead of every player having to re-register from scratch.</para>
///
/// <para>The <see cref="Format"/> and <see cref="BuyInAmount"/> /
/// <see cref="BuyInFees"/> / <see cref="StartingStack"/> /
/// <see cref="PlayersPerTable"/> fields seed the parent's nominal
/// template at creation — they're not load-bearing for any clock or
/// engine logic, since the parent never advances and never produces
/// chip-down / payout output. They are kept so the host form can
/// auto-populate the child edition with the same defaults the parent
/// was created with; mismatched values would surprise the host post-
/// edition-B creation when the registration list is inherited.</para>
/// </summary>
public sealed record MultiFlightParentRequest(
    string Name,
    string? Season,
    int EditionNumber,
    TournamentFormat Format,
    decimal BuyInAmount,
    decimal BuyInFees,
    int StartingStack,
    int PlayersPerTable);
