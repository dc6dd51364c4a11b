/*
 * Shared constants for encoding and format strings: Windows code page numbers, the unit separator
 * byte and the one-byte format codes.
 */
namespace Cysavik.Kernel
{
    /// <summary>
    /// 公共常量：代码页与格式分隔符
    /// </summary>
    public static class TSCommonStatement
    {
        public const int BSCODEPAGE_GB2312 = 936;

        public const int BSCODEPAGE_UNICODE = 1200;

        public const int BSCODEPAGE_UNICODE_BE = 1201;

        /// <summary>
        /// 格式串中的单元分隔符
        /// </summary>
        public const byte BSFORMAT_SPLIT_CHAR = (byte)',';
    }

    /// <summary>
    /// 格式码：与格式串的 GB2312 字节逐个比较。Parse 在 bit 3 或 bit 4 置位（掩码 0x18）的码后加单元分隔符。
    /// </summary>
    public static class CodeFormat
    {
        /// <summary>
        /// Each code is an ASCII character, which GB2312 encodes as the same single byte, so the
        /// casts match the encoded string directly.
        /// </summary>
        public const byte ANSI = (byte)'A';

        public const byte Unicode = (byte)'U';

        public const byte Unicode_BE = (byte)'B';

        public const byte UTF8 = (byte)'8';

        public const byte Hex = (byte)'H';

        public const byte IEEE32 = (byte)'F';

        public const byte INT = (byte)'I';

        public const byte LPC = (byte)'L';
    }
}
