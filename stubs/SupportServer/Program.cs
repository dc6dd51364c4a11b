// Stands in for the maker's support and licence servers (see SupportService.cs): hosts them on
// this machine at the address in SupportServer.exe.config until Enter is pressed.
using System;
using System.Configuration;
using System.IO;

namespace SupportServer
{
    static class Program
    {
        static void Main()
        {
            var settings = ConfigurationManager.AppSettings;
            var baseAddress = new Uri(settings["BaseAddress"]);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            using (SupportService.Open(baseAddress, Path.Combine(dir, settings["BulletinsFile"]), Path.Combine(dir, settings["FeedbackFile"])))
            {
                Console.WriteLine("Support server stand-in listening at " + baseAddress + " - press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
