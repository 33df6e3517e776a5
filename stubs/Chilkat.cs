// Stand-in for the Chilkat IMAP component (Imap, Mailboxes, Email): the IMAP work is done by MailKit,
// messages are read with MimeKit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;

namespace Chilkat
{
    public class Imap
    {
        private ImapClient client;

        public bool Ssl { get; set; }
        public int Port { get; set; } = 143;

        // The hierarchy delimiter of the signed-in account's folder names.
        public string SeparatorChar => client == null ? "/" : client.PersonalNamespaces[0].DirectorySeparator.ToString();

        public bool UnlockComponent(string code)
        {
            return !string.IsNullOrEmpty(code);
        }

        public bool Connect(string host)
        {
            Disconnect();
            try
            {
                client = new ImapClient();
                // The stand-in serves the self-signed certificate of the local test server.
                client.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
                client.Connect(host, Port, Ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTlsWhenAvailable);
                return true;
            }
            catch
            {
                client?.Dispose();
                client = null;
                return false;
            }
        }

        public bool Login(string user, string password)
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

        public Mailboxes ListMailboxes(string reference, string pattern)
        {
            try
            {
                // The IMAP LIST pattern: '*' matches anything, '%' anything but the delimiter.
                FolderNamespace ns = client.PersonalNamespaces[0];
                string delimiter = Regex.Escape(ns.DirectorySeparator.ToString());
                string regex = "^" + string.Concat((reference + pattern).Select(c =>
                    c == '*' ? ".*" : c == '%' ? "[^" + delimiter + "]*" : Regex.Escape(c.ToString()))) + "$";
                Mailboxes mailboxes = new Mailboxes();
                foreach (IMailFolder folder in client.GetFolders(ns, false))
                {
                    if (Regex.IsMatch(folder.FullName, regex, RegexOptions.IgnoreCase))
                        mailboxes.Names.Add(folder.FullName);
                }
                return mailboxes;
            }
            catch
            {
                return null;
            }
        }

        private IMailFolder selected;

        public int NumMessages => selected == null ? 0 : selected.Count;

        public bool SelectMailbox(string name)
        {
            try
            {
                selected = client.GetFolder(name);
                selected.Open(FolderAccess.ReadOnly);
                return true;
            }
            catch
            {
                selected = null;
                return false;
            }
        }

        // msgId: the sequence number (from 1) in the selected mailbox; UIDs (bUid) are not used.
        public Email FetchSingle(int msgId, bool bUid)
        {
            try
            {
                return new Email(selected.GetMessage(msgId - 1));
            }
            catch
            {
                return null;
            }
        }

        public bool Disconnect()
        {
            selected = null;
            if (client == null)
                return false;
            try
            {
                if (client.IsConnected)
                    client.Disconnect(true);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                client.Dispose();
                client = null;
            }
        }
    }

    public class Mailboxes
    {
        internal readonly List<string> Names = new List<string>();

        public int Count => Names.Count;

        public string GetName(int index)
        {
            return Names[index];
        }
    }

    public class Email
    {
        private readonly List<MailboxAddress> to = new List<MailboxAddress>();
        private readonly MimeMessage mime;

        internal Email(MimeMessage message)
        {
            mime = message;
            Subject = message.Subject ?? string.Empty;
            MailboxAddress from = message.From.Mailboxes.FirstOrDefault();
            FromName = from?.Name ?? string.Empty;
            FromAddress = from?.Address ?? string.Empty;
            to.AddRange(message.To.Mailboxes);
            EmailDate = message.Date == DateTimeOffset.MinValue ? default(DateTime) : message.Date.LocalDateTime;
        }

        public string Subject { get; }
        public string FromName { get; }
        public string FromAddress { get; }
        public DateTime EmailDate { get; }
        public int NumTo => to.Count;

        public string GetToName(int index)
        {
            return to[index].Name ?? string.Empty;
        }

        public string GetToAddr(int index)
        {
            return to[index].Address;
        }

        public byte[] GetMimeBinary()
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                mime.WriteTo(stream);
                return stream.ToArray();
            }
        }
    }
}
