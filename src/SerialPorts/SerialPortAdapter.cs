/*
 * Wraps a System.IO.Ports.SerialPort behind the DriverHandle interface so the rest of the program
 * can open, read, write, flush and close a serial line. Both constructors create the port and
 * subscribe to its pin, error and data events, and the settings properties pass straight through
 * to it. The port's own events are funnelled into a single Error event carrying the event type's
 * name. Close shuts the port and then notifies the handlers added through AddCloseHandler.
 * GetPortNames lists the machine's ports, sorted by their number.
 */
using System;
using System.Linq;
using System.Text;
using System.IO.Ports;
using Events;

namespace SerialPorts
{
    internal class SerialPortAdapter : DriverHandle
    {
        /// <summary>
        /// Raised on the port's event thread, not the caller's, for errors, pin changes and
        /// end-of-file alike.
        /// </summary>
        public event EventHandler<ProgressEventArgs> Error;

        private EventHandler closed;

        SerialPort sp;

        public SerialPortAdapter()
        {
            sp = new SerialPort();

            AttachHandlers();
        }

        /// <summary>
        /// Opens nothing; the port stays closed until DriverHandle.Open, with DTR and RTS raised
        /// and no handshake, unlike the parameterless constructor, which keeps the SerialPort
        /// defaults.
        /// </summary>
        public SerialPortAdapter(
            string port,
            int speed,
            Parity pValue,
            int dValue,
            StopBits sValue)
        {
            sp = new SerialPort(port, speed, pValue, dValue, sValue);

            DtrEnable = true;
            RtsEnable = true;

            Handshake = Handshake.None;

            AttachHandlers();
        }

        private void AttachHandlers()
        {
            sp.PinChanged += PinChanged;
            sp.ErrorReceived += ErrorRecieved;
            sp.DataReceived += DataRecieved;
        }

        public string GetPortName()
        {
            return sp.PortName;
        }

        /// <summary>
        /// SerialPort refuses a new name while the port is open, so set it before Open.
        /// </summary>
        public void SetPortName(string value)
        {
            sp.PortName = value;
        }

        public int BaudRate
        {
            get { return sp.BaudRate; }
            set { sp.BaudRate = value; }
        }

        public Parity Parity
        {
            get { return sp.Parity; }
            set { sp.Parity = value; }
        }

        public int DataBits
        {
            get { return sp.DataBits; }
            set { sp.DataBits = value; }
        }

        public StopBits StopBits
        {
            get { return sp.StopBits; }
            set { sp.StopBits = value; }
        }

        public bool DtrEnable
        {
            get { return sp.DtrEnable; }
            set { sp.DtrEnable = value; }
        }

        public bool RtsEnable
        {
            get { return sp.RtsEnable; }
            set { sp.RtsEnable = value; }
        }

        public Handshake Handshake
        {
            get { return sp.Handshake; }
            set { sp.Handshake = value; }
        }

        public int ReadTimeout
        {
            get { return sp.ReadTimeout; }
            set { sp.ReadTimeout = value; }
        }

        public bool IsOpen()
        {
            return sp.IsOpen;
        }

        public bool IsCtsHolding()
        {
            return sp.CtsHolding;
        }

        public bool IsDsrHolding()
        {
            return sp.DsrHolding;
        }

        public void AddCloseHandler(EventHandler handler)
        {
            closed += handler;
        }

        public void RemoveCloseHandler(EventHandler handler)
        {
            closed -= handler;
        }

        /// <summary>
        /// No settings object is exposed; callers get null.
        /// </summary>
        object DriverHandle.Parameters { get { return null; } }

        Encoding DriverHandle.Encoding
        {
            get { return sp.Encoding; }
            set { sp.Encoding = value; }
        }

        bool DriverHandle.Open()
        {
            // Opens the port once; a port that is missing or held by another program throws to the
            // caller, so this returns true only when the port is open.
            sp.Open();
            return true;
        }

        void DriverHandle.Close()
        {
            sp.Close();

            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot leave a null to invoke.
            EventHandler handler = closed;

            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// May return fewer bytes than asked for, and throws TimeoutException once ReadTimeout
        /// passes without data.
        /// </summary>
        int DriverHandle.Read(byte[] buffer, int offset, int count)
        {
            return sp.Read(buffer, offset, count);
        }

        int DriverHandle.Write(byte[] buffer, int offset, int count)
        {
            sp.Write(buffer, offset, count);
            // SerialPort.Write returns nothing, so the requested count is reported.
            return count;
        }

        void DriverHandle.Flush()
        {
            // BaseStream throws if the port is closed, so Flush needs an open port.
            sp.BaseStream.Flush();
        }

        protected virtual void IsOpenStateGuard() { }

        public static string[] GetPortNames() {
            // Sorts by the digits in each name: COM3 gets key 3 and COM10 gets 10, so COM3 comes
            // first. A name with no digits fails to parse and gets key 0, and equal keys keep
            // their listed order.
            var result = SerialPort.GetPortNames().OrderBy(x =>
            {
                int number;
                Int32.TryParse(new string(x.Where(Char.IsDigit).ToArray()), out number);
                return number;
            }).Distinct().ToArray();
            return result;
        }

        /// <summary>
        /// Handlers run on whichever thread raised the port event.
        /// </summary>
        protected virtual void OnError(ProgressEventArgs args) {
            EventHandler<ProgressEventArgs> handler = Error;
            
            if(handler != null)
            {
                handler.Invoke(this, args);
            }
        }

        void PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            // A line change (CTS, DSR, CD, break, ring) is handed on through Error too: the handle
            // has no other event.
            OnError(new ProgressEventArgs(e.EventType.ToString()));
        }

        void ErrorRecieved(object sender, SerialErrorReceivedEventArgs e)
        {
            OnError(new ProgressEventArgs(e.EventType.ToString()));
        }

        void DataRecieved(object sender, SerialDataReceivedEventArgs e)
        {
            // The bytes are taken by the reader of the channel through Read (Mono never raises this
            // event), so nothing is read here; only an end-of-file character is handed on.
            if (e.EventType == SerialData.Eof)
                OnError(new ProgressEventArgs(e.EventType.ToString()));
        }
    }
}
