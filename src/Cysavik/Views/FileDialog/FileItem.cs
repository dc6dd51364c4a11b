/*
 * Holds the display data for one file-dialog entry as settable strings and an image, and offers a
 * change event that subclasses raise through OnPropertyChanged.
 */
namespace Cysavik.Views.FileDialog
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Media;

    public class FileItem : INotifyPropertyChanged
    {
        public string Name { get; set; }

        public ImageSource Image { get; set; }

        public string Type { get; set; }

        public string Date { get; set; }

        public string Size { get; set; }

        public string Path { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(string property)
        {
            // Reading the handler into a local once means a subscriber leaving between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if(propertyChanged != null)
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
        }
    }
}
