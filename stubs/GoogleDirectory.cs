// Stand-in for the Directory API client (DirectoryService, UsersResource, Data) and for Google's servers:
// the users are the address directories under <root>/google/ (the Gmail stand-in's store), those of
// the signed-in administrator's domain when the credential names one, listed a page at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Google.Apis.Admin.Directory.directory_v1.Data;
using Google.Apis.Gmail.v1;
using Google.Apis.Services;

namespace Google.Apis.Admin.Directory.directory_v1
{
    public class DirectoryService : IDisposable
    {
        public DirectoryService(BaseClientService.Initializer initializer)
        {
            string admin = GoogleStandIn.SignedInAddress(initializer);
            int at = admin == null ? -1 : admin.IndexOf('@');
            Users = new UsersResource(at == -1 ? null : admin.Substring(at + 1));
        }

        public UsersResource Users { get; }

        public void Dispose()
        {
        }
    }

    public class UsersResource
    {
        private readonly string domain;

        internal UsersResource(string domain)
        {
            this.domain = domain;
        }

        public ListRequest List()
        {
            return new ListRequest(domain);
        }

        public class ListRequest
        {
            private readonly string domain;

            internal ListRequest(string domain)
            {
                this.domain = domain;
            }

            public string Customer { get; set; }
            public int? MaxResults { get; set; }
            public string PageToken { get; set; }

            // The page token is the index of the first user of the page.
            public Data.Users Execute()
            {
                List<string> addresses = System.IO.Directory.Exists(GoogleStandIn.Root)
                    ? System.IO.Directory.GetDirectories(GoogleStandIn.Root).Select(Path.GetFileName)
                        .Where(a => domain == null || a.EndsWith("@" + domain, StringComparison.OrdinalIgnoreCase))
                        .OrderBy(a => a, StringComparer.Ordinal).ToList()
                    : new List<string>();
                int start = string.IsNullOrEmpty(PageToken) ? 0 : int.Parse(PageToken);
                int count = Math.Min(MaxResults ?? addresses.Count, Math.Max(addresses.Count - start, 0));
                return new Data.Users
                {
                    UsersValue = addresses.Skip(start).Take(count)
                        .Select(a => new User { PrimaryEmail = a, Name = new UserName { FullName = a.Substring(0, Math.Max(a.IndexOf('@'), 0)) } })
                        .ToList(),
                    NextPageToken = start + count < addresses.Count ? (start + count).ToString() : null
                };
            }
        }
    }
}

namespace Google.Apis.Admin.Directory.directory_v1.Data
{
    public class Users
    {
        public IList<User> UsersValue { get; set; }
        public string NextPageToken { get; set; }
    }

    public class User
    {
        public string PrimaryEmail { get; set; }
        public UserName Name { get; set; }
    }

    public class UserName
    {
        public string FullName { get; set; }
    }
}
