/*
 * A case that also holds a text value and a mask for it; both properties store and return whatever
 * is set, null included, without checks, and the variable's name is the inherited case name.
 */
using System;

namespace Cysavik.Kernel
{
    /// <summary>
    /// 案例变量：名称取自 BSCase.Name
    /// </summary>
    [Serializable]
    public class BSCaseVariable : BSCase
    {
        private string _value;
        /// <summary>
        /// 变量值
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private string _valueMask;
        /// <summary>
        /// 变量值掩码
        /// </summary>
        public string ValueMask
        {
            get { return _valueMask; }
            set { _valueMask = value; }
        }
    }
}
