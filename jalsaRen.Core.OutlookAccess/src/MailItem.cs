namespace jalsaRen.Core.OutlookAccess
{
  using jalsaRen.Core.Data;
  using jalsaRen.Core.Data.Helpers;
  using jalsaRen.Core.Enums;
  using jalsaRen.Core.Extensions;
  using jalsaRen.Core.Interfaces;
  using jalsaRen.Core.OutlookAccess.Exceptions;
  using jalsaRen.Core.OutlookAccess.Extensions;
  using jalsaRen.Core.OutlookAccess.Folders;
  using global::Redemption;
  using Microsoft.Office.Interop.Outlook;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using _OlSaveAsType = Microsoft.Office.Interop.Outlook.OlSaveAsType;

  /// <summary>
  ///   Provides access to Mail item
  /// </summary>
  public class MailItem : ItemBase, Interfaces.IMailItem
  {
    #region MSG fields constants

    private const int PT_BOOLEAN = 0x000B;

    /// <summary>
    /// PtypString8 property type
    /// </summary>
    private const int PT_STRING8 = 0x001E;

    /// <summary>
    /// PS_INTERNET_HEADERS property set
    /// </summary>
    private const string PS_INTERNET_HEADERS = "{00020386-0000-0000-C000-000000000046}";

    /// <summary>
    /// PSETID_Common property set
    /// </summary>
    private const string PSETID_COMMON = "{00062008-0000-0000-C000-000000000046}";

    /// <summary>
    /// PidTagTransportMessageHeaders constant
    /// </summary>
    public const int PR_TRANSPORT_MESSAGE_HEADERS = 0x7D001E;

    /// <summary>
    /// PidTagInternetMessageId constant
    /// </summary>
    public const int PR_INTERNET_MESSAGE_ID = 0x1035001E;

    /// <summary>
    /// PtypBoolean
    /// </summary>
    public const int USE_TNEF = 0x8582;

    /// <summary>
    /// integer defining task version
    /// </summary>
    public const int TASK_VERSION = 0x8112;

    /// <summary>
    /// boolean defining thta one actuall update is running
    /// </summary>
    public const int TASK_UPDATES = 0x811B;

    /// <summary>
    /// boolean - completed no matter what done inside outlook
    /// </summary>
    public const int TASK_STATUS_ON_COMPLETE = 0x8119;

    /// <summary>
    /// header that defines that this message is sent by CRM and contains user a mail
    /// </summary>
    public const string JALSAREN_TRACK_SMTP_HEADER = "X-jalsaRen-CRM";

    /// <summary>
    /// header that defines that this message is sent by CRM and contains item guid
    /// </summary>
    public const string JALSAREN_GUID_SMTP_HEADER = "X-jalsaRen-CRM-GUID";

    #endregion

    #region Hash cache

    private static readonly Dictionary<string, string> _hashesCache = new Dictionary<string, string>();

    #endregion

    #region Private Members

    private SafeMailItem safeMailItem;
    private readonly Microsoft.Office.Interop.Outlook.MailItem m_oMailItem;

    #endregion

    #region Constructors

    internal MailItem(Interfaces.IOutlookApplication application, Microsoft.Office.Interop.Outlook.MailItem oMailItem, bool isFromInspector)
      : base(application, typeof(_MailItem), isFromInspector)
    {
      m_oMailItem = oMailItem;
    }

    #endregion

    #region Item Base Implementation

    /// <summary>
    /// Sensitivity of the email item
    /// </summary>
    public override OlSensitivity Sensitivity
    {
      get { return ((_MailItem)m_oMailItem).Sensitivity; }
    }

    /// <summary>
    ///   Event called when user wants to save the mail item
    /// </summary>
    /// <param name="Cancel">
    ///   True if user wants to cancel the event; otherwise false.
    /// </param>
    protected override void OnWrite(ref bool Cancel)
    {
      /* this has to be here for the base to work so the ChangedEvent works */
    }

    /// <summary>
    ///   Destructor
    /// </summary>
    ~MailItem()
    {
      Dispose(false);
    }

    /// <summary>
    ///   Returns OlDefaultFolders.olFolderInbox
    /// </summary>
    public override OlDefaultFolders DefaultFolder
    {
      get { return OlDefaultFolders.olFolderInbox; }
    }

    /// <summary>
    ///   Open this object in its associated user interface.
    /// </summary>
    /// <param name="modal">
    ///   If true, display the new inspector window in the modal state.
    ///   If false, or omitted, display the window in the default state.
    /// </param>
    public override void Display(bool modal)
    {
      m_oMailItem.Display(modal);
    }

    /// <summary>
    ///   Gets the body
    /// </summary>
    public string Body
    {
      get
      {
        var body = m_oMailItem.Body;
        if (body == null)
        {
          return null;
        }
        return (body
          .NormalizeMultipleBlankLines()
          ?.Trim());
      }
    }

    /// <summary>
    ///   Gets the string to use in the File As field
    /// </summary>
    public override string FileAs
    {
      get { return m_oMailItem.Subject; }
    }

    /// <summary>
    ///   Gets the sender's name
    /// </summary>
    public string SenderName
    {
      get
      {
        return SafeMailItem.SenderName;
      }
    }

    public bool UseTnef
    {
      get
      {
        // Named-property IDs come back without a type. OR-ing in PT_BOOLEAN produces a full
        // property tag that Fields can index. The string headers use PT_STRING8 the same way.
        var fieldId = SafeMailItem.GetIDsFromNames(PSETID_COMMON, USE_TNEF);
        fieldId |= PT_BOOLEAN;

        var useTnef = SafeMailItem.Fields[fieldId];
        return Convert.ToBoolean(useTnef);
      }
      set
      {
        var fieldId = SafeMailItem.GetIDsFromNames(PSETID_COMMON, USE_TNEF);
        fieldId |= PT_BOOLEAN;

        SafeMailItem.Fields[fieldId] = value;
      }
    }

    protected override object OutlookObject
    {
      get { return m_oMailItem; }
    }

    #endregion

    #region IMailItem Implementation

    /// <summary>
    ///   Gets or sets the importance of the mail item.
    /// </summary>
    public override Importance Importance
    {
      get
      {
        return (Importance)m_oMailItem.Importance;
      }
      set
      {
        m_oMailItem.Importance = (OlImportance)value;
      }
    }

    /// <summary>
    ///   Gets the EntryID of MailItem object.
    /// </summary>
    public override string EntryID
    {
      get { return m_oMailItem.EntryID; }
    }

    /// <summary>
    ///   Assignable icon to associate with the message. Read/write.
    /// </summary>
    public OlFlagIcon FlagIcon
    {
      get { return m_oMailItem.FlagIcon; }
      set { m_oMailItem.FlagIcon = value; }
    }

    /// <summary>
    ///   A flag indicating status of this mail item. Read/write.
    /// </summary>
    public OlFlagStatus FlagStatus
    {
      get { return m_oMailItem.FlagStatus; }
      set { m_oMailItem.FlagStatus = value; }
    }

    /// <summary>
    ///   Returns a folder object representing the folder containing the mail item
    /// </summary>
    /// <returns>
    ///   A low level Outlook object representing the folder containing the mail item.
    /// </returns>
    public override FolderBase GetParentFolder()
    {
      if (m_oMailItem.Parent == null)
      {
        return null;
      }
      return Folders.FolderWrapperFactory.GetFolder(this.OutlookApplication, m_oMailItem.Parent as Microsoft.Office.Interop.Outlook.MAPIFolder);
    }

    /// <summary>
    ///   Save the mail item.
    /// </summary>
    protected override void OnSave()
    {
      m_oMailItem.Save();
    }

    /// <summary>
    ///   Close the mail item.
    /// </summary>
    public override void Close(OlInspectorClose saveMode)
    {
      m_oMailItem.Close(saveMode);
    }

    /// <summary>
    ///   Delete the mail item
    /// </summary>
    public override void Remove()
    {
      m_oMailItem.Delete();
    }

    /// <summary>
    ///   Save the mail item into the new location.
    /// </summary>
    /// <param name="folder">A low level Outlook object representing the folder into the email is to be moved.</param>
    public override void Move(FolderBase folder)
    {
      m_oMailItem.Move(folder.MAPIFolder);
    }

    /// <summary>
    ///   Mark the e-mail as Read and Sent message receipt as defined by parameter
    /// </summary>
    /// <param name="suppressReceipt">
    ///   False for auto MS Outlook logic
    ///   True to block MS Outlook sending message receipt
    /// </param>
    public void MarkRead(bool suppressReceipt)
    {
      RDOMail outlookItem = null;
      try
      {
        outlookItem = this.GetRdoItem();
        if (outlookItem == null)
        {
          return;
        }
        outlookItem.MarkRead(suppressReceipt);
      }
      finally
      {
        InteropUtils.ReleaseComObject(outlookItem);
      }
    }

    /// <summary>
    ///   Send Mail to its recipients
    /// </summary>
    /// <exception cref="System.Exception">If this mail item doesn't contains any recipients.</exception>
    public void Send()
    {
      SafeMailItem.Send();
    }

    /// <summary>
    ///   Gets reply item
    /// </summary>
    /// <returns>Instance of <see cref = "MailItem"/></returns>
    public MailItem Reply()
    {
      return new MailItem(this.OutlookApplication, m_oMailItem.Reply(), false);
    }

    /// <summary>
    ///   Gets reply item to all users affected by this mial item
    /// </summary>
    /// <returns>Instance of <see cref = "MailItem"/></returns>
    public MailItem ReplyAll()
    {
      return new MailItem(this.OutlookApplication, m_oMailItem.ReplyAll(), false);
    }

    /// <summary>
    ///   Gets forward item
    /// </summary>
    /// <returns>Instance of <see cref = "MailItem"/></returns>
    public MailItem Forward()
    {
      return new MailItem(this.OutlookApplication, m_oMailItem.Forward(), false);
    }

    /// <summary>
    ///   Estimates or counts the number of attachment in the mail item
    /// </summary>
    public int AttachmentsCount
    {
      get
      {
        // Counting builds and wraps every visible attachment, so each call costs a full
        // enumeration.
        return GetAttachments().Count();
      }
    }

    /// <summary>
    ///   Enumerates attachments which belongs to this mail item
    /// </summary>
    public Attachment[] GetAttachments()
    {
      var attachments = new List<Attachment>();
      Attachments outlookAttachments = null;
      try
      {
        outlookAttachments = m_oMailItem.Attachments;
        // Outlook collections are 1-based.
        for (int i = 1; i <= outlookAttachments.Count; ++i)
        {
          var attachment = outlookAttachments[i];
          var rdoAttachment = (RDOAttachment)OutlookApplication.GetRdoObjectFromOutlookObject(attachment);
          try
          {
            // Hidden attachments, such as inline items, are left out of the result and their COM
            // objects are released at once. Visible ones are handed to the Attachment wrapper
            // without being released here.
            if (!rdoAttachment.Hidden)
            {
              attachments.Add(new Attachment(attachment));
            }
            else
            {
              InteropUtils.ReleaseComObject(attachment);
            }
          }
          finally
          {
            InteropUtils.ReleaseComObject(rdoAttachment);
          }
        }
        return attachments.ToArray();
      }
      finally
      {
        InteropUtils.ReleaseComObject(outlookAttachments);
      }
    }

    /// <summary>
    ///   Adds new attachment into the mail item from the given path
    /// </summary>
    /// <param name="path">
    ///   The path to the file.
    /// </param>
    public void AddAttachment(string path)
    {
      var attachments = m_oMailItem.Attachments;
      try
      {
        attachments.Add(path);
      }
      finally
      {
        InteropUtils.ReleaseComObject(attachments);
      }
    }

    public void SaveAs(string path)
    {
      this.m_oMailItem.SaveAs(path, _OlSaveAsType.olMSGUnicode);
    }

    #endregion

    #region IMailItem Members

    /// <summary>
    ///   Gets or sets message headers in Smtp form (multilined "header: value")
    /// </summary>
    /// <returns>Headers concatenated into one string</returns>
    public string SmtpHeaders
    {
      get
      {
        return (string)SafeMailItem.Fields[PR_TRANSPORT_MESSAGE_HEADERS];
      }
      set
      {
        SafeMailItem.Fields[PR_TRANSPORT_MESSAGE_HEADERS] = value;
      }
    }

    public string InReplyTo
    {
      get
      {
        return GetSingleMessageHeader("In-Reply-To");
      }
    }

    public string References
    {
      get
      {
        return GetSingleMessageHeader("References");
      }
    }

    public string ConversationIndex
    {
      get
      {
        var conversationIndex = m_oMailItem.ConversationIndex;
        if (string.IsNullOrEmpty(conversationIndex))
        {
          return conversationIndex;
        }
        //The issue of "To many items" thrown in the machine which is having conversation index more than 512 characters. 
        //Protocol specifications to restrict conversation index length to maximum 512 characters whereas COM and MAPI specification do not have any restriction on this.
        if (conversationIndex.Length > 896)
        {
          return null;
        }

        return conversationIndex;
      }
    }

    public string Bcc
    {
      get
      {
        return m_oMailItem.BCC;
      }
    }

    public void AddEmailToBcc(string address, string email)
    {
      Recipients recipients = null;
      try
      {
        // check uf the recepient already exists
        String[] currentBccs = GetRecipientsAddressItems(RecipientType.BCC).Select(x => x.SmtpAddress).ToArray();
        if (currentBccs != null && !currentBccs.IsEmpty())
        {
          foreach (string currentBcc in currentBccs)
            if (currentBcc.Equals(email, StringComparison.InvariantCultureIgnoreCase))
              return;
        }


        recipients = m_oMailItem.Recipients;
        Recipient newRecipient = recipients.Add(address);
        // The type must be set before Resolve so that the new recipient is stored as Bcc.
        newRecipient.Type = (int)OlMailRecipientType.olBCC;
        newRecipient.Resolve();
        this.IsChanged = true;
      }
      finally
      {
        InteropUtils.ReleaseComObject(recipients);
      }
    }

    /// <summary>
    /// Returns a message header value parsed or null
    /// 
    /// The header must be alone on line, value must start with "&lt;" and end with "&gt;"
    /// </summary>
    private string GetSingleMessageHeader(string name)
    {
      string smtpHeaders = SmtpHeaders;
      if (string.IsNullOrEmpty(smtpHeaders))
        return null;
      // quick test for common case
      int headerHeaderPosition = smtpHeaders.IndexOf(name + ": ", StringComparison.InvariantCulture);
      if (headerHeaderPosition == -1)
        return null;
      // A header with no angle-bracketed value after it yields null.
      int valueStart = smtpHeaders.IndexOf('<', headerHeaderPosition);
      if (valueStart == -1)
      {
        return null;
      }
      int valueEnd = smtpHeaders.IndexOf('>', valueStart);
      if (valueEnd == -1)
      {
        return null;
      }
      return smtpHeaders.Substring(valueStart + 1, valueEnd - (valueStart + 1));
    }

    public IEnumerable<string> GetReferences()
    {
      string smtpHeaders = SmtpHeaders;
      if (!string.IsNullOrEmpty(smtpHeaders))
      {
        const string referencesHeaderName = "References: ";
        // Everything after the first "References: " is handed to the parser, including any headers
        // that follow it.
        var headerPosition = smtpHeaders.IndexOf(referencesHeaderName, StringComparison.InvariantCulture);
        if (headerPosition != -1)
          return EmailsHelper.ParseMailReferences(smtpHeaders.Substring(headerPosition + referencesHeaderName.Length));
      }
      return null;
    }

    /// <summary>
    /// Gets or sets message-id header with &lt; and &gt; strip off.
    /// </summary>
    public string MessageId
    {
      get
      {
        var msMessageId = (string)SafeMailItem.Fields[PR_INTERNET_MESSAGE_ID];
        if (string.IsNullOrEmpty(msMessageId))
        {
          return null;
        }
        // Only the outer angle brackets are stripped. The setter adds them back, so callers pass
        // the bare id.
        return msMessageId.TrimStart(new[] { '<' }).TrimEnd(new[] { '>' });
      }
      set
      {
        SafeMailItem.Fields[PR_INTERNET_MESSAGE_ID] = "<" + value + ">";
      }
    }

    /// <summary>
    ///   Add tracking headers or message id to the mail item
    /// </summary>
    public void AddSmtpHeader()
    {
      // Exchange Online stores get neither tracking headers nor a message id, and the item is not
      // saved.
      if (IsStoreInExchangeOnlineMode())
      {
        return;
      }
      if (this.IsStoreInExchangeMode())
      {
        string currentUserStmtpAddress = OutlookApplication.CurrentUserSmtpAddress;
        if (string.IsNullOrEmpty(currentUserStmtpAddress))
        {
          return;
        }
        this.SetCustomHeaderValue(JALSAREN_TRACK_SMTP_HEADER, currentUserStmtpAddress);
        this.SetCustomHeaderValue(JALSAREN_GUID_SMTP_HEADER, this.BillingInformation);

        // This assignment replaces the whole transport-headers property with a single line.
        // IsCurrentUserIsInTransSmtpHeader later searches for exactly this text.
        this.SmtpHeaders = "X-jalsaRen-CRM: " + OutlookApplication.CurrentUserSmtpAddress;
      }
      else
      {
        //message-id would be reset after send though

        var itemGuid = ItemGuid;
        // Without an item GUID no unique message id can be built, so the method returns before the
        // save below.
        if (itemGuid == null)
        {
          //message id cannot be generated
          return;
        }

        var messageIdFiledId = SafeMailItem.GetIDsFromNames(PS_INTERNET_HEADERS, "Message-ID");
        messageIdFiledId |= PT_STRING8;

        // Dashes in the GUID are turned into dots. For example 1a2b-3c becomes <1a2b.3c@domain>,
        // where the domain part comes from application settings.
        string messageId = "<" + ItemGuid.ToString().Replace('-', '.') + "@" + ApplicationSettings.MessageIdDomainPart + ">"; 

        //visible in outlook in view Actions->View source
        SafeMailItem.Fields[PR_INTERNET_MESSAGE_ID] = messageId;

        //visible as "Message-ID" property in CDO 
        //primarily this is required to ensure in reply Message-ID header is currect
        SafeMailItem.Fields[messageIdFiledId] = messageId;
      }

      // Save the changes

      this.m_oMailItem.Subject = this.m_oMailItem.Subject;
      m_oMailItem.Save();
    }

    private void SetCustomHeaderValue(string headerName, object value)
    {
      var fieldId = SafeMailItem.GetIDsFromNames(PS_INTERNET_HEADERS, headerName);
      fieldId |= PT_STRING8;

      SafeMailItem.Fields[fieldId] = value;
    }

    public object GetCustomHeaderValue(string headerName)
    {
      if (string.IsNullOrEmpty(headerName))
      {
        throw new ArgumentNullException("headerName");
      }

      var fieldId = SafeMailItem.GetIDsFromNames(PS_INTERNET_HEADERS, headerName);
      fieldId |= PT_STRING8;

      return SafeMailItem.Fields[fieldId];
    }

    #endregion

    #region IMailItem Members

    public DateTime CreationTime
    {
      get { return m_oMailItem.CreationTime; }
    }

    /// <summary>
    ///   Gets or sets the subject of the mail
    /// </summary>
    public string Subject
    {
      get { return m_oMailItem.Subject; }
      set { m_oMailItem.Subject = value; }
    }

    /// <summary>
    ///   True if the Outlook item has not been opened before
    /// </summary>
    public bool UnRead
    {
      get { return m_oMailItem.UnRead; }
      set
      {
        m_oMailItem.UnRead = value;
        this.IsChanged = true;
      }
    }

    public DateTime SentOn
    {
      get { return m_oMailItem.SentOn; }
    }

    public bool Sent
    {
      get { return m_oMailItem.Sent; }
    }

    //returns: true if item is not saved already
    public bool IsNew
    {
      // An item counts as new only when it has no EntryID and has not been sent.
      get { return m_oMailItem.EntryID == null && !m_oMailItem.Sent; }
    }

    #endregion

    #region IMail Members

    /// <summary>
    /// Returns emails to track according to mail direction
    /// </summary>
    public string[] GetEmailAddressForTracking(ILocalItemStore itemStore, MailDirection mailDirection)
    {
      var addressList = new List<string>();
      // Direction values other than Outgoing collect recipients, and values other than Incoming
      // collect the sender. So a direction that is neither collects both.
      if (mailDirection != MailDirection.Outgoing)
      {
        addressList.AddRange(this.GetRecipientsEmailAddresses(RecipientType.To));
        var generalSettingsManager = new GlobalSettingsManager(itemStore, null);
        if (!generalSettingsManager.TrackToAddressesOnly)
        {
          addressList.AddRange(this.GetRecipientsEmailAddresses(RecipientType.CC));
          addressList.AddRange(this.GetRecipientsEmailAddresses(RecipientType.BCC));
        }
      }
      if (mailDirection != MailDirection.Incoming)
      {
        string senderAddress = this.SenderEmailAddress;
        if (!string.IsNullOrEmpty(senderAddress))
        {
          addressList.Add(senderAddress);
        }
      }
      // Distinct compares case-sensitively, so the same address in different case appears twice.
      return addressList.Distinct().ToArray();
    }

    /// <summary>
    ///   Get and set email or string of email delimited by ';'
    /// </summary>
    public string To
    {
      get { return m_oMailItem.To; }
      set { m_oMailItem.To = value; }
    }

    public string ToAddresses
    {
      get { return EmailsHelper.JoinEmailRecipientsAddresses(GetRecipientsEmailAddresses(RecipientType.To)); }
    }

    public string CcAddresses
    {
      get { return EmailsHelper.JoinEmailRecipientsAddresses(GetRecipientsEmailAddresses(RecipientType.CC)); }
    }

    public string BccAddresses
    {
      get { return EmailsHelper.JoinEmailRecipientsAddresses(GetRecipientsEmailAddresses(RecipientType.BCC)); }
    }

    public string[] GetRecipientsEmailAddresses(RecipientType recipientType = RecipientType.All)
    {
      return GetRecipientsAddressItems(recipientType).Select(x => x.SmtpAddress).ToArray();
    }

    /// <summary>
    ///   Gets the address of the sender of the mail in EX or SMTP format
    /// </summary>
    public string SenderAddress
    {
      get { return SafeMailItem.SenderEmailAddress; }
    }

    /// <summary>
    ///   Gets the email address of the sender. Always gets the SMTP address
    /// </summary>
    public string SenderEmailAddress
    {
      get
      {
        var rdoItem = this.GetRdoItem();
        RDOAddressEntry sender = null;
        try
        {
          if (rdoItem == null)
          {
            return null;
          }
          sender = rdoItem.Sender;
          if (sender == null)
          {
            return null;
          }
          var result = OutlookApplication.ExchangeAddressTranslator.GetSmtpAddress(sender);
          // If the address translator yields nothing, the code falls back to the sender SMTP
          // address property and then to the sent-representing one, both read as Unicode strings.
          // The result is null if neither is set.
          if (!string.IsNullOrEmpty(result))
          {
            return result;
          }

          result = rdoItem.Fields["http://schemas.microsoft.com/mapi/proptag/0x5D02001F"] as String ?? rdoItem.Fields["http://schemas.microsoft.com/mapi/proptag/0x0065001F"] as String;
          return result;
        }
        finally
        {
          InteropUtils.ReleaseComObject(sender);
          InteropUtils.ReleaseComObject(rdoItem);
        }
      }
    }

    public override bool IsAutoSyncEnabled
    {
      get
      {
        return false;
      }
      set
      {
        // Mail items never auto-sync, and the setter always throws.
        throw new NotImplementedException("Cannot save AutoSync state into the Mail item");
      }
    }

    #endregion

    /// <summary>
    /// Outlook fields, which are not exposed through the standard outlook interfaces,
    /// but are available through the Redemption library, as so the safe interface
    /// </summary>
    public override bool TryReadSecuredProperty(string outlookFieldName, out object value)
    {
      return ReflectionHelper.GetPublicPropertyValue<object>(SafeMailItem, typeof(ISafeMailItem), outlookFieldName, out value);
    }

    public override bool SetSecuredProperty(string outlookFieldName, object propertyValue)
    {
      // Only RTFBody can be written. Any other name returns false and changes nothing.
      if (outlookFieldName == "RTFBody")
      {
        SafeMailItem.RTFBody = propertyValue as string;
        return true;
      }
      return false;
    }

    #region IItemBase Members

    /// <summary>
    ///   Billing Information is used primarily to establish item integration with jalsaRen and to identify item update statuses.
    /// </summary>
    public override string BillingInformation
    {
      get
      {
        // Non-GUID values are reported as null, so callers treat them the same as an empty field.
        if (String.IsNullOrEmpty(m_oMailItem.BillingInformation))
        {
          return null;
        }
        if (Utility.IsGuid(m_oMailItem.BillingInformation))
        {
          return m_oMailItem.BillingInformation;
        }
        else
        {
          return null;
        }
      }
      set
      {
        // The check is on the value already stored, not on the new one. An item whose current
        // value is not a GUID cannot be overwritten at all. Clearing or replacing a GUID is
        // allowed.
        if (!string.IsNullOrEmpty(m_oMailItem.BillingInformation) && !Utility.IsGuid(m_oMailItem.BillingInformation))
        {
          throw new BillingInformationNotGuidException(m_oMailItem.BillingInformation);
        }
        m_oMailItem.BillingInformation = value;
        this.IsChanged = true;
      }
    }

    public override string Categories
    {
      get 
      {
        return m_oMailItem.Categories;
      }
      protected set
      {
        //StreamAPI do not supports Segregation of Categories Property at Item Level
        if (this.IsStoreImap())
        {
          return;
        }

        // Writing the same value is skipped, so IsChanged is raised only on a real change.
        if (m_oMailItem.Categories == value)
        {
          return;
        }
        m_oMailItem.Categories = value;
        this.IsChanged = true;
      }
    }

    public override string FolderName
    {
      get { return "Emails"; }
    }

    public override bool CanImport(PermissionsManager permissionsManager)
    {
      if (!permissionsManager.CanCreateItemsInModule(this.FolderName))
      {
        return false;
      }

      // A null hash also covers unsent mail and a missing sender, so these are never imported.
      if (string.IsNullOrEmpty(this.Hash))
      {
        return false;
      }

      // An e-mail carrying a GUID in BillingInformation is still importable. It is rejected only
      // when either task named property is also present, i.e. not null.
      if (!string.IsNullOrEmpty(this.BillingInformation))
      {
        if (this.TaskUpdates != null || this.TaskStatusOnComplete != null)
        {
          Logger.LogDebug(string.Format("E-mail '{0}' cannot be imported because it has BillingInformation '{1}' filled and also TaskUpdates '{2}' or TaskStatusOnComplete '{3}'",
                  this.FileAs, this.BillingInformation, this.TaskUpdates, this.TaskStatusOnComplete));
          return false;
        }
      }
      return true;
    }

    public int? TaskVersion
    {
      get
      {
        int fieldId = SafeMailItem.GetIDsFromNames(TASK_PROPERTY_BASE_GUID, TASK_VERSION);
        return (int?)SafeMailItem.Fields[fieldId];
      }
    }

    /// <summary>
    /// Advanced custom property in Outlook, to detect in the total event
    /// what is currently changed
    /// </summary>
    public bool? TaskUpdates
    {
      get
      {
        int lPropId = SafeMailItem.GetIDsFromNames(TASK_PROPERTY_BASE_GUID, TASK_UPDATES);
        return (bool?)SafeMailItem.Fields[lPropId];
      }
    }

    /// <summary>
    /// Advanced custom property in Outlook, defining status change on completed
    /// </summary>
    public bool? TaskStatusOnComplete
    {
      get
      {
        int lPropId = SafeMailItem.GetIDsFromNames(TASK_PROPERTY_BASE_GUID, TASK_STATUS_ON_COMPLETE);
        return (bool?)SafeMailItem.Fields[lPropId];
      }
    }

    public string Hash
    {
      get
      {
        return GetHash(true);
      }
    }

    public string UniqueId
    {
      get
      {
        return EntryID ?? MessageId;
      }
    }

    public string GetHash(bool useCache)
    {
      // Unsent items never get a hash, so CanImport rejects them.
      if (!this.Sent)
      {
        return null;
      }
      //When item has no recipients, print empty string
      var allowNoRecipients = GetRecipientsCount(RecipientType.To) == 0;

      //quick hashes cache - because computing of hash takes 7 seconds per email
      var itemId = UniqueId;
      // Without a usable key the hash is computed fresh every time and nothing is stored. Passing
      // false for useCache skips both reading and writing the cache.
      if (!useCache || string.IsNullOrEmpty(itemId))
      {
        return ComputeHash(Subject, SenderEmailAddress, ToAddresses, SentOn, allowNoRecipients);
      }

      string hash;
      // The lookup and the add run in one lock, so Dictionary.Add never meets a duplicate key. A
      // null hash is cached too, so an item that cannot be hashed is not recomputed on every call.
      lock (_hashesCache)
      {
        if (!_hashesCache.TryGetValue(itemId, out hash))
        {
          hash = ComputeHash(Subject, SenderEmailAddress, ToAddresses, SentOn, allowNoRecipients);
          _hashesCache.Add(itemId, hash); //if hash is invalid, we shouldn't bother computing it every time
        }
        return hash;
      }
    }

    public bool TryAssignHash(string hash)
    {
      if (string.IsNullOrEmpty(hash))
      {
        throw new ArgumentNullException("hash");
      }

      var itemId = UniqueId;
      if (string.IsNullOrEmpty(itemId))
      {
        return false;
      }
      // Any hash already cached for this item is kept and the new one is ignored, yet the method
      // still returns true. True only means that the item has a key.
      lock (_hashesCache)
      {
        //to avoid concurrency issues
        if (!_hashesCache.ContainsKey(itemId))
        {
          _hashesCache.Add(itemId, hash);
        }
      }

      return true;
    }

    public void ClearItemFromHashCache()
    {
      var itemId = this.UniqueId;
      if (itemId == null)
      {
        return;
      }
      lock (_hashesCache)
      {
        _hashesCache.Remove(itemId);
      }
    }

    public void SetSuperiorItemInfoForImport(Guid itemGuid, string folderName)
    {
      if (string.IsNullOrEmpty(folderName))
      {
        throw new ArgumentNullException("folderName");
      }

      SetGuidUserProperty("LinkWithNew-ItemId", itemGuid, false);
      SetStringUserProperty("LinkWithNew-Folder", folderName, false);
    }

    /// <summary>
    /// The item that the mail is linked to by a general relation when it is imported (read by the e-mail import).
    /// </summary>
    public void SetGeneralLinkWithNewItem(Guid itemGuid, string folderName)
    {
      if (string.IsNullOrEmpty(folderName))
      {
        throw new ArgumentNullException("folderName");
      }

      SetGuidUserProperty("GeneralLinkWithNew-ItemId", itemGuid, false);
      SetStringUserProperty("GeneralLinkWithNew-Folder", folderName, false);
    }

    private static string ComputeHash(string subject, string sender, string recipients, DateTime sentOn, bool allowNoRecipients)
    {
      // "&&" binds tighter than "||". A missing sender always blocks the hash. Missing recipients
      // block it only when allowNoRecipients is false.
      if (string.IsNullOrEmpty(sender) || !allowNoRecipients && string.IsNullOrEmpty(recipients))
      {
        Logger.LogWarning("Unable to compute hash, because recipients '" + recipients + "' or sender '" + sender + "' is null");
        return null;
      }
      return EmailsHelper.ComputeEmailHash(subject, sender, recipients, sentOn);
    }

    #endregion

    /// <summary>
    /// Gets or sets the date/time that Microsoft Outlook allows the item to be delivered
    /// </summary>
    /// <value>
    /// The deferred delivery time.
    /// </value>
    public DateTime DeferredDeliveryTime
    {
      get
      {
        return m_oMailItem.DeferredDeliveryTime;
      }
      set
      {
        m_oMailItem.DeferredDeliveryTime = value;
      }
    }

    public bool IsSendUsingTrackedAccount()
    {
      string storeId = this.GetStoreId();
      if (String.IsNullOrEmpty(storeId))
      {
        return false;
      }
      return OutlookApplication.IsAccountTrackedForEmails(storeId);
    }
    public bool IsSendUsingDefaultAccount()
    {
      // A null store id matches only when the default store id is null as well.
      return GetStoreId() == OutlookApplication.DefaultStoreId;
    }


    public override Inspector GetInspector()
    {
      return new Inspector(this.OutlookApplication, m_oMailItem.GetInspector);
    }

    public override bool IsValidItemType(object item)
    {
      return Microsoft.VisualBasic.Information.TypeName(item) == "MailItem";
    }

    public bool IsCurrentUserIsInTransSmtpHeader()
    {
      string smtpHeader = this.SmtpHeaders;
      if (string.IsNullOrEmpty(smtpHeader))
        return false;
      // The search is a case-insensitive substring match on the exact "X-jalsaRen-CRM: " prefix
      // written by AddSmtpHeader.
      string trackToContactSmtpHeader = "X-jalsaRen-CRM: " + OutlookApplication.CurrentUserSmtpAddress;
      if ((smtpHeader.IndexOf(trackToContactSmtpHeader, StringComparison.InvariantCultureIgnoreCase) == -1))
        return false;
      return true;
    }

    public string GetRandomTempFilePath()
    {
      return FileSystem.GetRandomTempFilePath(null);
    }

    public SafeMailItem SafeMailItem
    {
      get
      {
        // The safe wrapper is created once per instance and reused afterwards.
        if (this.safeMailItem != null)
        {
          return this.safeMailItem;
        }
        var itemSafeMail = RedemptionObjectBuilder.CreateSafeMailItem();
        itemSafeMail.Item = m_oMailItem;
        this.safeMailItem = itemSafeMail;

        return this.safeMailItem;
      }
    }

    public string EmailFileExtension
    {
      get { return ".msg"; }
    }

    /// <summary>
    /// Check the outlook user account with that mail send 
    /// the user account and sender account of mail is equal return true
    /// </summary>
    public bool IsSentByMe
    {
      // The comparison is ordinal and case-sensitive, so addresses that differ only in case do not
      // match.
      get { return OutlookApplication.CurrentUserSmtpAddress == SenderEmailAddress; }


    }
  }
}
