/*
 * Wraps a remote email-campaign HTTP API: each instance method builds an action object carrying
 * the account login plus either the API hash or the partner id, sends it through the one
 * ActionWebRequestInvoker made in the constructor, and checks the response Status. Campaign and
 * contact-list methods throw EmailCampaignApiException or a subclass on failure. Account-creation
 * and login methods instead return false and hand results back through out parameters. Login and
 * ApiHash are fixed at construction and shared by every call. GetApiToken is static and posts a
 * form to its own endpoint without the invoker, and two methods build browser links into the
 * campaign web app.
 */
using System;
using System.Globalization;
using jalsaRen.Core.Api.Emailkampanecz.Models;
using jalsaRen.Core.Api.Emailkampanecz.Models.Actions;
using jalsaRen.Core.Api.Emailkampanecz.Models.Base;
using jalsaRen.Core.Api.Emailkampanecz.Models.Responses;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Net;
using Newtonsoft.Json.Linq;

namespace jalsaRen.Core.Api.Emailkampanecz
{
    public class EmailCampaignConnector
    {
        /// <summary>
        /// Passed as the first argument of the account-creation, credit-setting and login actions,
        /// where the other actions pass Login and ApiHash.
        /// </summary>
        private const string PARTNER_ID = "YOUR_PARTNER_ID";
        /// <summary>
        /// Static readonly, so UseEkTestApi is read once when the type initializes; changing the
        /// setting afterwards does not move these addresses.
        /// </summary>
        public static readonly string NEW_API_BASE_URL = ApplicationSettings.UseEkTestApi ? "https://api-test.emailkampane.cz/" : "https://api.emailkampane.cz/";
        /// <summary>
        /// Static field initializers run in textual order, so NEW_API_BASE_URL is already set here;
        /// moving this line above it would build the URL from null.
        /// </summary>
        public static readonly string GET_API_TOKEN_URL = NEW_API_BASE_URL + "get_session";
        public const string API_BASE_URL = "https://www.emailkampane.cz/api/";
        public const string EMAIL_CAMPAIGN_APP_CAMPAIGNS_ACTION = "campaigns";
        public const string EMAIL_CAMPAIGN_APP_STATISTICS_ACTION = "statistics";
        /// <summary>
        /// Picked by the same test flag as the API base, and used only by the wizard and statistics
        /// link builders below.
        /// </summary>
        public static readonly string EMAIL_CAMPAIGN_APP_ADDRESS = ApplicationSettings.UseEkTestApi ? "https://app-test.emailkampane.cz/" : "https://app.emailkampane.cz/";
        /// <summary>
        /// Built once per connector for the chosen ApiServer; every action request in this class
        /// goes through it.
        /// </summary>
        private readonly ActionWebRequestInvoker invoker;

        /// <summary>
        /// Chains to the login-only constructor first, so an empty campaignAccount is rejected
        /// before apiHash is checked; an empty string throws ArgumentNullException just like null.
        /// </summary>
        public EmailCampaignConnector(string login, string apiHash, ApiServer server = ApiServer.Production) : this(login, server)
        {
            if (string.IsNullOrEmpty(apiHash)) throw new ArgumentNullException("apiHash");

            ApiHash = apiHash;
        }

        /// <summary>
        /// Stays null when the single-argument constructor is used, and hash-based actions then
        /// carry that null.
        /// </summary>
        public string ApiHash { get; }
        public string Login { get; }

        /// <summary>
        /// Sets no ApiHash, which leaves this instance with only what the partner-id actions need:
        /// account creation, login and credits.
        /// </summary>
        public EmailCampaignConnector(string campaignAccount, ApiServer server = ApiServer.Production)
        {
            if (string.IsNullOrEmpty(campaignAccount)) throw new ArgumentNullException("campaignAccount");

            Login = campaignAccount;
            invoker = new ActionWebRequestInvoker(server);
        }

        /// <summary>
        /// Any non-success status, whatever the server's reason, yields false, so this cannot tell
        /// a missing campaign from an expired account.
        /// </summary>
        public bool EmailCampaignExist(string campaignHash)
        {
            if (string.IsNullOrEmpty(campaignHash)) throw new ArgumentNullException("campaignHash");

            return GetEmailCampaign(campaignHash).Status == ResponseStatus.Success;
        }

        /// <summary>
        /// Null login or hash are sent as empty strings rather than rejected; throws
        /// InvalidOperationException when the body is empty or holds no token.
        /// </summary>
        public static void GetApiToken(string login, string apiHash, string userAgent, out string token, out DateTime expiration)
        {
            // EscapeDataString percent-encodes every non-ASCII and reserved character, so ASCII
            // encoding loses nothing; a login "a&b" is sent as "a%26b" and cannot split the form
            // field.
            string response = ApiCaller.MakeRequest(GET_API_TOKEN_URL, $"username={Uri.EscapeDataString(login ?? string.Empty)}&api_hash={Uri.EscapeDataString(apiHash ?? string.Empty)}", "POST", "application/x-www-form-urlencoded", System.Text.Encoding.ASCII, null, userAgent);

            if (string.IsNullOrEmpty(response)) throw new InvalidOperationException("API token response cannot be empty");

            // The body is parsed once here and again for the expiration, and the token is checked
            // before the expiration is read.
            token = JObject.Parse(response).Value<string>("token");

            if (string.IsNullOrEmpty(token)) throw new InvalidOperationException("API token cannot be empty");

            expiration = JObject.Parse(response).Value<DateTime>("expiration");
        }

        /// <summary>
        /// Passing null keeps the action's own contact-list default instead of sending an empty
        /// list.
        /// </summary>
        public string CreateNewEmailCampaign(string campaignName, string senderEmail, string senderName)
        {
            return CreateNewEmailCampaign(campaignName, senderEmail, senderName, null);
        }

        /// <summary>
        /// Only the name is validated; the subject is set equal to the name, FollowClick is turned
        /// on, and the server's campaign hash is returned.
        /// </summary>
        public string CreateNewEmailCampaign(string campaignName, string senderEmail, string senderName, int[] contactListIds)
        {
            if (string.IsNullOrEmpty(campaignName)) throw new ArgumentNullException("campaignName");

            var createCampaignAction = new CreateCampaignAction(Login, ApiHash, campaignName);
            createCampaignAction.Campaign.EmailSubject = campaignName;
            createCampaignAction.Campaign.SenderEmail = senderEmail;
            createCampaignAction.Campaign.SenderName = senderName;
            createCampaignAction.Campaign.FollowClick = 1;

            if (contactListIds != null)
            {
                createCampaignAction.Campaign.ContactList = contactListIds;
            }

            var response = invoker.CreateWebRequest<CreateCampaignAction, CreateCampaignResponse>(createCampaignAction);

            if (response.Status != ResponseStatus.Success) throw new EmailCampaignApiException("Unable to create email campaign", response);

            Logger.LogDebug($"New campaign '{campaignName}' with '{response.CampaignHash}' hash created");
            return response.CampaignHash;
        }

        /// <summary>
        /// Two requests in sequence: copy, then edit the copy's contact lists. If the edit throws,
        /// the copy already exists on the server and its hash is not returned.
        /// </summary>
        public string CopyEmailCampaign(string sourceCampaignHash, int[] contactListIds)
        {
            if (string.IsNullOrEmpty(sourceCampaignHash)) throw new ArgumentNullException("sourceCampaignHash");

            var copyCampaignAction = new CopyCampaignAction(Login, ApiHash, sourceCampaignHash);

            var response = invoker.CreateWebRequest<CopyCampaignAction, CreateCampaignResponse>(copyCampaignAction);

            if (response.Status != ResponseStatus.Success) throw new EmailCampaignApiException("Unable to copy email campaign", response);

            Logger.LogDebug($"Copy of campaign '{sourceCampaignHash}' has been created with has '{response.CampaignHash}'");

            // The empty removal array is skipped by the IsEmpty check in the edit method, so this
            // only adds contactListIds.
            RemoveAndAddContactListsToEmailCampaign(response.CampaignHash, new int[0], contactListIds);

            return response.CampaignHash;
        }

        /// <summary>
        /// Returns false on a non-success status, but throws if the server reports success without
        /// an API hash.
        /// </summary>
        public bool CreateNewAccount(string password, out string apiHash)
        {
            if (string.IsNullOrEmpty(password)) throw new ArgumentNullException("password");

            var newAccountAction = new NewAccountAction(PARTNER_ID, Login, password);

            var response = invoker.CreateWebRequest<NewAccountAction, AccountResponse>(newAccountAction);

            // Assigned before the status check so the false return leaves the out value as null.
            apiHash = null;
            if (response.Status != ResponseStatus.Success)
            {
                Logger.LogWarning($"Unsuccessful attempt to create new account for '{Login}'");
                return false;
            }

            if (string.IsNullOrEmpty(response.ApiHash)) throw new EmailCampaignApiException($"No API hash received for new account '{Login}'", response);

            Logger.LogDebug($"New Emailkampane.cz account for '{Login}' created");
            apiHash = response.ApiHash;
            return true;
        }

        /// <summary>
        /// apiLogin comes from the response Email, which may differ from Login; only clientId is
        /// validated, and the remaining values go to the action as given.
        /// </summary>
        public bool CreateNewAutomaticAccount(string clientId, string countryCode, string lang, string timezone, bool signupForV2plan, out string apiLogin, out string apiHash)
        {
            if (string.IsNullOrEmpty(clientId)) throw new ArgumentNullException("clientId");

            var newAutomaticAccountAction = new AutomaticNewAccountAction(PARTNER_ID, Login, clientId, countryCode, lang, timezone, signupForV2plan);
            var response = invoker.CreateWebRequest<AutomaticNewAccountAction, AccountResponse>(newAutomaticAccountAction);

            if (response.Status != ResponseStatus.Success)
            {
                Logger.LogWarning($"Unable to create automatic account: {response.Message}");
                apiHash = null;
                apiLogin = null;
                return false;
            }

            if (string.IsNullOrEmpty(response.ApiHash)) throw new EmailCampaignApiException($"No API hash received for new automatic account '{Login}'", response);

            apiLogin = response.Email;
            apiHash = response.ApiHash;
            return true;
        }

        /// <summary>
        /// No validation of nodes; the raw response is handed back so callers can read its Message
        /// when this returns false.
        /// </summary>
        public bool SetAccountCredits(SetAccountAction.SetAccountNode[] nodes, out Response response)
        {
            var setAccountAction = new SetAccountAction(PARTNER_ID, Login, nodes);
            response = invoker.CreateWebRequest<SetAccountAction, Response>(setAccountAction);
            return response.Status == ResponseStatus.Success;
        }

        /// <summary>
        /// A rejected login returns false without logging; success without a hash throws
        /// EmailCampaignNoHashReceivedException, a different type from the account-creation
        /// methods.
        /// </summary>
        public bool LoginUser(string password, out string apiHash)
        {
            if (string.IsNullOrEmpty(password)) throw new ArgumentNullException("password");

            apiHash = null;
            var loginAction = new LoginAction(PARTNER_ID, Login, password);

            var response = invoker.CreateWebRequest<LoginAction, AccountResponse>(loginAction);
            if (response.Status != ResponseStatus.Success)
            {
                return false;
            }

            if (string.IsNullOrEmpty(response.ApiHash)) throw new EmailCampaignNoHashReceivedException(Login, response);

            apiHash = response.ApiHash;
            return true;
        }

        /// <summary>
        /// Uses the account-statistics request as a probe, so any non-success status counts as
        /// inactive.
        /// </summary>
        public bool IsCurrentAccountActive()
        {
            var accountStatisticsAction = new AccountStatisticsAction(Login, ApiHash);
            var response = invoker.CreateWebRequest<AccountStatisticsAction, AccountStatisticsResponse>(accountStatisticsAction);
            return response.Status == ResponseStatus.Success;
        }

        /// <summary>
        /// Unlike EmailCampaignExist, a non-success lookup throws here instead of returning a
        /// value.
        /// </summary>
        public int[] GetEmailMarketingContactLists(string campaignHash)
        {
            if (string.IsNullOrEmpty(campaignHash)) throw new ArgumentNullException("campaignHash");

            var campaignInfos = GetEmailCampaign(campaignHash);
            if (campaignInfos.Status != ResponseStatus.Success) throw new EmailCampaignApiException("Email campaign not found", campaignInfos);

            return campaignInfos.Campaign.ContactList;
        }

        /// <summary>
        /// An empty array sends no requests; each id is deleted in order, and because
        /// DeleteContactList only logs failures, one failed id does not stop the rest.
        /// </summary>
        public void DeleteContactLists(int[] contactListIds)
        {
            if (contactListIds == null) throw new ArgumentNullException("contactListIds");

            if (contactListIds.Length == 0) return;

            Array.ForEach(contactListIds, x => DeleteContactList(x));
        }

        /// <summary>
        /// Returns the id the server assigned to the new list; a non-success status throws instead
        /// of returning zero.
        /// </summary>
        public int CreateNewEmptyContactList(string contactListName)
        {
            if (string.IsNullOrEmpty(contactListName)) throw new ArgumentNullException("contactListName");

            var createNewContactListAction = new CreateNewContactListAction(Login, ApiHash, contactListName);
            var response = invoker.CreateWebRequest<CreateNewContactListAction, CreateNewContactListResponse>(createNewContactListAction);

            if (response.Status != ResponseStatus.Success) throw new EmailCampaignApiException("Could not create new contact list", response);

            return response.ContactListId;
        }

        /// <summary>
        /// Returns the whole response rather than one field, after the status check.
        /// </summary>
        public NameDeclensionResponse GetNameDeclension(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            var nameDeclensionAction = new NameDeclensionAction(Login, ApiHash, name);
            var response = invoker.CreateWebRequest<NameDeclensionAction, NameDeclensionResponse>(nameDeclensionAction);

            if (response.Status != ResponseStatus.Success) throw new EmailCampaignApiException("Could not get name declension", response);

            return response;
        }

        /// <summary>
        /// contactListId and contacts are not validated; all contacts go in one request, so a
        /// failure reports the batch as a whole.
        /// </summary>
        public void AddContactsToContactList(int contactListId, Contact[] contacts)
        {
            var addContactsToContactListAction = new AddContactsToContactListAction(Login, ApiHash, contactListId, contacts);
            var response = invoker.CreateWebRequest<AddContactsToContactListAction, Response>(addContactsToContactListAction);

            if (response.Status != ResponseStatus.Success) throw new EmailCampaignApiException("Creating of contact failed", response);
        }

        /// <summary>
        /// Lists are sent as deltas: added ids become ContactListPlus and removed ids
        /// ContactListMinus, and an empty array leaves its field unset; with both empty an edit
        /// request is still sent.
        /// </summary>
        public void RemoveAndAddContactListsToEmailCampaign(string campaignHash, int[] contactListsToRemove, int[] contactListsToAdd)
        {
            if (string.IsNullOrEmpty(campaignHash)) throw new ArgumentNullException("campaignHash");

            var action = new EditCampaignAction(Login, ApiHash, campaignHash);
            if (!contactListsToAdd.IsEmpty()) action.EditCampaign.ContactListPlus = contactListsToAdd;
            if (!contactListsToRemove.IsEmpty()) action.EditCampaign.ContactListMinus = contactListsToRemove;

            var response = invoker.CreateWebRequest<EditCampaignAction, Response>(action);

            if (response.Status != ResponseStatus.Success) throw new EmailCampaignApiException("Edit email campaign failed", response);
        }

        /// <summary>
        /// Czech and Slovak UIs both map to "cs" and every other language to "en"; for example a
        /// culture yielding "sk" gives "cs", one yielding "de" gives "en".
        /// </summary>
        private string GetCurrentUILanguageTwoLetters()
        {
            var twoLetterLanguage = ApplicationSettings.GetSupportedTwoLetterCultureString(CultureInfo.CurrentUICulture);
            return (twoLetterLanguage == "cs" || twoLetterLanguage == "sk") ? "cs" : "en";
        }

        /// <summary>
        /// With campaignId 42, isNew true and a Czech UI the result is the app address followed by
        /// "cs/campaigns/new/42"; with isNew false the segment is "content".
        /// </summary>
        public string GetEmailCampaignWizardUrl(int campaignId, bool isNew)
        {
            var languageCode = GetCurrentUILanguageTwoLetters();
            var campaignActionParam = isNew ? "new" : "content";

            return string.Format("{0}{1}/{2}/{3}/{4}", EMAIL_CAMPAIGN_APP_ADDRESS, languageCode, EMAIL_CAMPAIGN_APP_CAMPAIGNS_ACTION, campaignActionParam, campaignId);
        }

        /// <summary>
        /// With campaignId 42 and an English UI this yields the app address followed by
        /// "en/statistics/campaign/42".
        /// </summary>
        public string GetEmailCampaignStatisticsUrl(int campaignId)
        {
            var languageCode = GetCurrentUILanguageTwoLetters();

            return string.Format("{0}{1}/{2}/campaign/{3}", EMAIL_CAMPAIGN_APP_ADDRESS, languageCode, EMAIL_CAMPAIGN_APP_STATISTICS_ACTION, campaignId);
        }

        /// <summary>
        /// Throws on any non-success status, so callers see a failed finish as an exception rather
        /// than a return value.
        /// </summary>
        public void FinishEmailCampaign(string campaignHash)
        {
            if (string.IsNullOrEmpty(campaignHash)) throw new ArgumentNullException("campaignHash");

            var finishEmailCampaignAction = new FinishEmailCampaignAction(Login, ApiHash, campaignHash);
            var response = invoker.CreateWebRequest<FinishEmailCampaignAction, Response>(finishEmailCampaignAction);

            if (response.Status != ResponseStatus.Success) throw new EmailCampaignApiException("Finish email campaign failed", response);
        }

        public ContactStatistics[] GetEmailCampaignContactsStatistics(string campaignHash)
        {
            if (string.IsNullOrEmpty(campaignHash)) throw new ArgumentNullException("campaignHash");

            var detailStatisticsAction = new DetailEmailCampaignStatisticsAction(Login, ApiHash, campaignHash);
            // Unlike every other call here, this passes a second invoker argument, 15 * 60 * 1000
            // = 900000.
            var response = invoker.CreateWebRequest<DetailEmailCampaignStatisticsAction, DetailEmailCampaignStatisticsResponse>(detailStatisticsAction, 15 * 60 * 1000);
            if (response.Status != ResponseStatus.Success) throw new EmailCampaignApiException("Unable to get detailed contact email campaign statistics", response);

            return response.Contacts;
        }

        public EmailCampaignStatistics GetEmailCampaignStatistics(string campaignHash)
        {
            if (string.IsNullOrEmpty(campaignHash)) throw new ArgumentNullException("campaignHash");

            var action = new EmailCampaignStatisticsAction(Login, ApiHash, campaignHash);
            var response = invoker.CreateWebRequest<EmailCampaignStatisticsAction, EmailCampaignStatisticsResponse>(action);
            if (response.Status != ResponseStatus.Success) throw new EmailCampaignApiException("Unable to get email campaign statistics", response);

            return response.Statistics;
        }

        /// <summary>
        /// A server message matching the bad-hash text exactly becomes
        /// EmailCampaignBadHashException so callers can handle a removed campaign separately; any
        /// other wording, even slightly changed, falls through to the generic exception.
        /// </summary>
        public CampaignStatusInfo GetEmailCampaignStatus(string campaignHash)
        {
            if (string.IsNullOrEmpty(campaignHash)) throw new ArgumentNullException("campaignHash");

            var action = new CampaignStatusAction(Login, ApiHash, campaignHash);
            var response = invoker.CreateWebRequest<CampaignStatusAction, CampaignStatusResponse>(action);
            if (response.Status != ResponseStatus.Success) 
            {
                //It is possible that old campaign was removed.
                if (response.Message == "Bad campaign_id or campaign_hash.") throw new EmailCampaignBadHashException("Bad campaign_id or campaign_hash.", response);

                throw new EmailCampaignApiException("Unable to get email campaign status", response);
            }

            return response.CampaignStatusInfo;
        }

        /// <summary>
        /// Failure messages are tested in order: bad hash first, then the account-expired text from
        /// EmailCampaignAccountExpiredException.MESSAGE, then the generic exception.
        /// </summary>
        public Campaign GetCampaignInfo(string campaignHash)
        {
            if (string.IsNullOrEmpty(campaignHash)) throw new ArgumentNullException("campaignHash");

            var action = new CampaignInfoAction(Login, ApiHash, campaignHash);
            var response = invoker.CreateWebRequest<CampaignInfoAction, CampaignInfoResponse>(action);
            if (response.Status != ResponseStatus.Success)
            {
                //It is possible that old campaign was removed.
                if (response.Message == "Bad campaign_id or campaign_hash.")
                {
                    throw new EmailCampaignBadHashException("Bad campaign_id or campaign_hash.", response);
                }

                // Exact string match against the exception's own constant, so the two stay in step
                // without a second copy of the text.
                if (response.Message == EmailCampaignAccountExpiredException.MESSAGE)
                {
                    throw new EmailCampaignAccountExpiredException(response);
                }


                throw new EmailCampaignApiException("Unable to get email campaign info", response);
            }

            return response.Campaign;
        }

        /// <summary>
        /// Looks up by numeric id with a null hash; unlike the hash overload it has no
        /// expired-account branch, so an expired account surfaces as the generic
        /// EmailCampaignApiException.
        /// </summary>
        public Campaign GetCampaignInfo(int campaignId)
        {
            var action = new CampaignInfoAction(Login, ApiHash, null, campaignId);
            var response = invoker.CreateWebRequest<CampaignInfoAction, CampaignInfoResponse>(action);
            if (response.Status != ResponseStatus.Success)
            {
                //It is possible that old campaign was removed.
                if (response.Message == "Bad campaign_id or campaign_hash.") throw new EmailCampaignBadHashException("Bad campaign_id or campaign_hash.", response);

                throw new EmailCampaignApiException("Unable to get email campaign info", response);
            }

            return response.Campaign;
        }

        /// <summary>
        /// Only the hash is validated; any non-success status from the start request throws.
        /// </summary>
        public void StartEmailCampaign(string campaignHash)
        {
            if (string.IsNullOrEmpty(campaignHash)) throw new ArgumentNullException("campaignHash");

            var startCampaignAction = new StartCampaignAction(Login, ApiHash, campaignHash);
            var response = invoker.CreateWebRequest<StartCampaignAction, Response>(startCampaignAction);

            if (response.Status != ResponseStatus.Success) throw new EmailCampaignApiException("Unable to start email campaign", response);
        }

        /// <summary>
        /// Failure is logged as a warning instead of thrown, so deleting a list that is already
        /// gone does not abort DeleteContactLists.
        /// </summary>
        private void DeleteContactList(int contactListId)
        {
            var deleteContactListAction = new DeleteContactListAction(Login, ApiHash, contactListId);
            var response = invoker.CreateWebRequest<DeleteContactListAction, Response>(deleteContactListAction);
            if (response.Status != ResponseStatus.Success) Logger.LogWarning($"Contact list '{contactListId}' not deleted. Probably was deleted before. {response}");
        }

        /// <summary>
        /// Returns the response without checking its status; each caller decides whether failure
        /// means false or an exception.
        /// </summary>
        private CampaignInfoResponse GetEmailCampaign(string campaignHash)
        {
            var action = new GetCampaignAction(Login, ApiHash, campaignHash);
            return invoker.CreateWebRequest<GetCampaignAction, CampaignInfoResponse>(action);
        }
    }
}
