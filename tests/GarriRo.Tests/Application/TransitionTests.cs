/*
 * Checks which status changes TournamentValidation.ValidateTransition allows toward Cancelled and
 * Archived. Each case builds a Tournament in the starting status and reads IsSuccess from the
 * result.
 */
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Tests.Application;

public class TransitionTests
{
    [Fact]
    public void A_tournament_can_be_cancelled_until_it_is_finished_or_already_cancelled()
    {
        var validation = new TournamentValidation();
        bool CanCancel(TournamentStatus from) =>
            validation.ValidateTransition(new Tournament { Status = from }, TournamentStatus.Cancelled).IsSuccess;

        Assert.True(CanCancel(TournamentStatus.Created));
        Assert.True(CanCancel(TournamentStatus.Running));
        Assert.True(CanCancel(TournamentStatus.Paused));
        // Finished and Cancelled are end states for cancellation; every earlier status may still
        // be cancelled.
        Assert.False(CanCancel(TournamentStatus.Finished));
        Assert.False(CanCancel(TournamentStatus.Cancelled));
    }

    [Fact]
    public void A_finished_tournament_can_be_archived_but_not_a_running_one()
    {
        var validation = new TournamentValidation();
        bool CanArchive(TournamentStatus from) =>
            validation.ValidateTransition(new Tournament { Status = from }, TournamentStatus.Archived).IsSuccess;

        Assert.True(CanArchive(TournamentStatus.Finished));
        // Archiving is refused while the tournament is still running.
        Assert.False(CanArchive(TournamentStatus.Running));
    }
}
