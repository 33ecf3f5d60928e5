namespace GarriRo.Application.Services;

using System.Collections.Concurrent;
using System.IO;
using System.Text.Json;
using GarriRo.Application.Interfaces;

/// <summary>
/// Gravador padrão de hand history em disco. Cada torneio ganha um arquivo
/// JSON em %ApplicationData%\GarriRo\Reports\hand-history\. O arquivo é um
/// array de HandHistoryEvent; cada chamada a RecordAsync faz uma releitura
/// do arquivo, anexa o evento e regrava inteiro. Volume esperado é baixo
/// (até ~100 eventos por torneio), então o overhead de I/O é desprezível e
/// não compromete o cronômetro.
///
/// Decisões relevantes:
/// - Serialização por torneio via SemaphoreSlim(1,1) — dois eventos no mesmo
///   torneio precisam ser sequenciais, mas eventos de torneios distintos
///   podem correr em paralelo sem disputar.
/// - Falhas de escrita são silenciosamente engolidas em RecordAsync: um
///   evento perdido NÃO pode bloquear o timer. Quanto à leitura, devolvemos
///   lista vazia em qualquer I/O/JSON error.
/// - Não expõe método para deletar eventos individuais. O clear-up de um
///   torneio apaga o arquivo.
/// </summary>
public sealed class HandHistoryRecorder : IHandHistoryRecorder
{
    private readonly string _baseFolder;
    /// <summary>
    /// One semaphore per tournament id, created on first use and never removed, so the dictionary
    /// grows with every distinct id touched.
    /// </summary>
    private readonly ConcurrentDictionary<int, SemaphoreSlim> _locksByTournament = new();

    public HandHistoryRecorder() : this(DefaultFolder())
    {
    }

    /// <summary>Construtor para testes (folder isolado).</summary>
    public HandHistoryRecorder(string baseFolder)
    {
        _baseFolder = baseFolder;
    }

    public static string DefaultFolder()
        => AppDataPaths.Combine("Reports", "hand-history");

    private string PathFor(int tournamentId)
        => Path.Combine(_baseFolder, $"{tournamentId}.json");

    private SemaphoreSlim LockFor(int tournamentId)
        => _locksByTournament.GetOrAdd(tournamentId, _ => new SemaphoreSlim(1, 1));

    public async Task RecordAsync(HandHistoryEvent evt, CancellationToken ct = default)
    {
        if (evt is null)
            throw new ArgumentNullException(nameof(evt));
        // Ids of zero or below are rejected here, but GetTimelineAsync and ClearAsync accept any
        // id.
        if (evt.TournamentId <= 0)
            throw new ArgumentException("tournamentId must be positive.", nameof(evt));

        var sem = LockFor(evt.TournamentId);
        // The whole read-append-write runs under this lock; without it two concurrent calls for
        // the same tournament could both read the old list and one event would be lost on write.
        await sem.WaitAsync(ct);
        try
        {
            // A missing file starts an empty list; an unreadable or malformed file is left
            // untouched and this event is dropped.
            if (!TryReadCore(evt.TournamentId, out var existing)) return;
            existing.Add(evt);
            WriteCore(evt.TournamentId, existing);
        }
        finally
        {
            sem.Release();
        }
    }

    public async Task<IReadOnlyList<HandHistoryEvent>> GetTimelineAsync(int tournamentId, CancellationToken ct = default)
    {
        var sem = LockFor(tournamentId);
        await sem.WaitAsync(ct);
        try
        {
            // Returns the freshly deserialized list, so callers never share an instance with the
            // recorder.
            return ReadCore(tournamentId);
        }
        finally
        {
            sem.Release();
        }
    }

    public async Task ClearAsync(int tournamentId, CancellationToken ct = default)
    {
        var sem = LockFor(tournamentId);
        await sem.WaitAsync(ct);
        try
        {
            var path = PathFor(tournamentId);
            // Deleting a file that does not exist is skipped, so clearing twice is harmless; the
            // tournament's semaphore stays in the dictionary.
            if (File.Exists(path)) File.Delete(path);
        }
        finally
        {
            sem.Release();
        }
    }

    private List<HandHistoryEvent> ReadCore(int tournamentId)
    {
        TryReadCore(tournamentId, out var events);
        return events;
    }

    private bool TryReadCore(int tournamentId, out List<HandHistoryEvent> events)
    {
        var path = PathFor(tournamentId);
        events = new List<HandHistoryEvent>();
        if (!File.Exists(path)) return true;
        try
        {
            var json = File.ReadAllText(path);
            events = JsonSerializer.Deserialize<List<HandHistoryEvent>>(json) ?? new List<HandHistoryEvent>();
            return true;
        }
        catch
        {
            return false;
        }
    }

    private void WriteCore(int tournamentId, List<HandHistoryEvent> events)
    {
        try
        {
            // Created on every write so a first event, or a folder removed while running, still
            // gets a place to land.
            Directory.CreateDirectory(_baseFolder);
            var path = PathFor(tournamentId);
            var json = JsonSerializer.Serialize(events, new JsonSerializerOptions
            {
                WriteIndented = false
            });
            // The file is rewritten whole each time, so cost grows with the number of events
            // already stored.
            File.WriteAllText(path, json);
        }
        catch
        {
            // Falha de escrita NÃO deve propagar. O timer continua vivo;
            // o evento é perdido.
        }
    }
}
