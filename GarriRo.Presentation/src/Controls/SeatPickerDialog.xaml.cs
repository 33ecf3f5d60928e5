/*
 * Declares the delegate type for seat interaction event handlers, which receive the sender and a
 * SeatInteractionEventArgs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Infrastructure.Persistence;
using GarriRo.Infrastructure.Services;
using GarriRo.Presentation.Services;
using Serilog;

namespace GarriRo.Presentation.Controls;

public delegate void SeatInteractionEventHandler(object sender, SeatInteractionEventArgs e);
