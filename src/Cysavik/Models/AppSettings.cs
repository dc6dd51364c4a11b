using log4net;
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Windows;
using Cysavik.Kernel;
using DevExpress.Xpf.Ribbon;
using System.IO.Compression;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Docking;

namespace Cysavik.Models
{
    /// <summary>
    /// The empty namespace keeps the root element unqualified, so a saved file reads back only
    /// while the root stays named "AppSettings" with no namespace.
    /// </summary>
    [XmlRoot("AppSettings", Namespace = "", IsNullable = false)]
    public class AppSettings
    {
        AppSettingsGeneral generalSettings;
        AppSettingsComm commSettings;
        AppSettingsView viewSettings;
        AppSettingsProject projectSettings;
        AppSettingsMRU mruSettings;

        /// <summary>
        /// Creates every section with its Reset defaults. XmlSerializer needs this public
        /// parameterless constructor and replaces only the sections present in the XML, so a file
        /// that lacks a section keeps the defaults for that section.
        /// </summary>
        public AppSettings()
        {
            generalSettings = new AppSettingsGeneral();
            commSettings = new AppSettingsComm();
            viewSettings = new AppSettingsView();
            projectSettings = new AppSettingsProject();
            mruSettings = new AppSettingsMRU();
            Reset();
        }

        /// <summary>
        /// general settings.
        /// </summary>
        public AppSettingsGeneral GeneralSettings
        {
            get { return generalSettings; }
            set { generalSettings = value; }
        }
        /// <summary>
        /// communication settings.
        /// </summary>
        public AppSettingsComm CommSettings
        {
            get { return commSettings; }
            set { commSettings = value; }
        }
        /// <summary>
        /// window view settings - these settings are temporary for display on some screen sections.
        /// </summary>
        public AppSettingsView ViewSettings
        {
            get { return viewSettings; }
            set { viewSettings = value; }
        }

        /// <summary>
        /// most recently used project - this setting is reflecting the most recently used project.
        /// </summary>
        public AppSettingsProject ProjectSettings
        {
            get { return projectSettings; }
            set { projectSettings = value; }
        }

        /// <summary>
        /// most recently used files.
        /// </summary>
        public AppSettingsMRU MRUSettings
        {
            get { return mruSettings; }
            set { mruSettings = value; }
        }

        /// <summary>
        /// resets application settings to default values.
        /// </summary>
        public void Reset()
        {
            // Each section is dereferenced without a null check: the constructor creates all five,
            // so only a caller that sets a section to null makes Reset throw
            // NullReferenceException at that section, leaving the sections before it already reset.
            this.GeneralSettings.Reset();
            this.CommSettings.Reset();
            this.ViewSettings.Reset();
            this.ProjectSettings.Reset();
            this.MRUSettings.Reset();
        }
    }

    /// <summary>
    /// Connection parameters for both link kinds are kept side by side; StreamType selects which
    /// group applies, and the fields of the other group keep their values.
    /// </summary>
    public class AppSettingsComm : INotifyPropertyChanged
    {
        BSStreamType streamType;
        string port;
        int baudRate;
        int dataBits;
        StopBits stopBits;
        Parity parity;
        Handshake handshake;
        bool rtsEnable;
        bool dtrEnable;
        string netLocalAddress;
        int netLocalPort;
        string netRemoteAddress;
        int netRemotePort;
        int period;

        /// <summary>
        /// Fields start at their type defaults (null strings, zero numbers, the first enum members)
        /// until Reset runs or deserialization overwrites them.
        /// </summary>
        public AppSettingsComm()
        {

        }

        /// <summary>
        /// Gets or sets gps/rtk stream type.
        /// </summary>
        public BSStreamType StreamType { get { return streamType; } set { streamType = value; } }
        /// <summary>
        /// Gets or sets serial port name.
        /// </summary>
        public string Port
        {
            get { return port; }
            set
            {
                // Raises PropertyChanged only when the name really changes, so setting the same
                // port again, as Reset does with an empty string on an already empty port,
                // notifies no one.
                if (port != value)
                {
                    port = value;
                    // Port is the only property here that raises PropertyChanged; all other
                    // setters assign silently, so bindings to them do not update when Reset or
                    // code changes them.
                    this.OnPropertyChanged("Port");
                }
            }
        }
        /// <summary>
        /// Gets or sets serial port data rate.
        /// </summary>
        public int BaudRate { get { return baudRate; } set { baudRate = value; } }
        /// <summary>
        /// Gets or sets serial port data bits.
        /// </summary>
        public int DataBits { get { return dataBits; } set { dataBits = value; } }
        /// <summary>
        /// Gets or sets serial port stop bits.
        /// </summary>
        public StopBits StopBits { get { return stopBits; } set { stopBits = value; } }
        /// <summary>
        /// Gets or sets serial port parity.
        /// </summary>
        public Parity Parity { get { return parity; } set { parity = value; } }
        /// <summary>
        /// Gets or sets serial port handshake protocol.
        /// </summary>
        public Handshake Handshake { get { return handshake; } set { handshake = value; } }
        /// <summary>
        /// Gets or sets serial port dtr signal flag.
        /// </summary>
        public bool DtrEnable { get { return dtrEnable; } set { dtrEnable = value; } }
        /// <summary>
        /// Gets or sets serial port rts signal flag.
        /// </summary>
        public bool RtsEnable { get { return rtsEnable; } set { rtsEnable = value; } }

        /// <summary>
        /// Gets or sets local ethernet ip address.
        /// </summary>
        public string NetLocalAddress { get { return netLocalAddress; } set { netLocalAddress = value; } }
        /// <summary>
        /// Gets or sets local ethernet tcp port.
        /// </summary>
        public int NetLocalPort { get { return netLocalPort; } set { netLocalPort = value; } }
        /// <summary>
        /// Gets or sets remote ethernet ip address.
        /// </summary>
        public string NetRemoteAddress { get { return netRemoteAddress; } set { netRemoteAddress = value; } }
        /// <summary>
        /// Gets or sets remote ethernet tcp port.
        /// </summary>
        public int NetRemotePort { get { return netRemotePort; } set { netRemotePort = value; } }
        /// <summary>
        /// Gets or sets communication period in milliseconds.
        /// </summary>
        public int Period { get { return period; } set { period = value; } }

        /// <summary>
        /// resets application settings to default values.
        /// </summary>
        public void Reset()
        {
            // Reset defaults to a serial link at 9600 baud, 8 data bits, one stop bit, no parity
            // and no handshake, with DTR and RTS off.
            this.StreamType = BSStreamType.Serial;
            // An empty port name means no serial port has been chosen yet.
            this.Port = "";
            this.BaudRate = 9600;
            this.DataBits = 8;
            this.StopBits = StopBits.One;
            this.Parity = Parity.None;
            this.Handshake = Handshake.None;
            this.DtrEnable = false;
            this.RtsEnable = false;
            this.NetLocalAddress = "0.0.0.0";
            this.NetLocalPort = 0;
            this.NetRemoteAddress = "0.0.0.0";
            this.NetRemotePort = 0;
            this.Period = (int)CommunicationPeriod.P1000ms;
        }

        /// <summary>
        /// Only Port raises this event in this class.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first so that a subscriber detaching on another thread
        /// between the null check and the call cannot cause a NullReferenceException.
        /// </summary>
        protected virtual void OnPropertyChanged(string property)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(property));
            }
        }

    }

    /// <summary>
    /// General display, operation and storage options. It implements INotifyPropertyChanged, yet
    /// none of its setters call OnPropertyChanged, so changes are never announced.
    /// </summary>
    public class AppSettingsGeneral : INotifyPropertyChanged
    {
        int commEncodingCodePage;
        string viewCulture;
        int viewDisplayLength;
        bool viewDisplayAutoScroll;
        bool viewDisplayStartPage;
        bool viewPrintHex;
        bool viewPrintOutputData;
        bool viewPrintError;
        bool viewPrintTimestamp;
        long viewPrintTimestampInterval;
        bool viewMinimizeToSystemTray;
        bool opStimulateOnDoubleClick;
        bool openLastProjectsOnStartup;
        string opWorkingDirectory;
        bool storageSaveResult;
        bool storageFileSizeLimit;
        long storageFileSizeLimitValue;
        string storageSaveResultDir;

        public AppSettingsGeneral()
        {

        }

        /// <summary>
        /// Gets or sets comm encoding formatt codepage.
        /// </summary>
        public int CommEncodingCodePage { get { return commEncodingCodePage; } set { commEncodingCodePage = value; } }
        /// <summary>
        /// Gets the comm encoding of CommEncodingCodePage.
        /// </summary>
        [XmlIgnore]
        public System.Text.Encoding CommEncoding { get { return System.Text.Encoding.GetEncoding(commEncodingCodePage); } }
        /// <summary>
        /// Gets or sets culture of the view.
        /// </summary>
        public string ViewCulture { get { return viewCulture; } set { viewCulture = value; } }
        /// <summary>
        /// Gets or sets output history lenght of the view.
        /// </summary>
        public int ViewDisplayLength { get { return viewDisplayLength; } set { viewDisplayLength = value; } }
        /// <summary>
        /// Gets or sets if output should automatically scroll to new lines in the view.
        /// </summary>
        public bool ViewDisplayAutoScroll { get { return viewDisplayAutoScroll; } set { viewDisplayAutoScroll = value; } }
        /// <summary>
        /// Gets or sets if output should be displayed on start view in the view.
        /// </summary>
        public bool ViewDisplayStartPage { get { return viewDisplayStartPage; } set { viewDisplayStartPage = value; } }
        /// <summary>
        /// Gets or sets if output should be viewed in hex if possible in the view.
        /// </summary>
        public bool ViewPrintHex { get { return viewPrintHex; } set { viewPrintHex = value; } }
        /// <summary>
        /// Gets or sets if output should be displayed in the view.
        /// </summary>
        public bool ViewPrintOutputData { get { return viewPrintOutputData; } set { viewPrintOutputData = value; } }
        /// <summary>
        /// Gets or sets if errors should be displayed in the view.
        /// </summary>
        public bool ViewPrintError { get { return viewPrintError; } set { viewPrintError = value; } }
        /// <summary>
        /// Gets or sets if output should be viewed with timestamp in the view.
        /// </summary>
        public bool ViewPrintTimestamp { get { return viewPrintTimestamp; } set { viewPrintTimestamp = value; } }
        /// <summary>
        /// Gets or sets a timestamp interval in the view.
        /// </summary>
        public long ViewPrintTimestampInterval { get { return viewPrintTimestampInterval; } set { viewPrintTimestampInterval = value; } }
        /// <summary>
        /// Gets or sets flag - minimize to tray.
        /// </summary>
        public bool ViewMinimizeToSystemTray { get { return viewMinimizeToSystemTray; } set { viewMinimizeToSystemTray = value; } }
        /// <summary>
        /// Gets or sets flag - on double click should run or stop.
        /// </summary>
        public bool OpStimulateOnDoubleClick { get { return opStimulateOnDoubleClick; } set { opStimulateOnDoubleClick = value; } }
        /// <summary>
        /// Gets or sets flag - open last projects on start.
        /// </summary>
        public bool OpOpenLastProjectsOnStartup { get { return openLastProjectsOnStartup; } set { openLastProjectsOnStartup = value; } }
        /// <summary>
        /// Gets or sets current working directory.
        /// </summary>
        public string OpWorkingDirectory { get { return opWorkingDirectory; } set { opWorkingDirectory = value; } }
        /// <summary>
        /// Gets or sets flag - save result to log file.
        /// </summary>
        public bool StorageSaveResult { get { return storageSaveResult; } set { storageSaveResult = value; } }
        /// <summary>
        /// Gets or sets save result filename.
        /// </summary>
        public string StorageSaveResultDir { get { return storageSaveResultDir; } set { storageSaveResultDir = value; } }
        /// <summary>
        /// Gets or sets flag - save result filename with filesize limit value.
        /// </summary>
        public bool StorageFileSizeLimit { get { return storageFileSizeLimit; } set { storageFileSizeLimit = value; } }
        /// <summary>
        /// Gets or sets filesize limit value.
        /// </summary>
        public long StorageFileSizeLimitValue { get { return storageFileSizeLimitValue; } set { storageFileSizeLimitValue = value; } }

        /// <summary>
        /// resets application settings to default values.
        /// </summary>
        public void Reset()
        {
            // The code page and culture defaults come from Globals; only the culture's Name string
            // is stored, so the value survives XML serialization as plain text.
            this.CommEncodingCodePage = Globals.DEFAULT_CODE_PAGE;
            this.ViewCulture = Globals.DEFAULT_CULTURE.Name;
            // Output history length in lines of the view; Reset keeps up to 100000.
            this.ViewDisplayLength = 100000;
            this.ViewDisplayAutoScroll = true;
            this.ViewDisplayStartPage = true;
            this.ViewPrintHex = true;
            this.ViewPrintOutputData = true;
            this.ViewPrintError = true;
            this.ViewPrintTimestamp = true;
            // The timestamp interval is stored as a bare number; Reset sets it to 300 and the unit
            // is fixed by whoever reads it.
            this.ViewPrintTimestampInterval = 300;
            this.ViewMinimizeToSystemTray = true;
            this.OpStimulateOnDoubleClick = true;
            this.OpOpenLastProjectsOnStartup = true;
            // An empty working directory is the reset state; readers must treat it as not chosen
            // rather than as a path.
            this.OpWorkingDirectory = String.Empty;
            this.StorageSaveResult = true;
            // The doubled backslash in the C# literal is one character, so the stored default is
            // the root of drive C.
            this.StorageSaveResultDir = "C:\\";
            this.StorageFileSizeLimit = true;
            // Reset turns the size limit on with a value of 102400; the limit is applied only
            // while StorageFileSizeLimit is true, and the unit is set by the code that applies it.
            this.StorageFileSizeLimitValue = 102400;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local before the null check for the same reason as in
        /// AppSettingsComm.
        /// </summary>
        protected virtual void OnPropertyChanged(string property)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
