namespace GarriRo.Application.Common;

/// <summary>
/// Thrown by a string-table accessor whose text is not in this build.
/// </summary>
public sealed class MissingStringTableEntryException(string table, string entry)
    : InvalidOperationException($"The text of string-table entry {table}.{entry} is not in this build.");
