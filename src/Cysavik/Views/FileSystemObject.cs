/*
 * Models one node of a lazily loaded tree of drives, directories and files for a bindable tree
 * view. GetSystemDrives builds a holder node whose children are the logical drives. A drive or
 * directory with at least one entry starts with a single null placeholder so the view can offer to
 * expand it. Setting IsExpanded to true the first time swaps that placeholder for real child
 * nodes, directories first and then files. Access and I/O errors while listing count as an empty
 * listing, and only IsExpanded raises PropertyChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows;

namespace Cysavik.Views
{
    /// <summary>
    /// 文件系统对象(驱动器、目录、文件树节点)
    /// </summary>
    internal class FileSystemObject : INotifyPropertyChanged
    {
        private bool isExpanded;
        private string path;
        private ItemKind type;
        /// <summary>
        /// Holds either a lone null placeholder, the loaded child nodes, or nothing.
        /// </summary>
        private ObservableCollection<FileSystemObject> children;
        /// <summary>
        /// True once the children are final; the root starts true because GetSystemDrives fills it
        /// directly.
        /// </summary>
        private bool childrenLoaded;
        private PropertyChangedEventHandler propertyChanged;

        public static FileSystemObject GetSystemDrives()
        {
            FileSystemObject root = new FileSystemObject();
            foreach (string drive in Directory.GetLogicalDrives())
            {
                root.children.Add(new FileSystemObject(drive, ItemKind.Drive));
            }
            return root;
        }

        public FileSystemObject(string path, ItemKind type)
        {
            this.children = new ObservableCollection<FileSystemObject>();
            this.Path = path;
            this.Type = type;
            // An empty or unreadable directory gets no placeholder and so shows no expander, yet
            // its children can still load if it is expanded.
            if (type != ItemKind.File && CheckChildObject())
            {
                AddDummy();
            }
        }

        private FileSystemObject()
        {
            this.children = new ObservableCollection<FileSystemObject>();
            // Keeps OnExpanded from adding a directory listing on top of the drives.
            this.childrenLoaded = true;
        }

        public string Path
        {
            get { return path; }
            private set { path = value; }
        }

        public string DisplayName
        {
            get
            {
                if (path == null)
                {
                    return string.Empty;
                }
                // A drive root such as "C:\" would trim to "C:" and give an empty file name, so
                // drives show their path as is.
                if (type == ItemKind.Drive)
                {
                    return path;
                }
                // Trimming the trailing separator lets "C:\Data\" display as "Data" instead of an
                // empty string.
                return System.IO.Path.GetFileName(path.TrimEnd(System.IO.Path.DirectorySeparatorChar));
            }
        }

        public ItemKind Type
        {
            get { return type; }
            private set { type = value; }
        }

        public bool CanExpand()
        {
            return type != ItemKind.File;
        }

        public ReadOnlyObservableCollection<FileSystemObject> Children
        {
            // Each read wraps the same list, so the view still sees later adds and removes while
            // callers cannot change the list.
            get { return new ReadOnlyObservableCollection<FileSystemObject>(children); }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                if (isExpanded != value)
                {
                    isExpanded = value;
                    if (value)
                    {
                        // Loading happens before the notification, so handlers already see the
                        // children; collapsing leaves them loaded.
                        OnExpanded();
                    }
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

        // 添加占位子节点, 使节点可展开
        private void AddDummy()
        {
            children.Add(null);
        }

        // 移除占位子节点
        private void RemoveDummy()
        {
            // Only the lone placeholder is cleared, so real children are never dropped here.
            if (children.Count == 1 && children[0] == null)
            {
                children.Clear();
            }
        }

        // 加载子目录和文件
        private void LoadChildren()
        {
            foreach (string directory in GetDirectories())
            {
                // Each new directory node lists its own contents once to decide whether it needs a
                // placeholder.
                children.Add(new FileSystemObject(directory, ItemKind.Directory));
            }
            foreach (string file in GetFiles())
            {
                children.Add(new FileSystemObject(file, ItemKind.File));
            }
        }

        private string[] GetDirectories()
        {
            try
            {
                return Directory.GetDirectories(path);
            }
            catch (UnauthorizedAccessException)
            {
                // An unreadable or vanished directory simply contributes no children.
                return new string[0];
            }
            catch (IOException)
            {
                return new string[0];
            }
        }

        private string[] GetFiles()
        {
            try
            {
                return Directory.GetFiles(path);
            }
            catch (UnauthorizedAccessException)
            {
                return new string[0];
            }
            catch (IOException)
            {
                return new string[0];
            }
        }

        protected virtual void OnExpanded()
        {
            if (!childrenLoaded)
            {
                // The flag is set first, so a listing that fails or comes back empty is never
                // retried on later expansions.
                childrenLoaded = true;
                RemoveDummy();
                LoadChildren();
            }
        }

        protected virtual bool CheckChildObject()
        {
            try
            {
                // Any stops at the first entry, so the check costs the same for a large directory
                // as for a small one.
                return Directory.EnumerateFileSystemEntries(path).Any();
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate keeps a concurrent unsubscribe from nulling it between the
            // check and the call.
            PropertyChangedEventHandler handler = propertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
