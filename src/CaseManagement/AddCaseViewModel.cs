using Cysavik.Kernel;

namespace CaseManagement
{
    /// <summary>
    /// Copy and paste of cases. The clipboard is shared by all instances, so a case copied
    /// through one instance is pasted through another.
    /// </summary>
    class AddCaseViewModel
    {
        private static BSCase clipboard;

        /// <summary>
        /// Keeps a copy of the case and its subtree, so later edits of the case do not reach the
        /// clipboard.
        /// </summary>
        public void CopyCase(BSCase source)
        {
            clipboard = CloneTree(source);
        }

        /// <summary>
        /// Returns a new copy of the clipboard case and its subtree, or null when nothing was
        /// copied. The name is that of the case the copy goes next to; the copy keeps its own name.
        /// </summary>
        public BSCase PasteCase(string name)
        {
            return CloneTree(clipboard);
        }

        /// <summary>
        /// True once a case was copied.
        /// </summary>
        public bool CanPasteCase => clipboard != null;

        private static BSCase CloneTree(BSCase source)
        {
            if (source == null)
                return null;

            // Each copy gets a fresh id, so a pasted subtree never repeats ids of the tree.
            BSCase copy = source.Clone();
            copy.Id = BSCase.NextId();
            foreach (BSCase child in source.Children)
            {
                BSCase childCopy = CloneTree(child);
                childCopy.Parent = copy;
                childCopy.ParentId = copy.Id;
                copy.Children.Add(childCopy);
            }
            return copy;
        }
    }
}
