/*
 * Holds a validation outcome that can only be built through Success, which has an empty error
 * list, or Failure, which stores the errors it is given.
 */
namespace GarriRo.Application.Services;

public class ValidationResult
{
    public bool IsSuccess { get; }
    public IReadOnlyList<string> Errors { get; }

    private ValidationResult(bool isSuccess, IReadOnlyList<string> errors)
    {
        IsSuccess = isSuccess;
        Errors = errors;
    }

    public static ValidationResult Success() => new(true, Array.Empty<string>());

    public static ValidationResult Failure(IReadOnlyList<string> errors) => new(false, errors);
}
