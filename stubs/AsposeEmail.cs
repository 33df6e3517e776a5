// Stand-in for the paid mail library's message types, shared client settings and declared-only
// types (contacts, mbox writer); addresses are formatted by MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using MailKit;
using MailKit.Net.Proxy;
using MailKit.Security;

namespace Aspose.Email
{
    public class MailAddress
    {
        public string Address { get; set; }
        public string DisplayName { get; set; }

        public override string ToString() => new MimeKit.MailboxAddress(DisplayName ?? string.Empty, Address ?? string.Empty).ToString();
    }

    public class MailAddressCollection : List<MailAddress>
    {
    }

    public class MailMessage
    {
        // The message as read from a mailbox; null for one made here.
        internal MimeKit.MimeMessage Mime;

        public string Subject { get; set; }
        public MailAddressCollection From { get; set; }
        public MailAddressCollection To { get; set; }
        public DateTime Date { get; set; }

        internal static MailMessage Read(MimeKit.MimeMessage mime)
        {
            return new MailMessage
            {
                Mime = mime,
                Subject = mime.Subject,
                From = Addresses(mime.From),
                To = Addresses(mime.To),
                Date = mime.Date.DateTime
            };
        }

        internal static MailAddressCollection Addresses(MimeKit.InternetAddressList list)
        {
            MailAddressCollection addresses = new MailAddressCollection();
            foreach (MimeKit.MailboxAddress mailbox in list.Mailboxes)
                addresses.Add(new MailAddress { Address = mailbox.Address, DisplayName = mailbox.Name });
            return addresses;
        }

        public static MailMessage Load(Stream stream) => Read(MimeKit.MimeMessage.Load(stream));

        // As .eml: the message as read.
        public void Save(Stream stream, SaveOptions options)
        {
            Mime.WriteTo(stream);
        }
    }

    public class SaveOptions
    {
        public static SaveOptions DefaultEml { get; } = new SaveOptions();
    }
}

namespace Aspose.Email.Clients
{
    // Default: TLS chosen by port (implicit on the protocol's SSL port, else STARTTLS when offered).
    public enum SecurityOptions
    {
        Default,
        Auto
    }

    public class SocksProxy
    {
        internal readonly ProxyClient Client;

        public SocksProxy(string host, int port)
        {
            Client = new Socks5Client(host, port);
        }
    }

    public class OAuthNetworkCredential : NetworkCredential
    {
        public OAuthNetworkCredential(string accessToken) : base(string.Empty, accessToken)
        {
        }
    }

    public class MessageInfoBase
    {
        public string Subject { get; set; }
        public MailAddressCollection From { get; set; }
        public MailAddressCollection To { get; set; }
    }

    // Opens a MailKit session the first time it is needed: connect, then authenticate.
    internal static class Session
    {
        internal static void Open(MailService service, string host, int port, int sslPort, SecurityOptions options, SocksProxy proxy, string user, string password)
        {
            if (service.IsAuthenticated)
                return;
            if (!service.IsConnected)
            {
                service.ProxyClient = proxy?.Client;
                service.Connect(host, port, options == SecurityOptions.Auto ? SecureSocketOptions.Auto
                    : port == sslPort ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTlsWhenAvailable);
            }
            service.Authenticate(user, password);
        }
    }
}

namespace Aspose.Email.Calendar
{
    public class Task
    {
        // The iCalendar text the task was read from.
        internal string Text;

        public string Subject { get; set; }
        public DateTime StartDate { get; set; }

        // As .ics: the task as read.
        public void Save(string path) => System.IO.File.WriteAllText(path, Text);
    }

    public class Appointment
    {
        public string Summary { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Location { get; set; }
    }
}

namespace Aspose.Email.PersonalInfo
{
    public class Contact
    {
    }
}

namespace Aspose.Email.Storage.Mbox
{
    public class MboxrdStorageWriter
    {
    }
}
