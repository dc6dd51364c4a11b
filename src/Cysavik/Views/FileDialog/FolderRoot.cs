/*
 * Sets up a top-level folder node with an empty path, a name taken from "ViewFileName" and the
 * dialog icon. Callers set Path afterwards.
 */
namespace Cysavik.Views.FileDialog
{
    using System.Runtime.CompilerServices;

    public class FolderRoot : FolderItem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderRoot()
            : base("")
        {
            Name = "ViewFileName".t().ToString();
            Image = "fileDialog|Icon".ToIcon(16, true);
        }
    }
}
