/*
 * Modal dialog that collects a blacklist reason and an optional end date for one player. The
 * caller reads Reason and EndDate only after the dialog returns true. The window title carries the
 * player's name and is rebuilt whenever the shared LocalizationProxy reports a language or string
 * change; that subscription is removed when the window closes.
 */
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Presentation.Services;
using System;
using System.Windows;

namespace GarriRo.Presentation.Views
{
    public partial class BlacklistWindow : Window
    {
        private readonly ILocalizationService _loc;
        private readonly Player _player;

        public string Reason { get; private set; } = string.Empty;
        public DateTime? EndDate { get; private set; }

        public BlacklistWindow(Player player)
        {
            InitializeComponent();
            GarriRo.Presentation.Services.DarkTitleBar.Apply(this, false);
            _loc = App.ServiceProvider.GetRequiredService<ILocalizationService>();
            ApplyLocalization(player);
            // Unsubscribing on Closed stops the shared proxy instance from keeping a closed window
            // reachable through its handler.
            Closed += (_, __) =>
                LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
            LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
            _player = player;
        }

        private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // "Item[]" is the change name for an indexer. The update is queued on this window's
            // dispatcher rather than run inside the event.
            if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
                Dispatcher.BeginInvoke(() => ApplyLocalization(_player));
        }

        private void ApplyLocalization(Player player)
        {
            Title = _loc.T("blacklist.window.titleFmt", player.FullName);
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // An empty or whitespace-only reason keeps the window open after the warning.
            if (string.IsNullOrWhiteSpace(ReasonTextBox.Text))
            {
                GarriRoDialog.ShowWarning(_loc.T("blacklist.reasonRequired"), _loc.T("blacklist.validationTitle"));
                return;
            }
            // Reason is stored trimmed. EndDate stays null when no date was picked.
            Reason  = ReasonTextBox.Text.Trim();
            EndDate = EndDatePicker.SelectedDate;
            // Setting DialogResult requires the window to have been opened with ShowDialog; on a
            // window opened with Show it throws.
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
