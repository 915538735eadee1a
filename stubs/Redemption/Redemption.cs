// Stand-in for the Redemption MAPI library (not the real library): written from what this project calls, over
// the in-memory Outlook stand-in. Safe* objects wrap an Outlook item or window; RDO* objects view the Outlook
// session's store, folders and items. MAPI properties that have an Outlook property (subject, body, sender,
// e-mail addresses) read and write it; any other property tag is kept with the item it belongs to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    /// <summary>
    /// Imitates the Redemption MAPI objects on top of the Outlook objects, and gives fixed answers
    /// where Redemption would ask MAPI: one store, SMTP addresses used as entry IDs, and extra MAPI
    /// properties kept in memory beside each object.
    /// </summary>
    public enum rdoDefaultFolders
    {
        olFolderDeletedItems = 3, olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6, olFolderCalendar = 9,
        olFolderContacts = 10, olFolderJournal = 11, olFolderNotes = 12, olFolderTasks = 13, olFolderDrafts = 16
    }

    public enum TxStoreKind { skUnknown = 0, skPstAnsi = 1, skPstUnicode = 2, skPrimaryExchangeMailbox = 3, skDelegateExchangeMailbox = 4, skPublicFolders = 5, skIMAP = 6 }

    /// <summary>MAPI properties of Outlook objects, by property tag or by schema name.</summary>
    public class MapiFields
    {
        private static readonly ConditionalWeakTable<object, Dictionary<string, object>> Stores = new ConditionalWeakTable<object, Dictionary<string, object>>();
        private static readonly Dictionary<string, int> NamedIds = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly Func<object> owner;

        internal MapiFields(Func<object> owner) => this.owner = owner;

        /// <summary>The tag (without type) of a named property; the same name always gets the same tag.</summary>
        internal static int IdOfName(string guid, object id)
        {
            // Tags are numbered from 0x8000 in the order names are first used across the process
            // and never reach a store, unlike Redemption, which takes the ID from the store's
            // name-to-ID map.
            lock (NamedIds)
            {
                var key = guid + "/" + Convert.ToString(id, System.Globalization.CultureInfo.InvariantCulture);
                if (!NamedIds.TryGetValue(key, out var tag))
                    NamedIds[key] = tag = (0x8000 + NamedIds.Count) << 16;
                return tag;
            }
        }

        public object this[object propTag]
        {
            get
            {
                var o = owner() ?? throw new InvalidOperationException("Item is not set.");
                var name = Key(propTag);
                var mapped = Mapped(o, name);
                if (mapped != null)
                    return o.GetType().GetProperty(mapped)?.GetValue(o);
                return Stores.GetOrCreateValue(o).TryGetValue(name, out var v) ? v : null;
            }
            set
            {
                var o = owner() ?? throw new InvalidOperationException("Item is not set.");
                var name = Key(propTag);
                var mapped = Mapped(o, name);
                var property = mapped == null ? null : o.GetType().GetProperty(mapped);
                if (property != null && property.CanWrite && property.GetSetMethod() != null)
                    property.SetValue(o, value);
                else
                    Stores.GetOrCreateValue(o)[name] = value;
            }
        }

        /// <summary>Property tags are compared without their type part, so PT_STRING8 and PT_UNICODE name the same property.</summary>
        private static string Key(object propTag)
        {
            if (propTag is string s)
            {
                const string prefix = "http://schemas.microsoft.com/mapi/proptag/0x";
                if (s.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    return "0x" + s.Substring(prefix.Length, 4).ToUpperInvariant();
                return s;
            }
            return "0x" + ((Convert.ToInt32(propTag) >> 16) & 0xFFFF).ToString("X4");
        }

        private static string Mapped(object o, string key)
        {
            switch (key)
            {
                case "0x0037": return "Subject";
                case "0x1000": return "Body";
                case "0x0C1A": return "SenderName";
                case "0x0C1F":
                case "0x5D02":
                case "0x0065": return o is Outlook._MailItem ? "SenderEmailAddress" : null;
                case "0x3001": return o is RDOAddressEntry || o is RDORecipient ? "Name" : null;
                case "0x3003":
                case "0x39FE": return o is RDOAddressEntry || o is RDORecipient ? "Address" : null;
                default: return null;
            }
        }
    }

    #region Safe objects

    public abstract class SafeItem
    {
        private object item;

        protected SafeItem() => Fields = new MapiFields(() => item);

        public object Item { get => item; set => item = value; }
        public MapiFields Fields { get; }

        protected dynamic Target => item ?? throw new InvalidOperationException("Item is not set.");

        public int GetIDsFromNames(string GUID, object ID) => MapiFields.IdOfName(GUID, ID);

        public object get_Fields(int PropTag) => Fields[PropTag];

        public void set_Fields(int PropTag, object Value) => Fields[PropTag] = Value;

        public string Body { get => Target.Body; set => Target.Body = value; }

        /// <summary>The body as RTF; kept with the item, and its plain text goes to Body.</summary>
        public string RTFBody
        {
            get => Fields[0x10090102] as string ?? Body;
            set
            {
                Fields[0x10090102] = value;
                Body = PlainText(value);
            }
        }

        public SafeRecipients Recipients => new SafeRecipients(Target.Recipients);

        public void Send() => Target.Send();

        private static string PlainText(string rtf)
        {
            if (rtf == null || !rtf.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal))
                return rtf;
            var text = System.Text.RegularExpressions.Regex.Replace(rtf, @"\\par[d]?\s?", "\n");
            text = System.Text.RegularExpressions.Regex.Replace(text, @"\{\\\*[^{}]*\}|\\[a-z]+-?\d* ?|[{}]", string.Empty);
            return text.Trim();
        }
    }

    public interface ISafeMailItem
    {
        string SenderName { get; }
        string SenderEmailAddress { get; }
        string RTFBody { get; set; }
        string Body { get; set; }
    }

    public class SafeMailItem : SafeItem, ISafeMailItem
    {
        public string SenderName => Target.SenderName;
        public string SenderEmailAddress => Target.SenderEmailAddress;
    }

    public interface ISafeTaskItem
    {
        string RTFBody { get; set; }
        string Body { get; set; }
    }

    public class SafeTaskItem : SafeItem, ISafeTaskItem { }

    public interface ISafeContactItem
    {
        string Email1Address { get; }
        string Email2Address { get; }
        string Email3Address { get; }
        string Body { get; set; }
    }

    public class SafeContactItem : SafeItem, ISafeContactItem
    {
        public string Email1Address => Target.Email1Address;
        public string Email2Address => Target.Email2Address;
        public string Email3Address => Target.Email3Address;
        /// <summary>
        /// Always SMTP when an address is set, where Redemption reports the entry's real address
        /// type, such as EX for Exchange addresses.
        /// </summary>
        public string Email1AddressType => string.IsNullOrEmpty(Email1Address) ? null : "SMTP";
        public string Email2AddressType => string.IsNullOrEmpty(Email2Address) ? null : "SMTP";
        public string Email3AddressType => string.IsNullOrEmpty(Email3Address) ? null : "SMTP";
        /// <summary>
        /// The address itself is returned in place of an entry ID, unlike Redemption, which returns
        /// the address book entry ID.
        /// </summary>
        public string Email1EntryID => Email1Address;
        public string Email2EntryID => Email2Address;
        public string Email3EntryID => Email3Address;
    }

    public interface ISafeAppointmentItem
    {
        string RTFBody { get; set; }
        string Body { get; set; }
    }

    public class SafeAppointmentItem : SafeItem, ISafeAppointmentItem { }

    public class SafeRecipients : IEnumerable
    {
        private readonly Outlook.Recipients recipients;

        internal SafeRecipients(Outlook.Recipients recipients) => this.recipients = recipients;

        public int Count => recipients.Count;
        public SafeRecipient this[object index] => new SafeRecipient(recipients[index]);

        public SafeRecipient Add(string name) => new SafeRecipient(recipients.Add(name));

        public IEnumerator GetEnumerator() => recipients.Cast<Outlook.Recipient>().Select(r => new SafeRecipient(r)).ToList().GetEnumerator();
    }

    public class SafeRecipient
    {
        private readonly Outlook.Recipient recipient;

        internal SafeRecipient(Outlook.Recipient recipient) => this.recipient = recipient;

        public string Name => recipient.Name;
        public string Address => recipient.Address;
        public int Type { get => recipient.Type; set => recipient.Type = value; }
        public bool Resolved => recipient.Resolved;

        /// <summary>
        /// ShowDialog is ignored, so no dialog appears when a name is ambiguous, unlike Redemption,
        /// which can show the resolve dialog.
        /// </summary>
        public bool Resolve(bool ShowDialog = false) => recipient.Resolve();
    }

    public class SafeInspector
    {
        public object Item { get; set; }

        /// <summary>True while the inspector's item has unsaved changes.</summary>
        public bool IsDirty => Item is Outlook.Inspector inspector && inspector.CurrentItem is Outlook.StandIn.ItemCore item && !item.Saved;
    }

    public class SafeExplorer
    {
        public object Item { get; set; }

        /// <summary>The explorer's own ribbon tabs: the stand-in Outlook draws none (its host shows the add-in's ribbon).</summary>
        public SafeRibbon Ribbon { get; } = new SafeRibbon();
    }

    public class SafeRibbonTab
    {
        internal SafeRibbonTab(string name) => Name = name;
        public string Name { get; }
    }

    /// <summary>The ribbon of an Outlook window: its tabs and the selected one, by name.</summary>
    public class SafeRibbon
    {
        private string activeTab;

        public SafeRibbon(params string[] tabNames)
        {
            Tabs = tabNames.Select(n => new SafeRibbonTab(n)).ToList();
            activeTab = tabNames.FirstOrDefault();
        }

        public IList<SafeRibbonTab> Tabs { get; }

        public string ActiveTab
        {
            get => activeTab;
            set => activeTab = Tabs.Any(t => t.Name == value) ? value : throw new ArgumentException("No ribbon tab named '" + value + "'.");
        }
    }

    public class SafeCurrentUser
    {
        public Outlook.NameSpace Session { get; set; }
        public string Name => Session?.CurrentUser.Name;
        public string Address => Session?.CurrentUser.Address;
    }

    public class MAPIUtils
    {
        public object MAPIOBJECT { get; set; }
    }

    #endregion

    #region RDO objects

    public class RDOSession
    {
        private Outlook.NameSpace session;

        /// <summary>Attaches to the Outlook session (its NameSpace).</summary>
        public object MAPIOBJECT
        {
            get => session;
            set => session = value as Outlook.NameSpace ?? (value as Outlook.Application)?.Session ?? throw new ArgumentException("Not an Outlook session.");
        }

        public bool LoggedOn => session != null;

        private Outlook.NameSpace Session => session ?? throw new InvalidOperationException("The session is not logged on.");

        public RDOStore DefaultStore => new RDOStore(Session);

        public RDOAddressEntry CurrentUser => new RDOAddressEntry(Session.CurrentUser.Name, Session.CurrentUser.Address);

        /// <summary>The address entry of an entry ID (here, an e-mail address), named after its contact when there is one.</summary>
        public RDOAddressEntry GetAddressEntryFromID(string ID, object MAPIOBJECT = null)
        {
            var recipient = Session.CreateRecipient(ID);
            return recipient.Resolve() ? new RDOAddressEntry(recipient.Name, recipient.Address) : null;
        }

        /// <summary>
        /// Only the default store is listed, where Redemption lists every store in the profile.
        /// </summary>
        public IList<RDOStore> Stores => new List<RDOStore> { DefaultStore };

        public RDOStore GetStoreFromID(string StoreID, object MAPIOBJECT = null)
            => StoreID == Session.StoreID ? DefaultStore : throw new ArgumentException("No store with the ID '" + StoreID + "'.");

        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType)
            => new RDOFolder(Session.GetDefaultFolder((Outlook.OlDefaultFolders)(int)FolderType));

        public RDOFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore = null)
            => new RDOFolder(Session.GetFolderFromID(EntryIDFolder));

        public RDOMail GetMessageFromID(string EntryIDMessage, object EntryIDStore = null)
            => new RDOMail(Session.GetItemFromID(EntryIDMessage));

        /// <summary>The RDO view of an Outlook item, folder or attachment.</summary>
        public object GetRDOObjectFromOutlookObject(object OutlookObject)
        {
            switch (OutlookObject)
            {
                case Outlook.MAPIFolder folder: return new RDOFolder(folder);
                case Outlook.Attachment attachment: return new RDOAttachment(attachment);
                case Outlook.StandIn.ItemCore item: return new RDOMail(item);
                default: throw new ArgumentException("Unsupported Outlook object.", nameof(OutlookObject));
            }
        }

        /// <summary>The auto-complete nicknames: here, the e-mail addresses of the contacts.</summary>
        public IRDONicknames GetNicknames()
        {
            var contacts = Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts).Items.Cast<object>().OfType<Outlook.ContactItem>();
            return new RDONicknames(contacts.SelectMany(c => new[] { c.Email1Address, c.Email2Address, c.Email3Address }
                .Where(a => !string.IsNullOrEmpty(a)).Select(a => new RDONickName(c.FullName, a))));
        }

        public void Logoff() => session = null;
    }

    public class RDOStore
    {
        private readonly Outlook.NameSpace session;

        internal RDOStore(Outlook.NameSpace session)
        {
            this.session = session;
            Fields = new MapiFields(() => session);
        }

        public MapiFields Fields { get; }
        public RDOCategories Categories => new RDOCategories(session.Categories);

        public string EntryID => session.StoreID;
        public string Name => session.Folders[1].Name;
        /// <summary>
        /// Always PST Unicode, unlike Redemption, which reports the store's real kind.
        /// </summary>
        public TxStoreKind StoreKind => TxStoreKind.skPstUnicode;
        public RDOFolder RootFolder => new RDOFolder(session.Folders[1]);
        public RDOFolder IPMRootFolder => RootFolder;

        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType) => new RDOFolder(session.GetDefaultFolder((Outlook.OlDefaultFolders)(int)FolderType));
    }

    /// <summary>An Exchange mailbox store (there is no Exchange here, so no session hands one out).</summary>
    public class RDOExchangeMailboxStore : RDOStore
    {
        internal RDOExchangeMailboxStore(Outlook.NameSpace session) : base(session) { }
    }

    public class RDOCategories : IEnumerable
    {
        private readonly Outlook.Categories categories;

        internal RDOCategories(Outlook.Categories categories) => this.categories = categories;

        public int Count => categories.Count;

        /// <summary>The category of that name, or null.</summary>
        public Outlook.Category this[object index] => categories[index];

        public Outlook.Category Add(string Name, object Color = null, object ShortcutKey = null) => categories.Add(Name, Color, ShortcutKey);

        public IEnumerator GetEnumerator() => categories.GetEnumerator();
    }

    public class RDOFolder
    {
        private readonly Outlook.MAPIFolder folder;

        internal RDOFolder(Outlook.MAPIFolder folder) => this.folder = folder;

        public string Name => folder.Name;
        public string EntryID => folder.EntryID;
        public string StoreID => folder.StoreID;
        public RDOStore Store => new RDOStore(folder.Session);
        public string FolderPath => folder.FolderPath;
    }

    public class RDOMail
    {
        private readonly Outlook.StandIn.ItemCore item;

        internal RDOMail(object item)
        {
            this.item = (Outlook.StandIn.ItemCore)item;
            Fields = new MapiFields(() => this.item);
        }

        public MapiFields Fields { get; }
        public string EntryID => item.EntryID;
        public string Subject => item.Subject;
        public bool UnRead { get => item.UnRead; set => item.UnRead = value; }

        public RDOAddressEntry Sender => item is Outlook._MailItem mail && !string.IsNullOrEmpty(mail.SenderEmailAddress) ? new RDOAddressEntry(mail.SenderName, mail.SenderEmailAddress) : null;

        public RDORecipients Recipients
        {
            get
            {
                var recipients = (item as dynamic).Recipients as Outlook.Recipients;
                return new RDORecipients(recipients == null ? Enumerable.Empty<Outlook.Recipient>() : recipients.Cast<Outlook.Recipient>());
            }
        }

        public void MarkRead(bool SuppressReceipt)
        {
            // SuppressReceipt is ignored and no read receipt is handled, while Redemption sends a
            // requested receipt unless SuppressReceipt is true.
            item.UnRead = false;
            item.Save();
        }
    }

    public class RDORecipients : IEnumerable
    {
        private readonly List<RDORecipient> recipients;

        internal RDORecipients(IEnumerable<Outlook.Recipient> recipients) => this.recipients = recipients.Select(r => new RDORecipient(r)).ToList();

        public int Count => recipients.Count;
        public RDORecipient this[int index] => recipients[index - 1];
        public IEnumerator GetEnumerator() => recipients.GetEnumerator();
    }

    public class RDORecipient
    {
        internal RDORecipient(Outlook.Recipient recipient)
        {
            Name = recipient.Name;
            Address = recipient.Address ?? recipient.Name;
            Type = recipient.Type;
            Fields = new MapiFields(() => this);
        }

        public string Name { get; }
        public string Address { get; }
        public int Type { get; }
        public MapiFields Fields { get; }
        public RDOAddressEntry AddressEntry => new RDOAddressEntry(Name, Address);
    }

    public class RDOAddressEntry
    {
        internal RDOAddressEntry(string name, string address)
        {
            Name = name;
            Address = address;
            Fields = new MapiFields(() => this);
        }

        public string Name { get; }
        public string Address { get; }
        public string SMTPAddress => Address;
        /// <summary>
        /// Always SMTP, whereas Redemption gives the entry's own address type, such as EX.
        /// </summary>
        public string Type => "SMTP";
        public MapiFields Fields { get; }
    }

    public class RDOAttachment
    {
        private readonly Outlook.Attachment attachment;

        internal RDOAttachment(Outlook.Attachment attachment) => this.attachment = attachment;

        public string FileName => attachment.FileName;
        /// <summary>
        /// Always false, where Redemption reads whether the attachment is marked hidden.
        /// </summary>
        public bool Hidden => false;

        /// <summary>The attachment's content.</summary>
        public object AsArray
        {
            get
            {
                var file = System.IO.Path.GetTempFileName();
                try
                {
                    attachment.SaveAsFile(file);
                    return System.IO.File.ReadAllBytes(file);
                }
                finally
                {
                    System.IO.File.Delete(file);
                }
            }
        }
    }

    public interface IRDONicknames : IEnumerable
    {
        int Count { get; }
    }

    public class RDONicknames : IRDONicknames
    {
        private readonly List<RDONickName> nicknames;

        internal RDONicknames(IEnumerable<RDONickName> nicknames) => this.nicknames = nicknames.ToList();

        public int Count => nicknames.Count;
        public IEnumerator GetEnumerator() => nicknames.GetEnumerator();
    }

    public class RDONickName
    {
        internal RDONickName(string name, string address)
        {
            Name = name;
            Address = address;
        }

        public string Name { get; }
        public string Address { get; }
        public string SMTPAddress => Address;
        public string AddressType => "SMTP";
    }

    #endregion
}
