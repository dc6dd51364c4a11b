using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using Cysavik.Views.FileDialog;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace FileDialogViews
{
  internal partial class FileDialogView : UserControl, INotifyPropertyChanged
  {
    /// <summary>
    /// Static, so one counter is shared by every FileDialogView instance.
    /// </summary>
    public static int InstanceCount = 0;

    /// <summary>
    /// Static and shared: adding to or removing from this list changes it for every open dialog at
    /// once.
    /// </summary>
    public static ObservableCollection<string> SharedFilePaths = new ObservableCollection<string>()
    {
      "IN.trd",
      "OUT_0.trd"
    };

    private ObservableCollection<FolderRoot> folderRoots = new ObservableCollection<FolderRoot>();
    private object currentDirectoryPath;
    private object folderPath;
    private ObservableCollection<string> filterPatterns = new ObservableCollection<string>();
    private object fileName;
    private ICommand confirmCommand;
    private ICommand cancelCommand;
    private PropertyChangedEventHandler propertyChanged;
    private ICommand moveUpCommand;

    public FileDialogView()
    {
      this.InitializeComponent();
    }

    public ObservableCollection<FolderRoot> FolderRoots => this.folderRoots;

    public FolderItem Folder
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    public FileItem SelectedFileItem
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    /// <summary>
    /// Holds null until NavigateToFolder has been called, because the field is only ever set there.
    /// </summary>
    public string CurrentDirectoryPath()
    {
      return (string) this.currentDirectoryPath;
    }

    public ObservableCollection<string> FileFilters
    {
      get
      {
        return null;
      }
    }

    public string SelectedFileFilter
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    public string ComputeDisplayPath()
    {
      return (string) this.folderPath;
    }

    public string GetFileName()
    {
      return (string) this.fileName;
    }

    /// <summary>
    /// Writes the file-name field, which is the value later returned by GetFileName and
    /// GetCurrentFileName.
    /// </summary>
    public void SetFolderPath(string value)
    {
      this.fileName = (object) value;
    }

    public string GetFolderPath()
    {
      return (string) this.folderPath;
    }

    /// <summary>
    /// Writes the folder-path field, which is the value later returned by GetFolderPath and
    /// ComputeDisplayPath.
    /// </summary>
    public void SetStatusMessage(string value)
    {
      this.folderPath = (object) value;
    }

    public ICommand ConfirmCommand
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    public ICommand CancelCommand
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    public void NavigateToFolder(string value)
    {
      this.currentDirectoryPath = (object) value;
    }

    public string GetCurrentFileName()
    {
      return (string) this.fileName;
    }

    public event PropertyChangedEventHandler PropertyChanged
    {
      add
      {
      }
      remove
      {
      }
    }

    protected virtual void OnPropertyChanged(string propertyName)
    {
    }

    public ICommand MoveUpCommand { get; private set; }

    /// <summary>
    /// Clears the patterns, then adds each non-empty piece of the split. The grid refresh
    /// afterwards makes rows be evaluated again against the new patterns.
    /// </summary>
    private void UpdateFilterPatterns()
    {
      this.filterPatterns.Clear();
      " ".Split(new string[1]
      {
        this.GetFolderPath()
      }, StringSplitOptions.RemoveEmptyEntries).ForEach<string>(new Action<string>(this.filterPatterns.Add));
      this.view.DataControl.RefreshData();
    }

    private bool CanMoveUp()
    {
      return true;
    }

    private void MoveUp()
    {
    }

    private void RefreshFolders()
    {
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    /// Case-insensitive prefix test under the current culture. CurrentDirectoryPath must already be
    /// set, since a null prefix makes StartsWith throw.
    /// </summary>
    private bool IsInCurrentDirectory(string path)
    {
      return path.StartsWith(this.CurrentDirectoryPath(), StringComparison.CurrentCultureIgnoreCase);
    }

    /// <summary>
    /// The capturing group keeps the matched channel token in the result, so "RunCH2x" gives "Run",
    /// "CH2", "x".
    /// </summary>
    private string[] SplitByChannel(string name)
    {
      return Regex.Split(name, "(Replay|CH1|CH2|CH3|CH4)");
    }

    private void OnFolderSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      // A cleared selection sets the name to null. Otherwise the selected item is cast to
      // TreeViewItem and its header text is used.
      this.Folder.Name = e.NewValue == null ? (string) null : ((TreeViewItem) e.NewValue).Header.ToString();
      this.UpdateFilterPatterns();
    }

    private void OnFolderTreeMouseDown(object sender, MouseButtonEventArgs e)
    {
      // Walks the visuals under the right-click point. Each TreeViewItem hit is selected only if
      // its FolderRoot path equals Folder.Path, and its children are skipped.
      VisualTreeHelper.HitTest(this.treeFolders as Visual, (HitTestFilterCallback) (filter =>
      {
        if (!(filter is TreeViewItem) || filter == null)
          return HitTestFilterBehavior.Continue;
        string path = ((FolderRoot)((TreeViewItem)filter).DataContext).Path;
        ((TreeViewItem) filter).IsSelected = path == this.Folder.Path;
        return HitTestFilterBehavior.ContinueSkipChildren;
      }), (HitTestResultCallback) (result => HitTestResultBehavior.Continue), new PointHitTestParameters(e.GetPosition((IInputElement) this.treeFolders)));
    }

    private void OnFileFilterChanged(object sender, EditValueChangedEventArgs e)
    {
      // A null value leaves the patterns as they are. This handler only appends, and
      // UpdateFilterPatterns is the one that clears.
      if (e.NewValue == null)
        return;
      e.NewValue.ToString().Split(new string[1]
      {
        this.ComputeDisplayPath()
      }, StringSplitOptions.RemoveEmptyEntries).ForEach<string>(new Action<string>(this.filterPatterns.Add));
      this.view.DataControl.RefreshData();
    }

    /// <summary>
    /// Climbs visual parents from the element and returns the first TreeViewItem, or null if there
    /// is none.
    /// </summary>
    private static TreeViewItem FindParentTreeViewItem(object sender, object element)
    {
      DependencyObject current = element as DependencyObject;
      while (current != null && !(current is TreeViewItem))
        current = VisualTreeHelper.GetParent(current);
      return current as TreeViewItem;
    }
  }
}
