/*
 * Holds a signal project in memory: a name, a description and its signals, which
 * BSSignalRegistrySerializer copies to and from XML.
 */
namespace Cysavik.Kernel
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// 信号工程：名称、说明和信号列表
    /// </summary>
    public class BSSignalRegistry : BSSubject
    {
        private string name;
        private string description;
        private ObservableCollection<BSSignal> signals = new ObservableCollection<BSSignal>();

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public ObservableCollection<BSSignal> Signals
        {
            get { return this.signals; }
            // Replacing the collection leaves any CollectionChanged handlers attached to the old
            // one; adding to the existing collection keeps them.
            set { this.signals = value; }
        }
    }
}
