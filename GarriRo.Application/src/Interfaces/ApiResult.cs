/*
 * Represents the outcome of an API call as a record. Each factory fills its own fields, so callers
 * check Success before reading Data or the error fields.
 */
namespace GarriRo.Application.Interfaces;

// Network failures carry no HTTP status, only the "network" error code.
public sealed record ApiResult<T>
    where T : class
{
    public bool Success { get; init; }
    /// <summary>
    /// Only Ok sets this, so it stays null on every failure.
    /// </summary>
    public T? Data { get; init; }
    public int? HttpStatus { get; init; }
    public string? ErrorCode { get; init; }
    public string? ErrorDetail { get; init; }

    public static ApiResult<T> Ok(T data) => new() { Success = true, Data = data };

    public static ApiResult<T> Failure(int status, string code, string? detail = null) =>
        new() { Success = false, HttpStatus = status, ErrorCode = code, ErrorDetail = detail };

    public static ApiResult<T> Network(string message) =>
        new() { Success = false, ErrorCode = "network", ErrorDetail = message };
}
