/*
 * Shows a season picker and the standings grid for the chosen season, both filled from
 * SeasonStandingsService. On load, the season list is fetched and its first entry is selected.
 * Each selection change then fetches that season's standings and updates the empty hint and the
 * player-count footer. The _suppress flag mutes the selection handler while the combo's items are
 * replaced.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;

namespace GarriRo.Presentation.Views;

/// <summary>Vue du classement d’une saison.</summary>
public partial class SeasonStandingsView : UserControl
{
    private readonly SeasonStandingsService _standings;
    /// <summary>
    /// True only while SeasonCombo.ItemsSource is being replaced, so the selection change caused by
    /// rebinding does not start a standings load.
    /// </summary>
    private bool _suppress;

    public SeasonStandingsView()
    {
        InitializeComponent();
        _standings = App.ServiceProvider.GetRequiredService<SeasonStandingsService>();

        Loaded += async (_, _) => await LoadSeasonsAsync();
    }

    private async Task LoadSeasonsAsync()
    {
        try
        {
            var seasons = await _standings.GetSeasonsAsync();
            _suppress = true;
            SeasonCombo.ItemsSource = seasons;
            _suppress = false;

            // Selecting index 0 goes through the selection handler, which loads that season's
            // standings; with no seasons, the grid, hint and footer are reset here instead.
            if (seasons.Count > 0)
                SeasonCombo.SelectedIndex = 0;
            else
            {
                StandingsGrid.ItemsSource = null;
                EmptyHint.Visibility = Visibility.Visible;
                FooterText.Text = string.Empty;
            }
        }
        catch
        {
        }
    }

    private async Task LoadStandingsAsync(string? season)
    {
        if (string.IsNullOrWhiteSpace(season))
        {
            StandingsGrid.ItemsSource = null;
            return;
        }

        try
        {
            var standings = await _standings.GetStandingsAsync(season);
            StandingsGrid.ItemsSource = standings;

            EmptyHint.Visibility = standings.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
            // For example, 12 rows give "12 joueur(s) classé(s)"; an empty result leaves the
            // footer blank.
            FooterText.Text = standings.Count > 0
                ? $"{standings.Count} joueur(s) classé(s)"
                : string.Empty;
        }
        catch
        {
            StandingsGrid.ItemsSource = null;
        }
    }

    private async void SeasonCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (_suppress) return;
        await LoadStandingsAsync(SeasonCombo.SelectedItem as string);
    }

    private async void Refresh_Click(object sender, RoutedEventArgs e)
    {
        var current = SeasonCombo.SelectedItem as string;
        await LoadSeasonsAsync();
        // Reloading the seasons reselects the first one, so the earlier choice is restored only if
        // it still exists and differs, which starts a second standings load for it.
        if (current != null && SeasonCombo.Items.Contains(current) && !Equals(SeasonCombo.SelectedItem, current))
            SeasonCombo.SelectedItem = current;
    }
}
