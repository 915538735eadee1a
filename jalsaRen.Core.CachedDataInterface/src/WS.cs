/*
 * Keeps a per-user cache of task reminders that feeds a reminders dialog, and maps web-service
 * error return codes raised during upload to resolvers that repair the cached local item.
 * TasksRemindersManager must be started with a form manager before anything else. The dialog then
 * pulls due reminders through GetActiveReminders, which reloads the cache from the database only
 * when the stored reminders timestamp is newer than the last load. Dismiss and snooze events write
 * back to the task and then adjust the cache. WebServiceExceptionResolver picks one resolver per
 * return code, runs it, and turns the resolver's marker interfaces and DiscardChanges into
 * ContinueUpload, DiscardChanges and a queued user message.
 */
using System;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
namespace jalsaRen.Core.CachedDataInterface
{
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Windows.Forms;
    using jalsaRen.Core.Data.Permissions;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI;
    using jalsaRen.Core.GUI.Dialogs;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.OutlookAccess.Interfaces;
    using ResourceManager = jalsaRen.Core.GUI.ResourceManager;
    using Microsoft.Office.Interop.Outlook;
    using jalsaRen.Core.OutlookStub;
    using jalsaRen.Core.Exceptions;
    using jalsaRen.Core.jalsaRenWS;
    using jalsaRen.Core.Licence.Enumerations;
    using ObjectTypeItem = jalsaRen.Core.Data.ObjectTypeItem;
    using System.Security.Cryptography;
    /// <summary>
    /// Used for creating of snooze reminders notification form for expired tasks.
    /// </summary>
    public static class TasksRemindersManager
    {
        /// <summary>
        /// Immutable holder for one row of the reminders query; LoadTasksNotifications copies its
        /// values into new or existing cache entries.
        /// </summary>
        private struct TaskReminderWithSubject
        {
            internal TaskReminderWithSubject(DateTime reminderDate, DateTime? dueDate, string subject)
            {
                this.ReminderDate = reminderDate;
                this.DueDate = dueDate;
                this.Subject = subject;
            }
            internal DateTime ReminderDate { get; }
            internal DateTime? DueDate { get; }
            internal string Subject { get; }
        }
        /// <summary>
        /// DateTime.Now ticks of the last successful load; 0 means nothing has been loaded and
        /// forces a reload on the next check.
        /// </summary>
        private static long _cacheLastUpdate;
        /// <summary>
        /// Reminders keyed by task GUID; entries are mutated in place on reload and snooze, and
        /// removed on dismiss or when a task leaves the query result.
        /// </summary>
        private static readonly Dictionary<Guid, TasksRemindersDialog.TaskReminder> _cache = new Dictionary<Guid, TasksRemindersDialog.TaskReminder>();
        private static IFormManager _formManager;
        private static bool _isNotificationEngineRunning;
        private static TasksRemindersDialog _remindersDialog;
        /// <summary>
        /// A second call before StopNotificationEngine throws. Creates the dialog with
        /// GetActiveReminders as its source of reminders and routes dismiss, snooze and open-record
        /// events back into this class.
        /// </summary>
        public static void StartNotificationEngine(IFormManager formManager)
        {
            if (_isNotificationEngineRunning)
            {
                throw new InvalidOperationException("Notification engine is already running");
            }
            _isNotificationEngineRunning = true;
            if (formManager == null)
            {
                throw new ArgumentNullException("formManager");
            }
            _formManager = formManager;
            _remindersDialog = new TasksRemindersDialog(_formManager.ItemStore, GetActiveReminders);
            _remindersDialog.DismissReminders += OnDismissReminders;
            _remindersDialog.SnoozeReminders += OnSnoozeReminders;
            // Opening a reminder opens the task record through the form manager, using the GUID
            // and folder name carried by the event.
            _remindersDialog.OpenRecord += (_, e) => _formManager.OpenRecord(e.ItemIdentificator.ItemGuid, e.ItemIdentificator.FolderName, true);
        }
        /// <summary>
        /// Resets the cache and its timestamp, so a later start reloads everything. It can be
        /// called when the engine is not running, because the dialog is handled only if it exists.
        /// </summary>
        public static void StopNotificationEngine()
        {
            _isNotificationEngineRunning = false;
            _cache.Clear();
            _cacheLastUpdate = 0L;
            if (_remindersDialog != null)
            {
                _remindersDialog.DismissReminders -= OnDismissReminders;
                _remindersDialog.SnoozeReminders -= OnSnoozeReminders;
                _remindersDialog.Dispose();
                _remindersDialog = null;
            }
        }
        /// <summary>
        /// Does nothing while the engine is stopped. BeginInvoke queues the refresh onto the
        /// dialog's UI thread and returns without waiting for it.
        /// </summary>
        public static void InvokeUpdateCache()
        {
            if (!_isNotificationEngineRunning)
            {
                return;
            }
            _remindersDialog.BeginInvoke(new MethodInvoker(() => _remindersDialog.RefreshReminders()));
        }
        /// <summary>
        /// Returns null, not an empty array, when nothing is cached or nothing is due. Example:
        /// with reminders at 10:00 and 11:00 and the clock at 10:30, only the 10:00 entry is
        /// returned.
        /// </summary>
        private static TasksRemindersDialog.TaskReminder[] GetActiveReminders()
        {
            CheckForChangesAndPurgeCache();
            if (_cache.IsEmpty())
            {
                return null;
            }
            var result = _cache.Values.Where(x => x.ReminderDate <= DateTime.Now);
            if (result.IsEmpty())
            {
                return null;
            }
            return result.ToArray();
        }
        /// <summary>
        /// The steps run in order. Nothing happens until the database is ready. If the feature is
        /// disabled, the cache, the timestamp and the dialog's own cache are all cleared and the
        /// dialog is hidden. Otherwise a reload happens only when it is needed.
        /// </summary>
        private static void CheckForChangesAndPurgeCache()
        {
            if (!ApplicationSettings.IsDatabaseReady)
            {
                return;
            }
            if (!IsTasksRemindersFunctionalityEnabled())
            {
                _cache.Clear();
                _cacheLastUpdate = 0L;
                if (_remindersDialog != null)
                {
                    _remindersDialog.ClearCache();
                    _remindersDialog.Hide();
                }
                return;
            }
            // Both values are compared as raw longs, so they must share a unit. Example: last load
            // 500 and setting 400 skips the reload; a setting of 600 triggers it. A zero timestamp
            // always reloads.
            if (_cacheLastUpdate != 0L && _cacheLastUpdate >= ApplicationSettings.TasksRemindersLastUpdate)
            {
                return;
            }
            LoadTasksNotifications();
        }
        /// <summary>
        /// Both the global extended-tasks setting and the loaded licence must allow task reminders.
        /// A fresh settings manager is built on every call.
        /// </summary>
        private static bool IsTasksRemindersFunctionalityEnabled()
        {
            var globalSettingsManager = new GlobalSettingsManager(_formManager.ItemStore, null);
            if (!globalSettingsManager.EnableExtendedTasksFunctionality)
            {
                return false;
            }
            return !_formManager.ItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.TasksReminders);
        }
        /// <summary>
        /// Reads the reminders for the current user and merges them into the cache. If the query
        /// throws StoreException, the error is logged and both cache and timestamp stay untouched,
        /// so the next check tries again.
        /// </summary>
        private static void LoadTasksNotifications()
        {
            DataSet dataSet;
            try
            {
                var dbQueryParameters = new[] { new DbQueryParameter("@UserGUID", _formManager.ItemStore.UserGuid) };
                // The user GUID is passed as a query parameter. Only the subject column changes
                // with the caller's permission. The query keeps only tasks with the reminder flag
                // set and a reminder date present.
                dataSet = _formManager.ItemStore.SearchItemsIntoDataSet($@"SELECT Tasks.ItemID, Tasks.ReminderDate, Tasks.DueDate, {GetSubjectColumnExpression()}
FROM Tasks 
	INNER JOIN Relations ON Tasks.ItemID = Relations.ItemGUID1
WHERE Relations.ItemGUID2 = @UserGUID
    AND Tasks.ItemState <> 3
    AND Relations.ItemState <> 3
	AND Relations.RelationTypeID = 37
	AND Tasks.Reminder = 1
    AND Tasks.ReminderDate IS NOT NULL", dbQueryParameters);
            }
            catch (StoreException ex)
            {
                Logger.LogError("Error occurred during loading of tasks reminders.", ex);
                return;
            }
            // The IS NOT NULL filter in the query is what allows ReminderDate to be read with
            // .Value, while DueDate stays nullable. ToDictionary throws if the join yields the
            // same ItemID twice. An empty data set yields an empty dictionary, which clears the
            // whole cache below.
            var tasksReminders = dataSet.DataSetHasData() ? dataSet.GetDataTable().Rows.OfType<DataRow>().ToDictionary(x => x.GetGuid("ItemID").Value, y => new TaskReminderWithSubject(y.GetDateTime("ReminderDate").Value, y.GetDateTime("DueDate"), y.GetString("Subject")))
                                                               : new Dictionary<Guid, TaskReminderWithSubject>();
            // The keys are copied into an array first, because removing entries from a Dictionary
            // while enumerating its Keys would throw.
            var tasksRemindersToDelete = _cache.Keys.Where(x => !tasksReminders.ContainsKey(x)).ToArray();
            foreach (var taskToDelete in tasksRemindersToDelete)
            {
                _cache.Remove(taskToDelete);
            }
            foreach (var tasksReminder in tasksReminders)
            {
                if (!_cache.ContainsKey(tasksReminder.Key))
                {
                    _cache.Add(tasksReminder.Key, new TasksRemindersDialog.TaskReminder(tasksReminder.Value.ReminderDate, tasksReminder.Value.DueDate, tasksReminder.Key, tasksReminder.Value.Subject));
                    continue;
                }
                // Existing entries are updated field by field rather than replaced, so each cached
                // TaskReminder object stays the same instance across reloads.
                _cache[tasksReminder.Key].ReminderDate = tasksReminder.Value.ReminderDate;
                _cache[tasksReminder.Key].DueDate = tasksReminder.Value.DueDate;
                _cache[tasksReminder.Key].TaskSubject = tasksReminder.Value.Subject;
            }
            // The timestamp is stamped only after a completed merge, using local time ticks.
            _cacheLastUpdate = DateTime.Now.Ticks;
        }
        /// <summary>
        /// Builds the SELECT fragment for the subject, always exposed as a column named Subject.
        /// All and Own replace a null with N/A. Readonly returns the raw column, which may be null.
        /// Invisible yields an empty string. Any other permission value throws.
        /// </summary>
        private static string GetSubjectColumnExpression()
        {
            var columnPermission = _formManager.PermissionsManager.RequestColumnPermission("Tasks", "Subject");
            switch (columnPermission)
            {
                case ColumnPermissionType.All:
                case ColumnPermissionType.Own:
                    return "ISNULL(Tasks.Subject, 'N/A') Subject";
                case ColumnPermissionType.Readonly:
                    return "Tasks.Subject";
                case ColumnPermissionType.Invisible:
                    return "'' Subject";
                default:
                    throw new InvalidOperationException();
            }
        }
        /// <summary>
        /// Loads the task and returns false without saving when either the module edit permission
        /// or the field's editability check fails. Otherwise it sets the field to a value of type T
        /// and returns the store's save result.
        /// </summary>
        private static bool UpdateTask<T>(Guid taskGuid, string fieldToUpdate, T newValue)
        {
            try
            {
                var item = _formManager.ItemStore.LoadItem(taskGuid, "Tasks");
                if (!_formManager.PermissionsManager.RequestModulePermission(ModulePermission.Edit, item))
                {
                    return false;
                }
                var controlPermissions = new ControlPermissions(_formManager.ItemStore);
                if (!controlPermissions.IsFieldEditable(item, fieldToUpdate))
                {
                    return false;
                }
                item.SetFieldValue(fieldToUpdate, typeof(T), newValue);
                return _formManager.ItemStore.SaveItem(item);
            }
            catch (ItemConflictException)
            {
                // On a save conflict, the whole update is retried from a fresh load of the task,
                // so the newer stored version receives the change.
                return UpdateTask(taskGuid, fieldToUpdate, newValue);
            }
        }
        /// <summary>
        /// Dismissing turns off the task's Reminder flag. If that update is refused or fails, the
        /// event is cancelled and the cache entry is kept.
        /// </summary>
        private static void OnDismissReminders(object sender, TasksRemindersDialog.DismissRemindersEventArgs e)
        {
            if (!UpdateTask(e.TaskIdentifier, "Reminder", false))
            {
                e.Cancel = true;
                return;
            }
            _cache.Remove(e.TaskIdentifier);
        }
        /// <summary>
        /// Snoozing writes RemindIn as the new ReminderDate. Updating the cached entry then keeps
        /// the task out of GetActiveReminders until that time.
        /// </summary>
        private static void OnSnoozeReminders(object sender, TasksRemindersDialog.SnoozeRemindersEventArgs e)
        {
            if (!UpdateTask(e.TaskIdentifier, "ReminderDate", e.RemindIn))
            {
                e.Cancel = true;
                return;
            }
            _cache[e.TaskIdentifier].ReminderDate = e.RemindIn;
        }
    }
    /// <summary>
    /// Translates a web-service exception raised while uploading an Outlook item into a matching
    /// resolver, and exposes how the upload should proceed afterwards.
    /// </summary>
    public class WebServiceExceptionResolver
    {
        readonly jalsaRenWebServiceException exception;
        readonly OutlookItem itemToUpload;
        readonly CachedItemStore localStore;
        readonly IItemStore remoteStore;
        readonly IOutlookApplication outlookApplication;
        /// <summary>
        /// Becomes true when the resolved item should be uploaded again, or when a resolver decided
        /// whether its changes are discarded.
        /// </summary>
        public bool ContinueUpload { get; private set; }
        /// <summary>
        /// Null unless the chosen resolver set its own DiscardChanges; it is then copied through
        /// unchanged.
        /// </summary>
        public bool? DiscardChanges { get; private set; }
        /// <summary>
        /// The server's response parameters; the properties below read them by position.
        /// </summary>
        DictionaryEntry[] Parameters
        {
            get
            {
                if (exception == null)
                {
                    throw new InvalidOperationException("Exception object has not been initialized");
                }
                return exception.Response.Parameters;
            }
        }
        /// <summary>
        /// Position 0 holds the conflicting item's GUID, position 1 its owner's GUID and position 2
        /// the conflicting field value. The casts throw if the response carries other types. They
        /// are read only in the switch cases whose resolvers need them.
        /// </summary>
        Guid ConflictedItemGuid => (Guid)Parameters[0].Value;
        Guid ConflictedItemOwnerGuid => (Guid)Parameters[1].Value;
        string ConflictedFieldValue => (string)Parameters[2].Value;
        public WebServiceExceptionResolver(CachedItemStore localStore, IItemStore remoteStore, OutlookItem itemToUpload, jalsaRenWebServiceException exception, IOutlookApplication outlookApplication)
        {
            this.localStore = localStore;
            this.remoteStore = remoteStore;
            this.itemToUpload = itemToUpload;
            this.exception = exception;
            this.outlookApplication = outlookApplication;
        }
        /// <summary>
        /// Returns false when there is no exception, when the return code has no resolver, or when
        /// the resolver fails; in all these cases the public properties keep their values. Returns
        /// true after a successful resolve.
        /// </summary>
        public bool Resolve()
        {
            if (exception == null)
            {
                return false;
            }
            Interfaces.IWebExceptionResolver exceptionResolver;
            switch (exception.ReturnCode)
            {
                case enReturnCode.rcAccessDenied:
                    exceptionResolver = new WebServiceExceptionResolvers.AccessDeniedResolver(localStore, remoteStore, itemToUpload, exception);
                    break;
                case enReturnCode.rcForeignKeyViolation:
                    exceptionResolver = new WebServiceExceptionResolvers.ForeignKeyViolationResolver(localStore, remoteStore, itemToUpload, exception, outlookApplication);
                    break;
                case enReturnCode.rcUniqueConstraintViolation:
                    exceptionResolver = new WebServiceExceptionResolvers.UniqueConstraintViolationResolver(localStore, remoteStore, itemToUpload, exception);
                    break;
                case enReturnCode.rcRelationFolderAlreadyExist:
                    exceptionResolver = new WebServiceExceptionResolvers.RelationsDuplicityResolver(localStore, itemToUpload);
                    break;
                case enReturnCode.rcDuplicateCompany:
                    exceptionResolver = new WebServiceExceptionResolvers.CompanyDuplicityResolver(localStore, remoteStore, itemToUpload, ConflictedItemGuid, ConflictedItemOwnerGuid);
                    break;
                case enReturnCode.rcProjectAssignmentAlreadyExist:
                    exceptionResolver = new WebServiceExceptionResolvers.ProjectAssignmentDuplicityResolver(localStore, itemToUpload);
                    break;
                case enReturnCode.rcWorktimeCommitmentAlreadyExist:
                    exceptionResolver = new WebServiceExceptionResolvers.WorkCommitmentDuplicityResolver(localStore, itemToUpload);
                    break;
                case enReturnCode.rcDuplicateContact:
                    exceptionResolver = new WebServiceExceptionResolvers.ContactDuplicityResolver(localStore, remoteStore, itemToUpload, ConflictedItemGuid, ConflictedItemOwnerGuid, ConflictedFieldValue);
                    break;
                case enReturnCode.rcDuplicateGood:
                    exceptionResolver = new WebServiceExceptionResolvers.GoodsDuplicityResolver(localStore, remoteStore, itemToUpload, ConflictedItemGuid, ConflictedItemOwnerGuid, ConflictedFieldValue);
                    break;
                case enReturnCode.rcEmailAlreadyExist:
                    exceptionResolver = new WebServiceExceptionResolvers.EmailsDuplicityResolver(localStore, itemToUpload, ConflictedItemGuid);
                    break;
                case enReturnCode.rcDistributionListAlreadyExists:
                    exceptionResolver = new WebServiceExceptionResolvers.GroupsDuplicityResolver(localStore, itemToUpload, ConflictedItemGuid);
                    break;
                case enReturnCode.rcSetOptionAlreadyExists:
                    exceptionResolver = new WebServiceExceptionResolvers.UserSettingsDuplicityResolver(localStore, itemToUpload);
                    break;
                case enReturnCode.rcReceiverResponseAlreadyExist:
                    exceptionResolver = new WebServiceExceptionResolvers.EmailCampaignResponseDuplicityResolver(localStore, itemToUpload);
                    break;
                case enReturnCode.rcDiscountAlreadyExist:
                    exceptionResolver = new WebServiceExceptionResolvers.IndividualDiscountDuplicityResolver(localStore, itemToUpload);
                    break;
                case enReturnCode.rcEnumValuesRelationAlreadyExist:
                    exceptionResolver = new WebServiceExceptionResolvers.EnumValuesRelationDuplicityResolver(localStore, itemToUpload);
                    break;
                case enReturnCode.rcRelatedItemNotFound:
                    exceptionResolver = new WebServiceExceptionResolvers.RelatedItemNotFoundResolver(localStore, itemToUpload);
                    break;
                case enReturnCode.rcItemNoLongerExists:
                    exceptionResolver = new WebServiceExceptionResolvers.ItemNotFoundResolver(localStore, itemToUpload);
                    break;
                case enReturnCode.rcCurrencyExchangeRateAlreadyExist:
                    exceptionResolver = new WebServiceExceptionResolvers.CurrencyExchangeRateDuplicityResolver(localStore, itemToUpload);
                    break;
                case enReturnCode.rcDuplicateProject:
                    exceptionResolver = new WebServiceExceptionResolvers.ProjectDuplicityResolver(localStore, itemToUpload, ConflictedItemGuid);
                    break;
                case enReturnCode.rcTaskOccurrenceAlreadyExists:
                    exceptionResolver = new WebServiceExceptionResolvers.TaskOccurrenceDuplicityResolver(localStore, itemToUpload, ConflictedItemGuid);
                    break;
                // Unknown return codes are left unresolved and change no state.
                default:
                    return false;
            }
            if (!exceptionResolver.Resolve())
            {
                return false;
            }
            // The marker interface means the repaired local item can be sent to the server again.
            if (exceptionResolver is Interfaces.IItemUploadedAfterConflictResolved)
            {
                ContinueUpload = true;
            }
            // The resolver's message is stored by the local store against the item being uploaded.
            if (exceptionResolver is Interfaces.IMessageAfterDuplicityResolved messageAfterDuplicity)
            {
                localStore.AddMessageIntoDictionary(itemToUpload, messageAfterDuplicity.Message);
            }
            // Any decision on discarding also allows the upload to continue. Example:
            // AccessDeniedResolver on a non-module folder sets DiscardChanges to true, so both
            // properties end up set.
            if (exceptionResolver.DiscardChanges.HasValue)
            {
                ContinueUpload = true;
                DiscardChanges = exceptionResolver.DiscardChanges;
            }
            return true;
        }
    }
}
namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    using jalsaRen.Core.Extensions;
    /// <summary>
    /// Resolves a duplicate task occurrence by deleting the local task the uploaded relation points
    /// to, together with its recurrence pattern.
    /// </summary>
    internal class TaskOccurrenceDuplicityResolver : ExceptionResolverBase
    {
        private Guid conflictedItemGuid;
        public TaskOccurrenceDuplicityResolver(CachedItemStore localStore, OutlookItem itemToUpload, Guid conflictedItemGuid) : base(localStore, itemToUpload)
        {
            this.conflictedItemGuid = conflictedItemGuid;
        }
        public override bool Resolve()
        {
            // The local item is a relation, and its Direction field says which side is the task.
            // ParentToChild reads ItemGUID2; any other direction reads ItemGUID1.
            var taskGuid = localItem.GetGuid(string.Format("ItemGUID{0}", localItem.GetByte("Direction") == (int)jalsaRen.Core.Enums.RelationDirection.ParentToChild ? 2 : 1)).Value;
            var queryParameters = new[] { new DbQueryParameter("@TaskGUID", taskGuid) };
            // SingleOrDefault gives null when the task has no pattern and throws if it has more
            // than one.
            var patternItem = localStore.SearchItemsIdentifiers("TaskGUID = @TaskGUID", "RecurrencePatterns", queryParameters).SingleOrDefault();
            if (patternItem != null)
            {
                localStore.DeleteItem(patternItem.ItemGuid, "RecurrencePatterns");
            }
            // The task itself is removed together with its relations, after its pattern.
            localStore.DeleteItemWithRelations(taskGuid, "Tasks");
            return true;
        }
    }
}
namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    using System.Linq;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.Exceptions;
    using jalsaRen.Core.jalsaRenWS;
    using ResourceManager = jalsaRen.Core.GUI.ResourceManager;
    /// <summary>
    /// Handles an access-denied response by asking for local changes to be discarded, except for
    /// module folders.
    /// </summary>
    internal class AccessDeniedResolver : ExceptionResolverBase
    {
        readonly IItemStore remoteStore;
        readonly jalsaRenWebServiceException exception;
        /// <summary>
        /// The constructor rejects a null store, a null exception, or an exception whose return
        /// code is not access denied.
        /// </summary>
        public AccessDeniedResolver(CachedItemStore localStore, IItemStore remoteStore, OutlookItem localItem, jalsaRenWebServiceException exception) : base(localStore, localItem)
        {
            if (remoteStore == null)
            {
                throw new ArgumentNullException("remoteStore");
            }
            if (exception == null)
            {
                throw new InvalidOperationException("Exception object has not been initialized");
            }
            if (exception.ReturnCode != enReturnCode.rcAccessDenied)
            {
                throw new ArgumentException("Exception ReturnCode have to be type of enReturnCode.rcAccessDenied", "exception");
            }
            this.remoteStore = remoteStore;
            this.exception = exception;
        }
        /// <summary>
        /// Module object types cannot be resolved this way and return false. For other types,
        /// DiscardChanges is set to true, which the caller turns into a continued upload with
        /// discarded changes.
        /// </summary>
        public override bool Resolve()
        {
            var objTypeItem = ObjectTypeItem.GetObjectTypeItem(localStore, localItem.FolderName);
            if (objTypeItem.IsModule)
            {
                return false;
            }
            DiscardChanges = true;
            return true;
        }
    }
}
namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    using jalsaRen.Core.Extensions;
    using ResourceManager = jalsaRen.Core.GUI.ResourceManager;
    /// <summary>
    /// Resolves a duplicate contact by clearing the local e-mail fields that hold the conflicting
    /// address, and prepares a warning for the user. The item is then uploaded again.
    /// </summary>
    internal class ContactDuplicityResolver : ExceptionResolverBase, Interfaces.IItemUploadedAfterConflictResolved, Interfaces.IMessageAfterDuplicityResolved
    {
        readonly IItemStore remoteStore;
        readonly Guid conflictedItemGuid;
        readonly Guid conflictedItemOwnerGuid;
        readonly string conflictedFieldValue;
        public string Message { get; private set; }
        public ContactDuplicityResolver(CachedItemStore localStore, IItemStore remoteStore, OutlookItem localItem, Guid conflictedItemGuid, Guid conflictedItemOwnerGuid, string conflictedFieldValue) : base(localStore, localItem)
        {
            if (remoteStore == null)
            {
                throw new ArgumentNullException("remoteStore");
            }
            this.remoteStore = remoteStore;
            this.conflictedItemGuid = conflictedItemGuid;
            this.conflictedItemOwnerGuid = conflictedItemOwnerGuid;
            this.conflictedFieldValue = conflictedFieldValue;
        }
        /// <summary>
        /// A null result when loading the contact from the remote store selects the warning that
        /// names the conflicting record's owner, whose FileAs comes from the local Users folder.
        /// Otherwise the plain duplicate warning is used. Both warnings include the conflicting
        /// value.
        /// </summary>
        public override bool Resolve()
        {
            var contactItem = remoteStore.LoadItem(conflictedItemGuid, "Contacts");
            var ownerItem = localStore.LoadItem(conflictedItemOwnerGuid, "Users");
            if (contactItem == null)
            {
                Message = string.Format(ResourceManager.GetResourceString("Duplicate_Contact_Permissions_Warning"), conflictedFieldValue, ownerItem.FileAs);
            }
            else
            {
                Message = string.Format(ResourceManager.GetResourceString("Duplicate_Contact_Warning"), conflictedFieldValue);
            }
            var changedValue = conflictedFieldValue;
            if (localItem["Email1Address"] != null && changedValue.EqualsIgnoreCase(localItem["Email1Address"].ToString().RemoveWhiteSpaces()))
            {
                localItem["Email1Address"] = string.Empty;
            }
            if (localItem["Email2Address"] != null && changedValue.EqualsIgnoreCase(localItem["Email2Address"].ToString().RemoveWhiteSpaces()))
            {
                localItem["Email2Address"] = string.Empty;
            }
            if (localItem["Email3Address"] != null && changedValue.EqualsIgnoreCase(localItem["Email3Address"].ToString().RemoveWhiteSpaces()))
            {
                localItem["Email3Address"] = string.Empty;
            }
            return true;
        }
    }
}
namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    using jalsaRen.Core.Extensions;
    using ResourceManager = jalsaRen.Core.GUI.ResourceManager;
    /// <summary>
    /// Resolves a duplicate company by clearing the identifier that caused the conflict, and
    /// prepares a warning for the user. The item is then uploaded again.
    /// </summary>
    internal class CompanyDuplicityResolver : ExceptionResolverBase, Interfaces.IItemUploadedAfterConflictResolved, Interfaces.IMessageAfterDuplicityResolved
    {
        readonly IItemStore remoteStore;
        readonly Guid conflictedItemGuid;
        readonly Guid conflictedItemOwnerGuid;
        public string Message { get; private set; }
        public CompanyDuplicityResolver(CachedItemStore localStore, IItemStore remoteStore, OutlookItem localItem, Guid conflictedItemGuid, Guid conflictedItemOwnerGuid) : base(localStore, localItem)
        {
            if (remoteStore == null)
            {
                throw new ArgumentNullException("remoteStore");
            }
            this.remoteStore = remoteStore;
            this.conflictedItemGuid = conflictedItemGuid;
            this.conflictedItemOwnerGuid = conflictedItemOwnerGuid;
        }
        public override bool Resolve()
        {
            var companyItem = remoteStore.LoadItem(conflictedItemGuid, "Companies");
            var ownerItem = localStore.LoadItem(conflictedItemOwnerGuid, "Users");
            // The global setting decides which field identifies duplicates.
            // CheckByIdentificationNumber uses IdentificationNumber; any other setting uses
            // VatNumber. The chosen field name is also used as a resource key to label it in the
            // message.
            var duplicityOption = new GlobalSettingsManager(localStore, null).CompanyDuplicityCheckType == jalsaRen.Core.Enums.CompanyDuplicityCheckType.CheckByIdentificationNumber ? "IdentificationNumber" : "VatNumber";
            if (companyItem == null)
            {
                Message = string.Format(GetFromResourceString("Duplicate_Company_Permissions_Warning"), localItem[duplicityOption], ownerItem.FileAs, GetFromResourceString(duplicityOption));
            }
            else
            {
                Message = string.Format(GetFromResourceString("Duplicate_Company_Warning"), localItem[duplicityOption], GetFromResourceString(duplicityOption));
            }
            // If the chosen field has a value, only that field is cleared. If it is empty, both
            // identifier fields are cleared. Example: with the VAT check and an empty VatNumber,
            // IdentificationNumber is emptied too.
            if (!string.IsNullOrEmpty(localItem.GetString(duplicityOption, null)))
            {
                localItem[duplicityOption] = string.Empty;
            }
            else
            {
                localItem["IdentificationNumber"] = string.Empty;
                localItem["VatNumber"] = string.Empty;
            }
            return true;
        }
        private string GetFromResourceString(string resourceKey)
        {
            return ResourceManager.GetResourceString(resourceKey);
        }
    }
}
namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    /// <summary>
    /// Resolves a duplicate enum-values relation by deleting the local record, so it is not
    /// uploaded again.
    /// </summary>
    internal class EnumValuesRelationDuplicityResolver : ExceptionResolverBase
    {
        public EnumValuesRelationDuplicityResolver(CachedItemStore localStore, OutlookItem localItem) : base(localStore, localItem)
        {
        }
        public override bool Resolve()
        {
            localStore.DeleteItem(localItem.ItemGuid, "EnumValuesRelations");
            return true;
        }
    }
}
