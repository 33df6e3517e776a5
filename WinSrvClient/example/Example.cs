// Asks the licence service whether a licence holds and prints its answer. The address is the
// first argument, else QUADERIO_LICENCE_URL; with neither, the licence stand-in is started on
// 127.0.0.1 and asked.
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using WinSrvClient.LicServiceVer2;

static class Example
{
    static void Main(string[] args)
    {
        var url = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("QUADERIO_LICENCE_URL");
        Stubs.LicenceService standIn = null;
        if (string.IsNullOrEmpty(url))
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            standIn = new Stubs.LicenceService(port);
            standIn.Start();
            url = "http://127.0.0.1:" + port + "/";
        }
        var client = new BKRegClient(new BasicHttpBinding(), new EndpointAddress(url));
        Console.WriteLine(client.CheckLicense(new ReqInputParam { Email = "user@example.test" }));
        standIn?.Stop();
    }
}
