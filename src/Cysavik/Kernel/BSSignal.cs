/*
 * Holds one named signal: its format, data payload, latency, active flag and description. Each
 * property setter stores the new value and then calls OnPropertyChanged with that property's name,
 * so a notification is raised on every assignment, even when the value is unchanged. The copy
 * constructor and Clone build a new instance carrying the same field values.
 */
namespace Cysavik.Kernel
{
    using System;

    [Serializable]
    public class BSSignal : BSSubject
    {
        private string name;
        private BSSignalFormat dataFormat;
        private string data;
        private int latency;
        private bool active;
        private string description;

        public BSSignal()
        {
        }

        /// <summary>
        /// Reads the source through its public getters but writes the backing fields directly, so
        /// making a copy raises no change notifications. A null argument throws on the first getter
        /// call.
        /// </summary>
        public BSSignal(BSSignal s)
        {
            this.name = s.Name;
            this.dataFormat = s.DataFormat;
            this.data = s.Data;
            this.latency = s.Latency;
            this.active = s.Active;
            this.description = s.Description;
        }

        /// <summary>
        /// Delegates to the copy constructor, so the returned object starts with this signal's
        /// current values and no notifications.
        /// </summary>
        public BSSignal Clone()
        {
            return new BSSignal(this);
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; this.OnPropertyChanged("Name"); }
        }

        public BSSignalFormat DataFormat
        {
            get { return this.dataFormat; }
            set { this.dataFormat = value; this.OnPropertyChanged("DataFormat"); }
        }

        public string Data
        {
            get { return this.data; }
            set { this.data = value; this.OnPropertyChanged("Data"); }
        }

        public int Latency
        {
            get { return this.latency; }
            set { this.latency = value; this.OnPropertyChanged("Latency"); }
        }

        public bool Active
        {
            get { return this.active; }
            set { this.active = value; this.OnPropertyChanged("Active"); }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; this.OnPropertyChanged("Description"); }
        }
    }
}
