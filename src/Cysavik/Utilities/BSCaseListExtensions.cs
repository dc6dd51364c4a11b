using System.Collections.ObjectModel;
using Cysavik.Kernel;

namespace Cysavik.Utilities
{
    /// <summary>
    /// Inserting into a child list of the case tree.
    /// </summary>
    internal static class BSCaseListExtensions
    {
        /// <summary>
        /// Inserts the case in front of the anchor, as a sibling of the anchor; at the end when
        /// the anchor is not in the list.
        /// </summary>
        public static void InsertBefore(this ObservableCollection<BSCase> list, BSCase item, BSCase anchor)
        {
            int index = list.IndexOf(anchor);
            item.ParentId = anchor.ParentId;
            item.Parent = anchor.Parent;
            list.Insert(index < 0 ? list.Count : index, item);
        }
    }
}
