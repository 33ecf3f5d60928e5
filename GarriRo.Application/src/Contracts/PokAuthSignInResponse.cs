/*
 * Sign-in result carrying a single token string.
 */
namespace GarriRo.Application.Contracts;

public sealed record PokAuthSignInResponse(string Token);
