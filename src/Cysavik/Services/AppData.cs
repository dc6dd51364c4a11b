using Cysavik.Kernel;

namespace Cysavik.Services
{
    /// <summary>
    /// The state the program works on: the open case project and the communication channel.
    /// </summary>
    internal class AppData
    {
        /// <summary>
        /// The open case project.
        /// </summary>
        public BSCaseRegistry Case { get; }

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
