/*
 * Stores satellite settings. Reads by id may return null and GetAllAsync returns a list. There is
 * no separate add or delete, only SaveAsync.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Persistencia de configuraciones de satélite.
/// </summary>
public interface ISatelliteRepository
{
    Task<SatelliteSettings?> GetByIdAsync(int id, CancellationToken ct = default);
    Task<List<SatelliteSettings>> GetAllAsync(CancellationToken ct = default);
    Task SaveAsync(SatelliteSettings settings, CancellationToken ct = default);
}
