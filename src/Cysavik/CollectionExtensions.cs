using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cysavik
{
    /// <summary>
    /// Moves a selection of items of a list one place up or down.
    /// </summary>
    internal static class CollectionExtensions
    {
        /// <summary>
        /// Each item moves one place up, topmost first; an item already at the top, or right below
        /// another item that could not move, stays where it is.
        /// </summary>
        public static void MoveUp<T>(this ObservableCollection<T> list, IList<T> items)
        {
            int top = 0;
            foreach (int index in items.Select(i => list.IndexOf(i)).Where(i => i >= 0).OrderBy(i => i))
            {
                if (index > top)
                    list.Move(index, index - 1);
                else
                    top = index + 1;
            }
        }

        /// <summary>
        /// Each item moves one place down, lowest first; an item already at the bottom, or right
        /// above another item that could not move, stays where it is.
        /// </summary>
        public static void MoveDown<T>(this ObservableCollection<T> list, IList<T> items)
        {
            int bottom = list.Count - 1;
            foreach (int index in items.Select(i => list.IndexOf(i)).Where(i => i >= 0).OrderByDescending(i => i))
            {
                if (index < bottom)
                    list.Move(index, index + 1);
                else
                    bottom = index - 1;
            }
        }
    }
}
