// Stand-in for the Outlook interop assembly (not the real library): enumerations written from what this project calls.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0, olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3, olJournalItem = 4, olNoteItem = 5,
        olPostItem = 6, olDistributionListItem = 7
    }

    public enum OlDefaultFolders
    {
        /// <summary>
        /// These values match the interop for the folders listed, but only some folders are here;
        /// the real enum also has members such as olFolderJunk, and code that uses them will not
        /// compile against this stub.
        /// </summary>
        olFolderDeletedItems = 3, olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6, olFolderCalendar = 9,
        olFolderContacts = 10, olFolderJournal = 11, olFolderNotes = 12, olFolderTasks = 13, olFolderDrafts = 16
    }

    public enum OlObjectClass
    {
        olApplication = 0, olNamespace = 1, olFolder = 2, olRecipient = 4, olAttachment = 5, olAddressList = 7,
        olAddressEntry = 8, olFolders = 15, olSelection = 74, olItems = 16, olRecipients = 17, olAttachments = 18,
        olAddressEntries = 21, olAddressLists = 20, olAppointment = 26, olContact = 40, olDistributionList = 69,
        olExplorer = 34, olInspector = 35, olJournal = 42, olMail = 43, olNote = 44, olPost = 45, olTask = 48,
        olUserProperty = 39, olUserProperties = 38, olExplorers = 60, olInspectors = 61
    }

    public enum OlUserPropertyType
    {
        olOutlookInternal = 0, olText = 1, olNumber = 3, olDateTime = 5, olYesNo = 6, olDuration = 7,
        olKeywords = 11, olPercent = 12, olCurrency = 14, olFormula = 18, olCombination = 19, olInteger = 20
    }

    public enum OlSensitivity { olNormal = 0, olPersonal = 1, olPrivate = 2, olConfidential = 3 }

    public enum OlImportance { olImportanceLow = 0, olImportanceNormal = 1, olImportanceHigh = 2 }

    public enum OlTaskStatus { olTaskNotStarted = 0, olTaskInProgress = 1, olTaskComplete = 2, olTaskWaiting = 3, olTaskDeferred = 4 }

    public enum OlTaskOwnership { olNewTask = 0, olDelegatedTask = 1, olOwnTask = 2 }

    /// <summary>
    /// olResponseNone shares the value 0 with olTaskSimple, so the two compare equal; the interop
    /// OlTaskResponse has no olResponseNone member, which belongs to OlResponseStatus.
    /// </summary>
    public enum OlTaskResponse { olTaskSimple = 0, olTaskAssign = 1, olTaskAccept = 2, olTaskDecline = 3, olResponseNone = 0 }

    public enum OlResponseStatus
    {
        olResponseNone = 0, olResponseOrganized = 1, olResponseTentative = 2, olResponseAccepted = 3,
        olResponseDeclined = 4, olResponseNotResponded = 5
    }

    public enum OlMeetingStatus { olNonMeeting = 0, olMeeting = 1, olMeetingReceived = 3, olMeetingCanceled = 5 }

    public enum OlMeetingResponse { olMeetingTentative = 2, olMeetingAccepted = 3, olMeetingDeclined = 4 }

    public enum OlBusyStatus { olFree = 0, olTentative = 1, olBusy = 2, olOutOfOffice = 3, olWorkingElsewhere = 4 }

    public enum OlMailRecipientType { olOriginator = 0, olTo = 1, olCC = 2, olBCC = 3 }

    public enum OlMeetingRecipientType { olOrganizer = 0, olRequired = 1, olOptional = 2, olResource = 3 }

    public enum OlFlagStatus { olNoFlag = 0, olFlagComplete = 1, olFlagMarked = 2 }

    public enum OlFlagIcon
    {
        olNoFlagIcon = 0, olPurpleFlagIcon = 1, olOrangeFlagIcon = 2, olGreenFlagIcon = 3, olYellowFlagIcon = 4,
        olBlueFlagIcon = 5, olRedFlagIcon = 6
    }

    public enum OlInspectorClose { olSave = 0, olDiscard = 1, olPromptForSave = 2 }

    public enum OlSaveAsType
    {
        olTXT = 0, olRTF = 1, olTemplate = 2, olMSG = 3, olDoc = 4, olHTML = 5, olVCard = 6, olVCal = 7, olICal = 8,
        olMSGUnicode = 9, olMHTML = 10
    }

    public enum OlBodyFormat { olFormatUnspecified = 0, olFormatPlain = 1, olFormatHTML = 2, olFormatRichText = 3 }

    public enum OlExchangeConnectionMode
    {
        olNoExchange = 0, olOffline = 100, olCachedOffline = 200, olDisconnected = 300, olCachedDisconnected = 400,
        olCachedConnectedHeaders = 500, olCachedConnectedDrizzle = 600, olCachedConnectedFull = 700, olOnline = 800
    }

    public enum OlAddressListType
    {
        olExchangeGlobalAddressList = 0, olExchangeContainer = 1, olOutlookAddressList = 2, olOutlookLdapAddressList = 3,
        olCustomAddressList = 4
    }

    public enum OlAttachmentType { olByValue = 1, olByReference = 4, olEmbeddeditem = 5, olOLE = 6 }

    public enum OlWindowState { olMaximized = 0, olMinimized = 1, olNormalWindow = 2 }

    public enum OlFolderDisplayMode { olFolderDisplayNormal = 0, olFolderDisplayFolderOnly = 1, olFolderDisplayNoNavigation = 2 }

    public enum OlJournalRecipientType { olAssociatedContact = 1 }
}
