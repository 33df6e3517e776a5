// Stand-in for the MailBee IMAP/POP3 component (ImapMail, Pop3Mail, Mime, Proxy): the IMAP and POP3
// work is done by MailKit, messages are read with MimeKit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Pop3;
using MailKit.Net.Proxy;
using MailKit.Security;
using MimeKit;
using MimeKit.Utils;

namespace MailBee.Proxy
{
    public enum ProxyProtocol
    {
        HttpConnect
    }

    public class ProxyServer
    {
        public string Name { get; set; }
        public int Port { get; set; }
        public ProxyProtocol Protocol { get; set; }

        // The session work of both components goes through their proxy settings. Ports 993 and
        // 995 take TLS on connect; other ports use STARTTLS when the server offers it.
        internal bool Connect(MailService client, string host, int port)
        {
            try
            {
                if (!string.IsNullOrEmpty(Name))
                    client.ProxyClient = new HttpProxyClient(Name, Port);
                client.Connect(host, port, port == 993 || port == 995 ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTlsWhenAvailable);
                return true;
            }
            catch
            {
                return false;
            }
        }

        internal bool Login(MailService client, string user, string password)
        {
            try
            {
                client.Authenticate(user, password);
                return true;
            }
            catch
            {
                return false;
            }
        }

        internal bool Disconnect(MailService client)
        {
            try
            {
                if (!client.IsConnected)
                    return false;
                client.Disconnect(true);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}

namespace MailBee.ImapMail
{
    public class Imap
    {
        private readonly ImapClient client = new ImapClient();
        private IMailFolder selectedFolder;

        public MailBee.Proxy.ProxyServer Proxy { get; } = new MailBee.Proxy.ProxyServer();

        public int MessageCount => selectedFolder == null ? 0 : selectedFolder.Count;

        public bool Connect(string host, int port)
        {
            return Proxy.Connect(client, host, port);
        }

        public bool Login(string user, string password)
        {
            return Proxy.Login(client, user, password);
        }

        public FolderCollection DownloadFolders()
        {
            FolderCollection folders = new FolderCollection();
            foreach (IMailFolder folder in client.GetFolders(client.PersonalNamespaces[0], false))
                folders.Items.Add(new Folder { Name = folder.FullName, Delimiter = folder.DirectorySeparator.ToString() });
            return folders;
        }

        public bool SelectFolder(string name)
        {
            try
            {
                IMailFolder folder = client.GetFolder(name);
                folder.Open(FolderAccess.ReadOnly);
                selectedFolder = folder;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Disconnect()
        {
            return Proxy.Disconnect(client);
        }
    }

    public class FolderCollection : IEnumerable
    {
        internal readonly List<Folder> Items = new List<Folder>();

        public int Count => Items.Count;

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class Folder
    {
        public string Name { get; internal set; }
        public string Delimiter { get; internal set; }
    }
}

namespace MailBee.Pop3Mail
{
    public class Pop3
    {
        private readonly Pop3Client client = new Pop3Client();

        public MailBee.Proxy.ProxyServer Proxy { get; } = new MailBee.Proxy.ProxyServer();

        public int InboxMessageCount => client.Count;

        public bool Connect(string host, int port)
        {
            return Proxy.Connect(client, host, port);
        }

        public bool Login(string user, string password)
        {
            return Proxy.Login(client, user, password);
        }

        public bool Disconnect()
        {
            return Proxy.Disconnect(client);
        }
    }
}

namespace MailBee.Mime
{
    public class MailMessage
    {
        internal MailMessage(MimeMessage message)
        {
            Subject = message.Subject ?? string.Empty;
            MailboxAddress from = message.From.Mailboxes.FirstOrDefault();
            From = new EmailAddress(from?.Name, from?.Address);
            foreach (MailboxAddress address in message.To.Mailboxes)
                To.Items.Add(new EmailAddress(address.Name, address.Address));
            Date = message.Date == DateTimeOffset.MinValue ? default(DateTime) : message.Date.LocalDateTime;
            // The received date is the one the last server put after ';' in its Received header.
            string received = message.Headers[HeaderId.Received];
            int semicolon = received == null ? -1 : received.LastIndexOf(';');
            if (semicolon != -1 && DateUtils.TryParse(received.Substring(semicolon + 1), out DateTimeOffset receivedDate))
                DateReceived = receivedDate.LocalDateTime;
        }

        public string Subject { get; }
        public EmailAddress From { get; }
        public EmailAddressCollection To { get; } = new EmailAddressCollection();
        public DateTime Date { get; }
        public DateTime DateReceived { get; }
    }

    public class EmailAddress
    {
        internal EmailAddress(string displayName, string email)
        {
            DisplayName = displayName ?? string.Empty;
            Email = email ?? string.Empty;
        }

        public string DisplayName { get; }
        public string Email { get; }
    }

    public class EmailAddressCollection
    {
        internal readonly List<EmailAddress> Items = new List<EmailAddress>();

        public int Count => Items.Count;

        public EmailAddress this[int index] => Items[index];
    }
}
