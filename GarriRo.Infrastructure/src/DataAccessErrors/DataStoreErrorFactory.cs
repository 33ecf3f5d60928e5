using System;
using App.Text;
using GarriRo.Application.Common;

namespace DataAccessErrors;

/// <summary>
/// Builds <see cref="InvalidOperationException"/> instances tagged as not-found data store errors.
/// </summary>
internal static class DataStoreErrorFactory
{
    /// <summary>
    /// Message is label, id and entityType joined by fixed text; the entityType string also goes
    /// into the tag, so callers can match on kind rather than wording.
    /// </summary>
    public static InvalidOperationException CreateDataStoreError(string label, int id, string entityType)
    {
        var error = new InvalidOperationException($"{label}{StringTable.bI()}{id}{StringTable.bi()}{entityType}{StringTable.bJ()}");
        // Tagging happens before returning, so the caller throws an exception already marked
        // NotFound.
        DataStoreError.Tag(error, DataStoreErrorKind.MissingRecord, entityType);
        return error;
    }
}
