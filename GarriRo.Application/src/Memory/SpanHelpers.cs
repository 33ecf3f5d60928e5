/*
 * Reinterprets a reference as another type, either as a read-only span of length TTo elements or
 * as a ref moved by offset TTo elements, not bytes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Memory;

internal static class SpanHelpers
{
    internal static ReadOnlySpan<TTo> CreateReadOnlySpan<TFrom, TTo>(in TFrom from, int length)
    {
        return MemoryMarshal.CreateReadOnlySpan(ref Unsafe.As<TFrom, TTo>(ref Unsafe.AsRef(in from)), length);
    }

    internal static ref TTo GetReference<TFrom, TTo>(ref TFrom from, int offset)
    {
        return ref Unsafe.Add(ref Unsafe.As<TFrom, TTo>(ref from), offset);
    }
}
