using System.Net.Mail;

namespace GarriRo.Infrastructure.Security;

/// <summary>
/// Checks whether a string is a well-formed login email. <c>MailAddress</c> parsing alone
/// is too lax (it accepts whitespace-only and TLD-less strings), so simple structural checks
/// run first.
/// </summary>
public static class EmailValidator
{
    public const int MaxLength = 254; // RFC 5321 limit on the full address.

    /// <summary>True when <paramref name="email"/> looks like <c>local@domain.tld</c>
    /// and fits in <see cref="MaxLength"/> characters.</summary>
    public static bool IsValid(string? email)
    {
        if (string.IsNullOrWhiteSpace(email)) return false;
        // Runs before trimming, so a trailing newline or tab rejects the input instead of being
        // trimmed away.
        foreach (var c in email) if (char.IsControl(c)) return false;

        var trimmed = email.Trim();
        if (trimmed.Length == 0 || trimmed.Length > MaxLength) return false;
        if (trimmed.IndexOf(' ') >= 0) return false; // no inline whitespace allowed

        // Need exactly one '@', a non-empty local part, and a dotted domain that ends after the '@'.
        var at = trimmed.IndexOf('@');
        // at <= 0 covers both a missing '@' (-1) and an empty local part.
        if (at <= 0 || at != trimmed.LastIndexOf('@') || at == trimmed.Length - 1) return false;
        var domain = trimmed.Substring(at + 1);
        if (!domain.Contains('.') || domain.StartsWith('.') || domain.EndsWith('.')) return false;

        // Final check via the BCL parser; the parsed address must match the input.
        try
        {
            var parsed = new MailAddress(trimmed);
            return string.Equals(parsed.Address, trimmed, StringComparison.OrdinalIgnoreCase);
        }
        catch (FormatException) { return false; }
        catch (ArgumentException) { return false; }
    }
}
