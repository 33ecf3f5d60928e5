/*
 * Reads the whole file and takes its first non-blank line as the header. The separator is picked
 * from that header, and each known column is mapped to its position. All players are loaded once,
 * and each data row is matched against that in-memory list. Players created during the import are
 * appended to the list, so a later row with the same key updates them instead of adding a
 * duplicate. A failed save discards the tracked edits of a matched player and records the error;
 * cancellation is not caught and ends the import.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

/// <summary>
/// Imports players from a CSV file whose first line names the columns (FirstName, LastName,
/// Nickname, Email; any order, separated by ',' or ';', values optionally in double quotes).
/// A row whose e-mail, else nickname, else first and last name matches a known player updates
/// that player; any other row creates one. Bad rows are skipped and listed by line number.
/// </summary>
public class CsvImportService
{
    private static readonly string[] Columns = ["FirstName", "LastName", "Nickname", "Email"];

    private readonly IPlayerRepository _repository;

    public CsvImportService(IPlayerRepository repository)
    {
        _repository = repository;
    }

    public async Task<CsvImportResult> ImportAsync(string filePath, CancellationToken ct)
    {
        var result = new CsvImportResult();
        var lines = await File.ReadAllLinesAsync(filePath, ct);
        // Leading blank lines are skipped. A file holding only blank lines returns an empty result
        // with no error.
        int headerLine = Array.FindIndex(lines, l => !string.IsNullOrWhiteSpace(l));
        if (headerLine < 0) return result;

        // The separator is chosen from the header alone: any ';' in it, even inside quotes, makes
        // ';' the separator for every row.
        char separator = lines[headerLine].Contains(';') ? ';' : ',';
        var header = Split(lines[headerLine], separator);
        // Each column maps to its header index, or to -1 when it is absent. Names compare
        // case-insensitively, and a repeated header name maps to its first occurrence.
        var index = Columns.ToDictionary(c => c, c => header.FindIndex(h => h.Equals(c, StringComparison.OrdinalIgnoreCase)));
        // A file with only an Email column would fail on every row, so it is rejected once, with
        // the header's 1-based line number.
        if (index["FirstName"] < 0 && index["LastName"] < 0 && index["Nickname"] < 0)
        {
            Fail(result, headerLine + 1, "no FirstName, LastName or Nickname column.");
            return result;
        }

        var players = await _repository.GetAllAsync(ct);
        for (int i = headerLine + 1; i < lines.Length; i++)
        {
            if (string.IsNullOrWhiteSpace(lines[i])) continue;
            var cells = Split(lines[i], separator);
            // An absent column, a short row or an empty cell all give null. Split trims each cell,
            // so a cell of spaces is empty too.
            string? Cell(string column) =>
                index[column] is var c && c >= 0 && c < cells.Count && cells[c].Length > 0 ? cells[c] : null;

            var first = Cell("FirstName");
            var last = Cell("LastName");
            var nick = Cell("Nickname");
            var email = Cell("Email");
            if (!Player.HasAName(first, last, nick))
            {
                Fail(result, i + 1, "a first name, a last name or a nickname is required.");
                continue;
            }

            // Only the row's strongest key is used for matching. A row with an e-mail that finds
            // nobody creates a new player, even if its nickname or name matches someone.
            var existing = FindExisting(players, first, last, nick, email);
            var player = existing ?? new Player { Status = PlayerStatus.Active, CreatedAt = DateTime.UtcNow };
            // Only non-null cells overwrite, so a blank cell never clears a stored value.
            player.FirstName = first ?? player.FirstName;
            player.LastName = last ?? player.LastName;
            player.Nickname = nick ?? player.Nickname;
            player.Email = email ?? player.Email;
            player.UpdatedAt = DateTime.UtcNow;
            try
            {
                if (existing is null)
                {
                    await _repository.AddAsync(player, ct);
                    // Appending lets later rows of the same file match this player. A player whose
                    // add failed is not appended.
                    players.Add(player);
                    result.CreatedCount++;
                }
                else
                {
                    await _repository.UpdateAsync(player, ct);
                    result.UpdatedCount++;
                }
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                // Without discarding, the failed edits would stay on the tracked entity, and a
                // later save would persist them.
                if (existing is not null) _repository.DiscardChanges(existing);
                Fail(result, i + 1, ex.Message);
            }
        }
        return result;
    }

    /// <summary>
    /// Stored e-mails and nicknames are trimmed before the case-insensitive compare; row values are
    /// already trimmed. In the name fallback, a missing part compares as empty: a row with only
    /// "Ann" matches a player whose first name is "ann" and whose last name is empty.
    /// </summary>
    private static Player? FindExisting(List<Player> players, string? first, string? last, string? nick, string? email)
    {
        if (email is not null)
            return players.FirstOrDefault(p => string.Equals(p.Email?.Trim(), email, StringComparison.OrdinalIgnoreCase));
        if (nick is not null)
            return players.FirstOrDefault(p => string.Equals(p.Nickname?.Trim(), nick, StringComparison.OrdinalIgnoreCase));
        return players.FirstOrDefault(p =>
            string.Equals(p.FirstName, first ?? string.Empty, StringComparison.OrdinalIgnoreCase)
            && string.Equals(p.LastName, last ?? string.Empty, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The line number is 1-based, so it matches what an editor shows.
    /// </summary>
    private static void Fail(CsvImportResult result, int line, string message)
    {
        result.ErrorCount++;
        result.Errors.Add($"Line {line}: {message}");
    }

    /// <summary>Splits one line; a quoted value may hold the separator and doubled quotes.</summary>
    private static List<string> Split(string line, char separator)
    {
        var cells = new List<string>();
        var cell = new System.Text.StringBuilder();
        bool quoted = false;
        // Inside quotes the separator is ordinary text. A quote opening in mid-cell also starts
        // quoting, and an unclosed quote takes the rest of the line.
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                // Inside quotes, a doubled quote yields one literal quote, and a single quote ends
                // quoting. For example, "a""b",c gives the cells a"b and c.
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
                else if (c == '"') quoted = false;
                else cell.Append(c);
            }
            else if (c == '"') quoted = true;
            else if (c == separator) { cells.Add(cell.ToString().Trim()); cell.Clear(); }
            else cell.Append(c);
        }
        // The last cell is added after the loop, so a line ending in the separator yields a
        // trailing empty cell and an empty line yields one empty cell.
        cells.Add(cell.ToString().Trim());
        return cells;
    }
}
