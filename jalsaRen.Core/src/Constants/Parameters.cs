namespace jalsaRen.Core.Constants
{
  /// <summary>
  /// Contains names of well known parameters which can be passed to application dialogs.
  /// </summary>
  public static class Parameters
  {
    // callback parameter
    public const string Callback = @"Callback";
    /// <summary>
    /// Each value is the key text under which a dialog parameter is stored; unless noted, it equals
    /// the constant's name.
    /// </summary>
    public const string CallWithNewJournal = @"CallWithNewJournal";
    public const string ContextMenu = @"ContextMenu";
    public const string CopyItemInfo = @"CopyItemInfo";
    public const string CopyRelationsInfo = @"CopyRelationsInfo";
    public const string FollowUpStartDate = @"FollowUpStartDate";
    public const string FollowUpDueDate = @"FollowUpDueDate";
    public const string FollowUpReminder = @"FollowUpReminder";
    public const string FollowUpReminderDate = @"FollowUpReminderDate";
    public const string ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty = @"ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty";
    public const string HotKey = @"HotKey";
    /// <summary>
    /// Separate key from HotKey, so the modifier and the key are passed as two entries.
    /// </summary>
    public const string HotKeyModificator = @"HotKeyModificator";
    /// <summary>
    /// Alert, Information etc.
    /// </summary>
    public const string WindowNotificationMessage = @"InfoMessage";
    /// <summary>
    /// Specific notification message.
    /// </summary>
    public const string WindowNotificationTitle = @"InfoMessageTitle";
    /// <summary>
    /// Each dialog window which wants to invoke some jalsaRen host action may use this parameter to identify which host wants to change.
    /// It must corresponds with the output filePath parameter of the invoked action.
    /// </summary>
    public const string InputFilePath = @"InputFilePath";
    public const string IsNew = @"IsNew";
    /// <summary>
    /// The key text is "ItemId", not "ItemGuid"; code matching on the text must use this value, not
    /// the constant's name.
    /// </summary>
    public const string ItemGuid = @"ItemId";
    /// <summary>
    /// Object[][] ( Guid ItemGuid, string FolderName )[]
    /// </summary>
    public const string ItemIdentificators = @"ItemIdentificators";
    /// <summary>
    /// Guid[]
    /// </summary>
    public const string ItemGuids = @"ItemGuids";
    public const string ItemStore = @"ItemStore";
    /// <summary>
    /// Guid
    /// </summary>
    public const string LeadItem = @"LeadItem";
    /// <summary>
    /// Specific link event arguments.
    /// LinkEventArguments.cs
    /// </summary>
    public const string LinkEventArguments = @"LinkEventArguments";
    public const string MenuItem = @"MenuItem";
    public const string NewItemFolder = @"NewItemFolder";
    /// <summary>
    /// Key text is "NewItemId"; the Guid-to-Id difference follows the ItemGuid pattern.
    /// </summary>
    public const string NewItemGuid = @"NewItemId";
    public const string OnAfterSavedAction = @"OnAfterSavedAction";
    public const string OnAfterRemovedAction = @"OnAfterRemovedAction";
    public const string OpenAttachment = @"OpenAttachment";
    /// <summary>
    /// OutlookItem [Type]
    /// </summary>
    public const string OutlookItemType = @"OutlookItemType";
    /// <summary>
    /// OutlookItem
    /// </summary>
    public const string OutlookItem = @"OutlookItem";
    /// <summary>
    /// Each dialog window which wants to invoke some jalsaRen host action may use this parameter to identify which host wants to change.
    /// It must corresponds with the input filePath parameter of the invoked action.
    /// </summary>
    public const string OutputFilePath = @"OutputFilePath";
    /// <summary>
    /// Key text is "OriginalItemId", unlike the constant name.
    /// </summary>
    public const string OriginalItemGuid = @"OriginalItemId";
    /// <summary>
    /// Name of agent folder.
    /// </summary>
    public const string FolderName = @"FolderName";
    /// <summary>
    /// Object
    /// </summary>
    public const string ParentOutlookForm = @"ParentOutlookForm";
    public const string ParentWindow = @"ParentWindow";
    /// <summary>
    /// A plain literal here, but its text is the same as a verbatim one would give.
    /// </summary>
    public const string ParentDataItemContainer = "ParentDataItemContainer";
    /// <summary>
    /// Guid
    /// </summary>
    public const string RelationItem = @"RelationItem";
    /// <summary>
    /// Key text is "RelatedItemId"; it pairs with the relation type and folder keys below.
    /// </summary>
    public const string RelatedItemGuid = @"RelatedItemId";
    public const string RelatedItemRelationType = @"RelatedItemRelationType";
    public const string RelatedFolderName = @"RelatedFolderName";
    /// <summary>
    /// Relation
    /// </summary>
    public const string Relation = @"Relation";
    /// <summary>
    /// A separate key from Relation, so both can sit in one parameter set without clashing.
    /// </summary>
    public const string Relations = @"Relations";
    /// <summary>
    /// Distinct key from SelectedItemGuid, whose text is "SelectedItemId".
    /// </summary>
    public const string SelectedItemsIdentifiers = @"SelectedItemsIdentifiers";
    /// <summary>
    /// Guid
    /// </summary>
    public const string SelectedItemGuid = @"SelectedItemId";
    public const string TableView = @"TableView";
    /// <summary>
    /// TapiCallFeature
    /// </summary>
    public const string TapiCallFeature = @"TapiCallFeature";
    /// <summary>
    /// Phone number to be called. Used in TapiCall.
    /// </summary>
    public const string TelephoneNumber = @"TelephoneNumber";
    /// <summary>
    /// Used with SendWindowMessage command by jalsaRen agent to switch between MessageInformation, MessageAlert and MessageSpecification types.
    /// </summary>
    public const string WindowNotificationType = @"WindowNotificationType";
  }
}
