/*
 * Lists satellite settings, and the tickets of the selected satellite, for a bound view, and can
 * create a demo satellite. Setting Selected starts a ticket reload in the background.
 * _ticketLoadVersion numbers those reloads so that one finishing late adds nothing. The background
 * reload and demo creation put their errors into Message. LoadAsync and LoadTicketsAsync called
 * directly let exceptions reach the caller.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Presentation.ViewModels;

public class SatelliteViewModel : System.ComponentModel.INotifyPropertyChanged
{
    private readonly ISatelliteService _service;
    /// <summary>The tournament that opened the view; a satellite created here is that tournament.</summary>
    private readonly int _tournamentId;
    private SatelliteSettings? _selected;
    private string _message = string.Empty;
    /// <summary>
    /// Incremented by every LoadTicketsAsync call. A call adds its tickets only if its number is
    /// still the latest once the service has answered.
    /// </summary>
    private int _ticketLoadVersion;

    public SatelliteViewModel(ISatelliteService service, int tournamentId)
    {
        _service = service;
        _tournamentId = tournamentId;
        Satellites = new ObservableCollection<SatelliteSettings>();
        Tickets = new ObservableCollection<SatelliteTicket>();
    }

    public ObservableCollection<SatelliteSettings> Satellites { get; }
    public ObservableCollection<SatelliteTicket> Tickets { get; }

    public SatelliteSettings? Selected
    {
        get => _selected;
        set
        {
            _selected = value;
            OnChanged();
            // The reload is started without being awaited; its errors are shown in Message and
            // only the latest reload fills Tickets.
            _ = LoadTicketsForSelectionAsync();
        }
    }
    public string Message
    {
        get => _message;
        set
        {
            _message = value;
            OnChanged();
        }
    }

    public async Task LoadAsync()
    {
        var list = await _service.GetAllAsync();
        // Satellites is cleared only after the service returns, so a failed call leaves the
        // previous list in place.
        Satellites.Clear();
        foreach (var s in list) Satellites.Add(s);
    }

    public async Task LoadTicketsAsync()
    {
        // Example: selecting A starts call 1, then selecting B starts call 2 before call 1
        // returns. When call 1's results arrive, 1 differs from 2, so they are dropped.
        var version = ++_ticketLoadVersion;
        // Clearing comes before the null check, so deselecting empties Tickets.
        Tickets.Clear();
        if (Selected == null) return;
        var tickets = await _service.GetTicketsBySatelliteAsync(Selected.Id);
        if (version != _ticketLoadVersion) return;
        foreach (var t in tickets) Tickets.Add(t);
    }

    private async Task LoadTicketsForSelectionAsync()
    {
        // This wrapper exists because the Selected setter does not await the reload. Without the
        // catch, a failure would go unobserved.
        try { await LoadTicketsAsync(); }
        catch(System.Exception ex) { Message = $"Erreur : {ex.Message}"; }
    }

    public async Task CreateDemoSatelliteAsync()
    {
        try
        {
            // The demo satellite is the tournament that opened the view and offers 5 tickets worth
            // 10000 each.
            var sat = await _service.CreateSatelliteAsync(new SatelliteSettings
                                                          {
                                                              SatelliteTournamentId = _tournamentId,
                                                              Type = SatelliteType.External,
                                                              ExternalParentName = "WSOP Main Event",
                                                              TicketValue = 10000m,
                                                              TicketCount = 5,
                                                              AllowMultipleTicketsPerPlayer = false,
                                                              AutoTransferQualifiers = false
                                                          });
            // The created satellite is appended locally instead of reloading the list from the
            // service.
            Satellites.Add(sat);
            Message = $"Satellite démo créé : {sat.ExternalParentName}";
        }
        catch(System.Exception ex) { Message = $"Erreur : {ex.Message}"; }
    }

    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
    private void OnChanged([System.Runtime.CompilerServices.CallerMemberName] string? n = null) =>
        PropertyChanged?.Invoke(this, new(n));
}
