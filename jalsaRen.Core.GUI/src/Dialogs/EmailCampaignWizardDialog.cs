/*
 * Hosts a web-based email campaign wizard in a WebView2 dialog. It signs the user in by putting a
 * login and an API token into cookies for the wizard's host, and renews that token from a
 * one-second timer. Page script calls back through BoundObject, which runs work on the dialog's
 * thread either to record a finished campaign or to go to a shopping page and come back. When a
 * campaign is finished, its status is fetched from the campaign service and written to the
 * matching Marketing item, which is then saved by a remote command. Closing takes two steps: the
 * first close request goes to the wizard URL plus a close parameter and is cancelled, and the
 * dialog closes only once OnSourceChanged sees that address or the session has expired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DevExpress.Xpo;

using jalsaRen.Core.Api.Emailkampanecz;
using jalsaRen.Core.Api.Emailkampanecz.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;
using jalsaRen.Resources;


namespace jalsaRen.Core.GUI.Dialogs {

  public class EmailCampaignWizardDialog : WebView2DialogBase {

    #region fields

    /// <summary>
    /// Exposed to page script as HostObject; its public methods are the calls the wizard page makes
    /// into the dialog.
    /// </summary>
    private readonly BoundObject boundObject;
    /// <summary>
    /// When null, OnCampaignSent reads the campaign id from the current wizard address instead.
    /// </summary>
    private readonly int? campaignId;
    private readonly IUserLicenseLocalItemStore itemStore;
    private string login;
    private string apiHash;
    /// <summary>
    /// Token and expiry are filled by LoginUser; timer_Tick compares tokenExpiration with the local
    /// clock to decide when to renew.
    /// </summary>
    private string token;
    private DateTime tokenExpiration;
    /// <summary>
    /// Wizard URL with CLOSE_PARAMETER appended; navigating here is how a close request reaches the
    /// page.
    /// </summary>
    private readonly string closeUrl;
    /// <summary>
    /// Scheme and authority of the wizard URL, used only to pick the host the session cookies are
    /// set for.
    /// </summary>
    private readonly string baseUrl;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Timer timer;

    #endregion


    #region constructors

    [SuppressMessage("ReSharper", "UnusedParameter.Local")]
    public EmailCampaignWizardDialog() : base(true) {
      InitializeComponent();
    }

    public EmailCampaignWizardDialog(IUserLicenseLocalItemStore itemStore, string url,
                                     string login, string apiHash, int? campaignId = null) : this() {

      //Sanity check
      if (itemStore == null) {
        throw new ArgumentNullException("itemStore");
      }
      if (string.IsNullOrEmpty(url)) {
        throw new ArgumentNullException("url");
      }
      if (string.IsNullOrEmpty(login)) {
        throw new ArgumentNullException("login");
      }
      if (string.IsNullOrEmpty(apiHash)) {
        throw new ArgumentNullException("apiHash");
      }
      // A query string is refused because closeUrl is built by appending CLOSE_PARAMETER, which
      // begins with its own question mark.
      if (url.Contains("?")) {
        throw new ArgumentException("URL should not contain question mark", "url");
      }

      this.itemStore = itemStore;

      Uri myUri = new Uri(url);
      // Keeps the scheme, host and any non-default port, and drops the path.
      baseUrl = myUri.GetComponents(UriComponents.SchemeAndServer, UriFormat.Unescaped);

      this.closeUrl = url + CLOSE_PARAMETER;
      this.campaignId = campaignId;
      this.login = login;
      this.apiHash = apiHash;

      boundObject = new BoundObject(this);
      // Setting Source starts loading the page; sign-in happens separately once CoreWebView2 is
      // ready.
      WebView2.Source = new Uri(url);
    }

    #endregion


    #region static methods

    /// <summary>
    /// Reads the campaign account and API hash from the store's global settings and passes on the
    /// connector's Login and ApiHash; the constructor throws if either is empty.
    /// </summary>
    public static EmailCampaignWizardDialog CreateDialog(IUserLicenseLocalItemStore itemStore, string url, int? campaignId = null) {
      GlobalSettingsManager settings = new GlobalSettingsManager(itemStore);
      EmailCampaignConnector connector = new EmailCampaignConnector(settings.EmailCampaignAccount, settings.ApiEmailCampaignHash);
      return new EmailCampaignWizardDialog(itemStore, url, connector.Login, connector.ApiHash, campaignId);
    }

    #endregion


    #region methods

    /// <summary>
    /// Gets a fresh token, sending the browser's user agent, and stores it with its expiry, then
    /// rewrites both cookies. It needs CoreWebView2, so it first runs after initialisation
    /// completes.
    /// </summary>
    private void LoginUser() {
      EmailCampaignConnector.GetApiToken(login, apiHash, WebView2.CoreWebView2.Settings.UserAgent, out token,
        out tokenExpiration);
      SetSessionCookie(baseUrl, login, token);
    }

    /// <summary>
    /// The notification is shown first, even when no id can be found and the method returns early.
    /// </summary>
    private void OnCampaignSent() {
      RemoteObjectCaller.ShowNotification(ResourceManager.GetResourceString("ProcessingEmailCampaignBalloonMessage"), NotifyInfoFlags.Info);

      GlobalSettingsManager settings = new GlobalSettingsManager(itemStore);
      EmailCampaignConnector connector = new EmailCampaignConnector(settings.EmailCampaignAccount, settings.ApiEmailCampaignHash);
      // Without a campaign id, the id is taken from the current wizard address.
      int id;
      if (campaignId.HasValue) {
        id = campaignId.Value;
      }
      else {
        // If the address does not match or its id does not parse, there is no campaign to update,
        // so the method returns.
        Match match = _ekUrlRegEx.Match(WebView2.Source.AbsoluteUri);
        if (!match.Success || !int.TryParse(match.Groups["id"].Value, out id)) {
          return;
        }
      }
      // The numeric id is used only to get the hash; the hash then keys the status request, the
      // info request and the item search.
      string campaignHash = connector.GetCampaignInfo(id).CampaignHash;
      CampaignStatusInfo campaignStatusInfo = connector.GetEmailCampaignStatus(campaignHash);
      Campaign campaignInfo = connector.GetCampaignInfo(campaignHash);

      //find item to update its workflow
      DbQueryParameter[] parameters = { new DbQueryParameter("@EmailCampaignHash", campaignHash) };
      // SingleOrDefault gives null when no Marketing item has this hash, which leads to the
      // exception below, and it throws if more than one item has it.
      ItemIdentificator foundItem = (ItemIdentificator)((IEnumerable<OutlookItem>)itemStore.SearchItems("EmailCampaignHash = @EmailCampaignHash",
                                                        "Marketing", parameters)).SingleOrDefault();

      Guid? itemId = foundItem?.ItemGuid;

      if (!itemId.HasValue) {
        throw new InvalidOperationException("Unable to find marketing item with hash '" + campaignHash + "'");
      }

      WorkflowBusinessObject item = BusinessObjectsFactory.Load(itemId.Value, "Marketing", itemStore) as WorkflowBusinessObject;
      if (item == null) {
        throw new InvalidOperationException(string.Format("Unable to find marketing item with Guid '{0}'", itemId));
      }

      // The item is saved by the remote command only when the status setter returns true.
      if (SetEmailCampaignStatus(item, itemStore, campaignInfo, campaignStatusInfo)) {
        Hashtable parametersEx = new Hashtable() { { "ItemId", itemId.Value } };
        RemoteObjectCaller.ExecuteCommand(RemoteCommands.ItemSave, parametersEx);
      }
    }

    private bool SetEmailCampaignStatus(WorkflowBusinessObject marketingItem, IUserLicenseLocalItemStore itemStore, Campaign campaignInfo, CampaignStatusInfo campaignStatusInfo) {
      PermissionsManager permissions = PermissionsManager.Create(itemStore);
      EmailCampaignWorkflowStatusSaverBase saver = new EmailCampaignWorkflowStatusSaverBase(marketingItem, itemStore, permissions);
      return saver.SetEmailCampaignStatus(campaignInfo, campaignStatusInfo);
    }

    /// <summary>
    /// Replaces the page with a plain message whose title equals NO_TITLE, so UpdateTitle shows
    /// just the dialog caption.
    /// </summary>
    private void OnSessionExpired() {
      WebView2.NavigateToString("<html><head><title>-</title><meta charset=\"utf-8\"></head><body><h2>" +
                                 ResourceManager.GetResourceString("ProfessionalEmailCampaignSessionExpired") +
                                 "</h2></body></html>");
      // With closeAllowed set, the next close goes straight through instead of first navigating to
      // closeUrl.
      closeAllowed = true;
    }

    protected override Icon GetWindowIcon() {
      return ResourceManager.Instance.GetIcon("Marketing");
    }

    #endregion


    #region IFrameDialogBase implementation

    /// <summary>
    /// Sign-in waits until now because LoginUser needs the user agent and cookie manager; the
    /// renewal timer starts only after the first token is set.
    /// </summary>
    protected override void OnCoreWebView2InitializationCompleted() {
      base.OnCoreWebView2InitializationCompleted();

      LoginUser();
      timer.Start();
    }

    protected override bool AllowWindowDrag => false;

    protected override object HostObject => boundObject;

    /// <summary>
    /// Both cookies are scoped to the host of baseUrl. They are HttpOnly, so page script cannot
    /// read them, and Secure, so they are sent only over HTTPS.
    /// </summary>
    private void SetSessionCookie(string baseUrl, string login, string token) {
      Uri myUri = new Uri(baseUrl);

      var loginCookie = WebView2.CoreWebView2.CookieManager.CreateCookie("dm_login", login, myUri.Host, null);
      loginCookie.IsHttpOnly = true;
      loginCookie.IsSecure = true;

      var tokenCookie = WebView2.CoreWebView2.CookieManager.CreateCookie("dm_token", token, myUri.Host, null);
      tokenCookie.IsHttpOnly = true;
      tokenCookie.IsSecure = true;

      WebView2.CoreWebView2.CookieManager.AddOrUpdateCookie(loginCookie);
      WebView2.CoreWebView2.CookieManager.AddOrUpdateCookie(tokenCookie);
    }

    /// <summary>
    /// Reaching the close address means the page has handled the close request, so the real close
    /// may go ahead; any address containing auth/login is treated as a lost session.
    /// </summary>
    protected override void OnSourceChanged(Microsoft.Web.WebView2.Core.CoreWebView2SourceChangedEventArgs args) {
      string address = WebView2.Source.AbsoluteUri;
      if (address.EndsWith(CLOSE_PARAMETER)) {
        closeAllowed = true;
        Close();
      }
      else if (address.Contains("auth/login")) {
        OnSessionExpired();
      }
    }

    #endregion


    #region binded object

    /// <summary>
    /// COM-visible with an auto-dual interface, so the page can call these public methods by name.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class BoundObject {
      #region fields

      private readonly EmailCampaignWizardDialog dialog;
      /// <summary>
      /// Wizard address from before the shopping detour; empty until GoToShoppingComponent runs.
      /// </summary>
      private string shoppingOriginatingUrl;

      #endregion


      #region constructors

      public BoundObject(EmailCampaignWizardDialog dialog) {
        if (dialog == null) {
          throw new ArgumentNullException("dialog");
        }
        this.dialog = dialog;
      }

      #endregion


      #region methods

      [SuppressMessage("ReSharper", "InconsistentNaming")]
      public void OnAfterCampaignFinished() {
        // Campaign handling touches the WebView2 and the store, so it is run on the dialog's
        // thread through SafeInvoke.
        dialog.SafeInvoke(new MethodInvoker(() => dialog.OnCampaignSent()));
      }

      [SuppressMessage("ReSharper", "InconsistentNaming")]
      public void GoToShoppingComponent() {
        // The return address is captured before the queued navigation, while Source still shows
        // the wizard page.
        shoppingOriginatingUrl = dialog.WebView2.Source.AbsoluteUri;
        dialog.BeginInvoke(new Action(() => {
          string url = AdminAppHelper.GetAdministrationPortalUrlOnEkProductOffer(dialog);
          // With no shopping URL, the user is sent straight back to the saved wizard address.
          if (string.IsNullOrEmpty(url)) {
            Logger.LogError("Unable to navigate the user from EmailKampane.cz wizard to our shopping url. No url determined.");
            ReturnFromShopping();
          }
          else {
            dialog.WebView2.CoreWebView2.Navigate(url);
          }
        }));
      }

      [SuppressMessage("ReSharper", "InconsistentNaming")]
      public void OnShoppingCartEmpty() {
        ReturnFromShopping();
      }

      [SuppressMessage("ReSharper", "InconsistentNaming")]
      public void OnShoppingLeft() {
        ReturnFromShopping();
      }

      [SuppressMessage("ReSharper", "InconsistentNaming")]
      public void OnShoppingDone() {
        ReturnFromShopping();
      }

      /// <summary>
      /// Shared by all three shopping exits; it does nothing if no detour was started.
      /// </summary>
      private void ReturnFromShopping() {
        if (string.IsNullOrEmpty(shoppingOriginatingUrl)) {
          return;
        }
        dialog.WebView2.CoreWebView2.Navigate(shoppingOriginatingUrl);
      }

      #endregion
    }
    #endregion


    #region overrides

    /// <summary>
    /// For example, a page title Design gives the caption followed by " - Design"; an empty title
    /// or "-" leaves the caption alone.
    /// </summary>
    protected override void UpdateTitle(string title) {
      string fixedTitle = ResourceManager.GetResourceString("ProfessionalEmailCampaign");
      if (!string.IsNullOrEmpty(title) && title != NO_TITLE) {
        fixedTitle += " - " + title;
      }
      base.UpdateTitle(fixedTitle);
    }

    private void EmailCampaignWizardDialog_FormClosing(object sender, FormClosingEventArgs e) {
      // On the first request, navigate to closeUrl and cancel; OnSourceChanged then sees the close
      // address and calls Close again with closeAllowed set.
      if (closeAllowed) return;
      //try to close gracefully, not just close web browser component, can hang without sending data from it, use iframe_closed event
      WebView2.CoreWebView2.Navigate(closeUrl);
      e.Cancel = true;
    }

    protected override void Dispose(bool disposing) {
      // components owns the renewal timer, so disposing it also disposes the timer.
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region fields

    private const string CLOSE_PARAMETER = "?close=1";
    /// <summary>
    /// Set when the close address is reached or the session has expired; until then FormClosing
    /// cancels and redirects.
    /// </summary>
    private bool closeAllowed;
    /// <summary>
    /// Page title treated as no title; it is also the title of the session-expired page.
    /// </summary>
    private const string NO_TITLE = "-";

    #endregion

    #region regex

    /// <summary>
    /// Matches the app address followed by a two-letter language, an action, a step and a numeric
    /// id; for example, a tail of cs/edit/send/42 gives id 42.
    /// </summary>
    private static readonly Regex _ekUrlRegEx = new Regex(
      "(" + EmailCampaignConnector.EMAIL_CAMPAIGN_APP_ADDRESS + @")(?<lang>[a-z]{2})/(?<action>[a-z]+)/(?<step>[a-z]+)/(?<id>[0-9]+)");
    #endregion

    private void timer_Tick(object sender, System.EventArgs e) {

      // Runs each second and signs in again once fewer than five minutes remain: 4.5 minutes left
      // is under 5, so LoginUser runs, and an already expired token gives a negative value and
      // also renews.
      if ((this.tokenExpiration - DateTime.Now).TotalMinutes < 5) {
        this.LoginUser();
      }

    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.timer = new System.Windows.Forms.Timer(this.components);
      this.SuspendLayout();

      this.timer.Interval = 1000;
      this.timer.Tick += new System.EventHandler(this.timer_Tick);

      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1200, 960);
      this.IconOptions.ShowIcon = true;
      this.Name = "EmailCampaignWizardDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "EmailCampaignIFrameDialog";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EmailCampaignWizardDialog_FormClosing);

      this.ResumeLayout(false);
    }
  }
}
