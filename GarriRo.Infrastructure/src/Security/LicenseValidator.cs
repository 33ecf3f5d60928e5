/*
 * Derives a license key as the uppercase hex SHA-256 of the trimmed hardware ID plus a fixed
 * suffix; Validate recomputes it and compares case-insensitively.
 */
using System.Security.Cryptography;
using System.Text;
using App.Text;

namespace GarriRo.Infrastructure.Security;

public class LicenseValidator
{
    private const string LicenseSalt = "REMPLACER_PAR_TON_SALT_PRIVE_32_CHARS";

    public bool Validate(string licenseKey, string hardwareId)
    {
        // Blank inputs fail before any hashing.
        if (string.IsNullOrWhiteSpace(licenseKey) || string.IsNullOrWhiteSpace(hardwareId))
            return false;

        var expected = ComputeLicenseKey(hardwareId);
        return string.Equals(expected, licenseKey, StringComparison.OrdinalIgnoreCase);
    }

    public string ComputeLicenseKey(string hardwareId)
    {
        // Trimming makes " AB12 " and "AB12" yield the same key.
        var input = hardwareId.Trim() + StringTable.aZ();
        using var sha = SHA256.Create();
        var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(input));
        return Convert.ToHexString(hash);
    }
}
