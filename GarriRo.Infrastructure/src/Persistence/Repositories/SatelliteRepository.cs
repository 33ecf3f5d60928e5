using System.Linq;
using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Repositories
{
    /// <summary>
    /// Repository for <see cref="SatelliteSettings"/> entities.
    /// </summary>
    public class SatelliteRepository : ISatelliteRepository
    {
        /// <summary>
        /// The context is injected and shared, so entities passed to SaveAsync stay tracked after
        /// the call returns.
        /// </summary>
        private readonly GarriRoDbContext _db;

        public SatelliteRepository(GarriRoDbContext ctx)
        {
            _db = ctx;
        }

        /// <summary>
        /// Retrieves a single satellite by its primary key, or <c>null</c> if not found.
        /// </summary>
        /// <param name="id">Satellite ID.</param>
        /// <param name="ct">Cancellation token.</param>
        public Task<SatelliteSettings?> GetByIdAsync(int id, CancellationToken ct = default) =>
            _db.SatelliteSettings.FirstOrDefaultAsync(s => s.Id == id, ct);

        /// <summary>
        /// Retrieves all satellites ordered by creation date (newest first).
        /// </summary>
        public Task<List<SatelliteSettings>> GetAllAsync(CancellationToken ct = default) =>
            _db.SatelliteSettings.OrderByDescending(s => s.CreatedAt).ToListAsync(ct);

        /// <summary>
        /// Inserts a new satellite record or updates an existing one.
        /// </summary>
        /// <param name="settings">Satellite to save (Id=0 → insert, otherwise → update).</param>
        public async Task SaveAsync(SatelliteSettings settings, CancellationToken ct = default)
        {
            // An Id of 0 marks an entity the database has not stored yet, so Add lets the database
            // assign its key. Any other Id is attached with Update, which marks every property as
            // modified rather than only the changed ones.
            if (settings.Id == 0)
                _db.SatelliteSettings.Add(settings);
            else
                _db.SatelliteSettings.Update(settings);

            // Nothing is written until this call, so a failure here leaves the record unsaved
            // while it stays tracked by the shared context.
            await _db.SaveChangesAsync(ct);
        }
    }
}
