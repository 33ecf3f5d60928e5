using System.Text.RegularExpressions;
using App.Text;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using GarriRo.Application.Common;

namespace DataAccessErrors;

/// <summary>Maps a persistence exception to a <see cref="DataStoreErrorKind"/>, tags it onto the
/// exception itself (via <see cref="DataStoreError.Tag"/>) and realigns the change tracker after the
/// failed save.</summary>
internal static partial class DbErrorClassifier
{
    /// <summary>Pulls the violated constraint column out of SQLite's own message, e.g.
    /// <c>constraint failed: LabourType.Description</c>.</summary>
    [GeneratedRegex(@"constraint failed: (?<target>[\w\.]+(?:, [\w\.]+)*)", RegexOptions.CultureInvariant)]
    private static partial Regex ConstraintFailedTarget();

    /// <summary>SQLite result codes we key off. See https://sqlite.org/rescode.html.</summary>
    private const int SqlitePermission = 3;
    private const int SqliteBusy = 5;
    private const int SqliteLocked = 6;
    private const int SqliteReadOnly = 8;
    private const int SqliteCorrupt = 11;
    private const int SqliteFull = 13;
    private const int SqliteCantOpen = 14;
    private const int SqliteConstraint = 19;
    private const int SqliteNotADatabase = 26;
    private const int SqliteConstraintForeignKey = 787;
    private const int SqliteConstraintPrimaryKey = 1555;
    private const int SqliteConstraintUnique = 2067;

    /// <summary>Tags the failure kind onto the exception, then realigns the pending entries of the
    /// context. Idempotent: an already-tagged exception keeps its tag.</summary>
    public static void ClassifySaveFailure(DbContext context, Exception ex)
    {
        try
        {
            var tracker = context.ChangeTracker;
            var previous = tracker.AutoDetectChangesEnabled;
            try
            {
                // Snapshot the pending entries while automatic change detection is still on, so
                // edits not yet detected are included. Detection is then switched off so the
                // realignment below does not trigger it again.
                var pendingEntries = tracker.Entries()
                    .Where(e => e.State is EntityState.Added or EntityState.Modified or EntityState.Deleted)
                    .ToList();
                tracker.AutoDetectChangesEnabled = false;

                ClassifyTag(ex, pendingEntries);
                RealignPostFailureState(tracker, ex, pendingEntries);
            }
            finally
            {
                tracker.AutoDetectChangesEnabled = previous;
            }
        }
        catch (Exception)
        {
            // Tagging is best-effort; a failure to reason about a torn-down tracker must not replace the
            // original cause.
        }
    }

    /// <summary>Writes the recognised <see cref="DataStoreErrorKind"/> onto <paramref name="ex"/>
    /// via <see cref="DataStoreError.Tag"/>, unless one is already present.</summary>
    private static void ClassifyTag(Exception ex, List<EntityEntry> pendingEntries)
    {
        // An existing tag wins, so classifying the same exception twice keeps the first kind.
        if (DataStoreError.KindOf(ex) is not null) { return; }

        if (ex is DbUpdateConcurrencyException)
        {
            DataStoreError.Tag(ex, DataStoreErrorKind.MissingRecord);
            return;
        }

        var hasDeletion = pendingEntries.Any(e => e.State == EntityState.Deleted);
        var sqlite = FindSqliteException(ex);
        if (sqlite is null)
        {
            // Without a SQLite cause, an InvalidOperationException during a save that deletes
            // something is treated as the row still being in use.
            if (ex is InvalidOperationException && hasDeletion)
            {
                DataStoreError.Tag(ex, DataStoreErrorKind.ReferencedByOtherData);
            }
            else if (ex is not OperationCanceledException)
            {
                DataStoreError.Tag(ex, DataStoreErrorKind.Unknown);
            }
            return;
        }

        // Unlisted result codes are tagged Unknown, so the exception is still marked as classified.
        var (kind, target) = sqlite.SqliteErrorCode switch
        {
            SqliteConstraint
                => ClassifyConstraint(sqlite, hasDeletion),
            SqliteBusy or SqliteLocked
                => (DataStoreErrorKind.Busy, null),
            SqliteFull
                => (DataStoreErrorKind.StorageFull, null),
            SqlitePermission or SqliteReadOnly or SqliteCantOpen
                => (DataStoreErrorKind.ReadOnly, null),
            SqliteCorrupt or SqliteNotADatabase
                => (DataStoreErrorKind.Corrupted, null),
            _ => (DataStoreErrorKind.Unknown, null),
        };
        DataStoreError.Tag(ex, kind, target);
    }

    /// <summary>Classifies a constraint violation. Extended result codes 1555 / 2067 are duplicates;
    /// a foreign-key violation while deleting means the row is still referenced.</summary>
    private static (DataStoreErrorKind Kind, string? Target) ClassifyConstraint(SqliteException ex, bool hasDeletion)
    {
        // For "constraint failed: A.B, A.C" the target is "A.B, A.C". If the message does not
        // match, the target is null.
        var match = ConstraintFailedTarget().Match(ex.Message);
        var target = match.Success ? match.Groups["target"].Value : null;

        if (ex.SqliteExtendedErrorCode is SqliteConstraintPrimaryKey or SqliteConstraintUnique)
        {
            return (DataStoreErrorKind.UniqueConflict, target);
        }

        // The message text is checked too, for constraint failures that do not carry the
        // foreign-key extended code.
        var isForeignKey = ex.SqliteExtendedErrorCode == SqliteConstraintForeignKey
            || ex.Message.Contains(StringTable.bu(), StringComparison.OrdinalIgnoreCase);
        if (!isForeignKey)
        {
            return (DataStoreErrorKind.InvalidData, target);
        }

        // A foreign-key failure carries no target, because the regex target is not passed on here.
        return hasDeletion
            ? (DataStoreErrorKind.ReferencedByOtherData, null)
            : (DataStoreErrorKind.RelatedRecordMissing, null);
    }

    private static SqliteException? FindSqliteException(Exception? ex)
    {
        // Bound the walk and guard reference cycles (InnerException chains can self-loop).
        for (var depth = 0; ex is not null && depth < 16; depth++, ex = ex.InnerException)
        {
            if (ex is SqliteException sqlite) { return sqlite; }
        }

        return null;
    }

    /// <summary>Detaches added entries and reverts modified / deleted ones to their original values;
    /// entries reported by a concurrency failure are detached instead.</summary>
    private static void RealignPostFailureState(ChangeTracker tracker, Exception ex, List<EntityEntry> pendingEntries)
    {
        // Reference equality keeps entities that override Equals from matching other instances.
        var conflictingEntities = ex is DbUpdateConcurrencyException concurrency
            ? new HashSet<object>(concurrency.Entries.Select(e => e.Entity), ReferenceEqualityComparer.Instance)
            : null;

        // Added entries have no stored row to revert to, so they are only detached.
        foreach (var entry in pendingEntries.Where(e => e.State == EntityState.Added))
        {
            DetachFromPrincipals(tracker, entry);
        }

        foreach (var entry in pendingEntries.Where(e => e.State is EntityState.Deleted or EntityState.Modified))
        {
            // Entries named by the concurrency failure are detached rather than reverted to their
            // original values.
            if (conflictingEntities is not null && conflictingEntities.Contains(entry.Entity))
            {
                DetachFromPrincipals(tracker, entry);
            }
            else
            {
                // Current values are copied back before the state is set to Unchanged. A deleted
                // entry is also restored to Unchanged and stays tracked.
                entry.CurrentValues.SetValues(entry.OriginalValues);
                entry.State = EntityState.Unchanged;
            }
        }
    }

    /// <summary>Detaches the entry and removes its entity from the collection navigations of the
    /// principals it belonged to.</summary>
    private static void DetachFromPrincipals(ChangeTracker tracker, EntityEntry entry)
    {
        var entity = entry.Entity;
        var memberships = new List<(object Principal, IClrCollectionAccessor Accessor)>();
        foreach (var foreignKey in entry.Metadata.GetForeignKeys())
        {
            var inverse = foreignKey.PrincipalToDependent;
            // Only collection navigations on the principal hold the dependent and need cleaning
            // up. Reference inverses are left alone.
            if (inverse is not null && inverse.IsCollection)
            {
                var accessor = inverse.GetCollectionAccessor();
                if (accessor is not null)
                {
                    var principal = FindPrincipal(tracker, entry, foreignKey);
                    if (principal is not null)
                    {
                        memberships.Add((principal, accessor));
                    }
                }
            }
        }

        // Principals are resolved before detaching, while the entry's navigations and key values
        // can still be read. Collection removal runs only after the entry is detached, so the
        // tracker does not record it as a change on that entry.
        entry.State = EntityState.Detached;

        foreach (var (principal, accessor) in memberships)
        {
            if (accessor.Contains(principal, entity))
            {
                accessor.Remove(principal, entity);
            }
        }
    }

    /// <summary>Finds the principal of <paramref name="entry"/> through the reference navigation, or
    /// else by matching the foreign key values against the tracked entries.</summary>
    private static object? FindPrincipal(ChangeTracker tracker, EntityEntry entry, IForeignKey foreignKey)
    {
        var navigation = foreignKey.DependentToPrincipal;
        if (navigation is not null)
        {
            // A set reference navigation is used first, because it needs no scan of the tracker.
            var current = entry.Reference(navigation.Name).CurrentValue;
            if (current is not null)
            {
                return current;
            }
        }

        var keyValues = foreignKey.Properties
            .Select(p => entry.Property(p.Name).CurrentValue)
            .ToArray();
        // A null key component means the dependent has no principal to look up.
        if (keyValues.Any(v => v is null))
        {
            return null;
        }

        foreach (var candidate in tracker.Entries())
        {
            // Derived principal types also match, and the first tracked entry with equal key
            // values wins. SequenceEqual compares the boxed values with Equals.
            if (foreignKey.PrincipalEntityType.IsAssignableFrom(candidate.Metadata)
                && foreignKey.PrincipalKey.Properties
                    .Select(p => candidate.Property(p.Name).CurrentValue)
                    .SequenceEqual(keyValues))
            {
                return candidate.Entity;
            }
        }

        return null;
    }
}
