/*
 * Sign-in credentials, a username and a password, as an immutable record.
 */
namespace GarriRo.Application.Contracts;

public sealed record PokAuthSignInRequest(string Username, string Password);
