/*
 * Builds folder-tree roots that point at Windows special folders. Each root keeps the name and
 * icon set by FolderRoot and loads its subfolders from the resolved path.
 */
namespace Shell
{
    using System;
    using System.Runtime.CompilerServices;
    using Cysavik.Views.FileDialog;

    internal class ShellFolders
    {
        /// <summary>
        /// Path is assigned after the FolderRoot constructor has passed "". If GetFolderPath
        /// returns an empty string, Children stays empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FolderRoot GetRootFolder() => new FolderRoot { Path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FolderRoot GetUserRoot() => new FolderRoot { Path = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FolderRoot GetNetworkRoot() => new FolderRoot { Path = Environment.GetFolderPath(Environment.SpecialFolder.NetworkShortcuts) };
    }
}
