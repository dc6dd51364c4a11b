// Stands in for DevExpress.Xpf.Editors (DevExpress WPF): plain WPF editors carrying an EditValue.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DevExpress.Xpf.Editors
{
    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    /// <summary>
    /// Carries only the new value in this stub, while DevExpress's EditValueChangedEventArgs also
    /// gives the OldValue.
    /// </summary>
    public class EditValueChangedEventArgs : EventArgs
    {
        public EditValueChangedEventArgs(object newValue)
        {
            NewValue = newValue;
        }

        public object NewValue { get; }
    }

    /// <summary>EditValue follows the text and the text follows EditValue.</summary>
    public class TextEdit : TextBox
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(TextEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TextEdit)d).OnEditValueChanged(e.NewValue)));

        public event EditValueChangedEventHandler EditValueChanged;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        void OnEditValueChanged(object value)
        {
            if (Text != (value?.ToString() ?? ""))
                Text = value?.ToString() ?? "";
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(value));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (Text != (EditValue?.ToString() ?? ""))
                EditValue = Text;
        }
    }

    /// <summary>EditValue is the selected item.</summary>
    public class ComboBoxEdit : ComboBox
    {
        public static readonly DependencyProperty EditValueProperty = TextEdit.EditValueProperty.AddOwner(typeof(ComboBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ComboBoxEdit)d).OnEditValueChanged(e.NewValue)));

        public event EditValueChangedEventHandler EditValueChanged;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        void OnEditValueChanged(object value)
        {
            SelectedItem = value;
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(value));
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            EditValue = SelectedItem;
        }
    }
}

namespace DevExpress.Xpf.Editors.Helpers
{
    public static class ImageLoadHelper
    {
        /// <summary>
        /// Loads the image at an application pack URI from the given assembly's resources; null when it
        /// cannot be loaded (missing resource, bad URI).
        /// </summary>
        public static ImageSource GetImageFromPackUri(string packUri, Assembly assembly)
        {
            const string application = "pack://application:,,,/";
            if (assembly != null && packUri.StartsWith(application) && !packUri.Contains(";component/"))
                packUri = application + assembly.GetName().Name + ";component/" + packUri.Substring(application.Length);
            try
            {
                return new BitmapImage(new Uri(packUri));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
