using Microsoft.Win32;
using System.Text.Json;
using System.Windows;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.ValueObjects;
using GarriRo.Presentation.Controls;
using GarriRo.Presentation.Services;
using System.Windows.Threading;

namespace GarriRo.Presentation.ViewModels;

/// <summary>
/// Defines the canonical type of schedule item state.
/// </summary>
public enum LevelScheduleState
{
    /// <summary>
    /// The order sets the underlying values, from Past at 0 through Upcoming at 2.
    /// </summary>
    Past,
    Current,
    Upcoming
}
