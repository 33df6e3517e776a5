// Common part of the stand-ins for the 002 SOAP services (LicenceService, AdService): a SOAP 1.1
// server on http://127.0.0.1:<port>/. All operations of a service share one Action, so the
// operation is the local name of the body's wrapper element; the answer is that operation's
// response wrapper in the service's namespace, as Mono's client reads it.
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace Stubs
{
    public abstract class SoapStandIn : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string wrapperNamespace;

        protected SoapStandIn(int port, string wrapperNamespace)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            this.wrapperNamespace = wrapperNamespace;
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Close();

        public void Dispose() => Stop();

        /// <summary>The members inside the operation's response wrapper.</summary>
        protected abstract string Answer(string operation);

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
                    + operation + "Response xmlns=\"" + wrapperNamespace + "\">" + Answer(operation) + "</" + operation
                    + "Response></s:Body></s:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
