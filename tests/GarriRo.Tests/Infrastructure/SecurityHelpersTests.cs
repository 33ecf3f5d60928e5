/*
 * Three static helpers are checked in isolation with no setup: EmailValidator on edge cases of
 * shape and length, JwtDecoder on a hand-built token, and HardwareIdGenerator on format and
 * repeatability.
 */
using System.Text;
using GarriRo.Infrastructure.Security;

namespace GarriRo.Tests.Infrastructure;

/// <summary>E-mail check for licence activation, JWT claim decoding and the hardware id.</summary>
public class SecurityHelpersTests
{
    /// <summary>
    /// Surrounding whitespace is trimmed before checking, so the first case passes. Whitespace
    /// inside, a second '@', a dotless domain or a domain starting with '.' all fail.
    /// </summary>
    [Theory]
    [InlineData("  ann@example.com ", true)]
    [InlineData("   ", false)]
    [InlineData("ann@localhost", false)]
    [InlineData("ann@@example.com", false)]
    [InlineData("ann smith@example.com", false)]
    [InlineData("ann@.example.com", false)]
    [InlineData("ann@exam\tple.com", false)]
    public void Email_must_be_one_plain_local_at_dotted_domain(string email, bool valid) =>
        Assert.Equal(valid, EmailValidator.IsValid(email));

    [Fact]
    public void Email_longer_than_254_characters_is_refused()
    {
        var domain = "@example.com";
        // 242 'a's plus the 12-character domain make 254 characters, which is accepted; one more
        // makes 255, which is refused.
        Assert.True(EmailValidator.IsValid(new string('a', 254 - domain.Length) + domain));
        Assert.False(EmailValidator.IsValid(new string('a', 255 - domain.Length) + domain));
    }

    [Fact]
    public void Jwt_claims_are_read_from_unpadded_base64url_and_malformed_tokens_give_null()
    {
        // The club id makes both '_' and '-' in base64url, and the payload needs padding.
        var json = """{"sub":"u1","hwid":"HW","tier":"pro","role":"Manager","club_id":"??>>??~~","exp":1767225600,"iat":1767222000}""";
        // Standard base64 becomes base64url by dropping the '=' padding and replacing '+' with '-'
        // and '/' with '_'.
        var payload = Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        Assert.True(payload.Contains('_') && payload.Contains('-') && payload.Length % 4 != 0);

        // Only the payload matters here: a signature of "sig" still yields claims.
        var claims = JwtDecoder.TryDecode("eyJhbGciOiJIUzI1NiJ9." + payload + ".sig");

        Assert.NotNull(claims);
        Assert.Equal(("u1", "??>>??~~", true), (claims.Subject, claims.ClubId, claims.CanAccessClubAdminUi));
        // exp is read as Unix seconds.
        Assert.Equal(new DateTimeOffset(2026, 1, 1, 0, 0, 0, TimeSpan.Zero), claims.ExpiresAt);
        // A token needs three segments, a payload that decodes from base64url and JSON inside it;
        // each of these cases breaks one of those conditions.
        Assert.Null(JwtDecoder.TryDecode("only.two"));
        Assert.Null(JwtDecoder.TryDecode("a.!!!.c"));
        Assert.Null(JwtDecoder.TryDecode("a." + Convert.ToBase64String("not json"u8.ToArray()).TrimEnd('=') + ".c"));
    }

    [Fact]
    public void Hardware_id_is_a_stable_sha256_hex_string()
    {
        var id = HardwareIdGenerator.GetHardwareId();

        // 64 uppercase hex digits is the length of a 32-byte SHA-256 digest.
        Assert.Matches("^[0-9A-F]{64}$", id);
        Assert.Equal(id, HardwareIdGenerator.GetHardwareId());
    }
}
