using System.Windows.Controls;
using GarriRo.Presentation.Views;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Shows the views of the main window's frame by the names the menu and the views navigate to.
/// </summary>
public sealed class NavigationService : INavigationService
{
    private static readonly Dictionary<string, Type> Views = new(StringComparer.Ordinal)
    {
        ["DashboardView"] = typeof(DashboardView),
        ["PlayersView"] = typeof(PlayersView),
        ["TournamentsView"] = typeof(TournamentListView),
        ["TournamentListView"] = typeof(TournamentListView),
        ["BountiesView"] = typeof(PKOView),
        ["StatsView"] = typeof(StatisticsView),
        ["StandingsView"] = typeof(SeasonStandingsView),
        ["MyClubView"] = typeof(MyClubView),
        ["SettingsView"] = typeof(SettingsView),
        ["ClockControlPanel"] = typeof(ClockControlPanel),
        ["TableManagementView"] = typeof(TableManagementView),
        ["PresetsView"] = typeof(PresetsView),
        ["BlindStructureView"] = typeof(BlindStructureView),
        ["ClockLayoutEditorView"] = typeof(ClockLayoutEditorView),
        ["SpaceKoMediaManagerView"] = typeof(SpaceKoMediaManagerView),
    };

    private readonly Frame _frame;
    public NavigationService(Frame contentFrame, IServiceProvider sp)
    {
        _frame = contentFrame;
    }

    public bool CanGoBack => _frame.CanGoBack;

    /// <summary>An unknown name is refused, so a typo in a tag shows up at once.</summary>
    public void Navigate(string viewName)
    {
        if (!Views.TryGetValue(viewName, out var type))
            throw new ArgumentException($"No view is named '{viewName}'.", nameof(viewName));
        Navigate(type);
    }

    public void Navigate(Type viewType) => _frame.Navigate(Activator.CreateInstance(viewType));

    public void GoBack()
    {
        if (_frame.CanGoBack) _frame.GoBack();
    }
}
