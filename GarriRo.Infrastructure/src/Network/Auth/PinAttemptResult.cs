namespace GarriRo.Infrastructure.Network.Auth;

/// <summary>Result of a PIN verification attempt.</summary>
public enum PinAttemptResult { Success, InvalidPin, RateLimited, NoPinConfigured, Expired }
