/*
 * Wraps one Outlook task item so the CRM synchronization layer can read and write its fields and
 * decide whether the task may be synchronized in each direction. Plain fields are read straight
 * from the interop task object. Protected fields such as Body, RTFBody and Owner go through a
 * Redemption SafeTaskItem that is created on first use and bound to that same object.
 * ImportDataFromOutlookItem copies CRM values into the task: state, sensitivity, importance,
 * categories and RTF body get their own handling before the base import runs.
 * CanSynchronizeToOutlook, CanSynchronizeFromOutlook and CanRemoveFromOutlook share one gate,
 * which is either the automatic task sync settings or the per-item IsAutoSyncEnabled flag.
 */
using Redemption;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.OutlookAccess.Helpers;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Xml.SynchronizationSettings;
using Microsoft.VisualBasic;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Task-specific wrapper. The base class receives the _TaskItem interface type, and the
    /// inherited indexer, user-property helpers and IsChanged flag are used throughout this class.
    /// </summary>
    public class TaskItem : ItemBase, IOutlookSynchronizableItem, ITaskItem, IItemBaseWithSuperiorItemInformation, IItemBase, IDisposable, jalsaRen.Core.Interfaces.Office.IOfficeItemBase
    {
        /// <summary>
        /// Compared against the Visual Basic TypeName of a COM object in IsValidItemType.
        /// </summary>
        private const string TASK_ITEM_TYPE_NAME = "TaskItem";
        /// <summary>
        /// Outlook field names used as indexer keys and switch labels in ImportDataFromOutlookItem
        /// and the status helpers.
        /// </summary>
        private const string STATUS_FIELD_NAME = "Status";
        private const string SENSITIVITY_FIELD_NAME = "Sensitivity";
        private const string IMPORTANCE_FIELD_NAME = "Importance";
        /// <summary>
        /// The interop task set by the constructor. Every direct read and write goes through it,
        /// and the lazily built SafeTaskItem is bound to this same object.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.TaskItem outlookTaskItem;

        /// <summary>
        /// SetSecuredProperty returns false for any name not in this list. For listed names it
        /// returns true, but only RTFBody and Body are actually written.
        /// </summary>
        private readonly string[] securedPropertiesNames = new string[]
        {
            "RTFBody",
            "Body",
            "Owner",
            "StatusOnCompletionRecipients",
            "StatusUpdateRecipients",
            "TotalWork"
        };

        internal TaskItem(Application application, Microsoft.Office.Interop.Outlook.TaskItem oTaskItem, bool isFromInspector)
            : base(application, typeof(Microsoft.Office.Interop.Outlook._TaskItem), isFromInspector)
        {
            outlookTaskItem = oTaskItem;
        }

        /// <summary>
        /// The finalizer calls Dispose(false), the usual pattern for an object that was not
        /// disposed explicitly.
        /// </summary>
        ~TaskItem()
        {
            this.Dispose(false);
        }

        public decimal PercentComplete
        {
            // Outlook keeps the percentage as an integer from 0 to 100, and this property exposes
            // a fraction, so 75 reads as 0.75. The setter multiplies back and Convert.ToInt32
            // rounds half to even: 0.755 becomes 75.5 and then 76, while 0.745 becomes 74.5 and
            // then 74.
            get { return Convert.ToDecimal(this.outlookTaskItem.PercentComplete) / 100M; }
            set { this.outlookTaskItem.PercentComplete = Convert.ToInt32(value * 100); }
        }

        public override Microsoft.Office.Interop.Outlook.OlDefaultFolders DefaultFolder
        {
            get { return Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderTasks; }
        }

        /// <summary>
        /// Billing information linked to ItemBase.
        /// Returns GUID from item if not set from billing information.
        /// </summary>
        public override string BillingInformation
        {
            get
            {
                // A non-empty stored value wins. An empty string counts as not set.
                string billingInformation = this.outlookTaskItem.BillingInformation;
                if (!String.IsNullOrEmpty(billingInformation))
                    return billingInformation;

                // The fallback to a GUID embedded in the body is used only with Kerio Outlook
                // Connect. Otherwise an unset value reads as null.
                if (!this.OutlookApplication.IsKerioOutlookConnect)
                    return null;

                return Library.GetGuidFromBody((string)this["Body"]).ToString();
            }
            set
            {
                // The value is written to the Outlook field every time. Under Kerio it is also
                // embedded into Body through the indexer, so the getter's fallback can find it
                // again.
                this.outlookTaskItem.BillingInformation = value;
                if (this.OutlookApplication.IsKerioOutlookConnect)
                    this["Body"] = Library.AddGuidToBody(value, (string)this["Body"]);

                // Marks the item as changed even when the new value equals the old one.
                this.IsChanged = true;
            }
        }

        public override string Categories
        {
            get { return this.outlookTaskItem.Categories; }
            protected set
            {
                // On an IMAP store the categories are never written, and IsChanged stays as it
                // was.
                if (this.IsStoreImap())
                    return;

                // Same categories
                if (this.outlookTaskItem.Categories == value)
                    return;

                this.outlookTaskItem.Categories = value;
                this.IsChanged = true;
            }
        }

        public string Companies
        {
            get { return this.outlookTaskItem.Companies; }
            set
            {
                // Same companies
                if ((this.outlookTaskItem.Companies ?? string.Empty) == (value ?? string.Empty))
                    return;

                this.outlookTaskItem.Companies = value;
                this.IsChanged = true;
            }
        }

        public override string FolderName
        {
            get
            {
                // A fixed folder name. It is passed to
                // ItemBaseHelper.IsExportOrSynchronizationAllowed in the sync checks below.
                return "Tasks";
            }
        }

        /// <summary>
        /// Return unique item identificator defined by Outlook.
        /// </summary>
        public override string EntryID
        {
            get
            {
                return this.outlookTaskItem.EntryID;
            }
        }

        /// <summary>
        /// Returns value of FileAs property saved in Outlook.
        /// </summary>
        public override string FileAs
        {
            // Tasks have no separate FileAs value, so the subject is returned.
            get { return this.Subject; }
        }

        public string Subject
        {
            get { return this.outlookTaskItem.Subject; }
            set { this.outlookTaskItem.Subject = value; }
        }

        protected override object OutlookObject
        {
            get { return this.outlookTaskItem; }
        }

        /// <summary>
        /// Get or sets whether reminder should be shown in Outlook client application.
        /// </summary>
        public bool ReminderSet
        {
            get { return this.outlookTaskItem.ReminderSet; }
            set { this.outlookTaskItem.ReminderSet = value; }
        }

        /// <summary>
        /// Get or sets date and time of reminder to be displayed in Outlook client application.
        /// </summary>
        public DateTime ReminderTime
        {
            get { return this.outlookTaskItem.ReminderTime; }
            set { this.outlookTaskItem.ReminderTime = value; }
        }

        public string RTFBody
        {
            // Read and written through Redemption rather than the interop object.
            get { return this.SafeTaskItem.RTFBody; }
            set { this.SafeTaskItem.RTFBody = value; }
        }

        public string TaskSolverSmtpAddress
        {
            get
            {
                // Returns an address only when exactly one solver exists; zero or several give
                // null. Because Solvers falls back to the current user, an unassigned task yields
                // the current user's address when it is known.
                IList<string> solvers = this.Solvers;
                if (solvers.Count == 1)
                    return solvers[0];

                return null;
            }
        }

        public IList<string> Solvers
        {
            get
            {
                var solvers = new List<string>();

                // Assigned tasks take their solvers from the To recipients' SMTP addresses.
                // IsAssigned itself reads Delegator, so each call scans the recipients more than
                // once.
                if (this.IsAssigned)
                {
                    solvers.AddRange(this.GetRecipientsAddressItems(RecipientType.To).Select(x => x.SmtpAddress).ToArray());
                }

                // If there are no task solvers, add the current user as task solver
                if (solvers.Count == 0)
                {
                    // When no recipients are found the current user is used instead. If that
                    // address is null or empty, the list is returned empty.
                    string currentUserSmtpAddress = this.OutlookApplication.CurrentUserSmtpAddress;
                    if (!String.IsNullOrEmpty(currentUserSmtpAddress) && !solvers.Contains(currentUserSmtpAddress))
                        solvers.Add(currentUserSmtpAddress);
                }

                return solvers;
            }
        }

        public string Delegator
        {
            get
            {
                var delegators = new List<string>();
                // The delegator is the last CC recipient: with CC recipients a and b, b is
                // returned. With no CC recipients the result is null.
                delegators.AddRange(this.GetRecipientsAddressItems(RecipientType.CC).Select(x => x.SmtpAddress).ToArray());

                if (delegators.Count == 0)
                    return null;

                return delegators[delegators.Count - 1];
            }
        }
        public string Owner
        {
            // Read through the secured-property path of the base class, not the interop object.
            get { return (string)this.ReadSecuredProperty("Owner"); }
        }

        public Microsoft.Office.Interop.Outlook.OlTaskResponse ResponseState
        {
            get { return this.outlookTaskItem.ResponseState; }
        }

        public bool IsDelegator
        {
            // Reads the secured "Delegator" field, not this class's CC-based Delegator property.
            // The result is true when that field is null or the current user's name differs from
            // Owner.
            get { return (string)this.ReadSecuredProperty("Delegator") == null || this.OutlookApplication.CurrentUserName != this.Owner; }
        }

        public override bool IsAutoSyncEnabled
        {
            get
            {
                // Auto sync is always off when the default store is in Exchange Online mode, and
                // requires both an ItemGuid and the jalsaRen user property set to true.
                if (this.OutlookApplication.IsDefaultStoreInExchangeOnlineMode())
                {
                    return false;
                }
                else if (this.ItemGuid == null || this.GetBooleanUserProperty("jalsaRen") != true)
                {
                    return false;
                }
                else
                {
                    // The last gate is the licence. Auto sync is on only when the loaded licence
                    // does not restrict automatic task synchronization.
                    return UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.TasksAutomaticSynchronizationWithOutlook) == false;
                }
            }
            // Writes the same "jalsaRen" user property that the getter checks.
            set { this.SetBooleanUserProperty("jalsaRen", value, true); }
        }

        public override bool IsSynchronized
        {
            get
            {
                // The flag is read through the indexer as a nullable bool. When it is absent, a
                // task counts as synchronized as soon as it has an ItemGuid.
                var result = (bool?)this["jalsaRen"];

                if (result == null)
                    return this.ItemGuid != null;

                return result.GetValueOrDefault();
            }

            set
            {
                this["jalsaRen"] = value;
            }
        }

        /// <summary>
        /// Returns true if this instance has assigned higher-level object (delegator).
        /// </summary>
        public bool IsAssigned
        {
            // A task counts as assigned when it has a CC delegator or when Outlook marks it as a
            // delegated task, so either condition alone is enough.
            get { return !String.IsNullOrEmpty(this.Delegator) || this.Ownership == Microsoft.Office.Interop.Outlook.OlTaskOwnership.olDelegatedTask; }
        }

        public bool IsRecurring
        {
            get { return this.outlookTaskItem.IsRecurring; }
        }

        public Microsoft.Office.Interop.Outlook.OlTaskOwnership Ownership
        {
            get { return this.outlookTaskItem.Ownership; }
        }

        public bool IsComplete
        {
            // Only olTaskComplete counts. Deferred, waiting and the other statuses give false.
            get { return this.outlookTaskItem.Status == Microsoft.Office.Interop.Outlook.OlTaskStatus.olTaskComplete; }
        }

        public string AssignToAddress
        {
            get
            {
                try
                {
                    // The named property is resolved under JALSAREN_EXTENDED_PROPERTY_BASE_GUID
                    // and combined with 0x1e. The same expression in the getter and setter makes
                    // both use one field. Any exception makes the getter return null.
                    int dispId = this.SafeTaskItem.GetIDsFromNames(JALSAREN_EXTENDED_PROPERTY_BASE_GUID, "AssignToAddress") | 0x1e;
                    return (string)this.SafeTaskItem.get_Fields(dispId);
                }
                catch (Exception) { return null; }
            }
            set
            {
                try
                {
                    // Any failure while resolving or writing the property is swallowed, so the
                    // setter can fail silently and leaves IsChanged unchanged.
                    int dispId = this.SafeTaskItem.GetIDsFromNames(JALSAREN_EXTENDED_PROPERTY_BASE_GUID, "AssignToAddress") | 0x1e;
                    this.SafeTaskItem.set_Fields(dispId, value);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// A cache for the Redemption wrapper, built on first access to SafeTaskItem.
        /// </summary>
        private SafeTaskItem safeTaskItem;
        public SafeTaskItem SafeTaskItem
        {
            get
            {
                if (safeTaskItem != null)
                    return safeTaskItem;

                // Created once and bound to the interop task. Later reads of RTFBody, Body and the
                // other secured fields then refer to the same Outlook item.
                safeTaskItem = RedemptionObjectBuilder.CreateSafeTaskItem();
                safeTaskItem.Item = outlookTaskItem;
                return safeTaskItem;
            }
        }

        /// <summary>
        /// Returns or sets importance of item.
        /// </summary>
        public override Importance Importance
        {
            // A plain numeric cast in both directions. It relies on Importance using the same
            // values as OlImportance (0 low, 1 normal, 2 high), which
            // GetOutlookTaskItemImportanceValue also returns.
            get { return (Importance)this.outlookTaskItem.Importance; }
            set { this.outlookTaskItem.Importance = (Microsoft.Office.Interop.Outlook.OlImportance)value; }
        }

        public override Microsoft.Office.Interop.Outlook.OlSensitivity Sensitivity
        {
            get
            {
                // Read-only here. ImportDataFromOutlookItem changes sensitivity through the
                // indexer instead.
                return this.outlookTaskItem.Sensitivity;
            }
        }

        /// <summary>
        /// CRM data goes into the task here. StateEn is chosen by database field name and the rest
        /// by Outlook field name. Each case that returns skips the base import, and only RTFBody on
        /// a new item falls through to it.
        /// </summary>
        protected override void ImportDataFromOutlookItem(OutlookField field, OutlookItem item, IUserLicenseLocalItemStore itemStore, bool isNew)
        {
            if (field.DatabaseFieldName == "StateEn")
            {
                // If StateEn field is not loaded, then don't try to set Status value
                if (!item.ContainsField("StateEn"))
                    return;

                // Status value should be set to Outlook Task Item only when it is synchronizable with Outlook
                if (!TasksHelper.IsItemStatusSynchronizableWithOutlook(itemStore, item))
                {
                    // When state sync is not allowed, the status is derived from the completion
                    // fraction instead (see SetStatusByPercentComplete).
                    this.SetStatusByPercentComplete(item.GetDecimal("PercentCompleteDecimal"));
                    return;
                }

                Guid? taskStateEnumerationItemGuid = item.GetGuid("StateEn");
                // An empty CRM state clears the Outlook status.
                if (taskStateEnumerationItemGuid == null)
                {
                    this[STATUS_FIELD_NAME] = null;
                    return;
                }

                // The state GUID is resolved to its enumeration name, which GetStatus compares
                // with the state names held in global settings. A name that matches none of them
                // writes a null status.
                var enumerationsManager = new EnumerationsManager(itemStore, true);
                string taskStatusFileAs = enumerationsManager.GetEnumValueItem(taskStateEnumerationItemGuid.Value)?.Name;
                this[STATUS_FIELD_NAME] = this.GetStatus(itemStore, taskStatusFileAs);

                return;
            }

            switch (field.OutlookFieldName)
            {
                case TaskItem.SENSITIVITY_FIELD_NAME:

                    // The CRM Private flag (false when missing) only toggles between olPrivate and
                    // olNormal. For example, with Private false and a current olConfidential,
                    // nothing changes, because only olPrivate is reset.
                    if (item.GetBoolean("Private", false).Value)
                    {
                        if ((Microsoft.Office.Interop.Outlook.OlSensitivity)this[field.OutlookFieldName] == Microsoft.Office.Interop.Outlook.OlSensitivity.olPrivate)
                            return;

                        this[field.OutlookFieldName] = Microsoft.Office.Interop.Outlook.OlSensitivity.olPrivate;
                    }
                    else
                    {
                        if ((Microsoft.Office.Interop.Outlook.OlSensitivity)this[field.OutlookFieldName] != Microsoft.Office.Interop.Outlook.OlSensitivity.olPrivate)
                            return;

                        this[field.OutlookFieldName] = Microsoft.Office.Interop.Outlook.OlSensitivity.olNormal;
                    }

                    return;
                case TaskItem.IMPORTANCE_FIELD_NAME:
                    // The CRM importance enumeration name is mapped to 0, 1 or 2 by
                    // GetOutlookTaskItemImportanceValue.
                    this[field.OutlookFieldName] = GetOutlookTaskItemImportanceValue(itemStore, item, field.DatabaseFieldName);
                    return;
                case "Categories":
                    PermissionsManager permissionsManager = PermissionsManager.Create(itemStore);
                    var globalSettingsManager = new GlobalSettingsManager(itemStore);
                    // Categories from CRM relations are added only when the global setting enables
                    // task category sync.
                    if (globalSettingsManager.SynchronizeTaskCategories)
                    {
                        CategorizationHelper.AddCategoriesFromRelations(itemStore, permissionsManager, this, item.ItemGuid, false, true);
                    }
                    // Only new items also get the automatic categories from the application
                    // settings. Existing items return here unchanged.
                    if (isNew)
                    {
                        if (!ApplicationSettings.CategorizeSavedTasksAutomatically)
                            return;
                        Guid[] categories = ApplicationSettings.CategorizedSavedTaskCategories;
                        if (categories.IsEmpty())
                            return;
                        var categoriesManager = new CategoriesManager(itemStore, permissionsManager, true);
                        // GUIDs with no matching category item are skipped.
                        foreach (Guid guid in categories)
                        {
                            var categoryItem = categoriesManager.GetCategoryItem(guid);
                            if (categoryItem != null)
                                this.AddCategory(categoryItem.CategoryName);
                        }
                    }
                    return;
                case "RTFBody":
                    // The body is imported only when the task is new, so existing Outlook bodies
                    // are not overwritten.
                    if (isNew)
                        break;
                    return;
            }

            base.ImportDataFromOutlookItem(field, item, itemStore, isNew);
        }

        /// <summary>
        /// Empty handler. Cancel keeps its incoming value, so the write goes ahead.
        /// </summary>
        protected override void OnWrite(ref bool Cancel)
        {
            // Do nothing
        }

        public override void Display(bool modal)
        {
            this.outlookTaskItem.Display(modal);
        }

        public override FolderBase GetParentFolder()
        {
            // Without a parent the result is null. Otherwise the parent is cast to MAPIFolder and
            // wrapped by the folder factory.
            if (this.outlookTaskItem.Parent == null)
                return null;

            return FolderWrapperFactory.GetFolder(this.OutlookApplication, this.outlookTaskItem.Parent as Microsoft.Office.Interop.Outlook.MAPIFolder);
        }

        /// <summary>
        /// Swicthes item to Assig task mode.
        /// </summary>
        public void SwitchToAssignMode()
        {
            // Assign is called only under Office 2007. With other versions this method does
            // nothing.
            if (this.OutlookApplication.OutlookVersionType == OfficeVersionType.Office2007)
                this.outlookTaskItem.Assign();
        }

        /// <summary>
        /// Adds recipients by smtp address.
        /// </summary>
        public void AddRecipient(string address)
        {
            // Inside the Outlook process the object model recipients are used; outside it, the
            // Redemption safe recipients are. In both branches the finally block releases the
            // recipient before its collection, including when Add or Resolve throws.
            if (Utility.IsInsideOutlook())
            {
                Microsoft.Office.Interop.Outlook.Recipients recipients = null;
                Microsoft.Office.Interop.Outlook.Recipient recipient = null;
                try
                {
                    recipients = this.outlookTaskItem.Recipients;
                    recipient = recipients.Add(address);
                    recipient.Resolve();
                }
                finally
                {
                    InteropUtils.ReleaseComObject(recipient);
                    InteropUtils.ReleaseComObject(recipients);
                }
            }
            else
            {
                SafeRecipient safeRecipient = null;
                SafeRecipients safeRecipients = null;
                try
                {
                    safeRecipients = this.SafeTaskItem.Recipients;
                    safeRecipient = safeRecipients.Add(address);
                    safeRecipient.Resolve(false);
                }
                finally
                {
                    InteropUtils.ReleaseComObject(safeRecipient);
                    InteropUtils.ReleaseComObject(safeRecipients);
                }
            }
            // Set after either branch, since a recipient was added.
            this.IsChanged = true;
        }

        public bool IsInTrackedFolder()
        {
            // The parent folder wrapper is disposed after use. The task counts as tracked when its
            // folder EntryID is one of the application's tracked task folder IDs, and a debug line
            // is logged when it is not.
            using (FolderBase folder = this.GetParentFolder())
            {
                var isInValidFolder = this.OutlookApplication.GetTrackedTaskIdentifiers().Contains(folder.EntryID);
                if (!isInValidFolder)
                    Logger.LogDebug("Item is created in Tasks folder '" + folder.EntryID + "' on path '" + folder.FolderPath + "' which is not tracked");

                return isInValidFolder;
            }
        }

        public void Send()
        {
            // Inside Outlook the task is assigned and then sent; outside, Redemption sends it.
            // IsChanged is cleared afterwards in both cases.
            if (Utility.IsInsideOutlook())
            {
                this.outlookTaskItem.Assign();
                this.outlookTaskItem.Send();
            }
            else
            {
                this.SafeTaskItem.Send();
            }
            this.IsChanged = false;
        }

        protected override void OnSave()
        {
            this.outlookTaskItem.Save();
        }

        public override void Close(Microsoft.Office.Interop.Outlook.OlInspectorClose saveMode)
        {
            this.outlookTaskItem.Close(saveMode);
        }

        public override void Remove()
        {
            ((Microsoft.Office.Interop.Outlook.TaskItem)this.OutlookObject).Delete();
        }

        public override void Move(FolderBase folder)
        {
            this.outlookTaskItem.Move(folder.MAPIFolder);
        }

        public override bool TryReadSecuredProperty(string outlookFieldName, out object value)
        {
            // Outlook stores TotalWork in minutes, and it is returned as hours rounded to three
            // decimals: 90 gives 1.5 and 100 gives 1.667. This name always reports success.
            if (outlookFieldName == "TotalWork")
            {
                value = this.outlookTaskItem.TotalWork;
                if (value != null)
                    value = Math.Round(Convert.ToDecimal(value) / 60, 3);

                return true;
            }

            // Any other name is read by reflection as a public property of ISafeTaskItem on the
            // Redemption wrapper.
            return ReflectionHelper.GetPublicPropertyValue<object>(this.SafeTaskItem, typeof(ISafeTaskItem), outlookFieldName, out value);
        }

        public override bool SetSecuredProperty(string outlookFieldName, object propertyValue)
        {
            if (!this.securedPropertiesNames.Contains(outlookFieldName))
                return false;

            // Any value is converted to its string form, and null stays null.
            string value = (propertyValue != null ? propertyValue.ToString() : null);

            switch (outlookFieldName)
            {
                case "RTFBody":
                    this.SafeTaskItem.RTFBody = value;
                    break;
                case "Body":
                    this.SafeTaskItem.Body = value;
                    break;
                // TotalWork is reported as handled without being written. Owner and the recipient
                // list names reach the default branch and likewise return true.
                case "TotalWork":
                    return true;
                default:
                    break;
            }

            return true;
        }

        public override Inspector GetInspector()
        {
            return new Inspector(this.OutlookApplication, this.outlookTaskItem.GetInspector);
        }

        public override bool IsValidItemType(object item)
        {
            // Compares the COM object's Visual Basic type name with "TaskItem".
            return (Information.TypeName(item) == TASK_ITEM_TYPE_NAME);
        }

        public override bool CanSynchronizeToOutlook(IUserLicenseLocalItemStore itemStore, Guid itemGuid)
        {
            // The base checks and the folder export permission must both pass first.
            if (!base.CanSynchronizeToOutlook(itemStore, itemGuid))
                return false;

            if (!ItemBaseHelper.IsExportOrSynchronizationAllowed(itemStore, this.FolderName))
                return false;

            // && binds tighter than ||, so the condition reads (automatic sync and not
            // sync-on-start) or IsAutoSyncEnabled. For example, with automatic sync off, only the
            // per-item flag can pass this gate.
            if (ApplicationSettings.AutomaticTaskSynchronization && !ApplicationSettings.SynchronizeTasksOnStart || this.IsAutoSyncEnabled)
            {
                // The current user must be linked to the item by a TASKSOLVER relation.
                if (!itemStore.IsRelationPresent(itemGuid, itemStore.UserGuid, "TASKSOLVER", false))
                    return false;

                // Completed assigned tasks and all recurring tasks are never pushed to Outlook.
                if (this.IsComplete && this.IsAssigned)
                    return false;

                if (this.IsRecurring)
                    return false;

                return true;
            }

            return false;
        }

        public override bool CanRemoveFromOutlook(IUserLicenseLocalItemStore itemStore, Guid itemGuid)
        {
            // Removal needs extended tasks functionality, the shared sync gate and the
            // RemoveOutlookTasks setting, checked in that order.
            var globalSettingsManager = new GlobalSettingsManager(itemStore);
            if (!globalSettingsManager.EnableExtendedTasksFunctionality)
                return false;

            // Passing isRemoving as true skips the task-solver check, so tasks the user does not
            // solve can still be removed.
            if (!this.CanSynchronizeFromOutlookInternal(itemStore, true))
                return false;

            return ApplicationSettings.RemoveOutlookTasks;
        }

        public override bool CanImport(PermissionsManager permissionsManager)
        {
            return false;
        }

        public override bool CanSynchronizeFromOutlook(IUserLicenseLocalItemStore itemStore)
        {
            // The base check must pass before the shared task gate is applied.
            if (!base.CanSynchronizeFromOutlook(itemStore))
                return false;

            return this.CanSynchronizeFromOutlookInternal(itemStore);
        }

        /// <summary>
        /// The task's superior CRM item, or null for a task with no parent or not yet in the CRM.
        /// </summary>
        public ItemIdentificator GetTaskParentItemIdentificator(ILocalItemStore itemStore)
        {
            // A task without an ItemGuid is not in the CRM yet, so null is returned without a
            // lookup.
            return this.ItemGuid.HasValue ? new TasksHelper(itemStore).GetSuperiorItem(this.ItemGuid.Value) : null;
        }

        public void RemoveSuperiorItemInformation()
        {
            // Clears each LinkWithChange user property by writing null.
            this.SetIntegerUserProperty("LinkWithChange-Type", null);
            this.SetStringUserProperty("LinkWithChange-RelationItem-ItemId1", null);
            this.SetStringUserProperty("LinkWithChange-RelationItem-ItemId2", null);
            this.SetStringUserProperty("LinkWithChange-RelationItem-RelationType", null);
            this.SetIntegerUserProperty("LinkWithChange-RelationItem-TypeId1", null);
            this.SetIntegerUserProperty("LinkWithChange-RelationItem-TypeId2", null);
            this.SetStringUserProperty("LinkWithChange-RelationItem-Folder1", null);
            this.SetStringUserProperty("LinkWithChange-RelationItem-Folder2", null);
            this.SetGuidUserProperty("LinkWithChange-RelationItem-UserId", null);
        }

        public void SetSuperiorItemInformation(RelationChangedEventArgs args)
        {
            // Stores the relation change as user properties on the task: the change type as an
            // integer, then the two item GUIDs, the relation type, both folder names and the user
            // GUID.
            this.SetIntegerUserProperty("LinkWithChange-Type", (int)args.ChangeType);
            this.SetGuidUserProperty("LinkWithChange-RelationItem-ItemId1", args.Relation.ItemGuid1);
            this.SetGuidUserProperty("LinkWithChange-RelationItem-ItemId2", args.Relation.ItemGuid2);
            this.SetStringUserProperty("LinkWithChange-RelationItem-RelationType", args.Relation.RelationType);
            this.SetStringUserProperty("LinkWithChange-RelationItem-Folder1", args.Relation.FolderName1);
            this.SetStringUserProperty("LinkWithChange-RelationItem-Folder2", args.Relation.FolderName2);
            this.SetGuidUserProperty("LinkWithChange-RelationItem-UserId", args.Relation.UserGuid);
        }

        public bool IsSynchronizationWithOutlookEnabled(IUserLicenseLocalItemStore itemStore)
        {
            // The checks run in order: folder permission, new-item sync setting, then the solver
            // check. A task with no ItemGuid passes once the first two succeed.
            if (!ItemBaseHelper.IsExportOrSynchronizationAllowed(itemStore, this.FolderName))
                return false;

            if (!ItemBaseHelper.IsNewItemSynchronizationWithOutlookEnabled(this.OutlookApplication, itemStore, (IItemBase)this))
                return false;

            if (!this.ItemGuid.HasValue)
                return true;

            return this.IsCurrentUserTaskSolver(itemStore);
        }

        public bool IsSynchronizedWithOutlook(IUserLicenseLocalItemStore itemStore)
        {
            // Uses the same gate as CanSynchronizeFromOutlook, without the base-class check.
            return this.CanSynchronizeFromOutlookInternal(itemStore);
        }

        public bool IsImportToOutlookEnabled(IUserLicenseLocalItemStore itemStore)
        {
            // Always throws.
            throw new NotSupportedException();
        }

        public bool IsImportEnabled(IUserLicenseLocalItemStore itemStore)
        {
            return false;
        }

        public bool IsImported(ILocalItemStore itemStore)
        {
            return ItemBaseHelper.IsItemImportedToOutlook(itemStore, this);
        }

        private bool CanSynchronizeFromOutlookInternal(IUserLicenseLocalItemStore itemStore, bool isRemoving = false)
        {
            // Shared gate for sync and removal. When the settings or the per-item flag allow sync,
            // a task not yet in the CRM (no ItemGuid) passes. Otherwise the current user must be
            // its solver, unless the caller is removing.
            if (!ItemBaseHelper.IsExportOrSynchronizationAllowed(itemStore, this.FolderName))
                return false;

            if (ApplicationSettings.AutomaticTaskSynchronization && !ApplicationSettings.SynchronizeTasksOnStart || this.IsAutoSyncEnabled)
            {
                if (this.ItemGuid == null)
                    return true;

                return isRemoving || this.IsCurrentUserTaskSolver(itemStore);
            }
            return false;
        }

        private int? GetStatus(ILocalItemStore itemStore, string taskStatusFileAs)
        {
            var globalSettingsManager = new GlobalSettingsManager(itemStore);

            // The name is compared with the configured state names in this order, and the first
            // match wins. If two settings hold the same name, the earlier status in this list is
            // used.
            if (taskStatusFileAs == globalSettingsManager.TasksCompletedState)
                return (int)Microsoft.Office.Interop.Outlook.OlTaskStatus.olTaskComplete;

            if (taskStatusFileAs == globalSettingsManager.TasksInProgressState)
                return (int)Microsoft.Office.Interop.Outlook.OlTaskStatus.olTaskInProgress;

            if (taskStatusFileAs == globalSettingsManager.TasksNotStartedState)
                return (int)Microsoft.Office.Interop.Outlook.OlTaskStatus.olTaskNotStarted;

            if (taskStatusFileAs == globalSettingsManager.TasksDeferredState)
                return (int)Microsoft.Office.Interop.Outlook.OlTaskStatus.olTaskDeferred;

            if (taskStatusFileAs == globalSettingsManager.TasksWaitOnSomeoneElseState)
                return (int)Microsoft.Office.Interop.Outlook.OlTaskStatus.olTaskWaiting;

            // An unmatched name gives null, which ImportDataFromOutlookItem writes as the status.
            return null;
        }

        private void SetStatusByPercentComplete(decimal? percentComplete)
        {
            // No percentage leaves the status untouched.
            if (percentComplete == null)
                return;

            // Exactly 1 (100 %) forces Complete, whatever the current status is.
            if (percentComplete == 1M)
            {
                this[STATUS_FIELD_NAME] = Microsoft.Office.Interop.Outlook.OlTaskStatus.olTaskComplete;
                return;
            }

            // At 0, only a Complete task is reset to NotStarted. Waiting, deferred and in-progress
            // statuses are kept.
            if (percentComplete == 0M)
            {
                if ((Microsoft.Office.Interop.Outlook.OlTaskStatus)this[STATUS_FIELD_NAME] != Microsoft.Office.Interop.Outlook.OlTaskStatus.olTaskComplete)
                    return;

                this[STATUS_FIELD_NAME] = Microsoft.Office.Interop.Outlook.OlTaskStatus.olTaskNotStarted;
                return;
            }

            // Any value strictly between 0 and 1 moves NotStarted or Complete to InProgress. For
            // example, 0.4 on a completed task gives InProgress, while a deferred task stays
            // deferred.
            if ((Microsoft.Office.Interop.Outlook.OlTaskStatus)this[STATUS_FIELD_NAME] == Microsoft.Office.Interop.Outlook.OlTaskStatus.olTaskNotStarted || (Microsoft.Office.Interop.Outlook.OlTaskStatus)this[STATUS_FIELD_NAME] == Microsoft.Office.Interop.Outlook.OlTaskStatus.olTaskComplete)
                this[STATUS_FIELD_NAME] = Microsoft.Office.Interop.Outlook.OlTaskStatus.olTaskInProgress;
        }

        private int GetOutlookTaskItemImportanceValue(ILocalItemStore itemStore, OutlookItem item, string fieldName)
        {
            // A missing GUID counts as "Normal". A GUID whose enumeration item is not found gives
            // a null name, which, like any unknown name, reaches the default branch.
            Guid? guid = item.GetGuid(fieldName);
            string taskImportanceFileAs = guid != null ? new EnumerationsManager(itemStore, true).GetEnumValueItem(guid.Value)?.Name : "Normal";
            switch (taskImportanceFileAs)
            {
                case "Low":
                    return 0;
                case "Normal":
                    return 1;
                case "High":
                    return 2;
                default:
                    Logger.LogWarning(String.Format("'{0}' importance is not supported by Outlook TaskItem", taskImportanceFileAs));
                    // Unsupported names are logged as a warning and then mapped to 1, the same as
                    // Normal.
                    goto case "Normal";
            }
        }
    }
}
