// Stand-in for the ad service that the 002 client ServiceReference2.MSadClient calls: a SOAP 1.1
// server on http://127.0.0.1:<port>/ whose one operation, GetTen, answers an empty list (an empty
// response string), in the form Mono's client reads (wrapper and member in the "MSad" namespace).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs
{
    public sealed class AdService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public AdService(int port)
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
            var body = Encoding.UTF8.GetBytes(
                "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                + "<GetTenResponse xmlns=\"MSad\"><response></response></GetTenResponse></s:Body></s:Envelope>");
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                context.Request.InputStream.CopyTo(Stream.Null);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
