/*
 * Encrypts secrets with Windows DPAPI in current-user scope plus fixed entropy and returns Base64,
 * so the result can be stored as text; Unprotect reverses both steps.
 */
using System.Security.Cryptography;
using System.Text;
using GarriRo.Application.Interfaces;

namespace GarriRo.Infrastructure.Security;

// User-scoped DPAPI: a protected token only decrypts for the same Windows
// user on the same machine.
[System.Runtime.Versioning.SupportedOSPlatform("windows")]
public class DpapiSecretProtector : ISecretProtector
{
    /// <summary>
    /// Both methods must use identical entropy; changing these bytes makes every previously stored
    /// value fail to decrypt.
    /// </summary>
    private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("PokerClock.Pcvault.Secrets.v1");

    public string Protect(string clearText)
    {
        // Empty input maps to empty output in both directions, so an unset secret round-trips
        // without calling DPAPI.
        if (string.IsNullOrEmpty(clearText)) return string.Empty;
        var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(clearText), Entropy, DataProtectionScope.CurrentUser);
        return Convert.ToBase64String(data);
    }

    public string Unprotect(string cipherText)
    {
        if (string.IsNullOrEmpty(cipherText)) return string.Empty;
        // Input that is not Base64 throws FormatException, and data protected for another user or
        // with other entropy throws from DPAPI.
        var data = ProtectedData.Unprotect(Convert.FromBase64String(cipherText), Entropy, DataProtectionScope.CurrentUser);
        return Encoding.UTF8.GetString(data);
    }
}
