/*
 * Enumerates token codes in one block starting at 65536, with gaps between members, so the values
 * are not consecutive.
 */
using System;

namespace JsonTokens
{
    internal enum ErrorCode
    {
        None = 65536,

        /// <summary>TRUE</summary>
        True = 65538,

        /// <summary>FALSE</summary>
        False = 65539,

        /// <summary>Null</summary>
        Null = 65540,
        Char = 65542,
        Text = 65543,
        Value = 65550,
        String = 65552
    }
}
