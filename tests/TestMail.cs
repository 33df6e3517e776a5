// Puts the folders and messages a test needs into a dovecot account, through IMAP.
using System;
using System.Linq;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;

static class TestMail
{
    public const string Password = "secret";
    public static readonly int ImapPort = Port("QUADERIO_TEST_IMAP_PORT", 10143);
    public static readonly int ImapsPort = Port("QUADERIO_TEST_IMAPS_PORT", 10993);
    public static readonly int Pop3Port = Port("QUADERIO_TEST_POP3_PORT", 10110);

    static int Port(string variable, int port)
    {
        string value = Environment.GetEnvironmentVariable(variable);
        return string.IsNullOrEmpty(value) ? port : int.Parse(value);
    }

    static void Delete(IMailFolder folder)
    {
        foreach (IMailFolder child in folder.GetSubfolders(false))
            Delete(child);
        folder.Delete();
    }

    static void Empty(IMailFolder folder)
    {
        folder.Open(FolderAccess.ReadWrite);
        if (folder.Count > 0)
        {
            folder.AddFlags(Enumerable.Range(0, folder.Count).ToList(), MessageFlags.Deleted, true);
            folder.Expunge();
        }
        folder.Close();
    }

    /// <summary>
    /// Empties the account, keeping the folder 39289 that every sign-in reads, then files each
    /// message "folder/sub|subject|yyyy-MM-dd" (folders nested by '/', made as needed; "" is INBOX).
    /// </summary>
    public static void Reset(string user, params string[] messages)
    {
        using (ImapClient client = new ImapClient())
        {
            client.Connect("127.0.0.1", ImapPort, SecureSocketOptions.None);
            client.Authenticate(user, Password);
            IMailFolder personal = client.GetFolder(client.PersonalNamespaces[0]);
            foreach (IMailFolder folder in personal.GetSubfolders(false))
            {
                if (folder.FullName == "INBOX" || folder.FullName == "39289")
                    Empty(folder);
                else
                    Delete(folder);
            }
            if (personal.GetSubfolders(false).All(f => f.FullName != "39289"))
                personal.Create("39289", true);
            IMailFolder inbox = client.Inbox;
            foreach (string entry in messages)
            {
                string[] parts = entry.Split('|');
                IMailFolder folder = parts[0].Length == 0 ? inbox : personal;
                foreach (string name in parts[0].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                    folder = folder.GetSubfolders(false).FirstOrDefault(f => f.Name == name) ?? folder.Create(name, true);
                MimeMessage message = new MimeMessage();
                message.From.Add(new MailboxAddress("Sender", "sender@example.test"));
                message.To.Add(new MailboxAddress("Alice", user));
                message.Subject = parts[1];
                message.Date = DateTimeOffset.Parse(parts[2]);
                message.Body = new TextPart("plain") { Text = parts[1] };
                folder.Append(message);
            }
        }
    }
}
