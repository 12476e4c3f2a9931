/*
 * Describes the result of comparing two keyed collections as read-only views: entries found only
 * in the original, entries found only in the target, and keys whose two elements differ, given as
 * pairs.
 */
using System;
using System.Collections.Generic;

namespace Utilities
{
    public interface ICollectionComparer<TKey, TElement> where TElement : IEquatable<TElement>
    {
        IReadOnlyDictionary<TKey, TElement> OnlyOriginal { get; }
        IReadOnlyDictionary<TKey, TElement> OnlyTarget { get; }

        IReadOnlyDictionary<TKey, Tuple<TElement, TElement>> Differences { get; }
    }
}
