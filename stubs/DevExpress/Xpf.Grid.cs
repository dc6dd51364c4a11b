// Stands in for DevExpress.Xpf.Grid (DevExpress WPF): GridControl and TreeListControl on a plain
// WPF ListBox and TreeView, with only the members Cysavik calls.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Xpf.Grid.TreeList;

namespace DevExpress.Xpf.Grid
{
    public interface IChildNodesSelector
    {
        IEnumerable SelectChildren(object item);
    }

    public abstract class TreeListNodeImageSelector
    {
        public abstract ImageSource Select(TreeListRowData rowData);
    }

    /// <summary>
    /// Holds nothing in this stub, while DevExpress's GridCellData gives a cell's value and column.
    /// </summary>
    public class GridCellData
    {
    }

    /// <summary>
    /// Holds nothing in this stub, while DevExpress's SelectedItemChangedEventArgs gives the old
    /// and the new selected item.
    /// </summary>
    public class SelectedItemChangedEventArgs : RoutedEventArgs
    {
    }

    public class PastingFromClipboardEventArgs : RoutedEventArgs
    {
    }

    /// <summary>Shows ItemsSource in an inner WPF items control and keeps SelectedItem in step with it.</summary>
    public abstract class DataControlBase : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(DataControlBase));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => (d as TreeListControl)?.SelectNode(e.NewValue)));

        protected readonly ItemsControl items;
        DataViewBase view;

        protected DataControlBase(ItemsControl items)
        {
            this.items = items;
            items.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ItemsSource)) { Source = this });
            Content = items;
        }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public DataViewBase View
        {
            get { return view; }
            set
            {
                view = value;
                if (value != null)
                    value.DataControl = this;
            }
        }

        public void RefreshData()
        {
            items.Items.Refresh();
        }
    }

    /// <summary>One grid column: shows the row's FieldName property under Header.</summary>
    public class GridColumn
    {
        public string FieldName { get; set; }

        public object Header { get; set; }
    }

    /// <summary>A ListView; once the XAML is read, its Columns become the columns of a GridView.</summary>
    public class GridControl : DataControlBase
    {
        public GridControl() : base(new ListView())
        {
            items.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(SelectedItem)) { Source = this, Mode = BindingMode.TwoWay });
        }

        public Collection<GridColumn> Columns { get; } = new Collection<GridColumn>();

        /// <summary>
        /// In this stub, Columns become a GridView only here, once, when the XAML has been read.
        /// Columns added or removed later are not shown, while DevExpress's GridControl follows
        /// changes to its Columns collection.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            if (Columns.Count == 0)
                return;
            GridView grid = new GridView();
            foreach (GridColumn column in Columns)
                grid.Columns.Add(new GridViewColumn { Header = column.Header ?? column.FieldName, DisplayMemberBinding = new Binding(column.FieldName) });
            ((ListView)items).View = grid;
        }
    }

    /// <summary>
    /// A TreeView whose nodes take their children from ChildNodesSelector and their icon from
    /// NodeImageSelector; selecting a node sets SelectedItem, and setting SelectedItem selects its node.
    /// </summary>
    public class TreeListControl : DataControlBase
    {
        public TreeListControl() : base(new TreeView())
        {
            FrameworkElementFactory node = new FrameworkElementFactory(typeof(StackPanel));
            node.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            FrameworkElementFactory image = new FrameworkElementFactory(typeof(Image));
            image.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 4, 0));
            image.SetBinding(Image.SourceProperty, new Binding { Converter = new FuncConverter(o => NodeImageSelector?.Select(new TreeListRowData(o))) });
            node.AppendChild(image);
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(ContentPresenter));
            text.SetBinding(ContentPresenter.ContentProperty, new Binding());
            node.AppendChild(text);
            items.ItemTemplate = new HierarchicalDataTemplate
            {
                VisualTree = node,
                ItemsSource = new Binding { Converter = new FuncConverter(o => ChildNodesSelector?.SelectChildren(o)) }
            };
            ((TreeView)items).SelectedItemChanged += (s, e) => SelectedItem = e.NewValue;
        }

        public IChildNodesSelector ChildNodesSelector { get; set; }

        public TreeListNodeImageSelector NodeImageSelector { get; set; }

        /// <summary>Selects the node of the item, expanding the nodes above it.</summary>
        internal void SelectNode(object item)
        {
            items.UpdateLayout();
            TreeViewItem node = item == null ? null : FindNode(items, item);
            if (node != null)
                node.IsSelected = true;
        }

        TreeViewItem FindNode(ItemsControl parent, object item)
        {
            foreach (object child in parent.Items)
            {
                TreeViewItem node = parent.ItemContainerGenerator.ContainerFromItem(child) as TreeViewItem;
                if (node == null)
                    continue;
                if (Equals(child, item))
                    return node;
                if (Contains(child, item))
                {
                    node.IsExpanded = true;
                    node.UpdateLayout();
                    return FindNode(node, item);
                }
            }
            return null;
        }

        bool Contains(object parent, object item)
        {
            IEnumerable children = ChildNodesSelector?.SelectChildren(parent);
            if (children != null)
                foreach (object child in children)
                    if (Equals(child, item) || Contains(child, item))
                        return true;
            return false;
        }

        class FuncConverter : IValueConverter
        {
            readonly Func<object, object> convert;

            public FuncConverter(Func<object, object> convert)
            {
                this.convert = convert;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => convert(value);

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
        }
    }

    public abstract class DataViewBase : Control
    {
        public DataControlBase DataControl { get; internal set; }
    }

    public class TreeListView : DataViewBase
    {
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListRowData
    {
        internal TreeListRowData(object row)
        {
            Row = row;
        }

        public object Row { get; }
    }

    public class TreeListNodeChangedEventArgs : EventArgs
    {
    }
}
