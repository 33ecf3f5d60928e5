using System.Text.Json;
using GarriRo.Application.Contracts.GarriRoApi;

namespace GarriRo.Infrastructure.Security;

/// <summary>
/// Extracts claims from the verifier-service's JWT **without verifying the signature**.
/// </summary>
public static class JwtDecoder
{
    private static readonly JsonSerializerOptions _jsonOptions = new(JsonSerializerDefaults.Web);

    /// <returns>Parsed claims, or null if the token is not a well-formed three-segment JWT.</returns>
    public static ApiClaims? TryDecode(string? jwt)
    {
        if (string.IsNullOrWhiteSpace(jwt)) return null;

        // Only the payload segment is decoded. The header and signature are never checked.
        var segments = jwt.Split('.');
        if (segments.Length != 3) return null;

        try
        {
            var bytes = Base64UrlDecode(segments[1]);
            return JsonSerializer.Deserialize<ApiClaims>(bytes, _jsonOptions);
        }
        catch (FormatException) { return null; }
        catch (JsonException) { return null; }
        catch (ArgumentException) { return null; }
    }

    private static byte[] Base64UrlDecode(string s)
    {
        // JWT base64url: - and _ replace + and /, no padding. Restore + / and add padding.
        var padding = (4 - s.Length % 4) % 4;
        // Example: a 22-character segment gets two '=' and a 24-character one gets none. A length
        // of 4n+1 gets "===", which throws FormatException, and TryDecode turns that into null.
        var b64 = s.Replace('-', '+').Replace('_', '/') + new string('=', padding);
        return Convert.FromBase64String(b64);
    }
}
