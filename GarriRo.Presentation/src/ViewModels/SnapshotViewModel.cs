/*
 * Shows a tournament's snapshots as display rows, each carrying an integrity check result, and
 * lets the user create a manual snapshot or verify one. LoadAsync fetches the list, then verifies
 * each snapshot in turn before adding its row. CreateManualAsync reloads afterwards, which reruns
 * every check. Message holds the outcome of the last create or verify.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Enums;

namespace GarriRo.Presentation.ViewModels;

/// <summary>
/// A snapshot already formatted for display: type and timestamp as text, the hash shortened.
/// </summary>
public record SnapshotRow(int Id, string Type, int Level, string Timestamp, string Hash, bool IntegrityOk);

public class SnapshotViewModel : System.ComponentModel.INotifyPropertyChanged
{
    private readonly ISnapshotService _snapshots;
    /// <summary>
    /// The tournament whose snapshots are listed and created: the one that opened the view.
    /// </summary>
    private int _tournamentId;
    private string _message = string.Empty;

    public SnapshotViewModel(ISnapshotService snapshots, int tournamentId)
    {
        _snapshots = snapshots;
        _tournamentId = tournamentId;
        Snapshots = new ObservableCollection<SnapshotRow>();
    }

    public ObservableCollection<SnapshotRow> Snapshots { get; }

    /// <summary>
    /// Changing this does not reload Snapshots; the next LoadAsync uses the new value.
    /// </summary>
    public int TournamentId
    {
        get => _tournamentId;
        set
        {
            _tournamentId = value;
            OnChanged();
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
        var list = await _snapshots.GetByTournamentAsync(_tournamentId);
        Snapshots.Clear();

        foreach (var s in list)
        {
            // Each check is awaited before the next starts, so n snapshots cost n sequential
            // service calls.
            var integrityOk = await _snapshots.VerifyIntegrityAsync(s.Id);
            // The hash keeps at most 16 characters followed by "...". A 64-character hash shows
            // its first 16, and a 10-character one shows all 10.
            Snapshots.Add(new SnapshotRow(s.Id, s.Type.ToString(), s.Level, s.Timestamp.ToLocalTime().ToString("dd/MM/yyyy HH:mm:ss"),
                                          s.SHA256Hash[..System.Math.Min(16, s.SHA256Hash.Length)] + "...", integrityOk));
        }
    }

    public async Task CreateManualAsync(string data, int level = 0)
    {
        var snap = await _snapshots.CreateAsync(_tournamentId, SnapshotType.Manual, data, level, notes: "Snapshot manuel");
        Message = $"Snapshot manuel #{snap.Id} créé.";
        // The reload makes the new snapshot appear with its own integrity result.
        await LoadAsync();
    }

    public async Task<bool> VerifyAsync(int id)
    {
        var ok = await _snapshots.VerifyIntegrityAsync(id);
        Message = ok ? $"Snapshot {id} : intégrité OK ✓" : $"Snapshot {id} : INTÉGRITÉ COMPROMISE ✗";
        return ok;
    }

    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
    private void OnChanged([System.Runtime.CompilerServices.CallerMemberName] string? n = null) =>
        PropertyChanged?.Invoke(this, new(n));
}
