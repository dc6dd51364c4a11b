using System.Text;

namespace SerialPorts
{
    /// <summary>
    /// Transport behind a channel: open, read, write and close a byte stream.
    /// </summary>
    internal interface DriverHandle
    {
        object Parameters { get; }

        Encoding Encoding { get; set; }

        bool Open();

        void Close();

        int Read(byte[] buffer, int offset, int count);

        int Write(byte[] buffer, int offset, int count);

        void Flush();
    }
}
