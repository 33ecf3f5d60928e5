using System;
using System.Collections.Generic;
using System.Linq;
using GarriRo.Application.Interfaces;

namespace GarriRo.Application.Services;

/// <summary>
/// Calculadora pura de reparto de fichas de una retirada. Sin dependencias de BD.
///
/// Algoritmo por jugador:
///  1) valorTotal = fichasRetiradas * valorHuecoQuitado.
///  2) directa = valorTotal / valorHuecoProximo (integer div).
///  3) sobrante = valorTotal % valorHuecoProximo.
///  4) carreras = sobrante / valorHuecoQuitado.
///
/// En conjunto:
///  - fichasCarrera = suma(sobrante) / valorHuecoProximo, repartidas por turnos entre los
///    jugadores con carreras > 0 (primero los que tienen más carreras, después por id de jugador).
/// </summary>
public sealed class ChipRaceCalculator : IChipRaceCalculator
{
    /// <summary>
    /// Splits one denomination's removal across players. An empty entries list yields zero totals
    /// and no race chips. Integer products are unchecked, so large chip counts can wrap.
    /// </summary>
    public ChipRaceResult Compute(
        IReadOnlyList<ChipRaceEntry> entries,
        int removedDenominationValue,
        int newLowestDenominationValue)
    {
        if (entries is null) throw new ArgumentNullException(nameof(entries));
        if (removedDenominationValue <= 0) throw new ArgumentOutOfRangeException(nameof(removedDenominationValue));
        if (newLowestDenominationValue <= 0) throw new ArgumentOutOfRangeException(nameof(newLowestDenominationValue));
        // Requiring next > quit keeps the division and modulo meaningful and makes raceEntries
        // non-negative and smaller than next / quit.
        if (newLowestDenominationValue <= removedDenominationValue)
        {
            throw new ArgumentException(
                "La siguiente denominación debe tener un valor superior a la huella retirada.",
                nameof(newLowestDenominationValue));
        }

        int quit = removedDenominationValue;
        int next = newLowestDenominationValue;

        // Cálculo por jugador:
        //   totalJugadorValor = fichasJugador * quit                (valor huella retirada del jugador)
        //   directa_jug = totalJugadorValor / next                  (cuánto va directo)
        //   sobrante_jug = totalJugadorValor % next                 (lo que no completa)
        //   carreras_jug = sobrante_jug / quit                      (entradas posibles)

        var perPlayer = entries
            .Select(e =>
            {
                // Example: quit 5, next 25, 7 chips gives 35 in value, 1 direct chip, leftover 10,
                // and 2 race entries.
                int totalPlayerValue = e.RemovedChipCount * quit;
                int direct = totalPlayerValue / next;
                int leftover = totalPlayerValue % next;
                int raceEntries = leftover / quit;
                return new { Entry = e, TotalValue = totalPlayerValue, Direct = direct, LeftoverValue = leftover, RaceEntries = raceEntries };
            })
            .ToList();

        // Race chips come from the pooled leftovers, not from each player. For example, leftovers
        // 10, 10 and 5 sum to 25, which gives 1 race chip at next = 25.
        int raceChipsTotal = perPlayer.Sum(d => d.LeftoverValue) / next;
        int totalValue = perPlayer.Sum(d => d.TotalValue);
        // distributedValue can be below totalValue. The pooled remainder that does not reach one
        // next chip is not given to anyone.
        int distributedValue = perPlayer.Sum(d => d.Direct * next) + raceChipsTotal * next;

        // Reparto de carreras: ronda entre jugadores con > 0 carreras.
        var raceCandidates = perPlayer
            .Where(p => p.RaceEntries > 0)
            .OrderByDescending(p => p.RaceEntries)
            .ThenBy(p => p.Entry.PlayerId)
            .Select(p => new { PlayerId = p.Entry.PlayerId, RaceEntries = p.RaceEntries, RoundRobin = 0 })
            .ToList();

        var roundRobinShare = new Dictionary<int, int>();
        foreach (var c in raceCandidates) roundRobinShare[c.PlayerId] = 0;

        int remaining = raceChipsTotal;
        int idx = 0;
        // One chip goes to each candidate in turn. The cycle repeats when race chips outnumber
        // candidates, and a player's share is never capped by their raceEntries.
        while (remaining > 0 && raceCandidates.Count > 0)
        {
            var c = raceCandidates[idx % raceCandidates.Count];
            roundRobinShare[c.PlayerId]++;
            remaining--;
            idx++;
        }

        var playerResults = perPlayer
            .Select(p =>
            {
                // Players with no race entries are missing from the dictionary, so roundRobinChips falls back
                // to 0.
                roundRobinShare.TryGetValue(p.Entry.PlayerId, out var roundRobinChips);
                return new ChipRacePlayerResult(
                    p.Entry.PlayerId,
                    p.Entry.PlayerName,
                    p.Entry.RemovedChipCount,
                    p.Direct,
                    p.RaceEntries,
                    roundRobinChips);
            })
            .ToList();

        return new ChipRaceResult(
            quit, next,
            playerResults,
            raceChipsTotal,
            totalValue,
            distributedValue);
    }
}
