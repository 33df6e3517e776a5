using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Admin.Directory.directory_v1;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Google.Apis.Services;
using Google.Apis.Util.Store;

namespace QuadeRio
{
    /// <summary>
    /// One row of the source or destination format list: its name and its group.
    /// </summary>
    public class FormatItem
    {
        public string Name { get; set; }
        public string Group { get; set; }

        public FormatItem(string name, string group)
        {
            Name = name;
            Group = group;
        }

        public FormatItem(FormatItem item) : this(item.Name, item.Group)
        {
        }
    }

    /// <summary>
    /// Gives each row of a list the next image of that list; the list asks once per row, in order.
    /// </summary>
    public class ImageGetterState
    {
        public int imageIndex = -1;

        public object GetSourceImage(object row)
        {
            return ++imageIndex;
        }

        public object GetDestImage(object row)
        {
            return ++imageIndex;
        }
    }

    /// <summary>
    /// A folder prepared for migration: its path in the tree and its tag.
    /// </summary>
    public class FolderInfoClass
    {
        public string Path { get; set; }
        public string Tag { get; set; }
    }

    public class SourceUser
    {
    }

    /// <summary>
    /// The service account that lists a domain's users.
    /// </summary>
    public class SACInitializeParameters
    {
        public string ServiceAccount { get; }
        public string KeyFile { get; }
        public string AdminEmail { get; }
        public string[] Scopes { get; }

        public SACInitializeParameters(string serviceAccount, string keyFile, string adminEmail, string[] scopes)
        {
            ServiceAccount = serviceAccount;
            KeyFile = keyFile;
            AdminEmail = adminEmail;
            Scopes = scopes;
        }
    }

    public static class DirectoryServiceFactory
    {
        /// <summary>
        /// The service account comes from its key file and acts for the admin.
        /// </summary>
        public static DirectoryService CreateDirectoryService(SACInitializeParameters parameters)
        {
            GoogleCredential credential = GoogleCredential.FromFile(parameters.KeyFile)
                .CreateScoped(parameters.Scopes)
                .CreateWithUser(parameters.AdminEmail);
            return new DirectoryService(new BaseClientService.Initializer
            {
                HttpClientInitializer = credential,
                ApplicationName = parameters.ServiceAccount
            });
        }
    }

    public static class GmailApiAuthorizer
    {
        /// <summary>
        /// Signs the user in with the token kept in tokenFolder (asking in the browser when there
        /// is none) and fills mailboxId from the account's profile.
        /// </summary>
        public static GmailService Authorize(string clientId, string clientSecret, string[] scopes, string applicationName, string user, string appDataPath, string tokenKey, ref string mailboxId, ref UserCredential credential, string tokenFolder)
        {
            ClientSecrets secrets = new ClientSecrets { ClientId = clientId, ClientSecret = clientSecret };
            credential = Task.Run(() => GoogleWebAuthorizationBroker.AuthorizeAsync(secrets, scopes, user, CancellationToken.None, new FileDataStore(tokenFolder, true))).Result;
            GmailService service = new GmailService(new BaseClientService.Initializer
            {
                HttpClientInitializer = credential,
                ApplicationName = applicationName
            });
            mailboxId = service.Users.GetProfile("me").Execute().EmailAddress;
            return service;
        }
    }
}
