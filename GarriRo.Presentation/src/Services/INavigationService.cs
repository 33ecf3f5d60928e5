/*
 * Contract for switching views by name or type, with back navigation.
 */
using System.Windows.Controls;

namespace GarriRo.Presentation.Services;

public interface INavigationService
{
    void Navigate(string viewName);
    void Navigate(Type viewType);
    void GoBack();
    bool CanGoBack { get; }
}
