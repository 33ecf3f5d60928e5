namespace GarriRo.Application.Constants;

/// <summary>
/// Fixed values of the remote GarriRo API.
/// </summary>
public static class ApiConstants
{
    /// <summary>Used when GARRIRO_API_BASE_URL is not set.</summary>
    public const string DefaultApiBaseUrl = "https://api.garriro.com";

    public const string UserAgent = "GarriRo-Desktop";

    /// <summary>Relative to the API base address.</summary>
    public const string IssueTokenRoute = "auth/token";
}
