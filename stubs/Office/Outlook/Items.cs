// Stand-in for the Outlook interop assembly (not the real library): in-memory Outlook items written from what
// this project calls. Item properties are held in a property bag; setting one raises PropertyChange, saving
// raises Write and stores the item in its folder, with its user properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Outlook.StandIn;

namespace Microsoft.Office.Interop.Outlook.StandIn
{
    /// <summary>What every in-memory Outlook item has (not part of the interop surface).</summary>
    public abstract class ItemCore : ItemEvents_10_Event
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private ItemEvents_10_CloseEventHandler close;
        private ItemEvents_10_SendEventHandler send;
        private ItemEvents_10_ReplyEventHandler reply;
        private ItemEvents_10_ReplyAllEventHandler replyAll;
        private ItemEvents_10_ForwardEventHandler forward;
        private Inspector inspector;

        protected ItemCore(MAPIFolder folder, OlItemType itemType)
        {
            ParentFolder = folder;
            ItemType = itemType;
            MessageClass = MessageClassOf(itemType);
            UserProperties = new UserProperties(this);
            Attachments = new Attachments(this);
            CreationTime = LastModificationTime = DateTime.Now;
        }

        internal MAPIFolder ParentFolder { get; private set; }
        internal OlItemType ItemType { get; }

        /// <summary>The session of an item that is in no folder (opened from a file).</summary>
        internal NameSpace OwnerSession { get; set; }

        public event ItemEvents_10_OpenEventHandler Open;
        public event ItemEvents_10_WriteEventHandler Write;
        public event ItemEvents_10_ReadEventHandler Read;
        public event ItemEvents_10_PropertyChangeEventHandler PropertyChange;
        public event ItemEvents_10_CustomPropertyChangeEventHandler CustomPropertyChange;
        public event ItemEvents_10_BeforeDeleteEventHandler BeforeDelete;
        public event ItemEvents_10_UnloadEventHandler Unload;
        event ItemEvents_10_CloseEventHandler ItemEvents_10_Event.Close { add => close += value; remove => close -= value; }
        event ItemEvents_10_SendEventHandler ItemEvents_10_Event.Send { add => send += value; remove => send -= value; }
        event ItemEvents_10_ReplyEventHandler ItemEvents_10_Event.Reply { add => reply += value; remove => reply -= value; }
        event ItemEvents_10_ReplyAllEventHandler ItemEvents_10_Event.ReplyAll { add => replyAll += value; remove => replyAll -= value; }
        event ItemEvents_10_ForwardEventHandler ItemEvents_10_Event.Forward { add => forward += value; remove => forward -= value; }

        public Application Application => Session?.Application;
        public NameSpace Session => ParentFolder?.Session ?? OwnerSession;
        public object Parent => ParentFolder;
        public abstract OlObjectClass Class { get; }
        public string EntryID { get; private set; }
        public bool Saved { get; private set; }
        public DateTime CreationTime { get; private set; }
        public DateTime LastModificationTime { get; private set; }
        /// <summary>
        /// Counts only the characters of the stored values plus the attachment sizes, so it comes
        /// out smaller than the byte size Outlook reports, which includes the item's own storage
        /// overhead.
        /// </summary>
        public int Size => values.Values.Sum(v => Convert.ToString(v)?.Length ?? 0) + Attachments.Cast<Attachment>().Sum(a => a.Size);
        public UserProperties UserProperties { get; }
        public Attachments Attachments { get; }
        public string MessageClass { get => Get<string>(); set => Set(value); }
        public string Subject { get => Get<string>(); set => Set(value); }
        public string Body { get => Get<string>(); set => Set(value); }
        public string Categories { get => Get<string>(); set => Set(value); }
        public string BillingInformation { get => Get<string>(); set => Set(value); }
        public string Companies { get => Get<string>(); set => Set(value); }
        public string Mileage { get => Get<string>(); set => Set(value); }
        public OlImportance Importance { get => Get(OlImportance.olImportanceNormal); set => Set(value); }
        public OlSensitivity Sensitivity { get => Get<OlSensitivity>(); set => Set(value); }
        public bool UnRead { get => Get<bool>(); set => Set(value); }
        public bool NoAging { get => Get<bool>(); set => Set(value); }
        public string ConversationIndex { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Keeps any RE: or FW: prefix here; Outlook gives the subject with such prefixes removed.
        /// </summary>
        public string ConversationTopic => Subject;
        public Inspector GetInspector => inspector ?? (inspector = new Inspector(Application, this));

        internal Inspector OpenInspector => inspector;

        protected T Get<T>(T defaultValue = default, [CallerMemberName] string name = null)
            => values.TryGetValue(name, out var v) && v != null ? (T)v : defaultValue;

        protected void Set(object value, [CallerMemberName] string name = null)
        {
            values[name] = value;
            Saved = false;
            PropertyChange?.Invoke(name);
        }

        /// <summary>Sets a property (or a text user property) from its saved text form (SaveAs).</summary>
        internal void Restore(string name, string text)
        {
            if (name.StartsWith("UserProperty.", StringComparison.Ordinal))
            {
                UserProperties.Add(name.Substring(13), OlUserPropertyType.olText).Value = text;
                return;
            }
            var property = GetType().GetProperty(name);
            if (property == null || property.GetIndexParameters().Length > 0)
                return;
            var type = property.PropertyType;
            object value;
            try
            {
                value = type == typeof(string) ? text
                    : type.IsEnum ? Enum.Parse(type, text)
                    : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return;
            }
            if (property.GetSetMethod() != null)
                property.SetValue(this, value);
            else
                values[name] = value;
        }

        /// <summary>The value of a built-in property or of a user property, by name (for filters and sorting).</summary>
        internal object GetValue(string name)
        {
            var property = GetType().GetProperty(name);
            if (property != null && property.GetIndexParameters().Length == 0)
                return property.GetValue(this);
            return UserProperties.Find(name)?.Value;
        }

        internal void OnCustomPropertyChange(string name)
        {
            Saved = false;
            CustomPropertyChange?.Invoke(name);
        }

        public void Save()
        {
            bool cancel = false;
            Write?.Invoke(ref cancel);
            if (cancel)
                return;
            Store();
        }

        /// <summary>Stores the item in its folder (moving it does this without raising Write).</summary>
        private void Store()
        {
            if (EntryID == null)
                EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant() + Guid.NewGuid().ToString("N").ToUpperInvariant();
            LastModificationTime = DateTime.Now;
            Saved = true;
            ParentFolder?.Items.Store(this);
        }

        /// <summary>
        /// The type argument is ignored and a plain text list of "Name: value" lines is always
        /// written; Outlook saves in the format asked for, such as a .msg file.
        /// </summary>
        public void SaveAs(string path, object type = null)
        {
            var lines = new List<string> { "Subject: " + Subject };
            foreach (var pair in values.Where(p => p.Key != "Subject" && p.Key != "Body" && p.Value != null))
                lines.Add(pair.Key + ": " + Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture));
            foreach (var name in new[] { "To", "CC", "BCC" })
                if (GetType().GetProperty(name)?.GetValue(this) is string line && line.Length > 0)
                    lines.Add(name + ": " + line);
            foreach (UserProperty p in UserProperties)
                lines.Add("UserProperty." + p.Name + ": " + Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture));
            lines.Add(string.Empty);
            lines.Add(Body ?? string.Empty);
            File.WriteAllLines(path, lines);
        }

        /// <summary>Moves the item to Deleted Items, or removes it for good when it is there already.</summary>
        public void Delete()
        {
            bool cancel = false;
            BeforeDelete?.Invoke(this, ref cancel);
            if (cancel)
                throw new InvalidOperationException("The operation was cancelled.");
            var deleted = Session?.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            if (ParentFolder == null || ParentFolder == deleted || EntryID == null)
            {
                ParentFolder?.Items.Unstore(this);
                Unload?.Invoke();
                return;
            }
            Move(deleted);
        }

        public object Move(MAPIFolder destFldr)
        {
            if (destFldr == null)
                throw new ArgumentNullException(nameof(destFldr));
            MoveInto(destFldr);
            Store();
            return this;
        }

        internal void MoveInto(MAPIFolder folder)
        {
            ParentFolder?.Items.Unstore(this);
            ParentFolder = folder;
        }

        /// <summary>A saved copy of the item in the same folder.</summary>
        public object Copy()
        {
            // Only the property bag and user properties are carried over, so the copy has no
            // attachments and no recipients; Outlook's copy keeps both.
            var copy = Create(ItemType, ParentFolder);
            foreach (var pair in values)
                copy.values[pair.Key] = pair.Value;
            foreach (UserProperty p in UserProperties)
                copy.UserProperties.Add(p.Name, p.Type).Value = p.Value;
            copy.Save();
            return copy;
        }

        public void Display(object modal = null)
        {
            bool cancel = false;
            Open?.Invoke(ref cancel);
            if (cancel)
                return;
            Read?.Invoke();
            GetInspector.Display(modal);
        }

        public void Close(OlInspectorClose saveMode)
        {
            bool cancel = false;
            close?.Invoke(ref cancel);
            if (cancel)
                return;
            if (saveMode == OlInspectorClose.olSave)
                Save();
            var open = inspector;
            inspector = null;
            open?.OnClosed();
        }

        internal void ForgetInspector() => inspector = null;

        /// <summary>
        /// Prints nothing in this stub; Outlook sends the item to the default printer.
        /// </summary>
        public void PrintOut() { }

        /// <summary>
        /// Shows nothing in this stub; Outlook opens its categories dialog for the item.
        /// </summary>
        public void ShowCategoriesDialog() { }

        protected bool RaiseSend()
        {
            bool cancel = false;
            send?.Invoke(ref cancel);
            return !cancel && (Application?.OnItemSend(this) ?? true);
        }

        protected bool RaiseReply(object response, bool all)
        {
            bool cancel = false;
            if (all) replyAll?.Invoke(response, ref cancel); else reply?.Invoke(response, ref cancel);
            return !cancel;
        }

        protected bool RaiseForward(object response)
        {
            bool cancel = false;
            forward?.Invoke(response, ref cancel);
            return !cancel;
        }

        internal static ItemCore Create(OlItemType itemType, MAPIFolder folder)
        {
            switch (itemType)
            {
                case OlItemType.olMailItem: return new MailItem(folder);
                case OlItemType.olAppointmentItem: return new AppointmentItem(folder);
                case OlItemType.olContactItem: return new ContactItem(folder);
                case OlItemType.olTaskItem: return new TaskItem(folder);
                case OlItemType.olJournalItem: return new JournalItem(folder);
                case OlItemType.olNoteItem: return new NoteItem(folder);
                case OlItemType.olPostItem: return new PostItem(folder);
                case OlItemType.olDistributionListItem: return new DistListItem(folder);
                default: throw new ArgumentOutOfRangeException(nameof(itemType));
            }
        }

        internal static OlDefaultFolders DefaultFolderOf(OlItemType itemType)
        {
            switch (itemType)
            {
                case OlItemType.olAppointmentItem: return OlDefaultFolders.olFolderCalendar;
                case OlItemType.olContactItem:
                case OlItemType.olDistributionListItem: return OlDefaultFolders.olFolderContacts;
                case OlItemType.olTaskItem: return OlDefaultFolders.olFolderTasks;
                case OlItemType.olJournalItem: return OlDefaultFolders.olFolderJournal;
                case OlItemType.olNoteItem: return OlDefaultFolders.olFolderNotes;
                case OlItemType.olMailItem: return OlDefaultFolders.olFolderDrafts;
                default: return OlDefaultFolders.olFolderInbox;
            }
        }

        internal static string MessageClassOf(OlItemType itemType)
        {
            switch (itemType)
            {
                case OlItemType.olAppointmentItem: return "IPM.Appointment";
                case OlItemType.olContactItem: return "IPM.Contact";
                case OlItemType.olDistributionListItem: return "IPM.DistList";
                case OlItemType.olTaskItem: return "IPM.Task";
                case OlItemType.olJournalItem: return "IPM.Activity";
                case OlItemType.olNoteItem: return "IPM.StickyNote";
                case OlItemType.olPostItem: return "IPM.Post";
                default: return "IPM.Note";
            }
        }

        internal static OlItemType ItemTypeOfMessageClass(string messageClass)
        {
            foreach (OlItemType t in Enum.GetValues(typeof(OlItemType)))
                if (messageClass.StartsWith(MessageClassOf(t), StringComparison.OrdinalIgnoreCase))
                    return t;
            return OlItemType.olMailItem;
        }

        internal static OlItemType ItemTypeOfFolderType(int defaultFolderType)
        {
            switch ((OlDefaultFolders)defaultFolderType)
            {
                case OlDefaultFolders.olFolderCalendar: return OlItemType.olAppointmentItem;
                case OlDefaultFolders.olFolderContacts: return OlItemType.olContactItem;
                case OlDefaultFolders.olFolderTasks: return OlItemType.olTaskItem;
                case OlDefaultFolders.olFolderJournal: return OlItemType.olJournalItem;
                case OlDefaultFolders.olFolderNotes: return OlItemType.olNoteItem;
                default: return OlItemType.olMailItem;
            }
        }
    }
}

namespace Microsoft.Office.Interop.Outlook
{
    public class _MailItem : ItemCore
    {
        internal _MailItem(MAPIFolder folder) : base(folder, OlItemType.olMailItem) => Recipients = new Recipients(this);

        public override OlObjectClass Class => OlObjectClass.olMail;
        public Recipients Recipients { get; }
        public string To { get => Recipients.Line(OlMailRecipientType.olTo); set => Recipients.SetLine(OlMailRecipientType.olTo, value); }
        public string CC { get => Recipients.Line(OlMailRecipientType.olCC); set => Recipients.SetLine(OlMailRecipientType.olCC, value); }
        public string BCC { get => Recipients.Line(OlMailRecipientType.olBCC); set => Recipients.SetLine(OlMailRecipientType.olBCC, value); }
        public string HTMLBody { get => Get<string>(); set => Set(value); }
        public OlBodyFormat BodyFormat { get => Get(OlBodyFormat.olFormatPlain); set => Set(value); }
        public string SenderName { get => Get<string>(); set => Set(value); }
        public string SenderEmailAddress { get => Get<string>(); set => Set(value); }
        public string SentOnBehalfOfName { get => Get<string>(); set => Set(value); }
        public bool Sent { get => Get<bool>(); private set => Set(value); }
        public DateTime SentOn { get => Get(new DateTime(4501, 1, 1)); private set => Set(value); }
        public DateTime ReceivedTime { get => Get(new DateTime(4501, 1, 1)); set => Set(value); }
        public DateTime DeferredDeliveryTime { get => Get(new DateTime(4501, 1, 1)); set => Set(value); }
        public OlFlagStatus FlagStatus { get => Get<OlFlagStatus>(); set => Set(value); }
        public OlFlagIcon FlagIcon { get => Get<OlFlagIcon>(); set => Set(value); }
        public bool ReadReceiptRequested { get => Get<bool>(); set => Set(value); }

        /// <summary>Sends the mail: it is marked sent and filed into Sent Items.</summary>
        public void Send()
        {
            if (Recipients.Count == 0)
                throw new InvalidOperationException("Outlook does not recognize one or more names.");
            if (!RaiseSend())
                return;
            var session = Session;
            Sent = true;
            SentOn = DateTime.Now;
            SenderName = session?.CurrentUser.Name;
            SenderEmailAddress = session?.CurrentUser.Address;
            Close(OlInspectorClose.olDiscard);
            // Nothing is transmitted here: the mail goes straight into Sent Items, whereas Outlook
            // queues it in the Outbox, sends it, and then files a copy in Sent Items.
            if (session != null)
                Move(session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail));
        }

        public MailItem Reply() => Respond("RE: ", false, false);

        public MailItem ReplyAll() => Respond("RE: ", true, false);

        public MailItem Forward() => Respond("FW: ", false, true);

        private MailItem Respond(string prefix, bool all, bool isForward)
        {
            var session = Session;
            // The body is copied as it is, with no quoted header, and Forward carries no
            // attachments; Outlook quotes the original under a From/Sent header, and a forward
            // keeps the attachments.
            var response = new MailItem(session?.GetDefaultFolder(OlDefaultFolders.olFolderDrafts)) { Subject = prefix + Subject, Body = Body };
            if (!isForward)
            {
                if (!string.IsNullOrEmpty(SenderEmailAddress))
                    response.Recipients.Add(SenderEmailAddress);
                if (all)
                    foreach (Recipient r in Recipients)
                        if (!string.Equals(r.Address, session?.CurrentUser.Address, StringComparison.OrdinalIgnoreCase))
                            response.Recipients.Add(r.Address).Type = r.Type;
            }
            bool ok = isForward ? RaiseForward(response) : RaiseReply(response, all);
            if (!ok)
                throw new InvalidOperationException("The operation was cancelled.");
            return response;
        }
    }

    public class MailItem : _MailItem
    {
        internal MailItem(MAPIFolder folder) : base(folder) { }
    }

    public class PostItem : ItemCore
    {
        internal PostItem(MAPIFolder folder) : base(folder, OlItemType.olPostItem) { }

        public override OlObjectClass Class => OlObjectClass.olPost;
        public string SenderName { get => Get<string>(); set => Set(value); }
        public DateTime SentOn { get => Get(new DateTime(4501, 1, 1)); set => Set(value); }

        public void Post() => Save();
    }

    public class NoteItem : ItemCore
    {
        internal NoteItem(MAPIFolder folder) : base(folder, OlItemType.olNoteItem) { }

        public override OlObjectClass Class => OlObjectClass.olNote;
    }

    public class JournalItem : ItemCore
    {
        internal JournalItem(MAPIFolder folder) : base(folder, OlItemType.olJournalItem) => Recipients = new Recipients(this);

        public override OlObjectClass Class => OlObjectClass.olJournal;
        public Recipients Recipients { get; }
        public string Type { get => Get<string>(); set => Set(value); }
        public DateTime Start { get => Get(new DateTime(4501, 1, 1)); set => Set(value); }
        public DateTime End { get => Get(new DateTime(4501, 1, 1)); set => Set(value); }
        public int Duration { get => Get<int>(); set => Set(value); }
        public string ContactNames { get => Get<string>(); set => Set(value); }
    }

    public class DistListItem : ItemCore
    {
        internal DistListItem(MAPIFolder folder) : base(folder, OlItemType.olDistributionListItem) => Members = new Recipients(this);

        public override OlObjectClass Class => OlObjectClass.olDistributionList;
        internal Recipients Members { get; }
        public string DLName { get => Subject; set => Subject = value; }
        public int MemberCount => Members.Count;
        public Recipient GetMember(int index) => Members[index];
        public void AddMember(Recipient recipient) => Members.Add(recipient.Address ?? recipient.Name);
    }

    public class _TaskItem : ItemCore
    {
        internal _TaskItem(MAPIFolder folder) : base(folder, OlItemType.olTaskItem) => Recipients = new Recipients(this);

        public override OlObjectClass Class => OlObjectClass.olTask;
        public Recipients Recipients { get; }
        public DateTime StartDate { get => Get(new DateTime(4501, 1, 1)); set => Set(value); }
        public DateTime DueDate { get => Get(new DateTime(4501, 1, 1)); set => Set(value); }
        public DateTime DateCompleted { get => Get(new DateTime(4501, 1, 1)); set => Set(value); }
        public bool Complete { get => Status == OlTaskStatus.olTaskComplete; set => Status = value ? OlTaskStatus.olTaskComplete : OlTaskStatus.olTaskNotStarted; }
        public OlTaskStatus Status
        {
            get => Get<OlTaskStatus>();
            set
            {
                Set(value);
                if (value == OlTaskStatus.olTaskComplete) { Set(100, nameof(PercentComplete)); Set(DateTime.Today, nameof(DateCompleted)); }
            }
        }
        public int PercentComplete
        {
            get => Get<int>();
            set
            {
                Set(value);
                Set(value >= 100 ? OlTaskStatus.olTaskComplete : value > 0 ? OlTaskStatus.olTaskInProgress : OlTaskStatus.olTaskNotStarted, nameof(Status));
            }
        }
        public string Owner { get => Get<string>(); set => Set(value); }
        public OlTaskOwnership Ownership { get => Get<OlTaskOwnership>(); private set => Set(value); }
        public string Delegator { get => Get<string>(); private set => Set(value); }
        public OlTaskResponse ResponseState { get => Get<OlTaskResponse>(); private set => Set(value); }
        public bool ReminderSet { get => Get<bool>(); set => Set(value); }
        public DateTime ReminderTime { get => Get(new DateTime(4501, 1, 1)); set => Set(value); }
        public int TotalWork { get => Get<int>(); set => Set(value); }
        public int ActualWork { get => Get<int>(); set => Set(value); }
        /// <summary>
        /// Always false in this stub; Outlook reports whether the task has a recurrence pattern.
        /// </summary>
        public bool IsRecurring => false;
        public string Role { get => Get<string>(); set => Set(value); }
        public string StatusOnCompletionRecipients { get => Get<string>(); set => Set(value); }
        public string StatusUpdateRecipients { get => Get<string>(); set => Set(value); }

        public void MarkComplete() => Status = OlTaskStatus.olTaskComplete;

        /// <summary>Makes this a task request to be sent to its recipients.</summary>
        public TaskItem Assign()
        {
            Ownership = OlTaskOwnership.olDelegatedTask;
            Delegator = Session?.CurrentUser.Name;
            ResponseState = OlTaskResponse.olTaskAssign;
            return (TaskItem)this;
        }

        public void Send()
        {
            if (Recipients.Count == 0)
                throw new InvalidOperationException("Outlook does not recognize one or more names.");
            if (!RaiseSend())
                return;
            // Only saves the task here; Outlook sends the task request to its recipients.
            Save();
        }
    }

    public class TaskItem : _TaskItem
    {
        internal TaskItem(MAPIFolder folder) : base(folder) { }
    }

    public class _ContactItem : ItemCore
    {
        private string picture;

        internal _ContactItem(MAPIFolder folder) : base(folder, OlItemType.olContactItem) { }

        public override OlObjectClass Class => OlObjectClass.olContact;
        public string FullName
        {
            get => Get<string>() ?? string.Join(" ", new[] { FirstName, MiddleName, LastName }.Where(x => !string.IsNullOrEmpty(x)));
            set => Set(value);
        }
        public string FileAs { get => Get<string>() ?? (string.IsNullOrEmpty(LastName) ? FullName : LastName + ", " + FirstName); set => Set(value); }
        public string Title { get => Get<string>(); set => Set(value); }
        public string FirstName { get => Get<string>(); set => Set(value); }
        public string MiddleName { get => Get<string>(); set => Set(value); }
        public string LastName { get => Get<string>(); set => Set(value); }
        public string Suffix { get => Get<string>(); set => Set(value); }
        public string NickName { get => Get<string>(); set => Set(value); }
        public string CompanyName { get => Get<string>(); set => Set(value); }
        public string JobTitle { get => Get<string>(); set => Set(value); }
        public string Department { get => Get<string>(); set => Set(value); }
        public string Email1Address { get => Get<string>(); set => Set(value); }
        public string Email1DisplayName { get => Get<string>(); set => Set(value); }
        public string Email2Address { get => Get<string>(); set => Set(value); }
        public string Email2DisplayName { get => Get<string>(); set => Set(value); }
        public string Email3Address { get => Get<string>(); set => Set(value); }
        public string Email3DisplayName { get => Get<string>(); set => Set(value); }
        public string IMAddress { get => Get<string>(); set => Set(value); }
        public string WebPage { get => Get<string>(); set => Set(value); }
        public string BusinessTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string Business2TelephoneNumber { get => Get<string>(); set => Set(value); }
        public string HomeTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string MobileTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string OtherTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string PrimaryTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string BusinessFaxNumber { get => Get<string>(); set => Set(value); }
        public string HomeFaxNumber { get => Get<string>(); set => Set(value); }
        public string BusinessAddress { get => Get<string>(); set => Set(value); }
        public string BusinessAddressStreet { get => Get<string>(); set => Set(value); }
        public string BusinessAddressCity { get => Get<string>(); set => Set(value); }
        public string BusinessAddressState { get => Get<string>(); set => Set(value); }
        public string BusinessAddressPostalCode { get => Get<string>(); set => Set(value); }
        public string BusinessAddressCountry { get => Get<string>(); set => Set(value); }
        public string HomeAddress { get => Get<string>(); set => Set(value); }
        public string HomeAddressStreet { get => Get<string>(); set => Set(value); }
        public string HomeAddressCity { get => Get<string>(); set => Set(value); }
        public string HomeAddressState { get => Get<string>(); set => Set(value); }
        public string HomeAddressPostalCode { get => Get<string>(); set => Set(value); }
        public string HomeAddressCountry { get => Get<string>(); set => Set(value); }
        public string MailingAddress { get => Get<string>(); set => Set(value); }
        public DateTime Birthday { get => Get(new DateTime(4501, 1, 1)); set => Set(value); }
        public DateTime Anniversary { get => Get(new DateTime(4501, 1, 1)); set => Set(value); }
        public bool HasPicture => picture != null;

        /// <summary>Adds the picture file as the contact's picture attachment.</summary>
        public void AddPicture(string path)
        {
            RemovePicture();
            Attachments.Add(path, OlAttachmentType.olByValue, null, "ContactPicture.jpg");
            picture = path;
        }

        public void RemovePicture()
        {
            if (picture == null)
                return;
            var old = Attachments.Cast<Attachment>().FirstOrDefault(a => a.FileName == "ContactPicture.jpg");
            if (old != null)
                old.Delete();
            picture = null;
        }
    }

    public class ContactItem : _ContactItem
    {
        internal ContactItem(MAPIFolder folder) : base(folder) { }
    }

    public class _AppointmentItem : ItemCore
    {
        internal _AppointmentItem(MAPIFolder folder) : base(folder, OlItemType.olAppointmentItem) => Recipients = new Recipients(this);

        public override OlObjectClass Class => OlObjectClass.olAppointment;
        public Recipients Recipients { get; }
        public DateTime Start { get => Get(DateTime.Today.AddHours(DateTime.Now.Hour + 1)); set { var d = Duration; Set(value); Set(value.AddMinutes(d), nameof(End)); } }
        public DateTime End { get => Get(Start.AddMinutes(30)); set => Set(value); }
        public int Duration { get => (int)(End - Start).TotalMinutes; set => End = Start.AddMinutes(value); }
        public string Location { get => Get<string>(); set => Set(value); }
        public bool AllDayEvent { get => Get<bool>(); set => Set(value); }
        public string Organizer => Get<string>() ?? Session?.CurrentUser.Name;
        public string RequiredAttendees { get => Recipients.Line(OlMailRecipientType.olTo); set => Recipients.SetLine(OlMailRecipientType.olTo, value); }
        public string OptionalAttendees { get => Recipients.Line(OlMailRecipientType.olCC); set => Recipients.SetLine(OlMailRecipientType.olCC, value); }
        public OlMeetingStatus MeetingStatus { get => Get<OlMeetingStatus>(); set => Set(value); }
        public OlResponseStatus ResponseStatus { get => Get(MeetingStatus == OlMeetingStatus.olNonMeeting ? OlResponseStatus.olResponseNone : OlResponseStatus.olResponseOrganized); private set => Set(value); }
        public OlBusyStatus BusyStatus { get => Get(OlBusyStatus.olBusy); set => Set(value); }
        public bool ReminderSet { get => Get<bool>(); set => Set(value); }
        public int ReminderMinutesBeforeStart { get => Get(15); set => Set(value); }
        /// <summary>
        /// Always false in this stub; Outlook reports whether the appointment has a recurrence
        /// pattern.
        /// </summary>
        public bool IsRecurring => false;
        public string GlobalAppointmentID => EntryID;

        public void Send()
        {
            if (!RaiseSend())
                return;
            // No meeting request goes to the attendees here; the item is only marked as a meeting
            // and saved.
            MeetingStatus = OlMeetingStatus.olMeeting;
            Save();
        }

        /// <summary>
        /// Always returns null, and the fNoUI and fAdditionalTextDialog arguments are ignored;
        /// Outlook returns the MeetingItem that carries the response.
        /// </summary>
        public object Respond(OlMeetingResponse response, object fNoUI = null, object fAdditionalTextDialog = null)
        {
            ResponseStatus = (OlResponseStatus)(int)response;
            Save();
            return null;
        }
    }

    public class AppointmentItem : _AppointmentItem
    {
        internal AppointmentItem(MAPIFolder folder) : base(folder) { }
    }
}
