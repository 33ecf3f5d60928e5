/*
 * Shows a read-only profile for one player. PlayerProfileView sets a PlayerProfileViewModel as its
 * DataContext. LoadAsync asks the injected PlayerProfileService for the profile, copies header
 * stats into the view model, refills the history and ticket collections, then raises change
 * notifications. Grid column headers are localized on Loaded and again on each language change
 * from the shared localization proxy, and the subscription is held only while the view is loaded.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GlobalPlayerProfile = global::GarriRo.Application.Services.PlayerProfile;
using Brush = System.Windows.Media.Brush;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Setting a scalar property raises no notification, so callers assign all values and then call
/// Refresh; the two collections notify on their own.
/// </summary>
public class PlayerProfileViewModel : INotifyPropertyChanged
{
    public string PlayerName { get; set; } = string.Empty;
    public string PlayerSubtitle { get; set; } = string.Empty;
    public int TournamentsPlayed { get; set; }
    public int Wins { get; set; }
    public double ItmPercent { get; set; }
    public double Roi { get; set; }
    public decimal TotalBuyIns { get; set; }
    public decimal NetProfit { get; set; }
    public ObservableCollection<TournamentPlayer> History { get; } = new();
    public ObservableCollection<SatelliteTicket> Tickets { get; } = new();

    public event PropertyChangedEventHandler? PropertyChanged;
    public void Refresh()
    {
        // Raises one notification for each of the eight scalar properties, so a new bindable
        // property must be added to this list to update on screen.
        foreach (var p in new[] { nameof(PlayerName), nameof(PlayerSubtitle), nameof(TournamentsPlayed), nameof(Wins), nameof(ItmPercent), nameof(Roi), nameof(TotalBuyIns), nameof(NetProfit) })
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p));
    }
}

public partial class PlayerProfileView : Window
{
    private readonly PlayerProfileService _service;
    private readonly ILocalizationService _loc;
    private readonly PlayerProfileViewModel _vm = new();

    public PlayerProfileView(PlayerProfileService service)
    {
        InitializeComponent();
        Presentation.Services.DarkTitleBar.Apply(this);
        _service = service;
        _loc = App.ServiceProvider.GetRequiredService<ILocalizationService>();
        DataContext = _vm;
        // Subscribing on Loaded and unsubscribing on Unloaded keeps the proxy from holding this
        // view after it leaves the visual tree.
        Loaded += (_, _) =>
        {
            ApplyLocalization();
            Presentation.Services.LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
        };
        Unloaded += (_, _) => Presentation.Services.LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
            Dispatcher.BeginInvoke(ApplyLocalization);
    }

    private void ApplyLocalization()
    {
        ColHistTournament.Header = _loc.T("playerProfile.col.tournament");
        ColHistPosition.Header   = _loc.T("playerProfile.col.position");
        ColHistWinnings.Header   = _loc.T("playerProfile.col.winnings");
        ColTktId.Header          = _loc.T("playerProfile.col.id");
        ColTktSatellite.Header   = _loc.T("playerProfile.col.satellite");
        ColTktValue.Header       = _loc.T("playerProfile.col.value");
        ColTktStatus.Header      = _loc.T("playerProfile.col.status");
        ColTktIssued.Header      = _loc.T("playerProfile.col.issuedAt");
    }

    /// <summary>
    /// The constructor loads nothing, so the caller must await this with a player id before the
    /// view shows data.
    /// </summary>
    public async Task LoadAsync(int playerId)
    {
        GlobalPlayerProfile profile = await _service.GetProfileAsync(playerId);
        // When no profile comes back, only the name is replaced by the not-found text, and the
        // other values and both lists keep whatever they held before.
        if (profile == null)
        {
            _vm.PlayerName = _loc.T("playerProfile.notFound");
            _vm.Refresh();
            return;
        }

        _vm.PlayerName        = profile.Player.FullName.ToUpperInvariant();
        // For example, Id 42 with nationality FR gives "P#42 • FR • " followed by the status.
        _vm.PlayerSubtitle    = $"P#{profile.Player.Id} • {profile.Player.Nationality} • {profile.Player.Status}";
        _vm.TournamentsPlayed = profile.Stats.TournamentsPlayed;
        _vm.Wins              = profile.Stats.Wins;
        _vm.ItmPercent        = profile.Stats.ItmPercent;
        _vm.Roi               = profile.Stats.Roi;
        _vm.TotalBuyIns       = profile.Stats.TotalBuyIns;
        _vm.NetProfit         = profile.Stats.NetProfit;
        // The existing collections are cleared and refilled instead of replaced, because History
        // and Tickets have no setter and bindings keep pointing at these instances.
        _vm.History.Clear();      foreach (TournamentPlayer h in profile.History) _vm.History.Add(h);
        _vm.Tickets.Clear();      foreach (SatelliteTicket t in profile.Tickets)  _vm.Tickets.Add(t);
        _vm.Refresh();
    }
}
