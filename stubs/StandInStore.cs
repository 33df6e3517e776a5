// Where the stand-ins for the Exchange and Google servers keep their data: under the folder named
// by QUADERIO_STANDIN, or <LocalApplicationData>/QuadeRio/stand-in, one subfolder per server.
using System;
using System.IO;

namespace Stubs
{
    internal static class StandInStore
    {
        internal static string Folder(string server)
        {
            string root = Environment.GetEnvironmentVariable("QUADERIO_STANDIN");
            if (string.IsNullOrEmpty(root))
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QuadeRio", "stand-in");
            return Path.Combine(root, server);
        }
    }
}
