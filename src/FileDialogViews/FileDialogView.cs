/*
 * A WPF user control that lets the user pick a file: a folder tree bound to FolderRoots, a grid of
 * the chosen folder's subfolders and files, a filter choice, and a file-name box. Choosing a
 * folder in the tree sets Folder, which records its path, rebuilds FileItems and has the grid
 * filter applied again. Choosing a file in the grid copies its name into the box. Confirm joins
 * the folder path and the typed name, keeps the result for GetFileName, and closes the host window
 * with true, while cancel closes it with false. The selected filter text is split into wildcard
 * patterns that MatchesFilter applies to file rows only.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using Cysavik.Views;
using Cysavik.Views.FileDialog;
using Icons;
using Shell;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace FileDialogViews
{
  internal partial class FileDialogView : UserControl, INotifyPropertyChanged
  {
    public static int InstanceCount = 0;

    /// <summary>
    /// Static, so every instance reads and changes the same list, which starts with two names.
    /// </summary>
    public static ObservableCollection<string> SharedFilePaths = new ObservableCollection<string>()
    {
      "IN.trd",
      "OUT_0.trd"
    };

    private ObservableCollection<FolderRoot> folderRoots = new ObservableCollection<FolderRoot>();
    /// <summary>
    /// These fields are kept as object and cast back to string by the accessors; NavigateToFolder
    /// sets this one, the Folder setter and SetStatusMessage set folderPath, and SetFolderPath sets
    /// fileName.
    /// </summary>
    private object currentDirectoryPath;
    private object folderPath;
    private ObservableCollection<string> filterPatterns = new ObservableCollection<string>();
    private object fileName;
    private ICommand confirmCommand;
    private ICommand cancelCommand;
    private PropertyChangedEventHandler propertyChanged;
    private ICommand moveUpCommand;
    private FolderItem folder;
    private FileItem selectedFileItem;
    private ObservableCollection<FileItem> fileItems = new ObservableCollection<FileItem>();
    private ObservableCollection<string> fileFilters = new ObservableCollection<string>();
    private string selectedFileFilter;

    public FileDialogView()
    {
      // Confirm can run only when a folder is chosen and the name box holds text.
      this.confirmCommand = new DelegateCommand(() => this.CloseHost(true), () => this.Folder != null && !string.IsNullOrEmpty(this.txtFileName.Text));
      this.cancelCommand = new DelegateCommand(() => this.CloseHost(false));
      // Up is offered only when the folder has a parent; for example C:\Data\Logs goes to C:\Data,
      // while C:\ has no parent.
      this.MoveUpCommand = new DelegateCommand(this.MoveUp, this.CanMoveUp);
      // The grid shows this collection through its default view, so RefreshData applies the
      // current filter patterns again.
      System.Windows.Data.CollectionViewSource.GetDefaultView(this.fileItems).Filter = this.MatchesFilter;
      this.InitializeComponent();
    }

    public ObservableCollection<FolderRoot> FolderRoots => this.folderRoots;

    /// <summary>
    /// Setting the folder records its path (CurrentDirectoryPath, GetFolderPath) and lists its
    /// subfolders and files in FileItems.
    /// </summary>
    public FolderItem Folder
    {
      get
      {
        return this.folder;
      }
      set
      {
        this.folder = value;
        this.folderPath = (object) value?.Path;
        this.NavigateToFolder(value?.Path);
        // LoadFileItems reads Folder, so the field has to be assigned above before the list is
        // rebuilt; a null folder leaves the list empty.
        this.LoadFileItems();
        this.OnPropertyChanged(nameof (Folder));
      }
    }

    /// <summary>
    /// Selecting a file (not a folder) puts its name in the file-name box.
    /// </summary>
    public FileItem SelectedFileItem
    {
      get
      {
        return this.selectedFileItem;
      }
      set
      {
        this.selectedFileItem = value;
        // Grid rows for folders are FolderItem instances, so selecting one, or clearing the
        // selection, keeps the typed name.
        if (value != null && !(value is FolderItem))
          this.txtFileName.Text = value.Name;
        this.OnPropertyChanged(nameof (SelectedFileItem));
      }
    }

    public ObservableCollection<FileItem> FileItems => this.fileItems;

    public string CurrentDirectoryPath()
    {
      return (string) this.currentDirectoryPath;
    }

    /// <summary>
    /// Filter texts such as "*.trd;*.txt" for the host to fill; empty shows every file.
    /// </summary>
    public ObservableCollection<string> FileFilters
    {
      get
      {
        return this.fileFilters;
      }
    }

    public string SelectedFileFilter
    {
      get
      {
        return this.selectedFileFilter;
      }
      set
      {
        this.selectedFileFilter = value;
        this.OnPropertyChanged(nameof (SelectedFileFilter));
        this.UpdateFilterPatterns();
      }
    }

    /// <summary>
    /// Reads the same field as GetFolderPath, so a value given to SetStatusMessage shows here until
    /// Folder is set again.
    /// </summary>
    public string ComputeDisplayPath()
    {
      return (string) this.folderPath;
    }

    public string GetFileName()
    {
      return (string) this.fileName;
    }

    /// <summary>
    /// Writes the field that GetFileName and GetCurrentFileName return; CloseHost stores the
    /// combined path here.
    /// </summary>
    public void SetFolderPath(string value)
    {
      this.fileName = (object) value;
    }

    public string GetFolderPath()
    {
      return (string) this.folderPath;
    }

    public void SetStatusMessage(string value)
    {
      this.folderPath = (object) value;
    }

    /// <summary>
    /// Stores Folder.Path joined with the typed name as the file name (GetFileName) and closes the
    /// host window with true.
    /// </summary>
    public ICommand ConfirmCommand
    {
      get
      {
        return this.confirmCommand;
      }
      set
      {
        this.confirmCommand = value;
      }
    }

    public ICommand CancelCommand
    {
      get
      {
        return this.cancelCommand;
      }
      set
      {
        this.cancelCommand = value;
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

    /// <summary>
    /// Explicit accessors over a private delegate field, which OnPropertyChanged invokes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged
    {
      add
      {
        this.propertyChanged += value;
      }
      remove
      {
        this.propertyChanged -= value;
      }
    }

    protected virtual void OnPropertyChanged(string propertyName)
    {
      this.propertyChanged?.Invoke((object) this, new PropertyChangedEventArgs(propertyName));
    }

    public ICommand MoveUpCommand { get; private set; }

    private void UpdateFilterPatterns()
    {
      // Clearing first means the patterns reflect only the current choice; a null choice leaves no
      // patterns, so every file shows. "*.trd;*.txt" and "*.trd *.txt" both give the patterns
      // "*.trd" and "*.txt".
      this.filterPatterns.Clear();
      (this.SelectedFileFilter ?? "").Split(new string[2]
      {
        ";",
        " "
      }, StringSplitOptions.RemoveEmptyEntries).ForEach<string>(new Action<string>(this.filterPatterns.Add));
      // Makes the grid run MatchesFilter again over every row.
      this.view.DataControl.RefreshData();
    }

    private bool CanMoveUp()
    {
      return !string.IsNullOrEmpty(this.Folder?.Path) && Directory.GetParent(this.Folder.Path) != null;
    }

    private void MoveUp()
    {
      DirectoryInfo parent = Directory.GetParent(this.Folder.Path);
      // A new FolderItem is built from the parent, and the Folder setter reloads the listing.
      this.Folder = new FolderItem(parent.FullName) { Name = parent.Name };
    }

    private void RefreshFolders()
    {
      this.folderRoots.Clear();
      // The tree shows the roots in this order: root, user, network.
      this.folderRoots.Add(ShellFolders.GetRootFolder());
      this.folderRoots.Add(ShellFolders.GetUserRoot());
      this.folderRoots.Add(ShellFolders.GetNetworkRoot());
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      this.RefreshFolders();
    }

    /// <summary>
    /// Lists the subfolders, then the files of Folder. As in FolderItem, a folder that cannot be
    /// read gives an empty or partial list.
    /// </summary>
    private void LoadFileItems()
    {
      // Cleared before the null check so that a missing folder leaves no old rows.
      this.fileItems.Clear();
      if (string.IsNullOrEmpty(this.Folder?.Path))
        return;
      // Any exception while reading, such as a denied folder, ends the listing quietly and keeps
      // the rows added before it. Dates use the culture's short "g" form, and sizes use "N0", so
      // 1234567 bytes shows as 1,234,567 in an English culture.
      try
      {
        DirectoryInfo directory = new DirectoryInfo(this.Folder.Path);
        foreach (DirectoryInfo subfolder in directory.GetDirectories())
          this.fileItems.Add(new FolderItem(subfolder.FullName)
          {
            Name = subfolder.Name,
            Image = "fileDialog|Icon".ToIcon(16, true),
            Type = FileItemType.Folder.ToString(),
            Date = subfolder.LastWriteTime.ToString("g")
          });
        foreach (FileInfo file in directory.GetFiles())
          this.fileItems.Add(new FileItem()
          {
            Path = file.FullName,
            Name = file.Name,
            Image = IconCache.GetIconForFile((object) file.FullName, false),
            Type = FileItemType.File.ToString(),
            Date = file.LastWriteTime.ToString("g"),
            Size = file.Length.ToString("N0")
          });
      }
      catch
      {
      }
    }

    /// <summary>
    /// Folders always pass; a file passes when there is no pattern or its name matches one
    /// (wildcards * and ?, case ignored).
    /// </summary>
    private bool MatchesFilter(object item)
    {
      // Each pattern is escaped and its * and ? are turned back into .* and .; "*.trd" becomes
      // ^.*\.trd$, which matches "OUT_0.trd" and "a.TRD" but not "a.trd.bak".
      return item is FolderItem || this.filterPatterns.Count == 0 || this.filterPatterns.Any<string>((Func<string, bool>) (pattern => Regex.IsMatch(((FileItem) item).Name, "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase)));
    }

    /// <summary>
    /// Ends the dialog with the result; a host window shown without ShowDialog is just closed.
    /// </summary>
    private void CloseHost(bool result)
    {
      // A path is stored only on confirm. With Folder C:\Data and the name OUT_0.trd it is
      // C:\Data\OUT_0.trd; a rooted name such as D:\x.trd is kept whole by Path.Combine.
      if (result)
        this.SetFolderPath(System.IO.Path.Combine(this.Folder.Path, this.txtFileName.Text));
      Window window = Window.GetWindow((DependencyObject) this);
      // Outside a window there is nothing to close, though a confirmed path has already been
      // stored.
      if (window == null)
        return;
      try
      {
        // Setting DialogResult closes a window opened with ShowDialog; WPF throws
        // InvalidOperationException for one that was not shown modally, and that window is closed
        // below instead.
        window.DialogResult = new bool?(result);
      }
      catch (InvalidOperationException)
      {
        window.Close();
      }
    }

    private bool IsInCurrentDirectory(string path)
    {
      // A case-insensitive prefix test against the path last given to NavigateToFolder.
      return path.StartsWith(this.CurrentDirectoryPath(), StringComparison.CurrentCultureIgnoreCase);
    }

    private string[] SplitByChannel(string name)
    {
      // The capture group keeps the matched token in the result, so "runCH2end" splits into "run",
      // "CH2" and "end".
      return Regex.Split(name, "(Replay|CH1|CH2|CH3|CH4)");
    }

    private void OnFolderSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      // The tree is bound to FolderRoots, so the selected item is the FolderItem itself; a cleared
      // selection clears the folder.
      this.Folder = e.NewValue as FolderItem;
      // The Folder setter has already reloaded the rows; this applies the chosen filter to them.
      this.UpdateFilterPatterns();
    }

    private void OnFolderTreeMouseDown(object sender, MouseButtonEventArgs e)
    {
      // Every TreeViewItem the hit test visits is selected when its FolderItem path equals the
      // current folder's path and is deselected otherwise; its children are skipped, so nested
      // items are not visited.
      VisualTreeHelper.HitTest(this.treeFolders as Visual, (HitTestFilterCallback) (filter =>
      {
        if (!(filter is TreeViewItem) || filter == null)
          return HitTestFilterBehavior.Continue;
        string path = (((TreeViewItem)filter).DataContext as FolderItem)?.Path;
        ((TreeViewItem) filter).IsSelected = path == this.Folder?.Path;
        return HitTestFilterBehavior.ContinueSkipChildren;
      }), (HitTestResultCallback) (result => HitTestResultBehavior.Continue), new PointHitTestParameters(e.GetPosition((IInputElement) this.treeFolders)));
    }

    private void OnFileFilterChanged(object sender, EditValueChangedEventArgs e)
    {
      // An empty filter value leaves the current patterns as they are.
      if (e.NewValue == null)
        return;
      e.NewValue.ToString().Split(new string[2]
      {
        ";",
        " "
      }, StringSplitOptions.RemoveEmptyEntries).ForEach<string>(new Action<string>(this.filterPatterns.Add));
      this.view.DataControl.RefreshData();
    }

    private static TreeViewItem FindParentTreeViewItem(object sender, object element)
    {
      DependencyObject current = element as DependencyObject;
      // Walks up the visual parents to the nearest TreeViewItem and returns null when the root is
      // reached first.
      while (current != null && !(current is TreeViewItem))
        current = VisualTreeHelper.GetParent(current);
      return current as TreeViewItem;
    }
  }
}
