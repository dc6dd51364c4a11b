/*
 * Turns Windows shell icons into WPF ImageSource objects and keeps every result in one static
 * dictionary. Fixed icons are taken from shell32.dll by index and scaled to a square size through
 * GetIconByIndex. Icons for a path come from SHGetFileInfo through GetIconForItem and
 * GetIconForObject. Both routes create the dictionary on first use, store null results as well as
 * images, and release the native icon handles once they have been converted. NativeMethods
 * supplies the Win32 entry points, and ShellFileInfo is the structure that SHGetFileInfo fills in.
 */
namespace Icons
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    internal class IconCache
    {
        /// <summary>
        /// These are the Win32 values for a normal file attribute and for the SHGetFileInfo flags
        /// that request an icon, a small icon, and use of the given attributes instead of reading
        /// the file.
        /// </summary>
        private const uint FileAttributeNormal = 0x80;
        private const uint ShellIcon = 0x100;
        private const uint ShellSmallIcon = 0x1;
        private const uint ShellUseFileAttributes = 0x10;

        /// <summary>
        /// A single dictionary serves both key shapes: "index-size-large" from GetIconByIndex and
        /// "path-large" from GetIconForItem.
        /// </summary>
        private static IDictionary<string, ImageSource> cache;

        /// <summary>
        /// Each of these getters forwards a fixed shell32 icon index and pixel size to
        /// GetIconByIndex, so repeated calls return the cached image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetFolderIcon(bool large)
        {
            return IconCache.GetIconByIndex(1, 16, large);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetFileIcon(bool large)
        {
            return IconCache.GetIconByIndex(1, 32, large);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetDriveIcon(bool large)
        {
            return IconCache.GetIconByIndex(1, 48, large);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetLinkIcon(bool large)
        {
            return IconCache.GetIconByIndex(2, 16, large);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetSmallIcon(bool large)
        {
            return IconCache.GetIconByIndex(2, 32, large);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetLargeIcon(bool large)
        {
            return IconCache.GetIconByIndex(2, 48, large);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetOpenFolderIcon(bool large)
        {
            return IconCache.GetIconByIndex(3, 16, large);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetDocumentIcon(bool large)
        {
            return IconCache.GetIconByIndex(3, 32, large);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetExecutableIcon(bool large)
        {
            return IconCache.GetIconByIndex(3, 48, large);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetImageIcon(bool large)
        {
            return IconCache.GetIconByIndex(4, 32, large);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetDefaultIcon(bool large)
        {
            return IconCache.GetIconByIndex(4, 48, large);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetIconByIndex(object index, int size, bool large)
        {
            // For example, index 3, size 32 and large false give the key "3-32-False".
            string key = string.Format("{0}-{1}-{2}", index, size, large);
            if(IconCache.cache == null)
                IconCache.cache = new Dictionary<string, ImageSource>();
            ImageSource imageSource;
            if(!IconCache.cache.TryGetValue(key, out imageSource))
            {
                IntPtr largeIcon = IntPtr.Zero;
                IntPtr smallIcon = IntPtr.Zero;
                // This extracts exactly one icon at the given index, and both a large and a small
                // handle come back for it.
                NativeMethods.ExtractIconEx("shell32.dll", Convert.ToInt32(index), ref largeIcon, ref smallIcon, 1);
                IntPtr handle = large ? largeIcon : smallIcon;
                // The bitmap is scaled to size by size pixels. If extraction gave no handle for
                // the chosen size, the result is null.
                imageSource = handle != IntPtr.Zero
                    ? Imaging.CreateBitmapSourceFromHIcon(handle, Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(size, size))
                    : null;
                // Both handles are destroyed after the bitmap is made, including the one that was
                // not used.
                if(largeIcon != IntPtr.Zero)
                    NativeMethods.DestroyIcon(largeIcon);
                if(smallIcon != IntPtr.Zero)
                    NativeMethods.DestroyIcon(smallIcon);
                // A null result is cached too, so a failed extraction is not tried again for the
                // same key.
                IconCache.cache[key] = imageSource;
            }

            return imageSource;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetIconForFile(object path, bool large)
        {
            return IconCache.GetIconForItem(path, large);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetIconForItem(object path, bool large)
        {
            ImageSource imageSource = (ImageSource)null;
            try
            {
                // For example, path "a.txt" with large true gives the key "a.txt-True".
                string key = string.Format("{0}-{1}", path, large);
                if(IconCache.cache == null)
                    IconCache.cache = (IDictionary<string, ImageSource>)new Dictionary<string, ImageSource>();
                // GetIconForObject runs only for a new key. Whatever it returns, null included, is
                // stored and then read back on the next line.
                if(!IconCache.cache.ContainsKey(key))
                    IconCache.cache.Add(key, imageSource = IconCache.GetIconForObject(path, large));
                imageSource = IconCache.cache[key];
            }
            catch(Exception ex)
            {
                // If GetIconForObject throws, nothing is stored for the key, so a later call tries
                // again.
                imageSource = (ImageSource)null;
            }

            return imageSource;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetIconFromHandle(IntPtr iconHnd)
        {
            // No scaling happens here, and the handle is not released. Freeing it is left to the
            // caller, as GetIconForObject does.
            return (ImageSource)Imaging.CreateBitmapSourceFromHIcon(iconHnd, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetIconForObject(object path, bool large)
        {
            IconCache.ShellFileInfo fileInfo = new IconCache.ShellFileInfo();
            // A large icon gives 0x100 | 0x10 = 0x110. A small one adds 0x1, giving 0x111.
            uint flags = ShellIcon | ShellUseFileAttributes | (large ? 0u : ShellSmallIcon);
            // Because the use-file-attributes flag is set, the icon is chosen from the name and
            // the normal-file attribute, so the path need not exist.
            NativeMethods.SHGetFileInfo(Convert.ToString(path), FileAttributeNormal, ref fileInfo, (uint)Marshal.SizeOf(fileInfo), flags);
            if(fileInfo.IconHandle == IntPtr.Zero)
                return null;
            ImageSource imageSource = IconCache.GetIconFromHandle(fileInfo.IconHandle);
            NativeMethods.DestroyIcon(fileInfo.IconHandle);
            return imageSource;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetTypeName(object value)
        {
            // A Type argument is used as it is, and any other value gives its runtime type. Both
            // typeof(string) and "abc" yield "System.String", and null yields null.
            System.Type type = value as System.Type ?? value?.GetType();
            return type?.FullName;
        }

        internal class NativeMethods
        {
            [DllImport("shell32.dll")]
            internal static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref IconCache.ShellFileInfo psfi, uint cbFileInfo, uint uFlags);

            [DllImport("shell32.dll", CharSet = CharSet.Auto)]
            internal static extern int ExtractIconEx(string szFileName, int nIconIndex, ref IntPtr phiconLarge, ref IntPtr phiconSmall, int nIcons);

            [DllImport("comctl32.dll", SetLastError = true)]
            internal static extern IntPtr ImageList_GetIcon(IntPtr himl, int i, int flags);

            [DllImport("user32.dll")]
            internal static extern bool DestroyIcon(IntPtr hIcon);
        }

        /// <summary>
        /// The field order and the fixed lengths of 260 and 80 characters define the layout that
        /// SHGetFileInfo writes into, so the fields must not be reordered.
        /// </summary>
        internal struct ShellFileInfo
        {
            public IntPtr IconHandle;
            public IntPtr IconIndex;
            public uint Attributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string DisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string TypeName;
        }
    }
}
