/*
 * Kinds of file system entry: drive, directory or file.
 */
namespace Cysavik.Views
{
    /// <summary>
    /// 文件系统对象类型
    /// </summary>
    internal enum ItemKind
    {
        Drive,
        Directory,
        File
    }
}
