/*
 * An observable tree node: BSTree<T> holds a Linked flag, a Parent and an ObservableCollection of
 * Children, and each setter raises PropertyChanged with that property's name. BSSubject has the
 * same notification without any tree state.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Cysavik.Kernel
{
    [Serializable]
    public class BSSubject : INotifyPropertyChanged
    {
        /// <summary>
        /// NonSerialized on the event's backing field keeps subscribers out of binary
        /// serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string property)
        {
            // Copying the delegate to a local before the null check means a subscriber leaving
            // between the check and the call cannot cause a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(property));
            }
        }
    }

    [System.Serializable]
    public class BSTree<T> : System.ComponentModel.INotifyPropertyChanged
    {
        private bool linked = true;
        private T parent;
        private ObservableCollection<T> children = new ObservableCollection<T>();

        /// <summary>
        /// XmlIgnore leaves Linked, Parent and Children out of XML serialization; each setter
        /// raises PropertyChanged even when the value is unchanged.
        /// </summary>
        [XmlIgnore]
        public bool Linked
        {
            get { return linked; }
            set
            {
                linked = value;
                OnPropertyChanged("Linked");
            }
        }

        [XmlIgnore]
        public T Parent
        {
            get { return parent; }
            set
            {
                parent = value;
                OnPropertyChanged("Parent");
            }
        }

        [XmlIgnore]
        public ObservableCollection<T> Children
        {
            get { return children; }
            // Replacing the collection raises Children; items added to or removed from it are
            // reported only through the collection's own CollectionChanged.
            set
            {
                children = value;
                OnPropertyChanged("Children");
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
