/*
 * A WPF binding converter: a ContentPresenter yields the configured ItemType, a FileSystemInfo
 * yields a DirectoryInfo for the same full path, and any other value yields null.
 */
using System.Globalization;
using System.IO;
using System.Windows.Controls;
using System.Windows.Data;

namespace FileItemConverters
{
  internal class FileItemTypeConverter : IValueConverter
  {
    private Cysavik.Views.FileDialog.FileItemType itemType;

    public Cysavik.Views.FileDialog.FileItemType ItemType
    {
      get
      {
        return this.itemType;
      }
      set
      {
        this.itemType = value;
      }
    }

    public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
    {
      if (value is ContentPresenter)
        return (object) this.itemType;
      FileSystemInfo fileSystemInfo = value as FileSystemInfo;
      // A FileInfo also comes back as a DirectoryInfo for its own path.
      return fileSystemInfo == null ? (object) null : (object) new DirectoryInfo(fileSystemInfo.FullName);
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
    {
      // Returns null for every value, so a two-way binding writes null back.
      return (object) null;
    }
  }
}
