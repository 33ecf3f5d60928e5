/*
 * Holds one tournament's payment report for a bound view. LoadAsync records the tournament id,
 * asks the payment service for the report, and copies its payments and grand total into properties
 * that raise change notifications. ExportCsv rebuilds a report from the current Payments and
 * TournamentId and passes it to the service for CSV text, so the export reflects whatever
 * LoadAsync last loaded.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GarriRo.Application.Interfaces;

namespace GarriRo.Presentation.ViewModels;

public class PaymentViewModel : System.ComponentModel.INotifyPropertyChanged
{
    private readonly IPaymentService _service;
    private decimal _grandTotal;
    private int _tournamentId;

    public PaymentViewModel(IPaymentService service)
    {
        _service = service;
        Payments = new ObservableCollection<PlayerPayment>();
    }

    public ObservableCollection<PlayerPayment> Payments { get; }
    public decimal GrandTotal
    {
        get => _grandTotal;
        set
        {
            _grandTotal = value;
            OnChanged();
        }
    }
    public int TournamentId
    {
        get => _tournamentId;
        set
        {
            _tournamentId = value;
            OnChanged();
        }
    }

    public async Task LoadAsync(int tournamentId)
    {
        TournamentId = tournamentId;
        var report = await _service.ComputeReportAsync(tournamentId);
        // Clearing happens after the await, so the old rows stay visible until the new report has
        // arrived.
        Payments.Clear();
        foreach (var p in report.Payments) Payments.Add(p);
        GrandTotal = report.GrandTotal;
    }

    public string ExportCsv()
    {
        // The spread copies Payments into a new collection, so later edits to Payments leave this
        // report unchanged.
        var report = new PaymentReport(TournamentId, [.. Payments]);
        return _service.ExportCsv(report);
    }

    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
    /// <summary>
    /// CallerMemberName fills n with the calling property's name, for example "GrandTotal" when the
    /// GrandTotal setter calls this.
    /// </summary>
    private void OnChanged([System.Runtime.CompilerServices.CallerMemberName] string? n = null) => PropertyChanged?.Invoke(this,
                                                                                                                          new(n));
}
