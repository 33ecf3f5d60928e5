/*
 * Shows the tournaments held by the multi-tournament service as a bound list and marks the one
 * currently displayed. The control builds its view-model rows from the service's Active
 * collection. It rebuilds them entirely whenever the switcher changes the display, a tournament is
 * registered or unregistered, or the language changes. Row subtitles and the current-tournament
 * label are localized text, which is why a language change forces a rebuild. A demo button
 * registers sample tournaments, and a switch button moves the display to the next tournament.
 */
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;
using GarriRo.Domain.Enums;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarriRo.Domain.Entities;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

// ViewModel
public class MultiTournamentVm : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;
    /// <summary>
    /// CurrentLabel has a plain setter, so a caller must call Refresh after assigning it for
    /// bindings to see the new text; the collection raises its own change events.
    /// </summary>
    public void Refresh() => PropertyChanged?.Invoke(this, new(nameof(CurrentLabel)));
    public ObservableCollection<TournamentRow> Tournaments { get; } = new();
    public string CurrentLabel { get; set; } = "(aucun)";
}

public class TournamentRow : INotifyPropertyChanged
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public string Status { get; set; } = string.Empty;
    public string Subtitle { get; set; } = string.Empty;
    private bool _isCurrent;
    /// <summary>
    /// Only IsCurrent notifies; the other row properties are set once, when RefreshList creates the
    /// row.
    /// </summary>
    public bool IsCurrent
    {
        get => _isCurrent;
        set { _isCurrent = value; OnChanged(); }
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    private void OnChanged([CallerMemberName] string? n = null)
        => PropertyChanged?.Invoke(this, new(n));
}

/// <summary>
/// Dashboard multi-tournaments : affiche les tournois actifs et permet de
/// basculer l'affichage principal via un bouton.
/// </summary>
public partial class MultiTournamentDashboard : UserControl
{
    private readonly MultiTournamentVm _vm = new();
    private readonly MultiTournamentService _multi;
    private readonly TournamentSwitchService _switcher;
    private readonly ILocalizationService _loc;

    public MultiTournamentDashboard()
    {
        InitializeComponent();
        var sp = App.ServiceProvider;
        _multi = sp.GetRequiredService<MultiTournamentService>();
        _switcher = sp.GetRequiredService<TournamentSwitchService>();
        _loc = sp.GetRequiredService<ILocalizationService>();
        DataContext = _vm;

        // Each of these three events triggers a full rebuild of the rows.
        _switcher.DisplayChanged += (_, _) => RefreshList();
        _multi.TournamentRegistered += (_, _) => RefreshList();
        _multi.TournamentUnregistered += (_, _) => RefreshList();

        // Subscribe to language changes for reactive text updates
        Loaded += (_, _) =>
        {
            // Hooked on Loaded and removed on Unloaded, so the shared proxy references this
            // control only while it is loaded.
            LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
        };
        Unloaded += (_, _) =>
        {
            LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        };

        RefreshList();
    }

    /// <summary>
    /// Re-runs the display formatting when the language changes.
    /// </summary>
    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // "Item[]" is the name raised for indexer bindings, so a change to any translated string
        // or to the language rebuilds the list; other property changes are ignored.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
        {
            // BeginInvoke queues the rebuild on the control's dispatcher instead of running it
            // inside the proxy's notification.
            Dispatcher.BeginInvoke(RefreshList);
        }
    }

    private void RefreshList()
    {
        // Rows are cleared and recreated rather than updated, so IsCurrent is recomputed for every
        // tournament against CurrentTournamentId.
        _vm.Tournaments.Clear();
        foreach (var t in _multi.Active)
        {
            _vm.Tournaments.Add(new TournamentRow
            {
                Id = t.Id,
                Name = t.Name,
                Status = t.Status.ToString(),
                Subtitle = _loc.T("multiTournament.row.subtitle",
                    t.Format.ToString(),
                    MoneyFormat.Euros(t.BuyInAmount),
                    t.MaxPlayers),
                IsCurrent = t.Id == _multi.CurrentTournamentId
            });
        }
        var cur = _multi.Current;
        // With no current tournament, the label falls back to the no-active text.
        _vm.CurrentLabel = cur is not null
            ? _loc.T("multiTournament.currentLabel", cur.Name)
            : _loc.T("multiTournament.noActive");
        _vm.Refresh();
    }

    /// <summary>Bouton de test : crée 3 tournois fictifs pour démo.</summary>
    private void LoadDemo_Click(object sender, RoutedEventArgs e)
    {
        // Creates ids 1001 to 1003, with buy-ins of 50, 100 and 150 and max players of 60, 70 and
        // 80.
        for (int i = 1; i <= 3; i++)
        {
            _multi.Register(new Tournament
            {
                Id = 1000 + i,
                Name = _loc.T("multiTournament.demoName", i),
                Status = TournamentStatus.Created,
                Format = TournamentFormat.Freezeout,
                BuyInAmount = 50 * i,
                MaxPlayers = 50 + i * 10
            });
        }
        // Rebuilds explicitly once all three are registered.
        RefreshList();
    }

    /// <summary>
    /// No rebuild happens here; the list updates through the DisplayChanged handler when the
    /// switcher raises that event.
    /// </summary>
    private void Switch_Click(object sender, RoutedEventArgs e)
        => _switcher.SwitchToNext();
}
