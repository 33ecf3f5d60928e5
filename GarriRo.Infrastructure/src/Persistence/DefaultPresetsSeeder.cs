/*
 * Adds a fixed set of seven tournament presets, each linked by name to a blind template that is
 * already stored. SeedAsync first loads existing preset names and all blind templates. It then
 * builds the presets, adds only those whose name is not yet present, and saves once. Blind
 * templates must be seeded before this runs, because a template name that isn't found leaves
 * BlindTemplateId null instead of failing. Running it again adds nothing for names already
 * present, and edits to a preset's values here never update rows that were saved before.
 */
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using Microsoft.EntityFrameworkCore;

namespace GarriRo.Infrastructure.Persistence;

/// <summary>
/// Seeds 7 default tournament presets based on poker club archetypes.
/// Idempotent: presets whose name already exists are skipped.
/// </summary>
public static class DefaultPresetsSeeder
{
    /// <summary>
    /// Both queries complete before any preset is added, so the name check sees only rows saved
    /// earlier and not presets tracked in this call.
    /// </summary>
    public static async Task SeedAsync(GarriRoDbContext ctx)
    {
        // Idempotent: load existing names first
        var existingNames = await ctx.TournamentPresets
            .Select(p => p.Name)
            .ToListAsync();

        // Look up built-in blind template IDs by name
        var templates = await ctx.BlindTemplates
            .ToListAsync();

        // Searches the in-memory list with an exact, case-sensitive name match. A missing name
        // gives null, and duplicate names resolve to whichever template loaded first. Several
        // presets share a template: "Estival Caldaren" backs presets 3 and 6, and "Turbo Welnoza"
        // backs presets 1 and 7.
        int? TemplateId(string name) =>
            templates.FirstOrDefault(t => t.Name == name)?.Id;

        // --- Presets ---
        var presets = new[]
        {
            // 1. Turbo Rakeback — Welnoza Poker Genève — 10 000 PpGR
            new TournamentPreset
            {
                // Every preset uses SeparateFees with the amount and fees kept apart, for example
                // 18 plus 2 here. LateRegEnabled is true for all of them, and only the Rebuy
                // preset sets MaxRebuys, to 3.
                Name           = "Turbo Rakeback",
                Description    = "Welnoza Poker Genève — Turbo rapide, 10 000 PpGR",
                Format         = TournamentFormat.Freezeout,
                BuyInType      = BuyInType.SeparateFees,
                BuyInAmount    = 18m,
                BuyInFees      = 2m,
                MaxPlayers     = 200,
                PlayersPerTable = 9,
                StartingStack  = 15_000,
                LateRegEnabled = true,
                LateRegUntilLevel = 6,
                BlindTemplateId   = TemplateId("Turbo Welnoza"),
            },

            // 2. Ante Jump — Welnoza Poker Genève — 100 000 PpGR
            new TournamentPreset
            {
                Name           = "Ante Jump",
                Description    = "Welnoza Poker Genève — Ante Jump, 100 000 PpGR",
                Format         = TournamentFormat.DeepStack,
                BuyInType      = BuyInType.SeparateFees,
                BuyInAmount    = 91m,
                BuyInFees      = 9m,
                MaxPlayers     = 500,
                PlayersPerTable = 9,
                StartingStack  = 25_000,
                LateRegEnabled = true,
                LateRegUntilLevel = 8,
                BlindTemplateId   = TemplateId("Ante Jump Welnoza"),
            },

            // 3. Estival Lausannois 200 — Grand Hôtel de Caldaren — 20 000 PpGR
            new TournamentPreset
            {
                Name           = "Estival Lausannois 200",
                Description    = "Grand Hôtel de Caldaren — Estival 200, 20 000 PpGR",
                Format         = TournamentFormat.None,
                BuyInType      = BuyInType.SeparateFees,
                BuyInAmount    = 45m,
                BuyInFees      = 5m,
                MaxPlayers     = 300,
                PlayersPerTable = 9,
                StartingStack  = 10_000,
                LateRegEnabled = true,
                LateRegUntilLevel = 7,
                BlindTemplateId   = TemplateId("Estival Caldaren"),
            },

            // 4. Flat Rebuy — Joker Arena Lausanne — REBUYS illimités
            new TournamentPreset
            {
                Name           = "Flat Rebuy",
                Description    = "Joker Arena Lausanne — Flat Rebuy, rebuys illimités",
                Format         = TournamentFormat.Rebuy,
                BuyInType      = BuyInType.SeparateFees,
                BuyInAmount    = 9m,
                BuyInFees      = 1m,
                MaxPlayers     = 100,
                PlayersPerTable = 6,
                StartingStack  = 5_000,
                LateRegEnabled = true,
                LateRegUntilLevel = 4,
                MaxRebuys      = 3,
                BlindTemplateId   = TemplateId("Flat Rebuy Joker"),
            },

            // 5. Welnoza Classique 100 000 — Welnoza Poker Genève — 50 000 PpGR
            new TournamentPreset
            {
                Name           = "Welnoza Classique",
                Description    = "Welnoza Poker Genève — Classique 100 000 PpGR",
                Format         = TournamentFormat.DeepStack,
                BuyInType      = BuyInType.SeparateFees,
                BuyInAmount    = 180m,
                BuyInFees      = 20m,
                MaxPlayers     = 150,
                PlayersPerTable = 9,
                StartingStack  = 30_000,
                LateRegEnabled = true,
                LateRegUntilLevel = 10,
                BlindTemplateId   = TemplateId("Classique Welnoza"),
            },

            // 6. Welnoza Mini 50 000 — Welnoza Poker Genève — 20 000 PpGR
            new TournamentPreset
            {
                Name           = "Welnoza Mini",
                Description    = "Welnoza Poker Genève — Mini 50 000 PpGR",
                Format         = TournamentFormat.None,
                BuyInType      = BuyInType.SeparateFees,
                BuyInAmount    = 9m,
                BuyInFees      = 1m,
                MaxPlayers     = 100,
                PlayersPerTable = 9,
                StartingStack  = 10_000,
                LateRegEnabled = true,
                LateRegUntilLevel = 5,
                BlindTemplateId   = TemplateId("Estival Caldaren"),
            },

            // 7. Hebdo Joker Lausanne — 50% PpGR / 50% Bounty
            new TournamentPreset
            {
                Name           = "Hebdo Joker Lausanne",
                Description    = "Joker Arena Lausanne — Hebdo, 50% PpGR + 50% Bounty",
                Format         = TournamentFormat.FixedKO,
                BuyInType      = BuyInType.SeparateFees,
                BuyInAmount    = 8m,
                BuyInFees      = 2m,
                MaxPlayers     = 80,
                PlayersPerTable = 9,
                StartingStack  = 10_000,
                LateRegEnabled = true,
                LateRegUntilLevel = 5,
                BlindTemplateId   = TemplateId("Turbo Welnoza"),
            },
        };

        foreach (var preset in presets)
        {
            // Uses an exact string match on Name, so renaming a preset here inserts a new row and
            // leaves the old one unchanged.
            if (!existingNames.Contains(preset.Name))
            {
                // Only tracked at this point; nothing reaches the database until SaveChangesAsync.
                ctx.TournamentPresets.Add(preset);
            }
        }

        // A single save covers every added preset. It is still called when nothing was added, in
        // which case it writes nothing.
        await ctx.SaveChangesAsync();
    }
}
