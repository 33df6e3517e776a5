// Stand-in for the licence service that the 002 clients call (LicServiceVer2.BKReg and
// ServiceReference3.BKReg): a SOAP 1.1 server on http://127.0.0.1:<port>/ that always refuses.
// All operations share one Action, so the operation is the local name of the body's wrapper element.
// The answers take the form Mono's client reads: the wrapper and its member in the "BKReg"
// namespace, the fields inside the member unqualified.
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace Stubs
{
    public sealed class LicenceService : IDisposable
    {
        public const string NotLicensed = "NotLicensed";
        public const string NoUpdate = "NoUpdate";

        private readonly HttpListener listener = new HttpListener();

        public LicenceService(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Close();

        public void Dispose() => Stop();

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                var request = new XmlDocument();
                request.Load(context.Request.InputStream);
                var operation = request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild.LocalName;
                var body = Encoding.UTF8.GetBytes(
                    "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><"
                    + operation + "Response xmlns=\"BKReg\">" + Answer(operation) + "</" + operation
                    + "Response></s:Body></s:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private static string Answer(string operation)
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
