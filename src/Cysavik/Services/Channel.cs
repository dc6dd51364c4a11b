using System;
using System.Linq;
using System.Threading;
using Cysavik.Models;
using SerialPorts;

namespace Cysavik.Services
{
    /// <summary>
    /// The communication link to the device; it reports its traffic and events through OnEventChannel.
    /// </summary>
    internal class Channel
    {
        /// <summary>
        /// How long a read waits for bytes before the reader looks again whether the link is still open.
        /// </summary>
        const int ReadInterval = 100;

        /// <summary>
        /// Raised for each event of the link: on the synchronization context of the thread that opened
        /// it (the UI thread), or on the reader's thread when that has none.
        /// </summary>
        public event EventHandler<LogEventArgs> OnEventChannel;

        volatile DriverHandle handle;
        System.Threading.Thread reader;
        SynchronizationContext context;

        /// <summary>
        /// Name of the open port; null while the link is closed.
        /// </summary>
        public string PortName { get; private set; }

        public bool IsOpen => handle != null;

        /// <summary>
        /// Bytes sent since the link was opened.
        /// </summary>
        public long SentCount { get; private set; }

        /// <summary>
        /// Opens the serial port the settings name, with their parameters, and starts reading it.
        /// </summary>
        public void Open(AppSettingsComm settings)
        {
            // The adapter's constructor raises DTR and RTS and turns handshaking off, so the settings
            // are applied again; RTS before the handshake, which may take RTS over.
            SerialPortAdapter adapter = new SerialPortAdapter(settings.Port, settings.BaudRate, settings.Parity, settings.DataBits, settings.StopBits)
            {
                DtrEnable = settings.DtrEnable,
                RtsEnable = settings.RtsEnable,
                Handshake = settings.Handshake,
                ReadTimeout = ReadInterval
            };
            adapter.Error += (sender, e) => Raise(new LogEventArgs(LogEventType.Error, null, e.Message));
            adapter.AddCloseHandler(OnClosed);
            ((DriverHandle)adapter).Open();

            context = SynchronizationContext.Current;
            PortName = settings.Port;
            SentCount = 0;
            handle = adapter;
            reader = new System.Threading.Thread(Receive) { IsBackground = true };
            reader.Start(adapter);
        }

        /// <summary>
        /// Stops the reader, then closes the port; the port's close handlers report it.
        /// </summary>
        public void Close()
        {
            DriverHandle port = handle;
            handle = null;
            // The reader is done before the port closes, so it cannot read from a port opened later
            // under the same descriptor.
            reader.Join();
            port.Close();
        }

        /// <summary>
        /// Sends the bytes through the open port.
        /// </summary>
        public void Send(byte[] data)
        {
            DriverHandle port = handle ?? throw new InvalidOperationException("The channel is closed.");
            port.Write(data, 0, data.Length);
            SentCount += data.Length;
            Raise(new LogEventArgs(LogEventType.Sent, data, null));
        }

        void Receive(object state)
        {
            DriverHandle port = (DriverHandle)state;
            byte[] buffer = new byte[4096];
            while (port == handle)
            {
                int count;
                try
                {
                    count = port.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception e)
                {
                    if (port == handle)
                        Raise(new LogEventArgs(LogEventType.Error, null, e.Message));
                    return;
                }
                if (count > 0)
                    Raise(new LogEventArgs(LogEventType.Received, buffer.Take(count).ToArray(), null));
            }
        }

        void OnClosed(object sender, EventArgs e)
        {
            Raise(new LogEventArgs(LogEventType.Info, null, PortName + " closed"));
            PortName = null;
        }

        void Raise(LogEventArgs e)
        {
            if (context != null)
                context.Post(state => OnEventChannel?.Invoke(this, e), null);
            else
                OnEventChannel?.Invoke(this, e);
        }
    }
}
