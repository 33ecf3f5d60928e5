// TEMPORARY shells so the rest compiles while the real windows are written. Delete when they exist.
namespace GarriRo.Presentation.Views { public partial class ClockDisplayWindow : System.Windows.Window { public int? LayoutId {get;set;} public Task ReloadLayoutAsync(int id)=>Task.CompletedTask; public Task RefreshLogoAsync()=>Task.CompletedTask; }
 public partial class ClockControlPanel : System.Windows.Controls.UserControl { public Task RefreshActiveLayoutAsync()=>Task.CompletedTask; } }
