// The licensing library's clients against the stand-in servers in stubs/.
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Stubs;
using Xunit;
using R2 = WinSrvClient.ServiceReference2;
using R3 = WinSrvClient.ServiceReference3;
using V2 = WinSrvClient.LicServiceVer2;

public class LicensingTests : IDisposable
{
    private readonly int licencePort = FreePort(), adPort = FreePort();
    private readonly LicenceService licence;
    private readonly AdService ad;

    public LicensingTests()
    {
        licence = new LicenceService(licencePort);
        licence.Start();
        ad = new AdService(adPort);
        ad.Start();
    }

    public void Dispose()
    {
        licence.Stop();
        ad.Stop();
    }

    private static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private static EndpointAddress At(int port) => new EndpointAddress("http://127.0.0.1:" + port + "/");

    [Fact]
    public void Ver2CheckLicenseIsRefused()
    {
        var client = new V2.BKRegClient(new BasicHttpBinding(), At(licencePort));
        Assert.Equal(LicenceService.NotLicensed, client.CheckLicense(new V2.ReqInputParam { Email = "user@example.test" }));
    }

    [Fact]
    public void Ver2SingleSeatIsNullWhenTheAnswerHasNoSeat()
    {
        var client = new V2.BKRegClient(new BasicHttpBinding(), At(licencePort));
        Assert.Null(client.GetLicInfoForSingleSeat(new V2.ReqInputParam { Email = "user@example.test" }));
    }

    [Fact]
    public void Reference3ReportsNoUpdateAndNoSeats()
    {
        var client = new R3.BKRegClient(new BasicHttpBinding(), At(licencePort));
        Assert.Equal(LicenceService.NoUpdate, client.CheckUpdates(new R3.ReqInputParam { Email = "user@example.test" }));
        var info = client.GetLicenseInfo(new R3.LicenseInfoInputParam { LicenseSNo = 1 });
        Assert.Equal(0, info.TotalSeats);
        Assert.Equal(0, info.AvailableSeats);
        Assert.Null(info.Users);
    }

    [Fact]
    public void AdGetTenIsEmpty()
    {
        var client = new R2.MSadClient(new BasicHttpBinding(), At(adPort));
        Assert.Equal("", client.GetTen(new R2.ADInputParam { Email1 = "user@example.test" }));
    }
}
