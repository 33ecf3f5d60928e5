using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using GarriRo.Application.Common;
using GarriRo.Application.Services;
using GarriRo.Presentation.Views;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Converts library exceptions into stable, localized user-facing messages.
/// Callers decide whether the message is informational, a warning or an error;
/// <see cref="Show"/> logs the failure and displays it in a <see cref="GarriRoDialog"/>.
/// </summary>
internal static class UserErrors
{
    /// <summary>
    /// Uses Translate, which tries the live proxy first and then a lazily built local service.
    /// </summary>
    public static string Describe(Exception exception)
        => Describe(exception, Translate);

    public static string Translate(string key, params object?[] args)
    {
        var text = LocalizationProxy.Instance.T(key, args);
        // A translation equal to its key is treated as missing and retried against the fallback
        // service.
        return text == key ? FallbackLocalization.Value.T(key, args) : text;
    }

    internal delegate string Translator(string key, params object?[] args);

    internal static string Describe(Exception exception, Translator translate)
    {
        // Checks run in priority order; the first match wins, so a user-facing exception nested in
        // a timeout still shows its own text.
        var cause = Unwrap(exception);
        if (Find<UserFacingException>(cause) is { } userFacing)
            return translate(userFacing.LocalizationKey, userFacing.Arguments);
        if (Find<Application.Services.PointsFinalizationException>(cause) is { } points)
            return translate(points.LocalizationKey, points.Arguments);
        if (DataStoreError.KindOf(cause) is { } kind)
            return translate(DataStoreKey(kind));
        // Cancellation is reported as a timeout message, not as a separate cancelled message.
        if (Find<OperationCanceledException>(cause) is not null || Find<TimeoutException>(cause) is not null)
            return translate("errors.timeout");
        if (Find<HttpRequestException>(cause) is not null || Find<SocketException>(cause) is not null)
            return translate("errors.network");
        // Access-denied is tested before IOException because it does not derive from it and would
        // otherwise reach the generic branch.
        if (Find<UnauthorizedAccessException>(cause) is { } accessDenied)
            return translate("errors.io", accessDenied.Message);
        if (Find<IOException>(cause) is { } io)
            return translate("errors.io", io.Message);
        // Only an exact InvalidOperationException with a non-blank message passes its raw text
        // through.
        if (IsBusinessRefusal(cause))
            return cause.Message;

        // Unknown infrastructure failures can contain stack traces, paths or
        // provider details. Show a short localized summary first, then a
        // short, single-line memo of the failure the operator can paste to
        // support — without the multi-line stack trace that nobody reads.
        return translate("errors.unexpected") + "\n\n" + translate("errors.unexpected.detail", cause.Message);
    }

    /// <summary>Whether the failure is an anticipated state (refused action, invalid input). These are warnings, not faults.</summary>
    public static bool IsExpected(Exception exception)
    {
        var cause = Unwrap(exception);
        // Expected failures are logged as warnings; data-store kinds not listed here count as
        // faults.
        if (Find<UserFacingException>(cause) is not null || Find<Application.Services.PointsFinalizationException>(cause) is not null)
            return true;
        if (DataStoreError.KindOf(cause) is { } kind)
            return kind is
                   DataStoreErrorKind.UniqueConflict or DataStoreErrorKind.ReferencedByOtherData or
                   DataStoreErrorKind.RelatedRecordMissing or DataStoreErrorKind.MissingRecord or
                   DataStoreErrorKind.Busy;
        return IsBusinessRefusal(cause);
    }

    /// <summary>Show the localized failure and keep the full event available in the rolling log.</summary>
    public static void Show(Exception exception, string? title = null, string operation = "UI operation")
    {
        Report(exception, operation);
        GarriRoDialog.ShowError(
            Describe(exception),
            title ?? Translate("common.error"));
    }

    public static void Report(Exception exception, string operation)
    {
        if (IsExpected(exception))
            Serilog.Log.Warning(exception, "{Operation} refused", operation);
        else
            Serilog.Log.Error(exception, "{Operation} failed", operation);
    }

    /// <summary>
    /// Returns false after the failure has already been logged and shown, so callers must not show
    /// it again.
    /// </summary>
    public static async Task<bool> TryAsync(Func<Task> action, string? title = null, string operation = "UI operation")
    {
        try
        {
            await action();
            return true;
        }
        catch (Exception exception)
        {
            Show(exception, title, operation);
            return false;
        }
    }

    private static string DataStoreKey(DataStoreErrorKind kind) => kind switch
    {
        DataStoreErrorKind.UniqueConflict => "errors.db.unique",
        DataStoreErrorKind.ReferencedByOtherData => "errors.db.inUse",
        DataStoreErrorKind.RelatedRecordMissing => "errors.db.relatedMissing",
        DataStoreErrorKind.InvalidData => "errors.db.invalid",
        DataStoreErrorKind.MissingRecord => "errors.db.missing",
        DataStoreErrorKind.Busy => "errors.db.busy",
        DataStoreErrorKind.StorageFull => "errors.db.full",
        DataStoreErrorKind.ReadOnly => "errors.db.readOnly",
        DataStoreErrorKind.Corrupted => "errors.db.corrupt",
        _ => "errors.db.unknown"
    };

    // Presentation workflows fail fast with refusals that are themselves
    // already operator-ready. Any other Presentation exception stays behind
    // the generic message because its type names or call sites are not copy.
    private static bool IsBusinessRefusal(Exception cause) =>
        cause.GetType() == typeof(InvalidOperationException) && !string.IsNullOrWhiteSpace(cause.Message);

    /// <summary>
    /// Peels only single-item AggregateExceptions and reflection wrappers; the 16-step cap bounds
    /// pathological chains.
    /// </summary>
    private static Exception Unwrap(Exception exception)
    {
        for (var depth = 0; depth < 16; depth++)
        {
            if (exception is AggregateException { InnerExceptions: { Count: 1 } aggregate })
                exception = aggregate[0];
            else if (exception is TargetInvocationException { InnerException: { } inner })
                exception = inner;
            else
                return exception;
        }

        return exception;
    }

    /// <summary>
    /// Walks InnerException only, at most 16 levels; the outer AggregateException's siblings are
    /// not searched.
    /// </summary>
    private static T? Find<T>(Exception? exception) where T : Exception
    {
        for (var depth = 0; exception is not null && depth < 16; depth++, exception = exception.InnerException)
        {
            if (exception is T typed) return typed;
        }

        return null;
    }

    /// <summary>
    /// Built on first use only, when the live proxy has no text for a key.
    /// </summary>
    private static readonly Lazy<ILocalizationService> FallbackLocalization = new(() => new LocalizationService());
}
