using GarriRo.Presentation.Controls;
using GarriRo.Presentation.Views;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Modal dialogs in the application's own style: messages and questions through GarriRoDialog,
/// text input through InputDialog.
/// </summary>
public sealed class DialogService : IDialogService
{
    public void ShowMessage(string title, string message) => GarriRoDialog.ShowInfo(message, title);

    public bool? ShowQuestion(string title, string message) => GarriRoDialog.ShowQuestion(message, title);

    public string? ShowInput(string title, string message, string? defaultValue = null)
    {
        var dialog = new InputDialog(title, message, defaultValue ?? string.Empty)
        {
            Owner = System.Windows.Application.Current?.MainWindow,
        };
        return dialog.ShowDialog() == true ? dialog.Value : null;
    }
}
