using System;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using Cysavik.Kernel;
using SerialPorts;

namespace Cysavik
{
    /// <summary>
    /// The choice lists offered for the communication settings.
    /// </summary>
    internal static class AppStatic
    {
        /// <summary>
        /// Every stream type, in declaration order.
        /// </summary>
        public static ObservableCollection<BSStreamType> StreamTypeEnum()
        {
            return new ObservableCollection<BSStreamType>(Enum.GetValues(typeof(BSStreamType)).Cast<BSStreamType>());
        }

        /// <summary>
        /// The serial ports of this machine; when there is none, the list holds only the given text.
        /// </summary>
        public static ObservableCollection<string> SerialPortName(string notInstalled)
        {
            string[] names = SerialPortAdapter.GetPortNames();
            return new ObservableCollection<string>(names.Length > 0 ? names : new[] { notInstalled });
        }

        public static ObservableCollection<int> BaudRates()
        {
            return new ObservableCollection<int>(new[] { 300, 600, 1200, 2400, 4800, 9600, 14400, 19200, 38400, 57600, 115200, 230400, 460800, 921600 });
        }

        public static ObservableCollection<int> DataBits()
        {
            return new ObservableCollection<int>(new[] { 5, 6, 7, 8 });
        }

        /// <summary>
        /// StopBits.None is left out: SerialPort rejects it.
        /// </summary>
        public static ObservableCollection<StopBits> SeralParameterEnum_StopBits()
        {
            return new ObservableCollection<StopBits>(new[] { StopBits.One, StopBits.OnePointFive, StopBits.Two });
        }

        public static ObservableCollection<Parity> SeralParameterEnum_Parity()
        {
            return new ObservableCollection<Parity>(Enum.GetValues(typeof(Parity)).Cast<Parity>());
        }

        public static ObservableCollection<Handshake> SeralParameterEnum_Handshake()
        {
            return new ObservableCollection<Handshake>(Enum.GetValues(typeof(Handshake)).Cast<Handshake>());
        }
    }
}
