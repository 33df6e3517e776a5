/*
 * Decides whether a mail message passes the wizard's filter controls. There is one method per mail
 * source: a Chilkat email, a POP3 header with an optional MailBee message, an Aspose MailMessage,
 * and an IMAP header with an optional MailBee message. Each method first flattens subject, sender
 * and recipients into strings and picks a date. It then runs up to four checks, each switched on
 * by a form checkbox and fed by a text box or the two date pickers. A message passes when no check
 * is ticked or every ticked check succeeds. Read errors are swallowed and leave an empty string or
 * a default date, so the affected check fails instead of throwing.
 */
using System;
using Aspose.Email.Clients.Pop3;
using Aspose.Email.Clients.Imap;
using MailMessage = Aspose.Email.MailMessage;

namespace QuadeRio
{
	public partial class Wizard : System.Windows.Forms.Form
	{
		/// <summary>
		/// Filters a Chilkat email. It reads the form controls, so it must run on a thread that may
		/// touch them. Returns true when no filter checkbox is ticked, or when every ticked filter
		/// matches.
		/// </summary>
		private bool MatchesFilter(Chilkat.Email email)
		{
			string subject = email.Subject;
			// Starts empty so that a failure while reading the sender leaves nothing to match; a
			// ticked sender filter then fails.
			string sender = string.Empty;
			try
			{
				// Joins the display name and address with the table string for 30896. A search
				// text can therefore match the name, the address or text that spans the joint.
				sender = email.FromName + StringTable.Get(30896) + email.FromAddress;
			}
			catch
			{
			}
			string recipients = string.Empty;
			try
			{
				// Each recipient is added as name, the 30896 separator and address, followed by
				// the 30893 string. If a read throws partway through, the recipients gathered so
				// far are kept and the rest are dropped.
				for (int i = 0; i < email.NumTo; i++)
				{
					string toName = email.GetToName(i);
					string toAddr = email.GetToAddr(i);
					recipients = recipients + toName + StringTable.Get(30896) + toAddr;
					recipients += StringTable.Get(30893);
				}
			}
			catch
			{
			}
			DateTime emailDate = email.EmailDate;
			// filterCount counts ticked filters and matchCount counts the ones that succeeded. The
			// final test requires the two to be equal.
			int filterCount = 0;
			int matchCount = 0;
			try
			{
				if (subjectFilterCheckBox.Checked)
				{
					// The count goes up before any work that could throw. An exception later in
					// this block therefore leaves the filter counted but unmatched, and the
					// message is rejected.
					filterCount++;
					if (subject.Length > 0)
					{
						// Replaces punctuation, tab and line breaks in the subject with
						// underscores before matching. The search text is not changed the same
						// way. For example, subject "Re: Invoice" with search "re:" becomes "re_
						// invoice" and does not contain "re:", so no match; search "invoice" still
						// matches.
						subject = subject.Replace(':', '_');
						subject = subject.Replace('*', '_');
						subject = subject.Replace('?', '_');
						subject = subject.Replace('>', '_');
						subject = subject.Replace('<', '_');
						subject = subject.Replace('|', '_');
						subject = subject.Replace('"', '_');
						subject = subject.Replace('\\', '_');
						subject = subject.Replace('/', '_');
						subject = subject.Replace('\t', '_');
						subject = subject.Replace('\n', '_');
						subject = subject.Replace('\r', '_');
					}
					string searchText = subjectFilterTextBox.Text.ToString();
					// Case-insensitive substring test on lowercased copies. A ticked filter with
					// an empty text box never matches, so it rejects every message.
					if (subject.Length > 0 && searchText.Length > 0 && subject.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
					{
						matchCount++;
					}
				}
			}
			catch
			{
			}
			try
			{
				if (senderFilterCheckBox.Checked)
				{
					filterCount++;
					if (sender.Length > 0)
					{
						// Same substitutions as for the subject, except that carriage returns are
						// left in place.
						sender = sender.Replace(':', '_');
						sender = sender.Replace('*', '_');
						sender = sender.Replace('?', '_');
						sender = sender.Replace('>', '_');
						sender = sender.Replace('<', '_');
						sender = sender.Replace('|', '_');
						sender = sender.Replace('"', '_');
						sender = sender.Replace('\\', '_');
						sender = sender.Replace('/', '_');
						sender = sender.Replace('\t', '_');
						sender = sender.Replace('\n', '_');
					}
					string searchText = senderFilterTextBox.Text.ToString();
					// Same substring rule as the subject. The sender string includes both the name
					// and the address, so searching for a domain fragment matches on the address
					// part.
					if (sender.Length > 0 && searchText.Length > 0 && sender.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
					{
						matchCount++;
					}
				}
			}
			catch
			{
			}
			try
			{
				if (recipientFilterCheckBox.Checked)
				{
					filterCount++;
					// An email with no To entries yields an empty string here, so a ticked
					// recipient filter rejects it whatever the search text is.
					if (recipients.Length > 0)
					{
						recipients = recipients.Replace(':', '_');
						recipients = recipients.Replace('*', '_');
						recipients = recipients.Replace('?', '_');
						recipients = recipients.Replace('>', '_');
						recipients = recipients.Replace('<', '_');
						recipients = recipients.Replace('|', '_');
						recipients = recipients.Replace('"', '_');
						recipients = recipients.Replace('\\', '_');
						recipients = recipients.Replace('/', '_');
						recipients = recipients.Replace('\t', '_');
						recipients = recipients.Replace('\n', '_');
					}
					string searchText = recipientFilterTextBox.Text.ToString();
					if (recipients.Length > 0 && searchText.Length > 0 && recipients.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
					{
						matchCount++;
					}
				}
			}
			catch
			{
			}
			try
			{
				if (dateFilterCheckBox.Checked)
				{
					filterCount++;
					DateTime fromDate = startDateTimePicker.Value;
					DateTime toDate = endDateTimePicker.Value;
					// Only year, month and day are kept from both pickers and the message date, so
					// times of day are ignored.
					DateTime fromDay = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day);
					DateTime messageDay = new DateTime(emailDate.Year, emailDate.Month, emailDate.Day);
					// The start day is inclusive and the end day is exclusive. With start day D
					// and end day D+2, messages from days D and D+1 match, and a message from D+2
					// does not. If both pickers show the same day, no message can match.
					if (DateTime.Compare(messageDay, fromDay) >= 0)
					{
						DateTime toDay = new DateTime(toDate.Year, toDate.Month, toDate.Day);
						if (DateTime.Compare(messageDay, toDay) < 0)
						{
							matchCount++;
						}
					}
				}
			}
			catch
			{
			}
			// No ticked filter means nothing to test, so every message passes.
			if (filterCount == 0)
			{
				return true;
			}
			// All ticked filters must have matched. The filters combine as AND, not OR.
			if (matchCount > 0 && filterCount == matchCount)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// POP3 version. When message, the MailBee message, is non-null, its fields are used;
		/// otherwise the fields come from the Pop3MessageInfo header listing. Matching and the
		/// return rule are the same as in the Chilkat overload.
		/// </summary>
		private bool MatchesPop3Filter(Pop3MessageInfo messageInfo, MailBee.Mime.MailMessage message)
		{
			string subject = string.Empty;
			try
			{
				if (message != null)
				{
					subject = message.Subject;
				}
				else
				{
					subject = messageInfo.Subject;
				}
			}
			catch
			{
			}
			string sender = string.Empty;
			try
			{
				if (message != null)
				{
					// The parsed message gives one From with separate name and address, joined by
					// the 30896 separator as in the other overloads.
					sender = message.From.DisplayName + StringTable.Get(30896) + message.From.Email;
				}
				else
				{
					try
					{
						// From the header listing, each From entry's ToString text is used, each
						// followed by the 30893 string. The result can differ in shape from the
						// parsed-message form.
						for (int i = 0; i < messageInfo.From.Count; i++)
						{
							sender += messageInfo.From[i].ToString();
							sender += StringTable.Get(30893);
						}
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
			string recipients = string.Empty;
			// Recipients come from the same source as the sender: parsed To entries when
			// available, otherwise the header's To collection rendered by ToString.
			if (message != null)
			{
				try
				{
					for (int j = 0; j < message.To.Count; j++)
					{
						string displayName = message.To[j].DisplayName;
						string email = message.To[j].Email;
						recipients = recipients + displayName + StringTable.Get(30896) + email;
						recipients += StringTable.Get(30893);
					}
				}
				catch
				{
				}
			}
			else
			{
				try
				{
					for (int k = 0; k < messageInfo.To.Count; k++)
					{
						recipients += messageInfo.To[k].ToString();
						recipients += StringTable.Get(30893);
					}
				}
				catch
				{
				}
			}
			// If no date can be read, default(DateTime) remains, which falls on year 1. That is
			// earlier than any later start day, so a ticked date filter fails.
			DateTime date = default(DateTime);
			try
			{
				// Uses the header date only when no parsed message was passed.
				date = ((message == null) ? messageInfo.Date : message.Date);
			}
			catch
			{
			}
			int filterCount = 0;
			int matchCount = 0;
			try
			{
				// The four checks below repeat the Chilkat overload's rules: counting before the
				// work, character substitution, case-insensitive substring search, and a
				// start-inclusive, end-exclusive day range.
				if (subjectFilterCheckBox.Checked)
				{
					filterCount++;
					if (subject.Length > 0)
					{
						subject = subject.Replace(':', '_');
						subject = subject.Replace('*', '_');
						subject = subject.Replace('?', '_');
						subject = subject.Replace('>', '_');
						subject = subject.Replace('<', '_');
						subject = subject.Replace('|', '_');
						subject = subject.Replace('"', '_');
						subject = subject.Replace('\\', '_');
						subject = subject.Replace('/', '_');
						subject = subject.Replace('\t', '_');
						subject = subject.Replace('\n', '_');
						subject = subject.Replace('\r', '_');
					}
					string searchText = subjectFilterTextBox.Text.ToString();
					if (subject.Length > 0 && searchText.Length > 0 && subject.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
					{
						matchCount++;
					}
				}
			}
			catch
			{
			}
			try
			{
				if (senderFilterCheckBox.Checked)
				{
					filterCount++;
					if (sender.Length > 0)
					{
						sender = sender.Replace(':', '_');
						sender = sender.Replace('*', '_');
						sender = sender.Replace('?', '_');
						sender = sender.Replace('>', '_');
						sender = sender.Replace('<', '_');
						sender = sender.Replace('|', '_');
						sender = sender.Replace('"', '_');
						sender = sender.Replace('\\', '_');
						sender = sender.Replace('/', '_');
						sender = sender.Replace('\t', '_');
						sender = sender.Replace('\n', '_');
					}
					string searchText = senderFilterTextBox.Text.ToString();
					if (sender.Length > 0 && searchText.Length > 0 && sender.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
					{
						matchCount++;
					}
				}
			}
			catch
			{
			}
			try
			{
				if (recipientFilterCheckBox.Checked)
				{
					filterCount++;
					if (recipients.Length > 0)
					{
						recipients = recipients.Replace(':', '_');
						recipients = recipients.Replace('*', '_');
						recipients = recipients.Replace('?', '_');
						recipients = recipients.Replace('>', '_');
						recipients = recipients.Replace('<', '_');
						recipients = recipients.Replace('|', '_');
						recipients = recipients.Replace('"', '_');
						recipients = recipients.Replace('\\', '_');
						recipients = recipients.Replace('/', '_');
						recipients = recipients.Replace('\t', '_');
						recipients = recipients.Replace('\n', '_');
					}
					string searchText = recipientFilterTextBox.Text.ToString();
					if (recipients.Length > 0 && searchText.Length > 0 && recipients.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
					{
						matchCount++;
					}
				}
			}
			catch
			{
			}
			try
			{
				if (dateFilterCheckBox.Checked)
				{
					// Uses the date chosen above, which is either the parsed message date or the
					// header date.
					filterCount++;
					DateTime fromDate = startDateTimePicker.Value;
					DateTime toDate = endDateTimePicker.Value;
					DateTime fromDay = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day);
					DateTime messageDay = new DateTime(date.Year, date.Month, date.Day);
					if (DateTime.Compare(messageDay, fromDay) >= 0)
					{
						DateTime toDay = new DateTime(toDate.Year, toDate.Month, toDate.Day);
						if (DateTime.Compare(messageDay, toDay) < 0)
						{
							matchCount++;
						}
					}
				}
			}
			catch
			{
			}
			if (filterCount == 0)
			{
				return true;
			}
			// As in every overload, the message passes only when each ticked filter matched.
			if (matchCount > 0 && filterCount == matchCount)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Aspose MailMessage version. An outer try wraps the whole method, so any exception that
		/// escapes the inner blocks ends at the final return true, and the message passes.
		/// </summary>
		private bool MatchesFilter(MailMessage message)
		{
			try
			{
				string subject = string.Empty;
				try
				{
					subject = message.Subject;
				}
				catch
				{
				}
				string sender = string.Empty;
				try
				{
					// Each From entry is rendered with ToString and followed by the 30893 string.
					// There is no separate name and address join here.
					for (int i = 0; i < message.From.Count; i++)
					{
						sender += message.From[i].ToString();
						sender += StringTable.Get(30893);
					}
				}
				catch
				{
				}
				string recipients = string.Empty;
				try
				{
					// To entries use DisplayName, then the 30896 separator, then Address, each
					// entry followed by the 30893 string, matching the Chilkat layout.
					for (int j = 0; j < message.To.Count; j++)
					{
						string address = message.To[j].Address;
						recipients = recipients + message.To[j].DisplayName + StringTable.Get(30896) + address;
						recipients += StringTable.Get(30893);
					}
				}
				catch
				{
				}
				DateTime date = default(DateTime);
				try
				{
					date = message.Date;
					// When the date's text contains the 30901 table string, the branch reads
					// message.Date again, so the value used is still message.Date.
					if (date.ToString().IndexOf(StringTable.Get(30901)) != -1)
					{
						date = message.Date;
					}
				}
				catch
				{
				}
				// From here on the checks and the result rule are the same as in the POP3
				// overload.
				int filterCount = 0;
				int matchCount = 0;
				try
				{
					if (subjectFilterCheckBox.Checked)
					{
						filterCount++;
						if (subject.Length > 0)
						{
							subject = subject.Replace(':', '_');
							subject = subject.Replace('*', '_');
							subject = subject.Replace('?', '_');
							subject = subject.Replace('>', '_');
							subject = subject.Replace('<', '_');
							subject = subject.Replace('|', '_');
							subject = subject.Replace('"', '_');
							subject = subject.Replace('\\', '_');
							subject = subject.Replace('/', '_');
							subject = subject.Replace('\t', '_');
							subject = subject.Replace('\n', '_');
							subject = subject.Replace('\r', '_');
						}
						string searchText = subjectFilterTextBox.Text.ToString();
						if (subject.Length > 0 && searchText.Length > 0 && subject.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
						{
							matchCount++;
						}
					}
				}
				catch
				{
				}
				try
				{
					if (senderFilterCheckBox.Checked)
					{
						filterCount++;
						if (sender.Length > 0)
						{
							sender = sender.Replace(':', '_');
							sender = sender.Replace('*', '_');
							sender = sender.Replace('?', '_');
							sender = sender.Replace('>', '_');
							sender = sender.Replace('<', '_');
							sender = sender.Replace('|', '_');
							sender = sender.Replace('"', '_');
							sender = sender.Replace('\\', '_');
							sender = sender.Replace('/', '_');
							sender = sender.Replace('\t', '_');
							sender = sender.Replace('\n', '_');
						}
						string searchText = senderFilterTextBox.Text.ToString();
						if (sender.Length > 0 && searchText.Length > 0 && sender.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
						{
							matchCount++;
						}
					}
				}
				catch
				{
				}
				try
				{
					if (recipientFilterCheckBox.Checked)
					{
						filterCount++;
						if (recipients.Length > 0)
						{
							recipients = recipients.Replace(':', '_');
							recipients = recipients.Replace('*', '_');
							recipients = recipients.Replace('?', '_');
							recipients = recipients.Replace('>', '_');
							recipients = recipients.Replace('<', '_');
							recipients = recipients.Replace('|', '_');
							recipients = recipients.Replace('"', '_');
							recipients = recipients.Replace('\\', '_');
							recipients = recipients.Replace('/', '_');
							recipients = recipients.Replace('\t', '_');
							recipients = recipients.Replace('\n', '_');
						}
						string searchText = recipientFilterTextBox.Text.ToString();
						if (recipients.Length > 0 && searchText.Length > 0 && recipients.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
						{
							matchCount++;
						}
					}
				}
				catch
				{
				}
				try
				{
					if (dateFilterCheckBox.Checked)
					{
						filterCount++;
						DateTime fromDate = startDateTimePicker.Value;
						DateTime toDate = endDateTimePicker.Value;
						DateTime fromDay = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day);
						// A date that could not be read stays at default(DateTime), which makes
						// this check fail unless the start day is also in year 1.
						DateTime messageDay = new DateTime(date.Year, date.Month, date.Day);
						if (DateTime.Compare(messageDay, fromDay) >= 0)
						{
							DateTime toDay = new DateTime(toDate.Year, toDate.Month, toDate.Day);
							if (DateTime.Compare(messageDay, toDay) < 0)
							{
								matchCount++;
							}
						}
					}
				}
				catch
				{
				}
				if (filterCount == 0)
				{
					return true;
				}
				if (matchCount > 0 && filterCount == matchCount)
				{
					return true;
				}
				return false;
			}
			catch
			{
			}
			// Reached only when an exception escapes the outer try. A failure of that kind lets
			// the message through instead of rejecting it.
			return true;
		}

		/// <summary>
		/// IMAP version. It prefers the parsed MailBee message and falls back to the
		/// ImapMessageInfo header. Like the Aspose overload, it is wrapped in an outer try that
		/// returns true on an escaping exception.
		/// </summary>
		private bool MatchesFilter(ImapMessageInfo messageInfo, MailBee.Mime.MailMessage message)
		{
			try
			{
				string subject = string.Empty;
				try
				{
					if (message != null)
					{
						subject = message.Subject;
					}
					else
					{
						subject = messageInfo.Subject;
					}
				}
				catch
				{
				}
				string sender = string.Empty;
				try
				{
					// The parsed message gives name and address joined by the 30896 separator. The
					// header path concatenates each From entry's ToString text with the 30893
					// string.
					if (message != null)
					{
						sender = message.From.DisplayName + StringTable.Get(30896) + message.From.Email;
					}
					else
					{
						try
						{
							for (int i = 0; i < messageInfo.From.Count; i++)
							{
								sender += messageInfo.From[i].ToString();
								sender += StringTable.Get(30893);
							}
						}
						catch
						{
						}
					}
				}
				catch
				{
				}
				string recipients = string.Empty;
				// The recipient source follows whether a parsed message is present, as in the POP3
				// overload.
				if (message != null)
				{
					try
					{
						for (int j = 0; j < message.To.Count; j++)
						{
							string email = message.To[j].Email;
							recipients = recipients + message.To[j].DisplayName + StringTable.Get(30896) + email;
							recipients += StringTable.Get(30893);
						}
					}
					catch
					{
					}
				}
				else
				{
					try
					{
						for (int k = 0; k < messageInfo.To.Count; k++)
						{
							recipients += messageInfo.To[k].ToString();
							recipients += StringTable.Get(30893);
						}
					}
					catch
					{
					}
				}
				DateTime date = default(DateTime);
				try
				{
					if (message != null)
					{
						date = message.Date;
						// When the text of the parsed Date contains the 30901 table string,
						// DateReceived is used instead, so the date filter tests the received date
						// for such messages.
						if (date.ToString().IndexOf(StringTable.Get(30901)) != -1)
						{
							date = message.DateReceived;
						}
					}
					else
					{
						// Without a parsed message, the header's InternalDate is used for the date
						// filter.
						date = messageInfo.InternalDate;
					}
				}
				catch
				{
				}
				int filterCount = 0;
				int matchCount = 0;
				// The checks repeat the same rules: a ticked filter with an empty text box
				// rejects, matching is case-insensitive substring search after substitution, and
				// the day range includes the start day but not the end day.
				try
				{
					if (subjectFilterCheckBox.Checked)
					{
						filterCount++;
						if (subject.Length > 0)
						{
							subject = subject.Replace(':', '_');
							subject = subject.Replace('*', '_');
							subject = subject.Replace('?', '_');
							subject = subject.Replace('>', '_');
							subject = subject.Replace('<', '_');
							subject = subject.Replace('|', '_');
							subject = subject.Replace('"', '_');
							subject = subject.Replace('\\', '_');
							subject = subject.Replace('/', '_');
							subject = subject.Replace('\t', '_');
							subject = subject.Replace('\n', '_');
							subject = subject.Replace('\r', '_');
						}
						string searchText = subjectFilterTextBox.Text.ToString();
						if (subject.Length > 0 && searchText.Length > 0 && subject.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
						{
							matchCount++;
						}
					}
				}
				catch
				{
				}
				try
				{
					if (senderFilterCheckBox.Checked)
					{
						filterCount++;
						if (sender.Length > 0)
						{
							sender = sender.Replace(':', '_');
							sender = sender.Replace('*', '_');
							sender = sender.Replace('?', '_');
							sender = sender.Replace('>', '_');
							sender = sender.Replace('<', '_');
							sender = sender.Replace('|', '_');
							sender = sender.Replace('"', '_');
							sender = sender.Replace('\\', '_');
							sender = sender.Replace('/', '_');
							sender = sender.Replace('\t', '_');
							sender = sender.Replace('\n', '_');
						}
						string searchText = senderFilterTextBox.Text.ToString();
						if (sender.Length > 0 && searchText.Length > 0 && sender.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
						{
							matchCount++;
						}
					}
				}
				catch
				{
				}
				try
				{
					if (recipientFilterCheckBox.Checked)
					{
						filterCount++;
						if (recipients.Length > 0)
						{
							recipients = recipients.Replace(':', '_');
							recipients = recipients.Replace('*', '_');
							recipients = recipients.Replace('?', '_');
							recipients = recipients.Replace('>', '_');
							recipients = recipients.Replace('<', '_');
							recipients = recipients.Replace('|', '_');
							recipients = recipients.Replace('"', '_');
							recipients = recipients.Replace('\\', '_');
							recipients = recipients.Replace('/', '_');
							recipients = recipients.Replace('\t', '_');
							recipients = recipients.Replace('\n', '_');
						}
						string searchText = recipientFilterTextBox.Text.ToString();
						if (recipients.Length > 0 && searchText.Length > 0 && recipients.ToLower().IndexOf(searchText.ToLower(), 0) != -1)
						{
							matchCount++;
						}
					}
				}
				catch
				{
				}
				try
				{
					if (dateFilterCheckBox.Checked)
					{
						filterCount++;
						DateTime fromDate = startDateTimePicker.Value;
						DateTime toDate = endDateTimePicker.Value;
						DateTime fromDay = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day);
						DateTime messageDay = new DateTime(date.Year, date.Month, date.Day);
						if (DateTime.Compare(messageDay, fromDay) >= 0)
						{
							DateTime toDay = new DateTime(toDate.Year, toDate.Month, toDate.Day);
							if (DateTime.Compare(messageDay, toDay) < 0)
							{
								matchCount++;
							}
						}
					}
				}
				catch
				{
				}
				// No ticked filter passes every message. Otherwise each ticked filter must have
				// matched.
				if (filterCount == 0)
				{
					return true;
				}
				if (matchCount > 0 && filterCount == matchCount)
				{
					return true;
				}
				return false;
			}
			catch
			{
			}
			// Reached only when an exception escapes the outer try, in which case the message
			// passes.
			return true;
		}
	}
}
