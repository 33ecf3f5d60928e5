/*
 * Collects a satellite id and comma-separated winner ids, has the satellite service assign
 * tickets, and shows a localized result or error in ResultText. Services come from the app-wide
 * provider once the window's components are built.
 */
using System;
using System.Linq;
using System.Windows;

using Microsoft.Extensions.DependencyInjection;

using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Presentation.ViewModels;

namespace GarriRo.Presentation.Views
{
    public partial class TicketAssignmentDialog : Window
    {
        private readonly ISatelliteService _service;
        private readonly ILocalizationService _loc;
        public TicketAssignmentDialog()
        {
            InitializeComponent();
            GarriRo.Presentation.Services.DarkTitleBar.Apply(this, false);
            _service = App.ServiceProvider.GetRequiredService<ISatelliteService>();
            _loc = App.ServiceProvider.GetRequiredService<ILocalizationService>();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e) => Close();

        private async void Validate_Click(object sender, RoutedEventArgs e)
        {
            // A non-numeric id stops here without calling the service.
            if (!int.TryParse(SatelliteIdTextBox.Text, out int satId))
            {
                ResultText.Text = _loc.T("ticket.err.invalidId");
                return;
            }

            // Unparsable or non-positive entries are dropped, so "3, x, -2, 5" gives [3, 5], and
            // an empty box gives an empty list that is still sent.
            var winnerIds = WinnersTextBox.Text.Split(',')
                .Select(s => int.TryParse(s.Trim(), out int id) ? id : 0)
                .Where(i => i > 0)
                .ToList();

            try
            {
                var tickets = await _service.AssignTicketsAsync(satId, winnerIds);
                ResultText.Text = _loc.T("ticket.success", tickets.Count);
            }
            catch (Exception ex)
            {
                // Catching here keeps failures from escaping the async void handler.
                ResultText.Text = _loc.T("ticket.error", ex.Message);
            }
        }
    }
}
