/*
 * Turns a file entry into a folder node whose subfolders are read from disk only when Children is
 * first read, so a tree can be expanded one level at a time. Each child is itself a FolderItem
 * holding just its path, name and icon, and it loads its own children the same way when asked.
 */
namespace Cysavik.Views.FileDialog
{
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;

    public class FolderItem : FileItem
    {
        private ICollection<FileItem> children;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderItem()
            : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderItem(string path)
        {
            Path = path;
        }

        public virtual ICollection<FileItem> Children
        {
            // The list is built on the first read and then kept. Later reads return that same
            // collection, even an empty one from a failed read, until the setter replaces it.
            get { return children ?? (children = LoadChildren()); }
            set { children = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ICollection<FileItem> LoadChildren()
        {
            ICollection<FileItem> items = new List<FileItem>();
            // Any exception ends the loop and returns what was added so far. For example, an empty
            // Path (FolderRoot passes "") or a folder that cannot be read gives an empty list
            // instead of an error.
            try
            {
                // Only subdirectories are listed. Files in the folder are never added as children.
                foreach (string directory in Directory.GetDirectories(Path))
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                    items.Add(new FolderItem {
                        Path = directory,
                        Name = directoryInfo.Name,
                        Image = "fileDialog|Icon".ToIcon(16, true)
                    });
                }
            }
            catch
            {
            }

            return items;
        }
    }
}
