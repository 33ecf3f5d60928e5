using System;
using System.Collections.Generic;

namespace GarriRo.Application.Contracts.GarriRoApi;




/// <summary>
/// Réponse brute d'inscription
/// </summary>
public sealed record TournamentRegistration(
	string Id,
	string PublishedTournamentId,
	string FirstName,
	string LastName,
	string Email,
	string Phone,
	string Status,
	string ModeratedByLicense,
	DateTimeOffset? ModeratedAt,
	string ModerationReason,
	DateTimeOffset RegisteredAt,
	DateTimeOffset UpdatedAt)
{
	/// <summary>
	/// Nom complet du joueur inscrit
	/// </summary>
	public string FullName =>
		$"{FirstName} {LastName}";
}

/// <summary>
/// Réponse 
/// </summary>
public sealed record TournamentRegistrationListResponse(
	IReadOnlyList<TournamentRegistration> Registrations,
	int Limit,
	int Offset);

/// <summary>
/// Demande de modération
/// </summary>
public sealed record ModerationRequest(string Reason);

/// <summary>
/// Requête d'activité\désactivation des inscription en ligne d'une épreuve
/// </summary>
public sealed record SetOnlineRegistrationsRequest( bool Enabled );

/// <summary>
/// Système de point utilisé.
/// </summary>
public sealed record PointScheme(
	string ClubId,
	string Name,
	string Type,
	System.Text.Json.JsonElement Params,
	DateTimeOffset UpdatedAt);

/// <summary>
/// Requête pour mettre à jour le système de points
/// </summary>
public sealed record UpsertPointSchemeRequest(
	string Name,
	string Type,
	System.Text.Json.JsonElement Params);
