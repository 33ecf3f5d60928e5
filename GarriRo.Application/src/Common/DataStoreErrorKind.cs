namespace GarriRo.Application.Common;

/// <summary>
/// Categoría estructurada de un fallo del backend de persistencia, para que
/// las capas de presentación puedan mostrar un mensaje amigable sin
/// inspeccionar la excepción técnica ni conocer el motor concreto.
/// </summary>
public enum DataStoreErrorKind
{
    /// <summary>
    /// Fallback for failures that match no other category, so callers always get a kind to show.
    /// </summary>
    Unknown,
    UniqueConflict,
    ReferencedByOtherData,
    RelatedRecordMissing,
    InvalidData,
    MissingRecord,
    Busy,
    StorageFull,
    ReadOnly,
    Corrupted
}
