namespace GarriRo.Application.Services;

/// <summary>
/// Outcome of seating an imported player batch. The tallies let the UI report
/// what happened without re-deriving it from row diffs. <see cref="TotalSeated"/>
/// is a convenience sum; the four constructor-bound fields are the canonical record.
/// </summary>
public record NewPlayersSeatingResult(
    int SeatedInExisting,
    int NewTablesCreated,
    int SeatedInNewTables,
    int StillUnseated)
{
    /// <summary>
    /// Players seated this call across both phases — into spare seats on
    /// existing tables plus newly created tables combined. A derived sum,
    /// computed from <see cref="SeatedInExisting"/> + <see cref="SeatedInNewTables"/>
    /// rather than bound itself, so the record's positional deconstruction still
    /// only names the four tallies and the derivation lives in exactly one place.
    /// </summary>
    public int TotalSeated => SeatedInExisting + SeatedInNewTables;
}
