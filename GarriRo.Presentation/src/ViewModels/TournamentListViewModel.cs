/*
 * Keeps a bindable list of tournaments and runs lifecycle commands on them through the tournament
 * service. Each command awaits its service call and then reloads the whole list, so the exposed
 * list always comes from the service rather than from local edits. A reload replaces the list
 * instance and raises a single Tournaments change notification. If a command throws, the reload is
 * skipped and the exception reaches the caller.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Presentation.ViewModels;

public class TournamentListViewModel : INotifyPropertyChanged
{
    private readonly ITournamentService _tournamentService;
    /// <summary>
    /// Replaced wholesale by LoadAsync, never mutated in place. It stays empty until the first
    /// load.
    /// </summary>
    private List<Tournament> _tournaments = new();
    private string _statusMessage = string.Empty;

    /// <summary>
    /// Returns the current instance. A caller holding an earlier reference keeps the old snapshot
    /// after a reload.
    /// </summary>
    public IReadOnlyList<Tournament> Tournaments => _tournaments;

    public string StatusMessage
    {
        get => _statusMessage;
        set
        {
            // Assigning the same text raises no notification.
            if (_statusMessage != value)
            {
                _statusMessage = value;
                NotifyPropertyChanged();
            }
        }
    }

    public TournamentListViewModel(ITournamentService tournamentService)
    {
        _tournamentService = tournamentService;
    }

    public async Task LoadAsync(CancellationToken cancellationToken = default)
    {
        // The notification fires only after the awaited call returns. If the call throws, the
        // previous list stays in place and no event is raised.
        _tournaments = await _tournamentService.GetAllAsync(cancellationToken);
        NotifyPropertyChanged(nameof(Tournaments));
    }

    public async Task StartAsync(int id, CancellationToken cancellationToken = default)
    {
        // The reload runs only after the service call completes. A failure skips the refresh and
        // propagates, and the other command methods follow the same pattern.
        await _tournamentService.StartAsync(id, cancellationToken);
        await LoadAsync(cancellationToken);
    }

    public async Task PauseAsync(int id, CancellationToken cancellationToken = default)
    {
        await _tournamentService.PauseAsync(id, cancellationToken);
        await LoadAsync(cancellationToken);
    }

    public async Task ResumeAsync(int id, CancellationToken cancellationToken = default)
    {
        await _tournamentService.ResumeAsync(id, cancellationToken);
        await LoadAsync(cancellationToken);
    }

    public async Task FinishAsync(int id, CancellationToken cancellationToken = default)
    {
        await _tournamentService.FinishAsync(id, cancellationToken);
        await LoadAsync(cancellationToken);
    }

    public async Task CancelAsync(int id, CancellationToken cancellationToken = default)
    {
        await _tournamentService.CancelAsync(id, cancellationToken);
        await LoadAsync(cancellationToken);
    }

    public async Task DeleteAsync(int id, CancellationToken cancellationToken = default)
    {
        await _tournamentService.DeleteAsync(id, cancellationToken);
        await LoadAsync(cancellationToken);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// CallerMemberName supplies the calling property's name when none is passed, as in the
    /// StatusMessage setter.
    /// </summary>
    private void NotifyPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
