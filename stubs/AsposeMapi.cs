// Stand-in for the paid mail library's MAPI items (message, contact, calendar, task, attachment).
// A message is read from a .msg file by MsgReader and kept as a MimeKit message.
using System;
using System.IO;
using System.Linq;
using MimeKit;
using MsgReader.Outlook;
using OutlookAttachment = MsgReader.Outlook.Storage.Attachment;
using OutlookMessage = MsgReader.Outlook.Storage.Message;
using OutlookRecipient = MsgReader.Outlook.Storage.Recipient;

namespace Aspose.Email.Mapi
{
    public class MapiMessage
    {
        internal MimeMessage Mime;

        // Sender, recipients, subject, date, text and HTML bodies and attached files of the .msg.
        public static MapiMessage FromFile(string path)
        {
            using (OutlookMessage msg = new OutlookMessage(path, FileAccess.Read))
            {
                MimeMessage mime = new MimeMessage();
                if (msg.Sender != null)
                    mime.From.Add(new MailboxAddress(msg.Sender.DisplayName ?? string.Empty, msg.Sender.Email ?? string.Empty));
                foreach (OutlookRecipient recipient in msg.Recipients)
                {
                    MailboxAddress address = new MailboxAddress(recipient.DisplayName ?? string.Empty, recipient.Email ?? string.Empty);
                    (recipient.Type == RecipientType.Cc ? mime.Cc : recipient.Type == RecipientType.Bcc ? mime.Bcc : mime.To).Add(address);
                }
                mime.Subject = msg.Subject ?? string.Empty;
                if (msg.SentOn.HasValue)
                    mime.Date = msg.SentOn.Value;
                BodyBuilder body = new BodyBuilder { TextBody = msg.BodyText, HtmlBody = msg.BodyHtml };
                foreach (OutlookAttachment attachment in msg.Attachments.OfType<OutlookAttachment>())
                    body.Attachments.Add(attachment.FileName, attachment.Data);
                mime.Body = body.ToMessageBody();
                return new MapiMessage { Mime = mime };
            }
        }

        public MailMessage ToMailMessage() => MailMessage.Read(Mime);
    }

    public class MapiTask
    {
    }

    public class MapiAttachment
    {
    }

    public class MapiContactName
    {
        public string DisplayNamePrefix { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Generation { get; set; }
    }

    public class MapiContactWork
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string Title { get; set; }
    }

    public class MapiContactAddress
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    public class MapiContactAddresses
    {
        public MapiContactAddress WorkAddress { get; set; }
        public MapiContactAddress HomeAddress { get; set; }
    }

    public class MapiContactElectronicAddress
    {
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddresses
    {
        public MapiContactElectronicAddress BusinessFax { get; set; }
        public MapiContactElectronicAddress Email1 { get; set; }
    }

    public class MapiContactTelephones
    {
        public string BusinessTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
    }

    public class MapiContactPersonal
    {
        public string Gender { get; set; }
        public string Notes { get; set; }
    }

    public class MapiContact
    {
        public MapiContactName NameInfo { get; set; }
        public MapiContactWork ProfessionalInfo { get; set; }
        public MapiContactAddresses PhysicalAddresses { get; set; }
        public MapiContactElectronicAddresses ElectronicAddresses { get; set; }
        public MapiContactTelephones Telephones { get; set; }
        public MapiContactPersonal PersonalInfo { get; set; }
    }

    public class MapiCalendar
    {
        public string Subject { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsAllDay { get; set; }
        public bool ReminderSet { get; set; }
        public string ReminderFileParameter { get; set; }
        public string Billing { get; set; }
        public string[] Categories { get; set; }
        public string Location { get; set; }
        public string Mileage { get; set; }
    }
}
