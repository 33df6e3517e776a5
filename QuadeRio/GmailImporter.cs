/*
 * Imports raw email text into a Gmail mailbox through the Gmail API import call. Each imported
 * message gets a target label, plus UNREAD when it is not to be marked as read.
 * ImportMultipleEmailsAsync starts one ImportEmailAsync task per email and awaits them all. A
 * semaphore shared by the instance caps how many imports run at once. Each body is sent as
 * unpadded base64url of its UTF-8 bytes, and the caller gets back the email strings whose import
 * threw.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;
using System.Threading;
using System.Collections.Generic;

namespace QuadeRio
{
    public class GmailImporter
    {
        private readonly GmailService _service;
        /// <summary>
        /// Only its UserId is read, and it names the mailbox that imports go into.
        /// </summary>
        private readonly UsersResource.MessagesResource.ListRequest _listRequest;
        private readonly string _targetLabelId;
        /// <summary>
        /// Its initial count is maxParallelRequests, so with the default of 5 a sixth concurrent
        /// call waits at WaitAsync until another call releases.
        /// </summary>
        private readonly SemaphoreSlim _semaphore;

        public GmailImporter(GmailService service, UsersResource.MessagesResource.ListRequest messageListRequest, string targetLabelId, int maxParallelRequests = 5)
        {
            _service = service ?? throw new ArgumentNullException(nameof(service));
            _listRequest = messageListRequest;
            _targetLabelId = targetLabelId;
            _semaphore = new SemaphoreSlim(maxParallelRequests);
        }

        public async Task<(Message message, string emailContent)> ImportEmailAsync(string emailContent, bool markAsRead)
        {
            // The wait happens before the try, so the finally releases only a slot this call
            // actually acquired.
            await _semaphore.WaitAsync();

            try
            {
                Message message = null;
                try
                {
                    string unreadLabel = "";
                    if (markAsRead == false)
                        unreadLabel = "UNREAD";

                    if (markAsRead == false)
                    {
                        Message msg = new Message
                        {
                            LabelIds = new List<string> { _targetLabelId, unreadLabel },
                            Raw = EncodeBase64Url(emailContent)
                        };
                        // The UNREAD system label makes Gmail show the imported message as unread.
                        message = await _service.Users.Messages.Import(msg, _listRequest.UserId).ExecuteAsync();
                    }
                    else
                    {
                        Message msg = new Message
                        {
                            LabelIds = new List<string> { _targetLabelId },
                            Raw = EncodeBase64Url(emailContent)
                        };
                        // Without UNREAD in LabelIds, the imported message appears as already
                        // read.
                        message = await _service.Users.Messages.Import(msg, _listRequest.UserId).ExecuteAsync();
                    }
                }
                catch (Exception)
                {
                }
                // message stays null when the import throws, which is how
                // ImportMultipleEmailsAsync tells a failure apart; the email itself comes back
                // with it, so the caller can tell which one failed.
                return (message, emailContent);
            }
            finally
            {
                // Runs on every exit from the outer try, so each acquired slot is handed back.
                _semaphore.Release();
            }
        }
        public async Task<List<string>> ImportMultipleEmailsAsync(List<string> emails, List<bool> markAsRead)
        {
            List<Task<(Message message, string emailContent)>> tasks = new();

            int i = 0;
            foreach (var email in emails)
            {
                // Flags are matched to emails by position, so markAsRead needs at least as many
                // entries as emails.
                tasks.Add(ImportEmailAsync(email, markAsRead[i]));
                i++;
            }

            // WhenAll returns results in the same order as the tasks, so failures keep the input
            // order of emails.
            var results = await Task.WhenAll(tasks);

            // Filter results to return only failed imports
            return results
                .Where(result => result.message == null) // Keep only results where message is null
                .Select(result => result.emailContent)  // Extract the emails that failed
                .ToList();
        }

        /// <summary>
        /// Gmail's Raw field takes base64url, so for example "ab+/cd==" becomes "ab-_cd".
        /// </summary>
        private string EncodeBase64Url(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText))
                .Replace("+", "-")
                .Replace("/", "_")
                .Replace("=", "");
        }
    }
}
