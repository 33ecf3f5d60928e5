/*
 * Stores a data-store error kind and an optional target in an exception's Data dictionary, and
 * reads them back by searching the exception and its causes. The search follows the InnerException
 * chain for up to 16 levels. At an AggregateException it checks each inner exception in order and
 * returns the first value found. A blank target is not written, so any earlier target entry stays.
 */
using System;

namespace GarriRo.Application.Common;

public static class DataStoreError
{
    private const string KindKey = "GarriRo.DataStore.Kind";
    private const string TargetKey = "GarriRo.DataStore.Target";

    public static void Tag(Exception exception, DataStoreErrorKind kind, string? target = null)
    {
        ArgumentNullException.ThrowIfNull(exception);
        exception.Data[KindKey] = kind;
        if (!string.IsNullOrWhiteSpace(target))
        {
            exception.Data[TargetKey] = target;
        }
    }

    public static DataStoreErrorKind? KindOf(Exception exception) =>
        Find(exception, KindKey) is DataStoreErrorKind kind ? kind : null;

    public static string? TargetOf(Exception exception) =>
        Find(exception, TargetKey) as string;

    private static object? Find(Exception? exception, string key)
    {
        var current = exception;
        // Each recursive call into an aggregate's inner exception starts its own 16-level count.
        // The loop stops at the aggregate even when none of its inner exceptions match.
        for (var depth = 0; current is not null && depth < 16; current = current.InnerException, depth++)
        {
            if (current.Data.Contains(key)) return current.Data[key];
            if (current is AggregateException aggregate)
            {
                foreach (var inner in aggregate.InnerExceptions)
                {
                    var value = Find(inner, key);
                    if (value is not null) return value;
                }
                return null;
            }
        }
        return null;
    }
}
