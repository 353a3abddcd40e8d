// Plain stand-in for the host game's modding API (namespace Mafi.Collections.ImmutableCollections).
// Not the game.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Mafi.Collections.ImmutableCollections;

/// <summary>A read-only array; the default value is empty.</summary>
public readonly struct ImmutableArray<T> : IReadOnlyList<T> {
    private readonly T[] m_items;

    internal ImmutableArray(T[] items) {
        m_items = items;
    }

    public int Count => m_items?.Length ?? 0;

    public T this[int index] => m_items[index];

    public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)(m_items ?? Array.Empty<T>())).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

public static class ImmutableArray {
    public static ImmutableArray<T> Create<T>(params T[] items) => new ImmutableArray<T>((T[])items.Clone());
}
