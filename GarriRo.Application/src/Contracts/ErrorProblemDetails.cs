/*
 * Immutable error payload with a code, a message, and an optional trace id and extension values.
 */
namespace GarriRo.Application.Contracts;

public sealed record ErrorProblemDetails(
    string Code,
    string Message,
    string? TraceId,
    IReadOnlyDictionary<string, object?>? Extensions);
