using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Licensing;
using GarriRo.Application.Services;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;
using GarriRo.Presentation.Views;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Au démarrage : ramène les tournois Running/Paused dans l'état actif
/// (ActiveTournamentContext, MultiTournamentService, blinds, état de l'horloge).
/// Sans multi-table, seul le tournoi le plus récent est repris.
/// </summary>
internal static class LiveTournamentResume
{
    /// <summary>
    /// Callers run this once at startup; it resolves services itself, so it needs no constructor
    /// dependencies.
    /// </summary>
    public static async Task ResumeAsync(IServiceProvider sp)
    {
        var tournaments = sp.GetRequiredService<ITournamentService>();
        // Newest first, so that Take(1) below keeps the most recently updated tournament.
        var candidates = (await tournaments.GetAllAsync()).Where(t => t.Status is TournamentStatus.Running or TournamentStatus.Paused)
            .OrderByDescending(t => t.UpdatedAt).ToList();
        if (candidates.Count == 0) return;

        var entitlements = sp.GetService<IEntitlementService>();
        // With no entitlement service registered, every candidate is resumed; only an explicit
        // lack of MultiTable trims the list to one.
        if (entitlements is not null && !entitlements.Has(Feature.MultiTournament))
            candidates = candidates.Take(1).ToList();

        var active = sp.GetRequiredService<ActiveTournamentContext>();
        var multi = sp.GetRequiredService<MultiTournamentService>();
        var blinds = sp.GetRequiredService<IBlindService>();
        var clock = sp.GetRequiredService<IClockService>();
        var recorder = sp.GetService<ClockStateRecorder>();

        // Oldest first, so the newest tournament is set active last and stays the active one.
        foreach (var candidate in Enumerable.Reverse(candidates))
        {
            // Reloads by id because the list entries may not carry full detail; a tournament
            // deleted in between is skipped.
            var tournament = await tournaments.GetByIdAsync(candidate.Id);
            if (tournament is null) continue;
            active.SetActive(tournament);
            multi.Register(tournament);
            multi.Switch(tournament.Id);
            if (await LoadLevelsAsync(blinds, clock, tournament) && recorder is not null)
                await recorder.RestoreAsync(tournament.Id, tournamentInProgress: true);
        }
    }

    /// <summary>
    /// Loads the tournament's blind template into the clock; false when it has none or the
    /// template has no level. Levels are sorted by LevelNumber, so the clock always gets them in
    /// ascending order.
    /// </summary>
    public static async Task<bool> LoadLevelsAsync(IBlindService blinds, IClockService clock, Domain.Entities.Tournament tournament)
    {
        if (tournament.BlindTemplateId is not int templateId) return false;
        var template = await blinds.GetTemplateByIdAsync(templateId);
        if (template?.Levels is not { Count: > 0 }) return false;
        clock.LoadIfChanged(template.Id, template.Levels.OrderBy(l => l.LevelNumber).ToList());
        return true;
    }
}
