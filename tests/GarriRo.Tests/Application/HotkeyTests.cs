/*
 * Checks the default hotkey map from HotkeyDefaults against the conflict detector and the
 * dispatcher that turns a pressed chord into an action.
 */
using GarriRo.Application.Services;
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Tests.Application;

public class HotkeyTests
{
    [Fact]
    public void Conflicts_are_pairs_sharing_a_non_empty_chord()
    {
        var map = HotkeyDefaults.Create();
        Assert.Empty(HotkeyConflictDetector.Find(map));

        // Plain Space is also StartStop's default. Two cleared bindings are equal to each other
        // but must not count as a conflict.
        map[HotkeyAction.OpenDisplay] = new HotkeyBinding("Space", false, false, false);
        map[HotkeyAction.NextLevel] = new HotkeyBinding();
        map[HotkeyAction.PrevLevel] = new HotkeyBinding();

        var conflict = Assert.Single(HotkeyConflictDetector.Find(map));
        Assert.Equal((HotkeyAction.StartStop, HotkeyAction.OpenDisplay), (conflict.A, conflict.B));
    }

    [Fact]
    public void A_chord_finds_its_action_only_with_the_same_modifiers()
    {
        var map = HotkeyDefaults.Create();
        map[HotkeyAction.OpenDisplay] = new HotkeyBinding();

        // Right with the first modifier flag finds NextLevel. Plain Right finds nothing, and an
        // empty chord never matches even though OpenDisplay is bound to one.
        Assert.Equal(HotkeyAction.NextLevel, HotkeyDispatcher.FindAction(map, new HotkeyBinding("Right", true, false, false)));
        Assert.Null(HotkeyDispatcher.FindAction(map, new HotkeyBinding("Right", false, false, false)));
        Assert.Null(HotkeyDispatcher.FindAction(map, new HotkeyBinding()));
    }
}
