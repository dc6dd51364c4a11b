using Cysavik.Kernel;
using DevExpress.Xpf.Grid;

namespace CaseEditor.Selectors
{
    internal class ChildNodesSelector : IChildNodesSelector
    {
        /// <summary>
        /// A case's children; nothing for any other object.
        /// </summary>
        public System.Collections.IEnumerable SelectChildren(object o)
        {
            return (o as BSCase)?.Children;
        }
    }
}
