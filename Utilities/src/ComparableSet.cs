using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Utilities
{
    /// <summary>
    /// Specifies a collection which can be compared for equals 
    /// (compares each item for an equal one in the other collection and vice-versa).
    /// </summary>
    /// <typeparam name="T">Type must implement <see cref="IEquatable{T}"/>.</typeparam>
    public class ComparableSet<T> : List<T>, IEquatable<ComparableSet<T>>
        where T : IEquatable<T>
    {
        #region IEquatable<ComparableSet<T>> Members

        /// <summary>
        /// Compares this collection to a given one (checks whether each item is present in the other collection and vice-versa).
        /// </summary>
        /// <param name="other">Another collection.</param>
        /// <returns>True if the two collections are equal.</returns>
        public bool Equals(ComparableSet<T> other)
        {
            // Cheap count check first; each item then takes an equal one out of the other list, so
            // lists with the same items but different repeats are unequal, e.g. [a,a,b] versus [a,b,b].
            if (Count != other.Count)
                return false;
            // Order does not matter for equality.
            var remaining = new List<T>(other);
            return this.All(item => remaining.Remove(item));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            var set2 = obj as ComparableSet<T>;
            if (set2 != null)
                return this.Equals(set2);
            // Reached only for non-ComparableSet objects, where this falls back to reference
            // equality.
            return object.ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            // XOR ignores order, matching Equals; an item that appears twice cancels itself out,
            // e.g. [a,a] hashes to 0.
            return this.Aggregate(0, (current, item) => current ^ item.GetHashCode());
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (T item in this)
            {
                sb.Append(item);
            }
            return sb.ToString();
        }

        #endregion
    }
}
