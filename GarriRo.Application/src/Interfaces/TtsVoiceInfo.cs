/*
 * Immutable record describing a text-to-speech voice by name, display name, gender and culture.
 */
namespace GarriRo.Application.Interfaces;

public sealed record TtsVoiceInfo(string Name, string DisplayName, string Gender, string Culture);
