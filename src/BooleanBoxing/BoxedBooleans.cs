/*
 * Keeps a single boxed object for each boolean value, and BoxBool hands back one of these shared
 * boxes.
 */
using System.Windows;
using System.Runtime.CompilerServices;

namespace BooleanBoxing
{
    internal abstract class BoxedBooleans
    {
        public static readonly object True;
        public static readonly object False;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object BoxBool(bool value)
        {
            // Returns a shared box, so no allocation happens per call.
            return value ? True : False;
        }

        static BoxedBooleans()
        {
            True = true;
            False = false;
        }
    }
}
