namespace GarriRo.Infrastructure.Persistence.Repositories;

/// <summary>
/// Messages of the refusals raised by the repositories.
/// </summary>
public static class ErrorMessages
{
    public const string CannotDeleteBuiltInTemplate = "A built-in layout cannot be deleted.";
    public const string LayoutNotFound = "Clock layout not found.";
}
