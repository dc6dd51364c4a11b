using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace LicenseActivation
{
    /// <summary>
    /// This machine's identity as the licence server sees it.
    /// </summary>
    internal static class MachineIdentity
    {
        /// <summary>
        /// The equipment SN: a hash of the machine name and the addresses of its network adapters,
        /// as five groups of four hex digits, the same on every call on the same machine.
        /// </summary>
        public static string EquipmentSN
        {
            get
            {
                string source = Environment.MachineName + string.Concat(NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Select(n => n.GetPhysicalAddress().ToString()).OrderBy(a => a));
                using (var sha = SHA256.Create())
                {
                    string hex = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(source)), 0, 10).Replace("-", "");
                    return string.Join("-", Enumerable.Range(0, 5).Select(i => hex.Substring(i * 4, 4)));
                }
            }
        }
    }
}
