using Cysavik.Kernel;

namespace Cysavik.Services
{
    /// <summary>
    /// The state the program works on: the open case project and the communication channel.
    /// </summary>
    internal class AppData
    {
        /// <summary>
        /// The open case project; opening another one replaces it.
        /// </summary>
        public BSCaseRegistry Case { get; set; }

        /// <summary>
        /// The communication link to the device.
        /// </summary>
        public Channel Channel { get; }

        public AppData()
        {
            Case = new BSCaseRegistry();
            Channel = new Channel();
        }
    }
}
