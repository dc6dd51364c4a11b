/*
 * Enumerates value kinds with explicit, non-consecutive numbers 0, 6, 9 and 11, so declaration
 * order does not give a member's value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace ValueKinds
{
    internal enum ValueKind
    {
        None = 0,

        /// <summary>Int.</summary>
        Int = 6,

        /// <summary>Strings.</summary>
        String = 9,

        /// <summary>Null.</summary>
        Null = 11
    }
}
