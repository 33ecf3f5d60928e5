/*
 * Settings for the remote API client, with base URL, a ten-second timeout and user agent.
 */
using GarriRo.Application.Constants;

namespace GarriRo.Infrastructure.Security;

public class RemoteLicenseOptions
{
    public string BaseUrl { get; set; } = ApiConstants.DefaultApiBaseUrl;
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(10);
    public string UserAgent { get; set; } = ApiConstants.UserAgent;
}
