/*
 * Holds pending announcement requests in a lock-guarded linked list sorted by ascending Priority
 * value, so Dequeue returns the lowest value first and equal values leave in arrival order.
 */
using System.Collections.Generic;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

public class AudioQueue
{
    private readonly object _lock = new();
    private readonly LinkedList<AudioRequest> _queue = new();

    public int Count { get { lock (_lock) return _queue.Count; } }

    public void Enqueue(AudioRequest req)
    {
        lock (_lock)
        {
            // Insert before the first node with a higher priority value (= lower priority)
            var node = _queue.First;
            // Skipping equal values (<=, not <) puts a new request after earlier ones of the same
            // value; for example, priorities 1,2 plus a new 2 becomes 1,2,new.
            while (node != null && node.Value.Priority <= req.Priority)
                node = node.Next;

            if (node == null) _queue.AddLast(req);
            else _queue.AddBefore(node, req);
        }
    }

    public AudioRequest? Dequeue()
    {
        lock (_lock)
        {
            // An empty queue yields null rather than throwing.
            if (_queue.Count == 0) return null;
            var item = _queue.First!.Value;
            _queue.RemoveFirst();
            return item;
        }
    }

    public void Clear() { lock (_lock) _queue.Clear(); }

    public record AudioRequest(
        AnnouncementType Type,
        AudioPriority Priority,
        string? WavPath,
        string? Text,
        int Volume)
    { }
}
