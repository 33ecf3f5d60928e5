/*
 * Checks that AutoSaveService.Serialize writes a tournament's own fields to JSON. The
 * back-reference from each TournamentPlayer to its Tournament must come out as null, so the object
 * cycle is cut instead of recursing.
 */
using System.Text.Json;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;

namespace GarriRo.Tests.Application;

public class SnapshotDataTests
{
    [Fact]
    public void Tournament_snapshot_data_holds_the_tournament_and_leaves_cycles_out()
    {
        var t = new Tournament { Id = 7, Name = "Friday" };
        t.TournamentPlayers.Add(new TournamentPlayer { TournamentId = 7, PlayerId = 3, Tournament = t });

        using var doc = JsonDocument.Parse(AutoSaveService.Serialize(t));

        Assert.Equal("Friday", doc.RootElement.GetProperty("Name").GetString());
        var entry = doc.RootElement.GetProperty("TournamentPlayers")[0];
        Assert.Equal(3, entry.GetProperty("PlayerId").GetInt32());
        // The entry keeps its own PlayerId but writes its Tournament link as JSON null.
        Assert.Equal(JsonValueKind.Null, entry.GetProperty("Tournament").ValueKind);
    }
}
