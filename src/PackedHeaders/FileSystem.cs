/*
 * Lays out a fixed-size packed record for native marshalling: five uint header fields followed by
 * fixed-length byte and char arrays. A second namespace adds an enum that tells folders from
 * files.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace PackedHeaders
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ItemHandle
    {
        /// <summary>
        /// With Pack = 1 there is no padding, so these five uints form a 20-byte header at the
        /// start of the record.
        /// </summary>
        public uint Flags;
        public uint Size;
        public uint Checksum;
        public uint Version;
        public uint Reserved;

        /// <summary>
        /// ByValArray with SizeConst embeds exactly that many elements inline in the native record
        /// instead of a pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Guid;

        /// <summary>
        /// StructLayout gives no CharSet, so the default Ansi setting marshals each char as one
        /// byte, and Title, Description and Path take 32, 64 and 100 bytes natively.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public char[] Title;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] Description;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public char[] Path;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Signature;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] Payload;
    }
}

namespace FileSystemNodes
{
    internal enum ItemKind
    {
        Folder,
        File
    }
}
