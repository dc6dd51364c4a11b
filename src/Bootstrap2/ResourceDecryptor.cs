// Stand-in: the hidden string table behind ResourceDecryptor.DecryptString is not available. Each
// key gives a neutral placeholder built from the key itself, never a decoded or guessed value.
namespace Bootstrap2
{
    internal static class ResourceDecryptor
    {
        public static string DecryptString(int key)
        {
            return "R" + key.ToString("X8");
        }
    }
}
