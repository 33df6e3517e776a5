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
using Google.Apis.Util;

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
            Labels = new LabelsResource(this);
        }

        public MessagesResource Messages { get; }
        public LabelsResource Labels { get; }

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

        // A label is a folder below the mailbox; its id and name are its path there, '/' between levels.
        internal IEnumerable<string> LabelIds(string userId)
        {
            string mailbox = MailboxPath(userId);
            if (!Directory.Exists(mailbox))
                return Enumerable.Empty<string>();
            return Directory.GetDirectories(mailbox, "*", SearchOption.AllDirectories).OrderBy(d => d, StringComparer.Ordinal)
                .Select(d => d.Substring(mailbox.Length + 1).Replace(Path.DirectorySeparatorChar, '/'));
        }

        // A message id: its file name without .eml, the same in each label it carries.
        internal IEnumerable<string> MessageIds(string userId, string labelId)
        {
            string folder = Path.Combine(MailboxPath(userId), labelId.Replace('/', Path.DirectorySeparatorChar));
            if (!Directory.Exists(folder))
                return Enumerable.Empty<string>();
            return Directory.GetFiles(folder, "*.eml").Select(Path.GetFileNameWithoutExtension).OrderBy(id => id, StringComparer.Ordinal);
        }

        public class LabelsResource
        {
            private readonly UsersResource users;

            internal LabelsResource(UsersResource users)
            {
                this.users = users;
            }

            public ListRequest List(string userId)
            {
                return new ListRequest(users, userId);
            }

            public class ListRequest
            {
                private readonly UsersResource users;
                private readonly string userId;

                internal ListRequest(UsersResource users, string userId)
                {
                    this.users = users;
                    this.userId = userId;
                }

                public ListLabelsResponse Execute()
                {
                    return new ListLabelsResponse { Labels = users.LabelIds(userId).Select(id => new Label { Id = id, Name = id }).ToList() };
                }
            }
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
                return new ListRequest(users) { UserId = userId };
            }

            public GetRequest Get(string userId, string id)
            {
                return new GetRequest(users, userId, id);
            }

            public class GetRequest
            {
                private readonly UsersResource users;
                private readonly string userId;
                private readonly string id;

                internal GetRequest(UsersResource users, string userId, string id)
                {
                    this.users = users;
                    this.userId = userId;
                    this.id = id;
                }

                public enum FormatEnum
                {
                    Raw
                }

                public FormatEnum? Format { get; set; }

                // Raw: the message file, base64url encoded.
                public Message Execute()
                {
                    string file = Directory.GetFiles(users.MailboxPath(userId), id + ".eml", SearchOption.AllDirectories).FirstOrDefault();
                    if (file == null)
                        throw new GoogleApiException("gmail", "Message not found: " + id);
                    return new Message
                    {
                        Id = id,
                        Raw = Format == FormatEnum.Raw ? Convert.ToBase64String(File.ReadAllBytes(file)).TrimEnd('=').Replace('+', '-').Replace('/', '_') : null
                    };
                }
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
                private const int PageSize = 100;
                private readonly UsersResource users;

                internal ListRequest(UsersResource users)
                {
                    this.users = users;
                }

                public string UserId { get; set; }
                public Repeatable<string> LabelIds { get; set; }
                public string PageToken { get; set; }

                // The messages carrying every label of LabelIds, a page at a time; the page token is
                // the offset of the next page.
                public ListMessagesResponse Execute()
                {
                    List<string> all = LabelIds.Select(label => users.MessageIds(UserId, label)).Aggregate((ids, next) => ids.Intersect(next)).ToList();
                    int start = string.IsNullOrEmpty(PageToken) ? 0 : int.Parse(PageToken);
                    return new ListMessagesResponse
                    {
                        Messages = all.Skip(start).Take(PageSize).Select(id => new Message { Id = id }).ToList(),
                        NextPageToken = start + PageSize < all.Count ? (start + PageSize).ToString() : null
                    };
                }
            }
        }
    }
}

namespace Google.Apis.Gmail.v1.Data
{
    public class Label
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class ListLabelsResponse
    {
        public IList<Label> Labels { get; set; }
    }

    public class ListMessagesResponse
    {
        public IList<Message> Messages { get; set; }
        public string NextPageToken { get; set; }
    }

    public class Message
    {
        public string Id { get; set; }
        public IList<string> LabelIds { get; set; }
        public string Raw { get; set; }
    }

    public class Profile
    {
        public string EmailAddress { get; set; }
    }
}
