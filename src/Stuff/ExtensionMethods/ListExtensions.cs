using System.Collections.Generic;
using UnityEngine;

namespace Stuff.ExtensionMethods
{
    public static class ListExtensions
    {
        /// <summary>
        /// Resizes a list by either appending new default items or by removing a number of elements.
        /// </summary>
        /// <typeparam name="T">Type of elements.</typeparam>
        /// <param name="source">List to be resized.</param>
        /// <param name="size">Target list size.</param>
        /// <param name="value">Specify the default value which to use for new items.</param>
        public static void Resize<T>(this List<T> source, int size, T value)
        {
            // Shrinks by removing from the end. Negative sizes throw.
            if (size < source.Count)
            {
                source.RemoveRange(size, source.Count - size);
            }
            else if (size > source.Count)
            {
                int missing = size - source.Count;
                // Every new slot gets the same value, so reference types share one instance.
                for (int i = 0; i < missing; i++)
                {
                    source.Add(value);
                }
            }
        }
    }
}
