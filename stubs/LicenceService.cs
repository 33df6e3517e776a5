// Stand-in for the licence service that the 002 clients call (LicServiceVer2.BKReg and
// ServiceReference3.BKReg): it always refuses. The answers are in the "BKReg" namespace, the fields
// inside a member unqualified.
namespace Stubs
{
    public sealed class LicenceService : SoapStandIn
    {
        public const string NotLicensed = "NotLicensed";
        public const string NoUpdate = "NoUpdate";

        public LicenceService(int port) : base(port, "BKReg")
        {
        }

        protected override string Answer(string operation)
        {
            switch (operation)
            {
                case "GetLicInfoForSingleSeat":
                    return "";
                case "GetLicenseInfo":
                    return "<responseL><TotalUsers xmlns=\"\">0</TotalUsers><AvailableSeats xmlns=\"\">0</AvailableSeats>"
                        + "<TotalSeats xmlns=\"\">0</TotalSeats></responseL>";
                case "CheckUpdates":
                    return "<response>" + NoUpdate + "</response>";
                default:
                    return "<response>" + NotLicensed + "</response>";
            }
        }
    }
}
