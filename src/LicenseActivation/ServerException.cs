using System;

namespace LicenseActivation
{
    /// <summary>
    /// A failure reported by the licence server.
    /// </summary>
    internal class ServerException : Exception
    {
        public ServerException(string message)
            : base(message)
        {
        }
    }
}
