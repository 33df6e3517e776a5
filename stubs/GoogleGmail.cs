// Stand-in for the Gmail API client (GmailService, UsersResource, Data) and for Google's mail servers:
// a store on disk, <root>/google/<address>/<label>/<id>.eml, root from QUADERIO_STANDIN (default
// <LocalApplicationData>/QuadeRio/stand-in); the signed-in address comes from the Google.Apis.Auth
// credential of the initializer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Services;

namespace Google.Apis.Gmail.v1
{
    internal static class GoogleStandIn
    {
        public static string Root => Stubs.StandInStore.Folder("google");

        public static string SignedInAddress(BaseClientService.Initializer initializer)
        {
            object credential = initializer?.HttpClientInitializer;
            if (credential is GoogleCredential google)
                credential = google.UnderlyingCredential;
            if (credential is UserCredential user)
                return user.UserId;
            if (credential is ServiceAccountCredential serviceAccount)
                return serviceAccount.User;
            return null;
        }
    }

    public class GmailService
    {
        public GmailService(BaseClientService.Initializer initializer)
        {
            Users = new UsersResource(GoogleStandIn.SignedInAddress(initializer));
        }

        public UsersResource Users { get; }
    }

    public class UsersResource
    {
        private readonly string signedInAddress;

        internal UsersResource(string signedInAddress)
        {
            this.signedInAddress = signedInAddress;
            Messages = new MessagesResource(this);
        }

        public MessagesResource Messages { get; }

        public GetProfileRequest GetProfile(string userId)
        {
            return new GetProfileRequest(this, userId);
        }

        // "me" is the signed-in address; any other user id is an address itself.
        internal string MailboxPath(string userId)
        {
            string address = userId == "me" ? signedInAddress : userId;
            if (string.IsNullOrEmpty(address))
                throw new GoogleApiException("gmail", "No signed-in user for user id " + userId);
            return Path.Combine(GoogleStandIn.Root, address);
        }

        public class GetProfileRequest
        {
            private readonly UsersResource users;
            private readonly string userId;

            internal GetProfileRequest(UsersResource users, string userId)
            {
                this.users = users;
                this.userId = userId;
            }

            public Profile Execute()
            {
                return new Profile { EmailAddress = Path.GetFileName(users.MailboxPath(userId)) };
            }
        }

        public class MessagesResource
        {
            private readonly UsersResource users;

            internal MessagesResource(UsersResource users)
            {
                this.users = users;
            }

            public ImportRequest Import(Message body, string userId)
            {
                return new ImportRequest(users, body, userId);
            }

            public ListRequest List(string userId)
            {
                return new ListRequest { UserId = userId };
            }

            public class ImportRequest
            {
                private readonly UsersResource users;
                private readonly Message body;
                private readonly string userId;

                internal ImportRequest(UsersResource users, Message body, string userId)
                {
                    this.users = users;
                    this.body = body;
                    this.userId = userId;
                }

                public Task<Message> ExecuteAsync()
                {
                    return Task.Run(() =>
                    {
                        string mailbox = users.MailboxPath(userId);
                        string raw = body.Raw.Replace('-', '+').Replace('_', '/');
                        byte[] content = Convert.FromBase64String(raw.PadRight(raw.Length + (4 - raw.Length % 4) % 4, '='));
                        string id = Guid.NewGuid().ToString("N").Substring(0, 16);
                        List<string> labels = (body.LabelIds ?? new List<string>()).Where(l => !string.IsNullOrEmpty(l) && l != "UNREAD").ToList();
                        foreach (string label in labels)
                        {
                            string folder = Path.Combine(mailbox, label);
                            Directory.CreateDirectory(folder);
                            File.WriteAllBytes(Path.Combine(folder, id + ".eml"), content);
                        }
                        return new Message { LabelIds = labels };
                    });
                }
            }

            public class ListRequest
            {
                public string UserId { get; set; }
            }
        }
    }
}

namespace Google.Apis.Gmail.v1.Data
{
    public class Message
    {
        public IList<string> LabelIds { get; set; }
        public string Raw { get; set; }
    }

    public class Profile
    {
        public string EmailAddress { get; set; }
    }
}
