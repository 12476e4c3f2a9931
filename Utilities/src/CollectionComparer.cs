using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Utilities
{
    /// <summary>
    /// Gives information on compared collections differences.
    /// </summary>
    /// <typeparam name="TKey">Key type. Must implement <see cref="IEquatable{TKey}"/>.</typeparam>
    /// <typeparam name="TElement">Element type. Must implement <see cref="IEquatable{TElement}"/>.</typeparam>
    public class CollectionComparer<TKey, TElement> : ICollectionComparer<TKey, TElement>
        where TKey : IEquatable<TKey>
        where TElement: IEquatable<TElement>
    {
        #region Data

        private IReadOnlyDictionary<TKey, TElement> m_onlyOriginal;
        private IReadOnlyDictionary<TKey, TElement> m_onlyTarget;
        /// <summary>
        /// Not swapped by SwitchSides, so each tuple keeps the from value first and the to value
        /// second.
        /// </summary>
        private readonly IReadOnlyDictionary<TKey, Tuple<TElement, TElement>> m_differences;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CollectionComparer{TKey, TElement}"/> class.
        /// </summary>
        /// <param name="fromCollection">From collection.</param>
        /// <param name="toCollection">To collection.</param>
        public CollectionComparer(IReadOnlyDictionary<TKey, TElement> fromCollection, IReadOnlyDictionary<TKey, TElement> toCollection)
        {
            // initialize difference calculation results and make them read-only
            var dicOnlyOriginal = fromCollection.Where(original => !toCollection.ContainsKey(original.Key)).ToDictionary(original => original.Key,
                                                                                                                          original => original.Value);
            // Wrapped so callers cannot change the computed result through the returned
            // dictionary.
            m_onlyOriginal = new ReadOnlyDictionary<TKey, TElement>(dicOnlyOriginal);

            // Same as the original-only pass with the roles reversed; keys compared by the
            // dictionary's own key comparer.
            var dicOnlyTarget = toCollection.Where(target => !fromCollection.ContainsKey(target.Key)).ToDictionary(target => target.Key,
                                                                                                                    target => target.Value);
            m_onlyTarget = new ReadOnlyDictionary<TKey, TElement>(dicOnlyTarget);

            // Keys present on both sides are kept only when the values differ by Equals; for from
            // {a:1, b:2} and to {b:3, c:4} this gives b:(2,3).
            m_differences = fromCollection.Where(item => toCollection.ContainsKey(item.Key))
                                          .Where(item => !fromCollection[item.Key].Equals(toCollection[item.Key]))
                                          .ToDictionary(item => item.Key,
                                                        item => new Tuple<TElement, TElement>(fromCollection[item.Key], toCollection[item.Key]));
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Gets the elements only present in original collection.
        /// </summary>
        /// <value>The only original.</value>
        public IReadOnlyDictionary<TKey, TElement> OnlyOriginal
        {
            get { return m_onlyOriginal; }
        }

        /// <summary>
        /// Gets the elements only present in target collection.
        /// </summary>
        /// <value>The only target.</value>
        public IReadOnlyDictionary<TKey, TElement> OnlyTarget
        {
            get { return m_onlyTarget; }
        }

        /// <summary>
        /// Gets the difference pairs.
        /// </summary>
        /// <value>The differences.</value>
        public IReadOnlyDictionary<TKey, Tuple<TElement, TElement>> Differences
        {
            get { return m_differences; }
        }

        /// <summary>
        /// Switches the sides (only original becomes only target and vice-versa).
        /// </summary>
        public void SwitchSides()
        {
            // Only the two one-sided results swap; calling twice restores the first state.
            var swapTemp = m_onlyOriginal;
            m_onlyOriginal = m_onlyTarget;
            m_onlyTarget = swapTemp;
        }

        #endregion
    }
}
