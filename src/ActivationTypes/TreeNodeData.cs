/*
 * Declares a bit-flag set whose Project and Time bits can be combined, with OK as zero.
 */
using System;
using System.Security.Cryptography;


namespace ActivationTypes
{
    [Flags]
    internal enum TreeNodeData
    {
        OK = 0,

        Project = 1,

        Time = 128
    }
}
