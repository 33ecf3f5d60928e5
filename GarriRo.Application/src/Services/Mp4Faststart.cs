/*
 * Reads the top-level boxes of an MP4-style file, each with a big-endian size and a 4-byte type,
 * and, when the box typed ji.lc.ao() lies after the first box typed ji.lc.aP(), writes a copy with
 * the former moved directly ahead of the latter. TopLevelBoxes walks the headers and yields
 * offset, type and size. Optimize collects them, loads the moved box into memory and computes how
 * far the data box shifts. PatchOffsets adds that shift to the offset tables inside the moved
 * bytes, and Optimize then streams every box to the destination in the new order. IsFastStart uses
 * the same walk but only reports the order.
 */
using System.Buffers.Binary;
using System.Text;

namespace GarriRo.Application.Services;

/// <summary>
/// Repositions an MP4's <c>moov</c> metadata so playback can begin before the
/// whole file has been read.
///
/// By default FFmpeg writes <c>mdat</c> first and <c>moov</c> last, which
/// forces any player - the browser included - to download the entire video
/// before it can seek. Moving <c>moov</c> ahead of <c>mdat</c> is the classic
/// "fast start" layout. Only chunk offsets (<c>stco</c>/<c>co64</c>) need
/// adjusting, and they are absolute file positions, so the shift is uniform.
/// </summary>
public static class Mp4Faststart
{
    /// <summary>
    /// Box types PatchOffsets descends into when looking for offset tables. A box whose type is not
    /// listed is skipped whole, so tables nested inside it stay unchanged.
    /// </summary>
    private static readonly HashSet<string> ContainerBoxes = new()
    {
        ji.lc.ao(),
        ji.lc.at(),
        ji.lc.aU(),
        ji.lc.au(),
        ji.lc.aV(),
        ji.lc.av(),
        ji.lc.aW(),
        ji.lc.aw(),
        ji.lc.aX(),
        ji.lc.ax(),
        ji.lc.aY(),
        ji.lc.ay(),
    };

    /// <summary>
    /// Reports whether the file already has <c>moov</c> ahead of
    /// <c>mdat</c>, in which case it is already fast-start.
    /// </summary>
    public static bool IsFastStart(string path)
    {
        using var stream = File.OpenRead(path);
        var sawMoov = false;
        foreach (var box in TopLevelBoxes(stream))
        {
            if (box.Type == ji.lc.ao())
            {
                sawMoov = true;
            }
            else if (box.Type == ji.lc.aP())
            {
                // Decided at the first ji.lc.aP() box: true only if a ji.lc.ao() box came before
                // it.
                return sawMoov;
            }
        }

        // With no ji.lc.aP() box reached, because it is absent or the header walk stopped early,
        // the file counts as already ordered.
        return true;
    }

    /// <summary>
    /// Writes a fast-start copy to <paramref name="dstPath"/> and returns
    /// <c>true</c>. Returns <c>false</c> when the layout is already
    /// optimised and nothing is written.
    /// </summary>
    public static bool Optimize(string srcPath, string dstPath)
    {
        if (string.IsNullOrEmpty(srcPath))
        {
            throw new ArgumentNullException(nameof(srcPath));
        }

        if (string.IsNullOrEmpty(dstPath))
        {
            throw new ArgumentNullException(nameof(dstPath));
        }

        if (!File.Exists(srcPath))
        {
            throw new FileNotFoundException(srcPath);
        }

        using var source = File.OpenRead(srcPath);

        var top = new List<(long Offset, string Type, long Size)>();
        foreach (var box in TopLevelBoxes(source))
        {
            top.Add(box);
        }

        // Find returns a default tuple with a null Type when nothing matches, which the type
        // checks below turn into exceptions.
        var moov = top.Find(b => b.Type == ji.lc.ao());

        // Only the first matching box is used, and its offset anchors the shift.
        var mdat = top.Find(b => b.Type == ji.lc.aP());
        if (moov.Type != ji.lc.ao())
        {
            throw new InvalidDataException(ji.lc.aq());
        }
        if (mdat.Type != ji.lc.aP())
        {
            throw new InvalidDataException(ji.lc.aR());
        }

        if (moov.Offset < mdat.Offset)
        {
            return false;
        }

        // Ensures the whole box fits in a single byte array before allocating it.
        if (moov.Size > Array.MaxLength)
        {
            throw new InvalidDataException();
        }

        var moovBytes = new byte[moov.Size];
        source.Position = moov.Offset;
        ReadAll(source, moovBytes, 0, moovBytes.Length);

        // Rebuild file layout: moov moved in front of mdat, everything else in order.
        var rebuilt = new List<(long Offset, string Type, long Size)>();
        foreach (var box in top)
        {
            if (box.Type == ji.lc.ao())
            {
                continue;
            }

            // The offset comparison inserts the moved box only before the first ji.lc.aP() box,
            // not before any later box of the same type.
            if (box.Type == ji.lc.aP() && box.Offset == mdat.Offset)
            {
                rebuilt.Add(moov);
            }

            rebuilt.Add(box);
        }

        // Every absolute chunk offset shifts by the distance mdat moved
        // between the old and the new layout.
        var oldFirstDataStart = mdat.Offset;
        // Sums the sizes of the boxes that precede the data box in the new order. Example: a
        // 32-byte leading box, the data box at 32 and a 200-byte moved box at 1032 give a new
        // start of 32 + 200 = 232 and a delta of 232 - 32 = +200.
        long newFirstDataStart = 0;
        foreach (var box in rebuilt)
        {
            if (box.Type == ji.lc.aP())
            {
                break;
            }

            newFirstDataStart += box.Size;
        }

        var delta = newFirstDataStart - oldFirstDataStart;
        // Only the in-memory copy is patched, so the source file is never modified.
        PatchOffsets(moovBytes, 0, moovBytes.Length, delta);

        using var dest = File.Create(dstPath);
        var buffer = new byte[64 * 1024];
        foreach (var box in rebuilt)
        {
            if (box.Type == ji.lc.ao())
            {
                dest.Write(moovBytes, 0, moovBytes.Length);
                continue;
            }

            source.Position = box.Offset;
            var remaining = box.Size;
            while (remaining > 0)
            {
                var want = (int)Math.Min(remaining, buffer.Length);
                var read = source.Read(buffer, 0, want);
                // A source shorter than its recorded box sizes aborts with the destination partly
                // written.
                if (read == 0)
                {
                    throw new EndOfStreamException();
                }

                dest.Write(buffer, 0, read);
                remaining -= read;
            }
        }

        return true;
    }

    /// <summary>
    /// Lazy iterator that moves the shared stream's position, so callers must not seek between
    /// items. Optimize collects every box into a list before seeking.
    /// </summary>
    private static IEnumerable<(long Offset, string Type, long Size)> TopLevelBoxes(Stream stream)
    {
        stream.Position = 0;
        var headerBuffer = new byte[16];

        while (stream.Position < stream.Length)
        {
            var boxStart = stream.Position;
            if (stream.Read(headerBuffer, 0, 8) < 8)
            {
                yield break;
            }

            // A size of 1 means a 64-bit size follows the type, 0 means the box runs to the end of
            // the stream, and any other value is the literal size.
            var size32 = BinaryPrimitives.ReadUInt32BigEndian(headerBuffer.AsSpan(0, 4));
            var type = Encoding.ASCII.GetString(headerBuffer, 4, 4);

            long boxSize;
            if (size32 == 1)
            {
                if (stream.Read(headerBuffer, 8, 8) < 8)
                {
                    yield break;
                }

                boxSize = (long)BinaryPrimitives.ReadUInt64BigEndian(headerBuffer.AsSpan(8, 8));
            }
            else if (size32 == 0)
            {
                boxSize = stream.Length - boxStart;
            }
            else
            {
                boxSize = size32;
            }

            // An impossible size ends the walk quietly instead of throwing, so a truncated file
            // yields only the boxes before the damage.
            if (boxSize < 8 || boxStart + boxSize > stream.Length)
            {
                yield break;
            }

            yield return (boxStart, type, boxSize);

            // Jumps past the payload, so nested boxes are never visited here.
            stream.Position = boxStart + boxSize;
        }
    }

    private static void PatchOffsets(byte[] buffer, int start, int end, long delta)
    {
        var pos = start;
        while (pos < end - 8)
        {
            var size = BinaryPrimitives.ReadUInt32BigEndian(buffer.AsSpan(pos, 4));
            var type = Encoding.ASCII.GetString(buffer, pos + 4, 4);

            var header = 8;
            long boxSize = size;
            if (size == 1)
            {
                if (pos + 16 > end)
                {
                    return;
                }

                boxSize = (long)BinaryPrimitives.ReadUInt64BigEndian(buffer.AsSpan(pos + 8, 8));
                header = 16;
            }

            // A malformed size ends patching at this level without an error.
            if (boxSize < header || pos + boxSize > end)
            {
                return;
            }

            var boxEnd = pos + (int)boxSize;

            if (type == ji.lc.ar())
            {
                // Skips 4 bytes after the header and reads the entry count at header+4. The
                // entries begin at header+8.
                var entry = pos + header + 8;
                if (entry > boxEnd)
                {
                    throw new InvalidDataException();
                }

                var count = BinaryPrimitives.ReadUInt32BigEndian(buffer.AsSpan(pos + header + 4, 4));
                // Each 4-byte entry must fit before boxEnd, or the table is rejected.
                if (count > (uint)((boxEnd - entry) / 4))
                {
                    throw new InvalidDataException();
                }
                for (var i = 0U; i < count; i++)
                {
                    // The sum is computed as a long so that overflow can be detected. For example,
                    // 1040 + 200 gives 1240, while any result outside the uint range throws
                    // because a 32-bit entry cannot hold it.
                    var value = BinaryPrimitives.ReadUInt32BigEndian(buffer.AsSpan(entry, 4)) + delta;
                    if (value < 0 || value > uint.MaxValue)
                    {
                        throw new NotSupportedException(ji.lc.aS());
                    }

                    BinaryPrimitives.WriteUInt32BigEndian(buffer.AsSpan(entry, 4), (uint)value);
                    entry += 4;
                }
            }
            else if (type == ji.lc.@as())
            {
                var entry = pos + header + 8;
                if (entry > boxEnd)
                {
                    throw new InvalidDataException();
                }

                var count = BinaryPrimitives.ReadUInt32BigEndian(buffer.AsSpan(pos + header + 4, 4));
                if (count > (uint)((boxEnd - entry) / 8))
                {
                    throw new InvalidDataException();
                }
                for (var i = 0U; i < count; i++)
                {
                    // For 64-bit entries, only a negative result is rejected.
                    var value = (long)BinaryPrimitives.ReadUInt64BigEndian(buffer.AsSpan(entry, 8)) + delta;
                    if (value < 0)
                    {
                        throw new InvalidDataException(ji.lc.aT());
                    }

                    BinaryPrimitives.WriteUInt64BigEndian(buffer.AsSpan(entry, 8), (ulong)value);
                    entry += 8;
                }
            }
            else if (ContainerBoxes.Contains(type))
            {
                // The recursion stays within the parent box's bounds, so child sizes are checked
                // against the parent's end.
                PatchOffsets(buffer, pos + header, pos + (int)boxSize, delta);
            }

            // The int cast holds because boxSize was already checked against end - pos.
            pos += (int)boxSize;
        }
    }

    /// <summary>
    /// Loops because Stream.Read may return fewer bytes than requested. Zero bytes before count is
    /// reached means the stream ended early.
    /// </summary>
    private static void ReadAll(Stream source, byte[] buffer, int offset, int count)
    {
        var read = 0;
        while (read < count)
        {
            var n = source.Read(buffer, offset + read, count - read);
            if (n == 0)
            {
                throw new EndOfStreamException();
            }

            read += n;
        }
    }
}
