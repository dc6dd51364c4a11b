using System;

namespace Cysavik.Kernel
{
    /// <summary>
    /// One value part of a protocol format unit; serializable like the unit that holds it.
    /// </summary>
    [Serializable]
    public class BSProtocolFormatUnitValuePartData
    {
    }
}
