/*
 * Holds a serializable protocol format unit: a name, a description, an array of value parts and a
 * numeric property, each a read-write auto-property. ToFormatUnit returns null, and the
 * constructor that takes a unit ignores its argument and leaves every property at its default.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Security;
namespace Cysavik.Kernel
{
    /// <summary>
    /// Lets binary serialization copy instances, including the compiler-generated backing fields of
    /// the auto-properties.
    /// </summary>
    [Serializable]
    public class BSProtocolFormatUnitData
    {
        private string name;
        private string description;
        private BSProtocolFormatUnitValuePartData[] valueParts;
        private uint property;


        public BSProtocolFormatUnitData()
        {
        }

        public BSProtocolFormatUnitData(object unit)
        {
        }

        public string Name
        {
            get;
            set;
        }
        public BSProtocolFormatUnitValuePartData[] ValueParts
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }
        public uint Property
        {
            get;
            set;
        }

        public object ToFormatUnit()
        {
            return null;
        }
    }
}
