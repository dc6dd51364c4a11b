using DevExpress.Xpf.Grid;

namespace CaseEditor.Selectors
{
    internal class ChildNodesSelector : IChildNodesSelector
    {
        /// <summary>
        /// Always returns null, whatever object is passed in.
        /// </summary>
        public System.Collections.IEnumerable SelectChildren(object o)
        {
            return null;
        }
    }
}
