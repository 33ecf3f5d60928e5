/*
 * Builds a machine fingerprint by joining machine name, OS version string, processor count and
 * user name with "|" and hashing the result with SHA-256, giving 64 uppercase hex characters;
 * changing any part changes the ID.
 */
using System.Security.Cryptography;
using System.Text;

namespace GarriRo.Infrastructure.Security;

public static class HardwareIdGenerator
{
    public static string GetHardwareId()
    {
        var components = string.Join("|", [
            Environment.MachineName,
            Environment.OSVersion.VersionString,
            Environment.ProcessorCount,
            Environment.UserName
        ]);
        
        var bytes = Encoding.UTF8.GetBytes(components);
        using var sha256 = SHA256.Create();
        return Convert.ToHexString(sha256.ComputeHash(bytes));
    }
}
