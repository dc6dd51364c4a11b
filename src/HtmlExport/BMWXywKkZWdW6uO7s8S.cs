// Stand-in for the obfuscator's string table (the original values are hidden and not decoded here).
// Each key gives a neutral placeholder made from the key, e.g. 20 -> "[R00000014]". The brackets keep
// the placeholder a valid custom numeric format, so byte.ToString(placeholder) does not throw.
namespace HtmlExport
{
    internal static class BMWXywKkZWdW6uO7s8S
    {
        internal static string VLqvG9XKYS(int key)
        {
            return "[R" + key.ToString("X8") + "]";
        }
    }
}
