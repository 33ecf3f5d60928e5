/*
 * Feeds made-up save failures to DbErrorClassifier.ClassifySaveFailure and reads the outcome back
 * through DataStoreError.KindOf and TargetOf, so the classifier marks the exception itself. SQLite
 * failures are wrapped in DbUpdateException, with primary and extended result codes chosen per
 * case. For deletions, the change tracker's pending state decides the kind and is rolled back.
 */
using DataAccessErrors;
using GarriRo.Application.Common;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace GarriRo.Tests.Infrastructure;

/// <summary>
/// Classifies made-up SQLite failures. The classifier needs a change tracker, so a scratch EF
/// context of the test's own (never opened, no GarriRoDbContext) supplies one. Plain constraint
/// failures (NOT NULL, CHECK) are not tested: that branch reads a hidden string (StringTable.bu).
/// </summary>
public class DbErrorClassifierTests
{
    [Fact]
    public void Unique_and_key_violations_are_conflicts_with_their_columns_and_a_foreign_key_is_a_missing_relation()
    {
        // Extended code 2067 is SQLite's unique-constraint code and 1555 its primary-key code.
        // Both count as UniqueConflict, and the column list after the colon becomes the target.
        var unique = Fail(19, 2067, "SQLite Error 19: 'UNIQUE constraint failed: Players.Email, Players.ClubId'.");
        var key = Fail(19, 1555, "SQLite Error 19: 'UNIQUE constraint failed: Players.Id'.");
        // 787 is the foreign-key extended code. With no pending delete it reads as a missing
        // related record and carries no target.
        var foreign = Fail(19, 787, "SQLite Error 19: 'FOREIGN KEY constraint failed'.");

        using var ctx = new ScratchContext();
        foreach (var ex in new[] { unique, key, foreign })
            DbErrorClassifier.ClassifySaveFailure(ctx, ex);

        Assert.Equal(DataStoreErrorKind.UniqueConflict, DataStoreError.KindOf(unique));
        Assert.Equal("Players.Email, Players.ClubId", DataStoreError.TargetOf(unique));
        Assert.Equal(DataStoreErrorKind.UniqueConflict, DataStoreError.KindOf(key));
        Assert.Equal(DataStoreErrorKind.RelatedRecordMissing, DataStoreError.KindOf(foreign));
        Assert.Null(DataStoreError.TargetOf(foreign));
    }

    [Theory]
    [InlineData(5, DataStoreErrorKind.Busy)]
    [InlineData(13, DataStoreErrorKind.StorageFull)]
    [InlineData(8, DataStoreErrorKind.ReadOnly)]
    [InlineData(26, DataStoreErrorKind.Corrupted)]
    [InlineData(1, DataStoreErrorKind.Unknown)]
    public void Result_codes_map_to_their_kind(int code, DataStoreErrorKind expected)
    {
        // The SqliteException sits two levels down, so the classifier must search the
        // inner-exception chain. Codes 5, 13, 8 and 26 are SQLite's BUSY, FULL, READONLY and
        // NOTADB; 1 is the generic error and stays Unknown.
        var ex = new DbUpdateException("save failed", new InvalidOperationException("wrapped", new SqliteException("sqlite", code, code)));

        using var ctx = new ScratchContext();
        DbErrorClassifier.ClassifySaveFailure(ctx, ex);

        Assert.Equal(expected, DataStoreError.KindOf(ex));
    }

    [Fact]
    public void A_foreign_key_failure_while_deleting_means_still_referenced_and_pending_changes_are_undone()
    {
        using var ctx = new ScratchContext();
        var parent = new Parent { Id = 1, Name = "Main room" };
        var doomed = new Child { Id = 10, ParentId = 1 };
        // Attaching marks both entities Unchanged, so the rename, removal and addition below are
        // the only pending changes.
        ctx.AttachRange(parent, doomed);
        parent.Name = "Renamed";
        ctx.Remove(doomed);
        var added = new Child();
        parent.Children.Add(added);
        var ex = Fail(19, 787, "SQLite Error 19: 'FOREIGN KEY constraint failed'.");

        // The same 787 code now meets a pending delete, so it reads as a row still referenced. The
        // tracker is rolled back: the rename reverts, the removal is undone, and the added child
        // is detached and dropped from the collection.
        DbErrorClassifier.ClassifySaveFailure(ctx, ex);

        Assert.Equal(DataStoreErrorKind.ReferencedByOtherData, DataStoreError.KindOf(ex));
        Assert.Equal(("Main room", EntityState.Unchanged), (parent.Name, ctx.Entry(parent).State));
        Assert.Equal(EntityState.Unchanged, ctx.Entry(doomed).State);
        Assert.Equal(EntityState.Detached, ctx.Entry(added).State);
        Assert.DoesNotContain(added, parent.Children);
    }

    [Fact]
    public void Failures_without_sqlite_are_tagged_by_type_and_an_existing_tag_is_kept()
    {
        var concurrency = new DbUpdateConcurrencyException("row changed");
        var other = new DbUpdateException("boom");
        var cancelled = new OperationCanceledException();
        var tagged = Fail(5, 5, "busy");
        // A kind already tagged on the exception must survive classification, even though its busy
        // code alone would map to Busy.
        DataStoreError.Tag(tagged, DataStoreErrorKind.InvalidData, "Players.Name");

        using var ctx = new ScratchContext();
        foreach (var ex in new Exception[] { concurrency, other, cancelled, tagged })
            DbErrorClassifier.ClassifySaveFailure(ctx, ex);

        Assert.Equal(DataStoreErrorKind.MissingRecord, DataStoreError.KindOf(concurrency));
        Assert.Equal(DataStoreErrorKind.Unknown, DataStoreError.KindOf(other));
        // A cancellation is not a store failure and receives no kind at all.
        Assert.Null(DataStoreError.KindOf(cancelled));
        Assert.Equal(DataStoreErrorKind.InvalidData, DataStoreError.KindOf(tagged));
        Assert.Equal("Players.Name", DataStoreError.TargetOf(tagged));
    }

    /// <summary>
    /// Wraps a SqliteException with the given primary and extended codes in the DbUpdateException
    /// that a failed save raises.
    /// </summary>
    private static DbUpdateException Fail(int code, int extended, string message) =>
        new("save failed", new SqliteException(message, code, extended));

    /// <summary>
    /// Parent and Child form a one-to-many relation by EF convention through ParentId and the
    /// Children collection.
    /// </summary>
    public sealed class Parent
    {
        public int Id { get; set; }
        public string Name { get; set; } = "";
        public List<Child> Children { get; } = [];
    }

    public sealed class Child
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public Parent? Parent { get; set; }
    }

    /// <summary>A change tracker over two test entities; no connection is ever opened.</summary>
    private sealed class ScratchContext() : DbContext(new DbContextOptionsBuilder().UseSqlite("Data Source=:memory:").Options)
    {
        /// <summary>
        /// Declaring both sets is what puts Parent and Child into the model the change tracker
        /// works from.
        /// </summary>
        public DbSet<Parent> Parents => Set<Parent>();
        public DbSet<Child> Children => Set<Child>();
    }
}
