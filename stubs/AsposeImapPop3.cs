// Stand-in for the paid mail library's IMAP and POP3 clients: MailKit sessions, opened and
// authenticated on first use.
using System;
using System.Collections.Generic;
using System.Linq;
using MailKit;

namespace Aspose.Email.Clients.Imap
{
    public class ImapFolderInfo
    {
        public string Name { get; set; }
        public int TotalMessageCount { get; set; }
    }

    public class ImapMessageInfo : MessageInfoBase
    {
        public DateTime InternalDate { get; set; }
        public int SequenceNumber { get; set; }
    }

    public class ImapClient : IDisposable
    {
        private readonly MailKit.Net.Imap.ImapClient session = new MailKit.Net.Imap.ImapClient();
        private readonly string host, user, password;
        private readonly int port;

        public ImapClient(string host, int port, string user, string password)
        {
            this.host = host;
            this.port = port;
            this.user = user;
            this.password = password;
        }

        public int Timeout { get => session.Timeout; set => session.Timeout = value; }
        public SecurityOptions SecurityOptions { get; set; }
        public SocksProxy Proxy { get; set; }

        public string Delimiter => Open().PersonalNamespaces[0].DirectorySeparator.ToString();

        private MailKit.Net.Imap.ImapClient Open()
        {
            Session.Open(session, host, port, 993, SecurityOptions, Proxy, user, password);
            return session;
        }

        public ImapFolderInfo GetFolderInfo(string name)
        {
            IMailFolder folder = Open().GetFolder(name);
            folder.Status(StatusItems.Count);
            return new ImapFolderInfo { Name = folder.FullName, TotalMessageCount = folder.Count };
        }

        // The folders directly under parent ("" = top level), Name = full name; the flag is not used.
        public List<ImapFolderInfo> ListFolders(string parent, bool flag)
        {
            MailKit.Net.Imap.ImapClient s = Open();
            IMailFolder folder = parent.Length == 0 ? s.GetFolder(s.PersonalNamespaces[0]) : s.GetFolder(parent);
            return folder.GetSubfolders(false).Select(f => new ImapFolderInfo { Name = f.FullName }).ToList();
        }

        private IMailFolder selected;

        public void SelectFolder(string name)
        {
            selected = Open().GetFolder(name);
            selected.Open(FolderAccess.ReadOnly);
        }

        // The messages of the selected folder, from their envelopes.
        public List<ImapMessageInfo> ListMessages()
        {
            if (selected.Count == 0)
                return new List<ImapMessageInfo>();
            return selected.Fetch(0, -1, MessageSummaryItems.Envelope | MessageSummaryItems.InternalDate).Select(m => new ImapMessageInfo
            {
                SequenceNumber = m.Index + 1,
                Subject = m.Envelope.Subject,
                From = MailMessage.Addresses(m.Envelope.From),
                To = MailMessage.Addresses(m.Envelope.To),
                InternalDate = m.InternalDate?.DateTime ?? DateTime.MinValue
            }).ToList();
        }

        public MailMessage FetchMessage(int sequenceNumber)
        {
            return MailMessage.Read(selected.GetMessage(sequenceNumber - 1));
        }

        public bool ExistFolder(string name)
        {
            try
            {
                Open().GetFolder(name);
                return true;
            }
            catch (FolderNotFoundException)
            {
                return false;
            }
        }

        // The folder's parent (the part before the last delimiter) must exist.
        public void CreateFolder(string name)
        {
            MailKit.Net.Imap.ImapClient s = Open();
            int index = name.LastIndexOf(s.PersonalNamespaces[0].DirectorySeparator);
            IMailFolder parent = index < 0 ? s.GetFolder(s.PersonalNamespaces[0]) : s.GetFolder(name.Substring(0, index));
            parent.Create(name.Substring(index + 1), true);
        }

        public void AppendMessage(string folder, MailMessage message)
        {
            Open().GetFolder(folder).Append(message.Mime);
        }

        public void Dispose()
        {
            session.Dispose();
        }
    }
}

namespace Aspose.Email.Clients.Pop3
{
    public class Pop3MailboxInfo
    {
        public int MessageCount { get; set; }
    }

    public class Pop3MessageInfo : MessageInfoBase
    {
        public DateTime Date { get; set; }
        public int SequenceNumber { get; set; }
    }

    public class Pop3Client : IDisposable
    {
        private readonly MailKit.Net.Pop3.Pop3Client session = new MailKit.Net.Pop3.Pop3Client();
        private readonly string host, user, password;
        private readonly int port;

        public Pop3Client(string host, int port, string user, string password)
        {
            this.host = host;
            this.port = port;
            this.user = user;
            this.password = password;
        }

        public SecurityOptions SecurityOptions { get; set; }
        public SocksProxy Proxy { get; set; }

        public Pop3MailboxInfo GetMailboxInfo()
        {
            Session.Open(session, host, port, 995, SecurityOptions, Proxy, user, password);
            return new Pop3MailboxInfo { MessageCount = session.Count };
        }

        // The messages of the mailbox, from their headers.
        public List<Pop3MessageInfo> ListMessages()
        {
            Session.Open(session, host, port, 995, SecurityOptions, Proxy, user, password);
            List<Pop3MessageInfo> messages = new List<Pop3MessageInfo>();
            for (int i = 0; i < session.Count; i++)
            {
                MimeKit.MimeMessage headers = new MimeKit.MimeMessage(session.GetMessageHeaders(i));
                messages.Add(new Pop3MessageInfo
                {
                    SequenceNumber = i + 1,
                    Subject = headers.Subject,
                    From = MailMessage.Addresses(headers.From),
                    To = MailMessage.Addresses(headers.To),
                    Date = headers.Date.DateTime
                });
            }
            return messages;
        }

        public MailMessage FetchMessage(int sequenceNumber)
        {
            Session.Open(session, host, port, 995, SecurityOptions, Proxy, user, password);
            return MailMessage.Read(session.GetMessage(sequenceNumber - 1));
        }

        public void Dispose()
        {
            session.Dispose();
        }
    }
}
