/*
 * Verifies a mail account by opening a real session against the chosen service and reading
 * something small from it: the inbox folder over EWS, a fixed folder or a mailbox listing over
 * IMAP, the mailbox info over POP3, or the user list of a Google Admin Directory domain. The
 * Aspose.Email clients, MSAL, the Google Admin Directory API and the Chilkat IMAP component each
 * serve some of the branches, and the clients opened for a test are disposed or disconnected once
 * the test is done. A passing check writes what worked back into wizard fields such as userName,
 * userDomain, ewsUrl, imapHost, chilkatHost, mailDomain or serverPort, and raises one of
 * blExchangeLogin, blImapLogin, blPop3Login or blGmailLogin, so later migration steps reuse those
 * values. Failures mostly end in a message box, and several branches then open a help target.
 * During auto-detect, the IMAP branch for iSelectedSource 7 and the token EWS branch hand off to
 * each other by rewriting iSelectedSource and calling RetryLogin.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients.Pop3;
using Google.Apis.Admin.Directory.directory_v1;
using Microsoft.Identity.Client;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Checks the account for the current iSelectedSource and reports progress through
        /// SetLoginStatus. The status is 0 before each connection attempt, 1 on success and -1 on
        /// final failure. It is -2 only during the first auto-detect attempt for the two providers
        /// compared against gAppExe. Branches are tested in order and each returns once it
        /// has run. iSelectedSource 0 and 1 reach different branches depending on useAdminCheckBox and
        /// useGmailApiCheckBox, and otherwise fall through to the later checks. Apart from the
        /// awaited MSAL token request, the work runs synchronously, so network waits block the
        /// caller.
        /// </summary>
        public async Task VerifyLoginAsync()
        {
            // loginCheckState starts at 1. The IMAP and POP3 branches reset it to 0 only after
            // their input checks pass, while the EWS, directory, Chilkat and Gmail API branches
            // leave it at 1.
            loginCheckState = 1;
            // iSelectedSource 41 and 75 sign in to EWS with a user name and password, against a
            // server typed into serverHostTextBox.
            if (iSelectedSource == 41 || iSelectedSource == 75)
            {
                // SecurityProtocolType.SystemDefault is 0, so a process that defers to the
                // operating system's TLS choice is left alone, and any explicit set of protocols
                // is replaced by TLS 1.2 alone. Errors while setting it are ignored and the check
                // goes on.
                int protocol = (int)ServicePointManager.SecurityProtocol;
                try
                {
                    if (protocol != 0)
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }
                catch
                {
                }

                // Declared outside the try so the failure handler can dispose a client that was
                // created before the error.
                IEWSClient ieWSClient = null;
                try
                {
                    SetLoginStatus(0);
                    // The endpoint is a fixed prefix, then the host text from serverHostTextBox,
                    // then a fixed suffix. The host text is not checked here, so an empty box
                    // still yields a URL.
                    string serviceUrl = StringTable.Get(69955) +
                                        serverHostTextBox.Text +
                                        StringTable.Get(69972);
                    // userName may carry a domain before a separator. With D, the separator and U
                    // as input, domain becomes D and username becomes U. Without the separator,
                    // domain stays empty and the whole value is the user name. Only the first
                    // occurrence splits.
                    int separatorIndex = userName.IndexOf(StringTable.Get(10209));
                    string username = string.Empty;
                    string domain = string.Empty;
                    if (separatorIndex != -1)
                    {
                        domain = userName.Substring(0, separatorIndex);
                        username = userName.Substring(separatorIndex + 1);
                    }
                    else
                    {
                        username = userName;
                    }

                    // The client gets three credential parts: user, password and domain, and the
                    // domain may be empty.
                    ieWSClient = EWSClient.GetEWSClient(serviceUrl, username, password, domain);
                    // Admin mode also fetches the mailbox list for later use. A failure there is
                    // swallowed and leaves exchangeMailboxes as it was, so the inbox read below
                    // still decides the result.
                    if (useAdminCheckBox.Checked)
                    {
                        try
                        {
                            exchangeMailboxes = ieWSClient.GetMailboxes();
                        }
                        catch
                        {
                        }
                    }

                    // Reading the inbox folder is the actual credential test. A rejected login, an
                    // unreachable server or a wrong URL throws here and goes to the failure
                    // handler.
                    ieWSClient.GetFolderInfo(ieWSClient.GetMailboxInfo().InboxUri);
                    ieWSClient.Dispose();
                    // The split parts and the endpoint are stored only after the inbox read
                    // succeeds. A failed attempt leaves userName, userDomain and ewsUrl as
                    // they were. From here on, userName holds only the part after the separator.
                    userName = username;
                    userDomain = domain;
                    ewsUrl = serviceUrl;
                    RefreshLoginControls();
                    blExchangeLogin = true;
                    SetLoginStatus(1);
                }
                catch (Exception)
                {
                    // The null-conditional is needed because GetEWSClient can throw before
                    // ieWSClient is assigned.
                    ieWSClient?.Dispose();
                    SetLoginStatus(-1);

                    // Message 87428 is shared with the other EWS branch below.
                    System.Windows.Forms.MessageBox.Show(
                        StringTable.Get(87428),
                        messageBoxTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    // RefreshLoginControls runs on both outcomes, each time after the status has
                    // been set.
                    RefreshLoginControls();
                }

                return;
            }

            // iSelectedSource 5 and 92 use an OAuth token from MSAL, while 6 and 74 use userName
            // and password. All four try a fixed list of EWS endpoints instead of a typed server.
            if (iSelectedSource == 5 || iSelectedSource == 6 || iSelectedSource == 74 || iSelectedSource == 92)
            {
                IEWSClient ieWSClient = null;
                try
                {
                    // -2 replaces 0 only when isMigrationType holds, gAppExe equals either
                    // compared string and autoDetectAttempt is 1. The same three-part test also
                    // picks the sign-in options and the failure path below.
                    if (isMigrationType &&
                        (gAppExe == StringTable.Get(10330) ||
                         gAppExe == StringTable.Get(10363)) &&
                        autoDetectAttempt == 1)
                        SetLoginStatus(-2);
                    else
                        SetLoginStatus(0);

                    // Captured before any work is done; on success userName is assigned this same
                    // value again.
                    string username = userName;
                    // Same TLS rule as in the 41/75 branch, but here an exception from the setter
                    // is not swallowed and ends in this branch's failure handler.
                    if ((int)ServicePointManager.SecurityProtocol != 0)
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    // Only the token routes, 5 and 92, need an interactive sign-in. Routes 6 and
                    // 74 go straight to the endpoint list with the stored password.
                    if (iSelectedSource == 5 || iSelectedSource == 92)
                    {
                        // Builds an MSAL public client from azureClientId with a fixed redirect
                        // URI and a fixed tenant in the Azure public cloud. The true argument asks
                        // MSAL to validate that authority.
                        var pca = PublicClientApplicationBuilder.Create(azureClientId)
                            .WithRedirectUri(StringTable.Get(87570))
                            .WithAuthority(AzureCloudInstance.AzurePublic, StringTable.Get(87609), true)
                            .Build();
                        // A single fixed scope string is requested for the interactive sign-in.
                        string[] scopes = new string[] { StringTable.Get(42465) };
                        // The auto-detect first attempt and iSelectedSource 92 pass default
                        // SystemWebViewOptions to the interactive sign-in. Every other case uses
                        // MSAL's interactive defaults. Both paths wrap the access token in the
                        // same way. A cancelled or failed sign-in throws into the failure handler
                        // below.
                        if (isMigrationType &&
                            (gAppExe == StringTable.Get(10330) ||
                             gAppExe == StringTable.Get(10363)) &&
                            autoDetectAttempt == 1 ||
                            iSelectedSource == 92)
                        {
                            AuthenticationResult authenticationResult = await pca
                                .AcquireTokenInteractive(scopes)
                                .WithSystemWebViewOptions(new SystemWebViewOptions())
                                .ExecuteAsync();
                            // The raw access token is wrapped in an OAuthNetworkCredential, which
                            // the EWS client below receives as ICredentials.
                            string accessToken = authenticationResult.AccessToken;
                            sourceNetworkCredential = new OAuthNetworkCredential(accessToken);
                        }
                        else
                        {
                            AuthenticationResult authenticationResult = await pca
                                .AcquireTokenInteractive(scopes)
                                .ExecuteAsync();
                            string accessToken = authenticationResult.AccessToken;
                            sourceNetworkCredential = new OAuthNetworkCredential(accessToken);
                        }

                        // The application instance is kept in sourcePublicClientApp so later code can
                        // reuse it and its in-memory token cache.
                        sourcePublicClientApp = pca;
                    }

                    // Candidate endpoints are tried in list order. The first entry is added twice,
                    // so that endpoint gets a second try before the others.
                    List<string> candidateUrls = new List<string>();
                    candidateUrls.Add(StringTable.Get(83089));
                    candidateUrls.Add(StringTable.Get(83089));
                    candidateUrls.Add(StringTable.Get(87622));
                    candidateUrls.Add(StringTable.Get(87709));
                    candidateUrls.Add(StringTable.Get(87798));
                    candidateUrls.Add(StringTable.Get(87899));
                    // A throw from GetEWSClient for one URL is swallowed and the next URL is
                    // tried. The first success stores its URL in ewsUrl and stops the loop.
                    for (int i = 0; i < candidateUrls.Count; i++)
                    {
                        try
                        {
                            if (iSelectedSource == 5 || iSelectedSource == 92)
                            {
                                // The token credential from the sign-in above is reused for every
                                // candidate URL, without asking the user again.
                                ieWSClient = EWSClient.GetEWSClient(candidateUrls[i], (ICredentials)sourceNetworkCredential);
                            }
                            else
                            {
                                // The password routes 6 and 74 pass userName unchanged, with no
                                // domain split as in the 41/75 branch.
                                ieWSClient = EWSClient.GetEWSClient(candidateUrls[i], userName,
                                    password);
                            }

                            ewsUrl = candidateUrls[i];
                            break;
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Only the token routes load the admin mailbox list, and errors there are
                    // ignored as in the 41/75 branch.
                    if (iSelectedSource == 5 || iSelectedSource == 92)
                        if (useAdminCheckBox.Checked)
                        {
                            try
                            {
                                exchangeMailboxes = ieWSClient.GetMailboxes();
                            }
                            catch
                            {
                            }
                        }

                    // If every candidate threw, ieWSClient is still null, so this line throws and
                    // the failure handler runs. Otherwise, reading the inbox is the sign-in test.
                    ieWSClient.GetFolderInfo(ieWSClient.GetMailboxInfo().InboxUri);
                    ieWSClient.Dispose();
                    // ewsUrl was already set inside the loop, before the inbox read. A failed read
                    // therefore leaves it at the last endpoint that returned a client.
                    userName = username;
                    RefreshLoginControls();
                    blExchangeLogin = true;
                    SetLoginStatus(1);
                }
                catch (Exception)
                {
                    // Same three-part auto-detect test as at the start of this branch, checked
                    // again after the failure.
                    if (isMigrationType &&
                        (gAppExe == StringTable.Get(10330) ||
                         gAppExe == StringTable.Get(10363)) &&
                        autoDetectAttempt == 1)
                    {
                        // During the first auto-detect attempt for either provider compared
                        // against gAppExe, a failure here shows no message. iSelectedSource is
                        // set to 7 so the IMAP branch can be tried next. The IMAP branch's own
                        // final failure handler switches back to 5 under the same condition.
                        iSelectedSource = 7;
                    }
                    else
                    {
                        // Outside auto-detect, a failure here is final: status -1 and message
                        // 87428.
                        SetLoginStatus(-1);
                        System.Windows.Forms.MessageBox.Show(
                            StringTable.Get(87428),
                            messageBoxTitle, MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                        RefreshLoginControls();
                    }
                }

                // Returns whether or not iSelectedSource was switched to 7. The switch only takes
                // effect when this method runs again.
                return;
            }

            // Admin mode for iSelectedSource 0 or 1 lists every user in the domain through the
            // Directory API, using a service account.
            if (iSelectedSource == 0 || iSelectedSource == 1)
                if (useAdminCheckBox.Checked)
                {
                    // Any exception while building credentials, creating the service or paging
                    // users lands in the catch below, which shows the exception's text.
                    try
                    {
                        // The count is -1 while the service account parameters are built and 0
                        // just before the service is created. Each listed user then raises it by
                        // one.
                        SetUserCount(-1);
                        // Both lists are cleared first, so a repeated check does not append to an
                        // earlier result.
                        domainUserEmails.Clear();
                        domainUserNames.Clear();
                        string[] scopes = new string[1]
                            { StringTable.Get(87992) };
                        // The service account id, key file path and admin email come straight from
                        // the text boxes and are kept in sacInitializeParameters for later use.
                        sacInitializeParameters = new SACInitializeParameters(serviceAccountTextBox.Text,
                            keyFileTextBox.Text, adminEmailTextBox.Text, scopes);
                        SetUserCount(0);
                        // Failures while building the Directory service reach the outer catch, not
                        // the finally-guarded paging block.
                        DirectoryService directoryService = DirectoryServiceFactory.CreateDirectoryService(sacInitializeParameters);
                        try
                        {
                            UsersResource.ListRequest listRequest = directoryService.Users.List();
                            // pageToken starts empty rather than null, so the do-while body always
                            // runs once. Only a null NextPageToken ends the loop.
                            string pageToken = string.Empty;
                            int userCount = 0;
                            do
                            {
                                // A stop request is checked between pages as well as between
                                // users.
                                if (blStopProcess)
                                {
                                    break;
                                }

                                // Customer and MaxResults are set again on every page. 500 is the
                                // most users asked for per request.
                                listRequest.Customer = StringTable.Get(88115);
                                listRequest.MaxResults = 500;
                                // Execute is a blocking call, one request to the Directory API per
                                // page.
                                Google.Apis.Admin.Directory.directory_v1.Data.Users users = listRequest.Execute();
                                // The token is read before the users are handled, so it can be put
                                // on the request for the next page.
                                pageToken = users.NextPageToken;
                                // Each user raises userCount and reports it through SetUserCount.
                                // If pages come back with 500, 500 and 200 users, the count ends
                                // at 1200.
                                foreach (Google.Apis.Admin.Directory.directory_v1.Data.User user in users.UsersValue)
                                {
                                    // An error for one user, such as a missing name object, is
                                    // swallowed so the rest of the page still loads.
                                    try
                                    {
                                        // This break only leaves the foreach. The do-while then
                                        // stores the next token, and the check at the top of the
                                        // next page ends the loop.
                                        if (blStopProcess)
                                        {
                                            break;
                                        }

                                        userCount++;
                                        SetUserCount(userCount);
                                        Console.WriteLine(
                                            StringTable.Get(88138));
                                        domainUserEmails.Add(user.PrimaryEmail);
                                        domainUserNames.Add(user.Name.FullName);
                                    }
                                    catch
                                    {
                                    }
                                }

                                // Setting PageToken makes the next Execute continue after the last
                                // page. A null token from the last page also ends the loop.
                                listRequest.PageToken = pageToken;
                            } while (pageToken != null);
                        }
                        finally
                        {
                            // The Directory service is disposed whether paging finished, stopped
                            // or threw.
                            if (directoryService != null)
                                directoryService.Dispose();
                        }

                        // A stop request also ends here with status 1, keeping the users listed so
                        // far.
                        RefreshLoginControls();
                        SetLoginStatus(1);
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Unlike the other branches, this message shows the exception's own text
                        // rather than a string-table message.
                        SetLoginStatus(-1);
                        MessageBox.Show(ex.Message, messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        RefreshLoginControls();
                        return;
                    }
                }

            // iSelectedSource 7 tries three fixed IMAP hosts in order, with the typed port and
            // credentials. The first host that opens a fixed folder is kept in imapHost.
            if (iSelectedSource == 7)
            {
                // When the input check fails, the method returns with no status change.
                if (IsImapInputInvalid())
                {
                    return;
                }

                // Reset to 0 only after the input check passes, as in the other IMAP and POP3
                // branches.
                loginCheckState = 0;
                // Declared outside the try so each retry can dispose the client left by the
                // attempt before it.
                ImapClient client = null;
                try
                {
                    SetLoginStatus(0);
                    // The 76509 host is tried first. serverPort, userName and password are used
                    // unchanged for all three hosts.
                    client = new ImapClient(
                        StringTable.Get(76509),
                        serverPort, userName,
                        password);
                    // The same 10000 timeout is set for every host here and in the other
                    // fixed-host IMAP branches. The domain-based branch uses 15000.
                    client.Timeout = 10000;
                    // Proxy settings apply to each client separately. Convert.ToInt32 throws on a
                    // non-numeric proxyPort, which counts as a failed attempt and moves on to the
                    // next host.
                    if (useProxyCheckBox.Checked)
                    {
                        SocksProxy proxy = new SocksProxy(proxyHost,
                            Convert.ToInt32(proxyPort));
                        client.Proxy = proxy;
                    }

                    // Opening this fixed folder is the login test for every Aspose IMAP route in
                    // this method.
                    client.GetFolderInfo(
                        StringTable.Get(39289));
                    client.Dispose();
                    // imapHost is only written once a host has passed, so failed attempts leave
                    // its earlier value.
                    imapHost =
                        StringTable.Get(76509);
                    RefreshLoginControls();
                    blImapLogin = true;
                    SetLoginStatus(1);
                    return;
                }
                catch
                {
                    try
                    {
                        // Each retry resets the status to 0 and disposes the previous client
                        // before a new one is built for the next host.
                        SetLoginStatus(0);
                        client.Dispose();
                        client = new ImapClient(
                            StringTable.Get(76552),
                            serverPort, userName,
                            password);
                        client.Timeout = 10000;
                        if (useProxyCheckBox.Checked)
                        {
                            SocksProxy proxy = new SocksProxy(proxyHost,
                                Convert.ToInt32(proxyPort));
                            client.Proxy = proxy;
                        }

                        client.GetFolderInfo(
                            StringTable.Get(39289));
                        client.Dispose();
                        imapHost =
                            StringTable.Get(76552);
                        RefreshLoginControls();
                        blImapLogin = true;
                        SetLoginStatus(1);
                    }
                    catch
                    {
                        // Third and last host, 76609.
                        try
                        {
                            SetLoginStatus(0);
                            client.Dispose();
                            client = new ImapClient(
                                StringTable.Get(76609),
                                serverPort, userName,
                                password);
                            client.Timeout = 10000;
                            if (useProxyCheckBox.Checked)
                            {
                                SocksProxy proxy = new SocksProxy(proxyHost,
                                    Convert.ToInt32(proxyPort));
                                client.Proxy = proxy;
                            }

                            client.GetFolderInfo(
                                StringTable.Get(39289));
                            client.Dispose();
                            imapHost =
                                StringTable.Get(76609);
                            RefreshLoginControls();
                            blImapLogin = true;
                            SetLoginStatus(1);
                        }
                        catch
                        {
                            // client may be null if a constructor threw, hence the
                            // null-conditional.
                            client?.Dispose();
                            // Only the first auto-detect attempt for either provider compared
                            // against gAppExe switches over to the token EWS route. Every other
                            // final failure shows the IMAP failure message.
                            if (isMigrationType)
                                if (gAppExe ==
                                    StringTable.Get(10330) ||
                                    gAppExe ==
                                    StringTable.Get(10363))
                                    if (iSelectedSource == 7 &&
                                        autoDetectAttempt == 1)
                                    {
                                        // Setting iSelectedSource to 5 and calling RetryLogin hands the
                                        // attempt to the token-based EWS route. That route's
                                        // failure handler sets iSelectedSource back to 7 under the same
                                        // auto-detect condition. So finding 7 here after the retry
                                        // is read as both routes having failed.
                                        SetLoginStatus(-2);
                                        iSelectedSource = 5;
                                        RetryLogin();
                                        if (iSelectedSource == 7)
                                        {
                                            SetLoginStatus(-1);
                                        }

                                        return;
                                    }

                            // Reached outside auto-detect. Message 88243 is shared with the 8 and
                            // 40 branches.
                            SetLoginStatus(-1);
                            System.Windows.Forms.MessageBox.Show(
                                StringTable.Get(88243),
                                messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            RefreshLoginControls();
                            return;
                        }
                    }

                    // Reached after the second or third host passes or the last one fails, so
                    // nothing below runs for iSelectedSource 7.
                    return;
                }
            }

            // This follows the same three-host pattern as iSelectedSource 7, with hosts 67702, 67950
            // and 67887. There is no auto-detect switch, so the last failure always shows the
            // message.
            if (iSelectedSource == 8)
            {
                if (IsImapInputInvalid())
                {
                    return;
                }

                loginCheckState = 0;
                ImapClient client = null;
                try
                {
                    SetLoginStatus(0);
                    client = new ImapClient(
                        StringTable.Get(67702),
                        serverPort, userName,
                        password);
                    // Same 10000 timeout as in the 7 branch, set again for each of the three
                    // hosts.
                    client.Timeout = 10000;
                    if (useProxyCheckBox.Checked)
                    {
                        SocksProxy proxy = new SocksProxy(proxyHost,
                            Convert.ToInt32(proxyPort));
                        client.Proxy = proxy;
                    }

                    client.GetFolderInfo(
                        StringTable.Get(39289));
                    client.Dispose();
                    imapHost =
                        StringTable.Get(67702);
                    RefreshLoginControls();
                    blImapLogin = true;
                    SetLoginStatus(1);
                    return;
                }
                catch
                {
                    try
                    {
                        SetLoginStatus(0);
                        client.Dispose();
                        client = new ImapClient(
                            StringTable.Get(67950),
                            serverPort, userName,
                            password);
                        client.Timeout = 10000;
                        if (useProxyCheckBox.Checked)
                        {
                            SocksProxy proxy = new SocksProxy(proxyHost,
                                Convert.ToInt32(proxyPort));
                            client.Proxy = proxy;
                        }

                        client.GetFolderInfo(StringTable.Get(39289));
                        client.Dispose();
                        imapHost =
                            StringTable.Get(67950);
                        RefreshLoginControls();
                        blImapLogin = true;
                        SetLoginStatus(1);
                    }
                    catch
                    {
                        try
                        {
                            SetLoginStatus(0);
                            client.Dispose();
                            client = new ImapClient(
                                StringTable.Get(67887),
                                serverPort, userName,
                                password);
                            client.Timeout = 10000;
                            if (useProxyCheckBox.Checked)
                            {
                                SocksProxy proxy = new SocksProxy(proxyHost,
                                    Convert.ToInt32(proxyPort));
                                client.Proxy = proxy;
                            }

                            client.GetFolderInfo(
                                StringTable.Get(39289));
                            client.Dispose();
                            imapHost =
                                StringTable.Get(67887);
                            RefreshLoginControls();
                            blImapLogin = true;
                            SetLoginStatus(1);
                        }
                        catch
                        {
                            SetLoginStatus(-1);
                            System.Windows.Forms.MessageBox.Show(
                                StringTable.Get(88243),
                                messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            RefreshLoginControls();
                        }
                    }

                    // Ends the 8 branch after the second host passes, the third host passes, or
                    // the last failure message.
                    return;
                }
            }

            // iSelectedSource 19 and 90 use the Chilkat IMAP component instead of Aspose.
            // imapClient is a field, so the session from a previous check is closed first.
            if (iSelectedSource == 19 || iSelectedSource == 90)
            {
                try
                {
                    // On the first call imapClient may not exist yet. That error, like any other
                    // from Disconnect, is ignored.
                    imapClient.Disconnect();
                }
                catch
                {
                }

                try
                {
                    // A fresh Chilkat object is created on every check, replacing the one just
                    // disconnected.
                    imapClient = new Chilkat.Imap();
                    // The component must be unlocked before use. If it is not, message 34674 is
                    // shown and the method returns without changing the status.
                    bool unlocked = imapClient.UnlockComponent(
                        StringTable.Get(34617));
                    if (!unlocked)
                    {
                        System.Windows.Forms.MessageBox.Show(
                            StringTable.Get(34674),
                            messageBoxTitle, MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                        return;
                    }

                    try
                    {
                        // Path 19 connects to the host typed into serverHostTextBox. Path 90 tries
                        // a fixed host first and then hosts built from mailDomain.
                        if (iSelectedSource == 19)
                        {
                            SetLoginStatus(0);
                            string accountName = userName;
                            // SSL is turned on and the typed serverPort is used. Path 19 tries no
                            // other port.
                            imapClient.Ssl = true;
                            imapClient.Port = serverPort;
                            // mailDomain takes what follows the first '@', or a fixed default when
                            // there is no '@'. Path 19 sets it but does not use it further here.
                            int atIndex = accountName.IndexOf('@');
                            if (atIndex != -1)
                                mailDomain = accountName.Substring(atIndex + 1);
                            else
                                mailDomain =
                                    StringTable.Get(88531);
                            bool connected = imapClient.Connect(serverHostTextBox.Text);
                            // loggedIn starts true so a failed Connect alone sends control to the
                            // failure block below. Only a connected session with a rejected login
                            // sets it false.
                            bool loggedIn = true;
                            if (connected)
                            {
                                loggedIn = imapClient.Login(userName,
                                    password);
                                if (loggedIn)
                                {
                                    // Listing mailboxes confirms that the session works; the
                                    // result is not kept.
                                    imapClient.ListMailboxes("", StringTable.Get(3528));
                                    imapClient.Disconnect();
                                    // The 19 path never changes accountName, so userName keeps the
                                    // value it had.
                                    userName = accountName;
                                    chilkatHost = serverHostTextBox.Text;
                                    RefreshLoginControls();
                                    blImapLogin = true;
                                    SetLoginStatus(1);
                                }
                            }

                            // A refused connection and a rejected login both show the same
                            // message, 88566.
                            if (!connected || !loggedIn)
                            {
                                System.Windows.Forms.MessageBox.Show(
                                    StringTable.Get(88566),
                                    messageBoxTitle, MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                                try
                                {
                                    imapClient.Disconnect();
                                }
                                catch
                                {
                                }

                                RefreshLoginControls();
                                SetLoginStatus(-1);
                            }

                            return;
                        }

                        // Runs two passes. Pass 0 uses serverPort, and pass 1 forces port 143 with
                        // SSL still on. A passing attempt breaks out, and pass 1 failures end with
                        // status -1.
                        for (int pass = 0; pass < 2; pass++)
                        {
                            SetLoginStatus(0);
                            string accountName = userName;
                            imapClient.Ssl = true;
                            if (pass == 1)
                                imapClient.Port = 143;
                            else
                                imapClient.Port = serverPort;
                            int atIndex = accountName.IndexOf('@');
                            if (atIndex != -1)
                                mailDomain = accountName.Substring(atIndex + 1);
                            else
                                mailDomain =
                                    StringTable.Get(88531);
                            // The fixed 89046 host is tried first on each pass.
                            bool connected = imapClient.Connect(
                                StringTable.Get(89046));
                            // Starts true for the same reason as in the iSelectedSource 19 path: a
                            // failed Connect alone leads to the fallback hosts.
                            bool loggedIn = true;
                            if (connected)
                            {
                                // If userName, lowercased and trimmed, already contains the 50904
                                // text followed by mailDomain, it is sent as is. Otherwise that
                                // text and mailDomain are appended for the login and kept in
                                // accountName. Example: with userName U and mailDomain M, the
                                // login name is U, then the 50904 text, then M.
                                if (userName.ToLower().Trim().Contains(StringTable.Get(50904) + mailDomain))
                                    loggedIn = imapClient.Login(userName,
                                        password);
                                else
                                {
                                    loggedIn = imapClient.Login(
                                        accountName + (StringTable.Get(50904) + mailDomain), password);
                                    accountName += StringTable.Get(50904) + mailDomain;
                                }

                                if (loggedIn)
                                {
                                    imapClient.ListMailboxes("", StringTable.Get(3528));
                                    imapClient.Disconnect();
                                    userName = accountName;
                                    // chilkatHost records which host accepted the session, here
                                    // the fixed one.
                                    chilkatHost = StringTable.Get(89046);
                                    RefreshLoginControls();
                                    blImapLogin = true;
                                    SetLoginStatus(1);
                                    break;
                                }
                            }

                            // A failed connect or login on the fixed host moves on to two hosts
                            // built from the 76719 and 89101 prefixes plus mailDomain, tried in
                            // that order.
                            if (!connected || !loggedIn)
                            {
                                try
                                {
                                    imapClient.Disconnect();
                                }
                                catch
                                {
                                }

                                // If neither prefixed host connects, chilkatHost keeps whatever
                                // value it held before.
                                connected = imapClient.Connect(StringTable.Get(76719) +
                                    mailDomain);
                                if (connected)
                                    chilkatHost =
                                        StringTable.Get(76719) + mailDomain;
                                else
                                {
                                    connected = imapClient.Connect(
                                        StringTable.Get(89101) + mailDomain);
                                    if (connected)
                                        chilkatHost =
                                            StringTable.Get(89101) + mailDomain;
                                }

                                // The login name is built by the same rule as for the fixed host,
                                // from this pass's accountName.
                                if (connected)
                                {
                                    if (userName.ToLower().Trim().Contains(StringTable.Get(50904) + mailDomain))
                                        loggedIn = imapClient.Login(userName,
                                            password);
                                    else
                                    {
                                        loggedIn = imapClient.Login(
                                            accountName + (StringTable.Get(50904) + mailDomain), password);
                                        accountName += StringTable.Get(50904) + mailDomain;
                                    }

                                    // Only pass 1 treats a rejected login as final. On pass 0,
                                    // control reaches the listing below, and a null listing moves
                                    // on to pass 1.
                                    if (!loggedIn && pass == 1)
                                    {
                                        SetLoginStatus(-1);
                                        System.Windows.Forms.MessageBox.Show(
                                            StringTable.Get(89112),
                                            messageBoxTitle, MessageBoxButtons.OK,
                                            MessageBoxIcon.Exclamation);
                                        RefreshLoginControls();
                                        try
                                        {
                                            imapClient.Disconnect();
                                        }
                                        catch
                                        {
                                        }

                                        return;
                                    }

                                    // serverPort is rewritten to 143 only when pass 1 gets this
                                    // far, so later code uses the port that worked.
                                    if (pass == 1)
                                        serverPort = 143;
                                    // The listing is the last check for the fallback hosts, and
                                    // its result decides whether the loop ends in success.
                                    Chilkat.Mailboxes mailboxes =
                                        imapClient.ListMailboxes("", StringTable.Get(3528));
                                    // A null list on the second pass ends the loop as a
                                    // failed sign-in.
                                    if (mailboxes == null)
                                    {
                                        // On pass 0, continue starts pass 1 on port 143.
                                        if (pass == 1)
                                            SetLoginStatus(-1);
                                        continue;
                                    }

                                    // A pass on a fallback host disconnects, stores the possibly
                                    // extended account name and ends the loop. chilkatHost was
                                    // already set when that host connected.
                                    imapClient.Disconnect();
                                    userName = accountName;
                                    RefreshLoginControls();
                                    blImapLogin = true;
                                    SetLoginStatus(1);
                                    break;
                                }

                                // If neither fallback host connects, pass 0 silently goes on to
                                // pass 1, while pass 1 shows message 89344 and fails.
                                if (pass == 1)
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        StringTable.Get(89344),
                                        messageBoxTitle, MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                                    try
                                    {
                                        imapClient.Disconnect();
                                    }
                                    catch
                                    {
                                    }

                                    RefreshLoginControls();
                                    SetLoginStatus(-1);
                                    return;
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any exception from the Chilkat calls, on either path, ends here with
                        // message 89566 and status -1.
                        System.Windows.Forms.MessageBox.Show(
                            StringTable.Get(89566),
                            messageBoxTitle, MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                        try
                        {
                            imapClient.Disconnect();
                        }
                        catch
                        {
                        }

                        RefreshLoginControls();
                        SetLoginStatus(-1);
                    }
                }
                catch
                {
                    // Reached if creating or unlocking the component throws. It shows the same
                    // message as a failed unlock and leaves the status unchanged.
                    System.Windows.Forms.MessageBox.Show(
                        StringTable.Get(34674),
                        messageBoxTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }

                // Also reached when the loop ends without break or return, for example after a
                // null listing on pass 1. That case leaves status -1 with no message.
                return;
            }

            // These sources build the IMAP host from the account's domain. They try, in order, the
            // 76719 prefix plus the domain, then mailDomain with that prefix removed, then the
            // bare domain, each with a 15000 timeout.
            if (iSelectedSource == 33 || iSelectedSource == 34 ||
                iSelectedSource == 35 || iSelectedSource == 36 ||
                iSelectedSource == 37 || iSelectedSource == 71 ||
                iSelectedSource == 73 || iSelectedSource == 76 ||
                iSelectedSource == 77 || iSelectedSource == 79 ||
                iSelectedSource == 83 || iSelectedSource == 84 ||
                iSelectedSource == 89)
            {
                if (IsImapInputInvalid())
                {
                    return;
                }

                loginCheckState = 0;
                ImapClient client = null;
                // domainOrName ends up holding the text after '@', or the whole userName when
                // there is none. The third attempt uses it as the host.
                string domainOrName = userName;
                try
                {
                    string host = string.Empty;
                    SetLoginStatus(0);
                    string accountName = userName;
                    int atIndex = accountName.IndexOf('@');
                    if (atIndex != -1)
                    {
                        // With no '@' in userName, host stays empty and the first attempt goes to
                        // the 76719 text alone.
                        host = accountName.Substring(atIndex + 1);
                        domainOrName = host;
                    }

                    // Example: for userName U@M, the first host is the 76719 text followed by M.
                    host = StringTable.Get(76719) + host;
                    client = new ImapClient(host, serverPort, accountName,
                        password);
                    client.Timeout = 15000;
                    if (useProxyCheckBox.Checked)
                    {
                        SocksProxy proxy = new SocksProxy(proxyHost,
                            Convert.ToInt32(proxyPort));
                        client.Proxy = proxy;
                    }

                    client.GetFolderInfo(
                        StringTable.Get(39289));
                    client.Dispose();
                    userName = accountName;
                    imapHost = host;
                    RefreshLoginControls();
                    blImapLogin = true;
                    SetLoginStatus(1);
                    return;
                }
                catch
                {
                    try
                    {
                        SetLoginStatus(0);
                        client.Dispose();
                        // The second attempt uses whatever the mailDomain field holds on entry,
                        // with every occurrence of the 76719 prefix removed.
                        mailDomain =
                            mailDomain.Replace(
                                StringTable.Get(76719), "");
                        // userName is passed directly here. It equals accountName, since neither
                        // is changed in this branch.
                        client = new ImapClient(mailDomain, serverPort,
                            userName, password);
                        client.Timeout = 15000;
                        if (useProxyCheckBox.Checked)
                        {
                            SocksProxy proxy = new SocksProxy(proxyHost,
                                Convert.ToInt32(proxyPort));
                            client.Proxy = proxy;
                        }

                        client.GetFolderInfo(
                            StringTable.Get(39289));
                        client.Dispose();
                        imapHost = mailDomain;
                        RefreshLoginControls();
                        blImapLogin = true;
                        SetLoginStatus(1);
                        return;
                    }
                    catch
                    {
                        try
                        {
                            SetLoginStatus(0);
                            client.Dispose();
                            // Writing domainOrName into mailDomain changes the field for later
                            // calls, even if this attempt fails.
                            mailDomain = domainOrName;
                            client = new ImapClient(mailDomain, serverPort,
                                userName, password);
                            client.Timeout = 15000;
                            if (useProxyCheckBox.Checked)
                            {
                                SocksProxy proxy = new SocksProxy(proxyHost,
                                    Convert.ToInt32(proxyPort));
                                client.Proxy = proxy;
                            }

                            client.GetFolderInfo(
                                StringTable.Get(39289));
                            client.Dispose();
                            imapHost = mailDomain;
                            RefreshLoginControls();
                            blImapLogin = true;
                            SetLoginStatus(1);
                        }
                        catch
                        {
                            SetLoginStatus(-1);
                            MessageBoxButtons button = MessageBoxButtons.OK;
                            // iSelectedSource 34 gets its own failure message; the rest of this group
                            // get the 90835 message.
                            if (iSelectedSource == 0 || iSelectedSource == 1)
                            {
                                System.Windows.Forms.MessageBox.Show(
                                    StringTable.Get(68013),
                                    messageBoxTitle, button, MessageBoxIcon.Exclamation);
                            }
                            else if (iSelectedSource == 10)
                            {
                                System.Windows.Forms.MessageBox.Show(
                                    StringTable.Get(89637),
                                    messageBoxTitle, button, MessageBoxIcon.Exclamation);
                            }
                            else if (iSelectedSource == 34)
                            {
                                System.Windows.Forms.MessageBox.Show(
                                    StringTable.Get(90313),
                                    messageBoxTitle, button, MessageBoxIcon.Exclamation);
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(
                                    StringTable.Get(90835),
                                    messageBoxTitle, button, MessageBoxIcon.Exclamation);
                            }
                        }
                    }

                    return;
                }
            }

            // iSelectedSource 40 tries three fixed hosts, 67645, 69497 and 76662, in the same
            // pattern as the 7 and 8 branches.
            if (iSelectedSource == 40)
            {
                if (IsImapInputInvalid())
                {
                    return;
                }

                loginCheckState = 0;
                ImapClient client = null;
                try
                {
                    SetLoginStatus(0);
                    client = new ImapClient(
                        StringTable.Get(67645),
                        serverPort, userName,
                        password);
                    client.Timeout = 10000;
                    if (useProxyCheckBox.Checked)
                    {
                        // This branch sets SecurityOptions.Auto only when a proxy is used. Without
                        // a proxy, the client keeps its default security options.
                        client.SecurityOptions = SecurityOptions.Auto;
                        SocksProxy proxy = new SocksProxy(proxyHost,
                            Convert.ToInt32(proxyPort));
                        client.Proxy = proxy;
                    }

                    client.GetFolderInfo(
                        StringTable.Get(39289));
                    client.Dispose();
                    imapHost =
                        StringTable.Get(67645);
                    RefreshLoginControls();
                    blImapLogin = true;
                    SetLoginStatus(1);
                    return;
                }
                catch
                {
                    try
                    {
                        SetLoginStatus(0);
                        client.Dispose();
                        client = new ImapClient(
                            StringTable.Get(69497),
                            serverPort, userName,
                            password);
                        client.Timeout = 10000;
                        if (useProxyCheckBox.Checked)
                        {
                            client.SecurityOptions = SecurityOptions.Auto;
                            SocksProxy proxy = new SocksProxy(proxyHost,
                                Convert.ToInt32(proxyPort));
                            client.Proxy = proxy;
                        }

                        client.GetFolderInfo(
                            StringTable.Get(39289));
                        client.Dispose();
                        imapHost =
                            StringTable.Get(69497);
                        RefreshLoginControls();
                        blImapLogin = true;
                        SetLoginStatus(1);
                    }
                    catch
                    {
                        try
                        {
                            SetLoginStatus(0);
                            client.Dispose();
                            client = new ImapClient(
                                StringTable.Get(76662),
                                serverPort, userName,
                                password);
                            client.Timeout = 10000;
                            if (useProxyCheckBox.Checked)
                            {
                                client.SecurityOptions = SecurityOptions.Auto;
                                SocksProxy proxy = new SocksProxy(proxyHost,
                                    Convert.ToInt32(proxyPort));
                                client.Proxy = proxy;
                            }

                            client.GetFolderInfo(
                                StringTable.Get(39289));
                            client.Dispose();
                            imapHost =
                                StringTable.Get(76662);
                            RefreshLoginControls();
                            blImapLogin = true;
                            SetLoginStatus(1);
                        }
                        catch
                        {
                            // The final failure shares message 88243 with the 7 and 8 branches,
                            // and there is no auto-detect switch here.
                            SetLoginStatus(-1);
                            System.Windows.Forms.MessageBox.Show(
                                StringTable.Get(88243),
                                messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            RefreshLoginControls();
                        }
                    }

                    return;
                }
            }

            // This POP3 check runs for any iSelectedSource not handled above when auto-detect found the
            // 30442 provider. It comes before the Gmail API and generic IMAP checks.
            if (isMigrationType)
                if (gAppExe == StringTable.Get(30442))
                {
                    // POP3 input is checked by its own validator. On failure, the method returns
                    // with no status change.
                    if (IsPopInputInvalid())
                    {
                        return;
                    }

                    loginCheckState = 0;
                    Pop3Client pop3Client = null;
                    try
                    {
                        SetLoginStatus(0);
                        string accountName = userName;
                        // emailSuffix is appended when userName, lowercased and trimmed, does not
                        // already contain it, and the longer form becomes userName on success.
                        // Example: U with suffix S is sent as U followed by S.
                        if (userName.ToLower().Trim().Contains(emailSuffix))
                        {
                            pop3Client = new Pop3Client(serverHostTextBox.Text, serverPort,
                                accountName, password);
                        }
                        else
                        {
                            pop3Client = new Pop3Client(serverHostTextBox.Text, serverPort,
                                accountName + emailSuffix, password);
                            accountName += emailSuffix;
                        }

                        if (useProxyCheckBox.Checked)
                        {
                            SocksProxy proxy = new SocksProxy(proxyHost,
                                Convert.ToInt32(proxyPort));
                            pop3Client.Proxy = proxy;
                        }

                        // Reading the mailbox info is the POP3 login test.
                        pop3Client.GetMailboxInfo();
                        pop3Client.Dispose();
                        userName = accountName;
                        // The POP3 host is stored in imapHost, the same field the IMAP branches
                        // use.
                        imapHost = serverHostTextBox.Text;
                        RefreshLoginControls();
                        blPop3Login = true;
                        SetLoginStatus(1);
                        return;
                    }
                    catch (Exception)
                    {
                        // The retry sends userName exactly as entered, without the suffix, and
                        // adds SecurityOptions.Auto only when a proxy is used.
                        try
                        {
                            SetLoginStatus(0);
                            pop3Client.Dispose();
                            pop3Client = new Pop3Client(serverHostTextBox.Text, serverPort,
                                userName, password);
                            if (useProxyCheckBox.Checked)
                            {
                                pop3Client.SecurityOptions = SecurityOptions.Auto;
                                SocksProxy proxy = new SocksProxy(proxyHost,
                                    Convert.ToInt32(proxyPort));
                                pop3Client.Proxy = proxy;
                            }

                            pop3Client.GetMailboxInfo();
                            pop3Client.Dispose();
                            imapHost = serverHostTextBox.Text;
                            RefreshLoginControls();
                            blPop3Login = true;
                            SetLoginStatus(1);
                        }
                        catch (Exception)
                        {
                            // Final POP3 failure: status -1 and message 91163, then the help
                            // target below.
                            SetLoginStatus(-1);
                            System.Windows.Forms.MessageBox.Show(
                                StringTable.Get(91163), messageBoxTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                            // After the message, a help target is opened through the shell, chosen
                            // by iSelectedSource and edition. Other sources open nothing.
                            if (iSelectedSource == 0 || iSelectedSource == 1)
                                if (isAlternateEdition)
                                {
                                    Process.Start(StringTable.Get(91491));
                                }
                                else
                                {
                                    Process.Start(StringTable.Get(78911));
                                }
                            else if (iSelectedSource == 3)
                                if (isAlternateEdition)
                                {
                                    Process.Start(StringTable.Get(78210));
                                }
                                else
                                {
                                    Process.Start(StringTable.Get(78301));
                                }
                            else if (iSelectedSource == 10)
                                Process.Start(StringTable.Get(91582));
                            else if (iSelectedSource == 14)
                                Process.Start(new ProcessStartInfo(StringTable.Get(78549)));
                            else if (iSelectedSource == 91)
                                Process.Start(new ProcessStartInfo(StringTable.Get(78824)));
                        }
                    }

                    return;
                }

            // Reached for iSelectedSource 0 or 1 with the API option checked and admin mode off,
            // since admin mode returned earlier. Sign-in then goes through OAuth instead of IMAP.
            if (iSelectedSource == 0 || iSelectedSource == 1)
                if (useGmailApiCheckBox.Checked)
                {
                    try
                    {
                        // Starts empty so that an Authorize call which fills nothing is read below
                        // as no mailbox.
                        string mailboxId = string.Empty;
                        // A folder under appDataPath is created when missing. Its path is also
                        // passed to Authorize as the last argument.
                        if (!Directory.Exists(appDataPath +
                                              StringTable.Get(91669)))
                        {
                            Directory.CreateDirectory(appDataPath +
                                                      StringTable.Get(
                                                          91669));
                        }

                        // Authorize returns the Gmail service and fills mailboxId and
                        // sourceGmailCredential through the ref parameters.
                        sourceGmailService = GmailApiAuthorizer.Authorize(
                            gmailClientId, gmailClientSecret,
                            gmailScopes, gmailApplicationName,
                            adminEmailTextBox.Text, appDataPath, gmailTokenKey,
                            ref mailboxId, ref sourceGmailCredential,
                            appDataPath +
                            StringTable.Get(91669));
                        // An empty mailboxId still counts as success, but then nothing is recorded
                        // in gmailMailboxId or gmailAccounts.
                        if (mailboxId.Length > 0)
                        {
                            gmailMailboxId = mailboxId;
                            // Without an '@', the 10431 suffix is appended to the admin email
                            // before it is added. gmailAccounts is not cleared here, so each
                            // successful check adds another entry.
                            if (adminEmailTextBox.Text.IndexOf('@') == -1)
                                gmailAccounts.Add(adminEmailTextBox.Text +
                                                  StringTable.Get(10431));
                            else
                                gmailAccounts.Add(adminEmailTextBox.Text);
                        }

                        // Status 1 follows any Authorize call that returns without throwing.
                        RefreshLoginControls();
                        blGmailLogin = true;
                        SetLoginStatus(1);
                        return;
                    }
                    catch
                    {
                        // Any exception from creating the folder or from Authorize lands here with
                        // status -1.
                        SetLoginStatus(-1);
                        MessageBoxButtons button = MessageBoxButtons.OK;
                        // The message is chosen by iSelectedSource and edition, in the same order
                        // as in the generic IMAP failure handler at the end.
                        if (iSelectedSource == 0 || iSelectedSource == 1)
                            System.Windows.Forms.MessageBox.Show(
                                StringTable.Get(68013), messageBoxTitle, button,
                                MessageBoxIcon.Exclamation);
                        else if (iSelectedSource == 10)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                StringTable.Get(89637), messageBoxTitle, button,
                                MessageBoxIcon.Exclamation);
                        }
                        else if (isAlternateEdition && iSelectedSource == 3)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                StringTable.Get(91702), messageBoxTitle, button,
                                MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(
                                StringTable.Get(90835), messageBoxTitle, button,
                                MessageBoxIcon.Exclamation);
                        }

                        // As in the POP branch, a help target chosen by iSelectedSource and edition is
                        // opened after the message.
                        if (iSelectedSource == 0 || iSelectedSource == 1)
                            if (isAlternateEdition)
                            {
                                Process.Start(StringTable.Get(91491));
                            }
                            else
                            {
                                Process.Start(StringTable.Get(78911));
                            }
                        else if (iSelectedSource == 3)
                            if (isAlternateEdition)
                            {
                                Process.Start(StringTable.Get(78210));
                            }
                            else
                            {
                                Process.Start(StringTable.Get(78301));
                            }
                        else if (iSelectedSource == 10)
                        {
                            Process.Start(StringTable.Get(91582));
                        }
                        else if (iSelectedSource == 13)
                        {
                            Process.Start(StringTable.Get(78422));
                        }
                        else if (iSelectedSource == 14)
                        {
                            Process.Start(new ProcessStartInfo(
                                StringTable.Get(78549)));
                        }
                        else if (iSelectedSource == 91)
                        {
                            Process.Start(new ProcessStartInfo(
                                StringTable.Get(78824)));
                        }
                    }

                    return;
                }

            // The generic IMAP check runs for every source not handled above. When
            // IsImapInputInvalid reports a problem, the method ends with no status change.
            if (!IsImapInputInvalid())
            {
                // As in the other IMAP branches, the state is reset only after input validation
                // passes.
                loginCheckState = 0;
                ImapClient client = null;
                try
                {
                    SetLoginStatus(0);
                    string accountName = userName;
                    // Same suffix rule as in the POP3 branch: emailSuffix is added only when
                    // userName does not already contain it.
                    if (userName.ToLower().Trim().Contains(emailSuffix))
                    {
                        client = new ImapClient(serverHostTextBox.Text, serverPort, accountName,
                            password);
                    }
                    else
                    {
                        client = new ImapClient(serverHostTextBox.Text, serverPort,
                            accountName + emailSuffix, password);
                        accountName += emailSuffix;
                    }

                    // Unlike the retry, the first attempt sets SecurityOptions.Auto whether or not
                    // a proxy is used.
                    client.SecurityOptions = SecurityOptions.Auto;
                    if (useProxyCheckBox.Checked)
                    {
                        SocksProxy proxy = new SocksProxy(proxyHost,
                            Convert.ToInt32(proxyPort));
                        client.Proxy = proxy;
                    }

                    // The fixed folder read is the login test, as in the other Aspose IMAP
                    // branches.
                    client.GetFolderInfo(
                        StringTable.Get(39289));
                    client.Dispose();
                    // userName keeps the suffixed form only when this first attempt passes; the
                    // retry leaves it unchanged.
                    userName = accountName;
                    imapHost = serverHostTextBox.Text;
                    RefreshLoginControls();
                    blImapLogin = true;
                    SetLoginStatus(1);
                }
                catch (Exception)
                {
                    // The retry uses the typed host and port with userName exactly as entered.
                    try
                    {
                        SetLoginStatus(0);
                        client.Dispose();
                        client = new ImapClient(serverHostTextBox.Text, serverPort,
                            userName, password);
                        if (useProxyCheckBox.Checked)
                        {
                            client.SecurityOptions = SecurityOptions.Auto;
                            SocksProxy proxy = new SocksProxy(proxyHost,
                                Convert.ToInt32(proxyPort));
                            client.Proxy = proxy;
                        }

                        client.GetFolderInfo(
                            StringTable.Get(39289));
                        client.Dispose();
                        imapHost = serverHostTextBox.Text;
                        RefreshLoginControls();
                        blImapLogin = true;
                        SetLoginStatus(1);
                    }
                    catch (Exception)
                    {
                        // client may be null if the retry's constructor threw, hence the
                        // null-conditional.
                        client?.Dispose();
                        SetLoginStatus(-1);
                        MessageBoxButtons button = MessageBoxButtons.OK;
                        // The message depends on iSelectedSource and, for 3, on
                        // isAlternateEdition. Sources not listed get 90835.
                        if (iSelectedSource == 0 || iSelectedSource == 1)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                StringTable.Get(68013), messageBoxTitle, button,
                                MessageBoxIcon.Exclamation);
                        }
                        else if (iSelectedSource == 10)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                StringTable.Get(89637), messageBoxTitle, button,
                                MessageBoxIcon.Exclamation);
                        }
                        else if (isAlternateEdition && iSelectedSource == 3)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                StringTable.Get(91702), messageBoxTitle, button,
                                MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(
                                StringTable.Get(90835), messageBoxTitle, button,
                                MessageBoxIcon.Exclamation);
                        }

                        // After the message, a help target is opened for sources 0, 1, 3, 10, 13,
                        // 14 and 91. Any other source opens nothing.
                        if (iSelectedSource == 0 || iSelectedSource == 1)
                            if (isAlternateEdition)
                                Process.Start(StringTable.Get(91491));
                            else
                            {
                                Process.Start(StringTable.Get(
                                    78911));
                            }
                        else if (iSelectedSource == 3)
                            if (isAlternateEdition)
                            {
                                Process.Start(StringTable.Get(78210));
                            }
                            else
                            {
                                Process.Start(StringTable.Get(78301));
                            }
                        else if (iSelectedSource == 10)
                        {
                            Process.Start(StringTable.Get(91582));
                        }
                        else if (iSelectedSource == 13)
                            Process.Start(StringTable.Get(78422));
                        else if (iSelectedSource == 14)
                        {
                            Process.Start(new ProcessStartInfo(
                                StringTable.Get(78549)));
                        }
                        else if (iSelectedSource == 91)
                            Process.Start(new ProcessStartInfo(StringTable.Get(78824)));
                    }
                }
            }
        }
    }
}
