/*
 * Tells whether a file dialog entry is a folder or a file.
 */
namespace Cysavik.Views.FileDialog
{
    public enum FileItemType
    {
        Folder,
        File
    }
}
