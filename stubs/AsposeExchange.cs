// Stand-in for the paid mail library's Exchange Web Services client and for the Exchange server
// itself: a mailbox store on disk, <root>/exchange/<mailbox address>/ (root: QUADERIO_STANDIN or
// <LocalApplicationData>/QuadeRio/stand-in); each folder is a directory, a folder URI is its path
// relative to the mailbox ("" = root), an optional .password file holds the mailbox's password.
// Items are files in their folder: messages .eml, contacts .vcf (vCard), calendar and task items .ics
// (iCalendar: a VEVENT or a VTODO).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Aspose.Email.Mapi;

namespace Aspose.Email.Clients.Exchange
{
    public class ExchangeMailboxInfo
    {
        public string RootUri { get; set; }
        public string InboxUri { get; set; }
        public string SentItemsUri { get; set; }
        public string DraftsUri { get; set; }
        public string DeletedItemsUri { get; set; }
        public string OutboxUri { get; set; }
        public string NotesUri { get; set; }
        public string TasksUri { get; set; }
        public string JournalUri { get; set; }
        public string ContactsUri { get; set; }
        public string CalendarUri { get; set; }
    }

    public class ExchangeFolderInfo
    {
        public string Uri { get; set; }
        public string DisplayName { get; set; }
        public int TotalCount { get; set; }
    }

    public class ExchangeFolderInfoCollection : List<ExchangeFolderInfo>
    {
    }

    public class ExchangeMailbox
    {
        public string EmailAddress { get; set; }
    }

    public class ExchangeMessageInfo : MessageInfoBase
    {
        public DateTime InternalDate { get; set; }
        public string UniqueUri { get; set; }
    }

    public class ExchangeMessageInfoCollection : List<ExchangeMessageInfo>
    {
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public enum ItemChoice
    {
        SmtpAddress,
        PrimarySmtpAddress
    }

    public interface IEWSClient : IDisposable
    {
        bool UseSlashAsFolderSeparator { get; set; }
        ExchangeMailboxInfo GetMailboxInfo();
        ExchangeMailboxInfo GetMailboxInfo(string address);
        ExchangeFolderInfo GetFolderInfo(string uri);
        ExchangeFolderInfoCollection ListSubFolders(ExchangeFolderInfo folder);
        ExchangeFolderInfoCollection ListSubFolders(string uri);
        ExchangeMailbox[] GetMailboxes();
        bool FolderExists(string parentUri, string path, out ExchangeFolderInfo folder);
        ExchangeFolderInfo CreateFolder(string parentUri, string path);
        void ImpersonateUser(ItemChoice choice, string address);
        MapiContact[] ListContacts(string folderUri);
        Aspose.Email.Calendar.Appointment[] ListAppointments(string folderUri);
        Aspose.Email.Calendar.Task[] ListTasks(string folderUri);
        ExchangeMessageInfoCollection ListMessages(string folderUri);
        MailMessage FetchMessage(string uniqueUri);
        void AppendMessage(string folderUri, MailMessage message);
    }

    // The URL is not used to find the mailbox; the user name is.
    public static class EWSClient
    {
        public static IEWSClient GetEWSClient(string url, ICredentials credentials)
        {
            NetworkCredential credential = credentials as NetworkCredential;
            return GetEWSClient(url, credential?.UserName, credential?.Password, credential?.Domain);
        }

        public static IEWSClient GetEWSClient(string url, string user, string password) => GetEWSClient(url, user, password, null);

        public static IEWSClient GetEWSClient(string url, string user, string password, string domain)
        {
            string mailbox = MailboxStore.Find(user, domain);
            string passwordFile = Path.Combine(mailbox, ".password");
            if (File.Exists(passwordFile) && File.ReadAllText(passwordFile).TrimEnd('\r', '\n') != (password ?? string.Empty))
                throw new UnauthorizedAccessException("Wrong password for mailbox " + user);
            return new MailboxStore(mailbox);
        }
    }

    internal class MailboxStore : IEWSClient
    {
        private static readonly string[] WellKnown = { "Inbox", "Sent Items", "Drafts", "Deleted Items", "Outbox", "Notes", "Tasks", "Journal", "Contacts", "Calendar" };
        private string mailbox;

        internal MailboxStore(string mailbox)
        {
            this.mailbox = mailbox;
        }

        private static string Exchange => Stubs.StandInStore.Folder("exchange");

        // The mailbox directory of user (or user@domain when user has no '@'); throws when there is none.
        internal static string Find(string user, string domain)
        {
            List<string> names = new List<string> { user ?? string.Empty };
            if (names[0].IndexOf('@') < 0 && !string.IsNullOrEmpty(domain))
                names.Add(names[0] + "@" + domain);
            foreach (string name in names)
                if (name.Length > 0 && Directory.Exists(Path.Combine(Exchange, name)))
                    return Path.Combine(Exchange, name);
            throw new DirectoryNotFoundException("No mailbox " + user);
        }

        public bool UseSlashAsFolderSeparator { get; set; }

        private string Dir(string uri) => Path.Combine(mailbox, uri);

        private static string Child(string uri, string name) => uri.Length == 0 ? name : uri + "/" + name;

        private string[] Segments(string path) => UseSlashAsFolderSeparator ? path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries) : new[] { path };

        public ExchangeMailboxInfo GetMailboxInfo() => Info(mailbox);

        public ExchangeMailboxInfo GetMailboxInfo(string address) => Info(Find(address, null));

        // The well-known folders are made on first use.
        private static ExchangeMailboxInfo Info(string dir)
        {
            foreach (string name in WellKnown)
                Directory.CreateDirectory(Path.Combine(dir, name));
            return new ExchangeMailboxInfo
            {
                RootUri = string.Empty,
                InboxUri = WellKnown[0],
                SentItemsUri = WellKnown[1],
                DraftsUri = WellKnown[2],
                DeletedItemsUri = WellKnown[3],
                OutboxUri = WellKnown[4],
                NotesUri = WellKnown[5],
                TasksUri = WellKnown[6],
                JournalUri = WellKnown[7],
                ContactsUri = WellKnown[8],
                CalendarUri = WellKnown[9]
            };
        }

        public ExchangeFolderInfo GetFolderInfo(string uri)
        {
            string dir = Dir(uri);
            if (!Directory.Exists(dir))
                throw new DirectoryNotFoundException("No folder " + uri);
            return new ExchangeFolderInfo
            {
                Uri = uri,
                DisplayName = Path.GetFileName(dir),
                TotalCount = Directory.GetFiles(dir).Count(f => !Path.GetFileName(f).StartsWith("."))
            };
        }

        public ExchangeFolderInfoCollection ListSubFolders(ExchangeFolderInfo folder) => ListSubFolders(folder.Uri);

        public ExchangeFolderInfoCollection ListSubFolders(string uri)
        {
            ExchangeFolderInfoCollection folders = new ExchangeFolderInfoCollection();
            foreach (string dir in Directory.GetDirectories(Dir(uri)).OrderBy(d => d, StringComparer.Ordinal))
                folders.Add(GetFolderInfo(Child(uri, Path.GetFileName(dir))));
            return folders;
        }

        public ExchangeMailbox[] GetMailboxes() =>
            Directory.GetDirectories(Exchange).OrderBy(d => d, StringComparer.Ordinal)
                .Select(d => new ExchangeMailbox { EmailAddress = Path.GetFileName(d) }).ToArray();

        public bool FolderExists(string parentUri, string path, out ExchangeFolderInfo folder)
        {
            folder = null;
            string uri = parentUri;
            foreach (string name in Segments(path))
            {
                // Without the slash separator a name holding '/' is one folder name, which no directory can have.
                if (name.IndexOf('/') >= 0 || !Directory.Exists(Dir(uri = Child(uri, name))))
                    return false;
            }
            folder = GetFolderInfo(uri);
            return true;
        }

        public ExchangeFolderInfo CreateFolder(string parentUri, string path)
        {
            string uri = parentUri;
            foreach (string name in Segments(path))
                uri = Child(uri, name);
            Directory.CreateDirectory(Dir(uri));
            return GetFolderInfo(uri);
        }

        public void ImpersonateUser(ItemChoice choice, string address)
        {
            mailbox = Find(address, null);
        }

        // A message URI is its .eml file's path relative to the mailbox; the date is the file's.
        public ExchangeMessageInfoCollection ListMessages(string folderUri)
        {
            ExchangeMessageInfoCollection messages = new ExchangeMessageInfoCollection();
            foreach (string file in Directory.GetFiles(Dir(folderUri), "*.eml").OrderBy(f => f, StringComparer.Ordinal))
            {
                string uri = Child(folderUri, Path.GetFileName(file));
                MailMessage message = FetchMessage(uri);
                messages.Add(new ExchangeMessageInfo { UniqueUri = uri, Subject = message.Subject, From = message.From, To = message.To, InternalDate = File.GetLastWriteTime(file) });
            }
            return messages;
        }

        public MailMessage FetchMessage(string uniqueUri) => MailMessage.Read(MimeKit.MimeMessage.Load(Dir(uniqueUri)));

        public void AppendMessage(string folderUri, MailMessage message)
        {
            using (FileStream file = File.Create(Path.Combine(Dir(folderUri), Guid.NewGuid().ToString("N") + ".eml")))
                message.Save(file, SaveOptions.DefaultEml);
        }

        // From the vCard properties that the CSV export reads.
        public MapiContact[] ListContacts(string folderUri)
        {
            return Items(folderUri, "*.vcf", "BEGIN:VCARD").Select(p =>
            {
                string[] name = Parts(p, "N", 5);
                string[] organization = Parts(p, "ORG", 2);
                return new MapiContact
                {
                    NameInfo = new MapiContactName { Surname = name[0], GivenName = name[1], MiddleName = name[2], DisplayNamePrefix = name[3], Generation = name[4] },
                    ProfessionalInfo = new MapiContactWork { CompanyName = organization[0], DepartmentName = organization[1], Title = Text(p, "TITLE") },
                    ElectronicAddresses = new MapiContactElectronicAddresses
                    {
                        Email1 = new MapiContactElectronicAddress { EmailAddress = Text(p, "EMAIL") },
                        BusinessFax = new MapiContactElectronicAddress { FaxNumber = Text(p, "TEL;FAX") }
                    },
                    Telephones = new MapiContactTelephones { BusinessTelephoneNumber = Text(p, "TEL;WORK"), HomeTelephoneNumber = Text(p, "TEL;HOME"), MobileTelephoneNumber = Text(p, "TEL;CELL") },
                    PersonalInfo = new MapiContactPersonal { Notes = Text(p, "NOTE") }
                };
            }).ToArray();
        }

        public Aspose.Email.Calendar.Appointment[] ListAppointments(string folderUri)
        {
            return Items(folderUri, "*.ics", "BEGIN:VEVENT").Select(p => new Aspose.Email.Calendar.Appointment
            {
                Summary = Text(p, "SUMMARY"),
                StartDate = Date(p, "DTSTART"),
                EndDate = Date(p, "DTEND"),
                Location = Text(p, "LOCATION")
            }).ToArray();
        }

        public Aspose.Email.Calendar.Task[] ListTasks(string folderUri)
        {
            return Items(folderUri, "*.ics", "BEGIN:VTODO").Select(p => new Aspose.Email.Calendar.Task
            {
                Subject = Text(p, "SUMMARY"),
                StartDate = Date(p, p.ContainsKey("DTSTART") ? "DTSTART" : "DUE"),
                Text = p[string.Empty]
            }).ToArray();
        }

        // The properties of each file holding the component that begins at start: name (and name;TYPE
        // for each TYPE parameter, e.g. "TEL;WORK") -> raw value, the first of each kept; "" -> the file's text.
        private IEnumerable<Dictionary<string, string>> Items(string folderUri, string pattern, string start)
        {
            foreach (string file in Directory.GetFiles(Dir(folderUri), pattern).OrderBy(f => f, StringComparer.Ordinal))
            {
                string text = File.ReadAllText(file);
                int begin = text.IndexOf(start, StringComparison.OrdinalIgnoreCase);
                if (begin < 0)
                    continue;
                Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { string.Empty, text } };
                // A line that starts with a space or a tab goes on from the line before.
                foreach (string line in Regex.Replace(text.Substring(begin), @"\r?\n[ \t]", "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int colon = line.IndexOf(':');
                    if (colon < 1)
                        continue;
                    string[] head = line.Substring(0, colon).Split(';');
                    List<string> names = new List<string> { head[0] };
                    foreach (string parameter in head.Skip(1).Where(h => h.StartsWith("TYPE=", StringComparison.OrdinalIgnoreCase)))
                        names.AddRange(parameter.Substring(5).Split(',').Select(type => head[0] + ";" + type));
                    foreach (string name in names.Where(n => !properties.ContainsKey(n)))
                        properties.Add(name, line.Substring(colon + 1));
                }
                yield return properties;
            }
        }

        private static string Unescape(string value) => Regex.Replace(value, @"\\(.)", m => m.Groups[1].Value == "n" || m.Groups[1].Value == "N" ? "\n" : m.Groups[1].Value);

        private static string Text(Dictionary<string, string> properties, string name) => properties.TryGetValue(name, out string value) ? Unescape(value) : null;

        // A structured value's fields (split at ';'), as many as count.
        private static string[] Parts(Dictionary<string, string> properties, string name, int count)
        {
            string[] parts = properties.TryGetValue(name, out string value) ? Regex.Split(value, @"(?<!\\);").Select(Unescape).ToArray() : new string[0];
            Array.Resize(ref parts, count);
            return parts;
        }

        // yyyyMMdd, or yyyyMMddTHHmmss in local time, or with Z in UTC.
        private static DateTime Date(Dictionary<string, string> properties, string name)
        {
            if (!properties.TryGetValue(name, out string value))
                return default(DateTime);
            DateTime date = DateTime.ParseExact(value.TrimEnd('Z'), value.Length > 8 ? "yyyyMMdd'T'HHmmss" : "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
            return value.EndsWith("Z") ? DateTime.SpecifyKind(date, DateTimeKind.Utc).ToLocalTime() : date;
        }

        // Nothing is held open.
        public void Dispose()
        {
        }
    }
}
