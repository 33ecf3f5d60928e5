using System.Security.Cryptography;
using System.Text;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services
{
    public class SnapshotService : ISnapshotService
    {
        /// <summary>
        /// This is a threshold on all copies of one tournament, not only automatic ones.
        /// </summary>
        public const int MaxSnapshotsPerTournament = 20;

        private readonly ISnapshotRepository _repo;

        public SnapshotService(ISnapshotRepository repo)
        {
            _repo = repo;
        }

        /// <summary>
        /// Crea un snapshot con hash SHA-256 y lo persiste.
        /// </summary>
        public async Task<Snapshot> CreateAsync(
            int tournamentId,
            SnapshotType type,
            string data,
            int level = 0,
            string? notes = null,
            CancellationToken ct = default)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            var snapshot = new Snapshot
            {
                TournamentId = tournamentId,
                Type         = type,
                Data         = data,
                SHA256Hash   = ComputeSha256(data),
                Level        = level,
                Timestamp    = DateTime.UtcNow,
                Notes        = notes
            };

            // Pruning runs only after the save, so the new copy is counted and, being the newest,
            // is never the oldest to delete.
            await _repo.SaveAsync(snapshot, ct);

            // Ejecutar pruning automáticamente tras guardar
            await PruneAsync(tournamentId, ct);

            return snapshot;
        }

        public Task<List<Snapshot>> GetByTournamentAsync(int tournamentId, CancellationToken ct = default)
            => _repo.GetByTournamentAsync(tournamentId, ct);

        public Task<Snapshot?> GetByIdAsync(int id, CancellationToken ct = default)
            => _repo.GetByIdAsync(id, ct);

        public async Task<bool> VerifyIntegrityAsync(int snapshotId, CancellationToken ct = default)
        {
            var snapshot = await _repo.GetByIdAsync(snapshotId, ct);
            // A missing snapshot reports false, the same as a tampered one.
            if (snapshot == null) return false;

            var expectedHash = ComputeSha256(snapshot.Data);
            return string.Equals(expectedHash, snapshot.SHA256Hash, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Restaura el estado del torneo desde el snapshot indicado.
        /// Devuelve null si el snapshot no existe.
        /// Verifica integridad antes de devolver — lanza InvalidOperationException si está corrupto.
        /// La responsabilidad de aplicar los datos restaurados es del caller (ViewModel).
        /// </summary>
        public async Task<Snapshot> RestoreAsync(int snapshotId, CancellationToken ct = default)
        {
            var snapshot = await _repo.GetByIdAsync(snapshotId, ct);
            // A missing snapshot returns null despite the non-nullable return type, so callers
            // must check for null.
            if (snapshot == null) return null!;

            var expectedHash = ComputeSha256(snapshot.Data);
            // The comparison ignores case because ComputeSha256 yields uppercase hex while a
            // stored hash may be lowercase.
            if (!string.Equals(expectedHash, snapshot.SHA256Hash, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException(
                    $"El snapshot {snapshotId} está corrupto. " +
                    $"Hash esperado: {snapshot.SHA256Hash}, calculado: {expectedHash}");

            return snapshot;
        }

        /// <summary>
        /// Elimina los snapshots automáticos más antiguos
        /// cuando se supera MaxSnapshotsPerTournament.
        /// Los snapshots de tipo Manual y LateRegistration no se borran automáticamente.
        /// </summary>
        public async Task PruneAsync(int tournamentId, CancellationToken ct = default)
        {
            var all = await _repo.GetByTournamentAsync(tournamentId, ct);

            // At twenty or fewer copies nothing is deleted, so the first twenty saves never prune.
            if (all.Count <= MaxSnapshotsPerTournament) return;

            // Solo prunable los automáticos
            var prunable = all
                .Where(s => s.Type != SnapshotType.Manual && s.Type != SnapshotType.LateRegistration)
                .OrderBy(s => s.Timestamp)
                .ToList();

            // The excess is counted over all copies, manual ones included, but only automatic ones
            // are deleted. With 23 copies, 3 of them manual, three automatic copies go; if fewer
            // automatic copies exist than the excess, Take returns what there is and the
            // tournament stays above the limit.
            var toDelete = all.Count - MaxSnapshotsPerTournament;
            var victims  = prunable.Take(toDelete);

            foreach (var victim in victims)
                await _repo.DeleteAsync(victim.Id, ct);
        }

        public string ComputeSha256(string data)
        {
            // The hash covers the UTF-8 bytes of the text, so any change of even one character
            // makes verification fail.
            var bytes = Encoding.UTF8.GetBytes(data);
            var hash  = SHA256.HashData(bytes);
            // For example, 32 hash bytes become 64 hex characters.
            return Convert.ToHexString(hash); // Devuelve hex uppercase de 64 chars
        }
    }
}
