namespace Cysavik.Kernel
{
    /// <summary>
    /// 内核常量
    /// </summary>
    public static class BSConstants
    {
        /// <summary>
        /// 保留的字符串变量名：不能改名，也不能停用
        /// </summary>
        public const string StringVariableName = "String";
    }
}
