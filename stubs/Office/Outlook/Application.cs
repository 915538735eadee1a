// Stand-in for the Outlook interop assembly and the Outlook host (not the real library): a plain in-memory
// Outlook written from what this project calls. One store holds the default folders; items are created,
// saved (with their user properties), found, moved and deleted in memory, and explorers, inspectors, folders
// and items raise the events the add-in subscribes to. COM activation does not exist here: a host creates
// ApplicationClass directly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook.StandIn;

namespace Microsoft.Office.Interop.Outlook
{
    public class Application : ApplicationEvents_11_Event
    {
        private ApplicationEvents_11_QuitEventHandler quit;

        public Application()
        {
            Session = new NameSpace(this);
            Explorers = new Explorers(this);
            Inspectors = new Inspectors(this);
            // Outlook starts with its main window open on the inbox.
            Explorers.Add(Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox)).Activate();
            // Once the host's message loop runs (the add-ins are connected by then), Outlook has started and
            // the profile's logon is complete.
            System.EventHandler idle = null;
            idle = (s, e) =>
            {
                System.Windows.Forms.Application.Idle -= idle;
                OnStartup();
                MapiLogonComplete?.Invoke();
            };
            System.Windows.Forms.Application.Idle += idle;
        }

        private bool started;

        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        public event ApplicationEvents_11_NewMailEventHandler NewMail;
        public event ApplicationEvents_11_NewMailExEventHandler NewMailEx;
        public event ApplicationEvents_11_StartupEventHandler Startup;
        public event ApplicationEvents_11_MapiLogonCompleteEventHandler MapiLogonComplete;

        event ApplicationEvents_11_QuitEventHandler ApplicationEvents_11_Event.Quit
        {
            add => quit += value;
            remove => quit -= value;
        }

        public OlObjectClass Class => OlObjectClass.olApplication;
        public string Name => "Outlook";
        public string Version => "16.0.0.0";
        public NameSpace Session { get; }
        public Explorers Explorers { get; }
        public Inspectors Inspectors { get; }

        public NameSpace GetNamespace(string type)
        {
            if (!string.Equals(type, "MAPI", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Unknown namespace type '" + type + "'.", nameof(type));
            return Session;
        }

        public Explorer ActiveExplorer() => Explorers.Active;

        public Inspector ActiveInspector() => Inspectors.Active;

        /// <summary>A new, unsaved item that belongs to the default folder of its kind.</summary>
        public object CreateItem(OlItemType itemType)
        {
            var folder = Session.GetDefaultFolder(ItemCore.DefaultFolderOf(itemType));
            return ItemCore.Create(itemType, folder);
        }

        /// <summary>Raises Startup once: the host may call this once the add-ins are connected, else it is raised
        /// when the message loop first runs.</summary>
        public void OnStartup() { if (started) return; started = true; Startup?.Invoke(); }

        /// <summary>Delivers a received message into the inbox and raises NewMail/NewMailEx.</summary>
        public void Deliver(MailItem mail)
        {
            mail.MoveInto(Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox));
            mail.Save();
            NewMail?.Invoke();
            NewMailEx?.Invoke(mail.EntryID);
        }

        public void Quit()
        {
            foreach (var inspector in Inspectors.ToList())
                inspector.Close(OlInspectorClose.olDiscard);
            foreach (var explorer in Explorers.ToList())
                explorer.Close();
            quit?.Invoke();
        }

        internal bool OnItemSend(object item)
        {
            bool cancel = false;
            ItemSend?.Invoke(item, ref cancel);
            return !cancel;
        }
    }

    public class ApplicationClass : Application { }

    public class NameSpace
    {
        private readonly Dictionary<OlDefaultFolders, MAPIFolder> defaults = new Dictionary<OlDefaultFolders, MAPIFolder>();

        internal NameSpace(Application application)
        {
            Application = application;
            StoreID = Guid.NewGuid().ToString("N").ToUpperInvariant();
            Folders = new Folders(this);
            var root = Folders.AddFolder(new Folder(this, null, "Personal Folders", OlItemType.olMailItem));
            void Add(OlDefaultFolders id, string name, OlItemType type) => defaults[id] = root.Folders.AddFolder(new Folder(this, root, name, type));
            Add(OlDefaultFolders.olFolderInbox, "Inbox", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderOutbox, "Outbox", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderSentMail, "Sent Items", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderDrafts, "Drafts", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderDeletedItems, "Deleted Items", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderCalendar, "Calendar", OlItemType.olAppointmentItem);
            Add(OlDefaultFolders.olFolderContacts, "Contacts", OlItemType.olContactItem);
            Add(OlDefaultFolders.olFolderTasks, "Tasks", OlItemType.olTaskItem);
            Add(OlDefaultFolders.olFolderJournal, "Journal", OlItemType.olJournalItem);
            Add(OlDefaultFolders.olFolderNotes, "Notes", OlItemType.olNoteItem);
            CurrentUser = new Recipient(this, Environment.UserName, Environment.UserName + "@localhost");
            CurrentUser.Resolve();
            AddressLists = new AddressLists(this);
        }

        public Application Application { get; }
        public NameSpace Session => this;
        public OlObjectClass Class => OlObjectClass.olNamespace;
        public string Type => "MAPI";
        public string CurrentProfileName => "Outlook";
        public string StoreID { get; }
        public Folders Folders { get; }
        public Recipient CurrentUser { get; }
        public AddressLists AddressLists { get; }
        public Categories Categories { get; } = new Categories();

        /// <summary>The session's MAPI object, for MAPI libraries that attach to it.</summary>
        public object MAPIOBJECT => this;
        public OlExchangeConnectionMode ExchangeConnectionMode => OlExchangeConnectionMode.olNoExchange;
        public string ExchangeMailboxServerName => string.Empty;
        public bool Offline => false;

        public void Logon(object profile = null, object password = null, object showDialog = null, object newSession = null) { }

        public void Logoff() { }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            if (!defaults.TryGetValue(folderType, out var folder))
                throw new ArgumentException("No default folder of type " + folderType + ".", nameof(folderType));
            return folder;
        }

        /// <summary>Opens an item saved with SaveAs (the stand-in's text form); any other file becomes a mail with the file's text as body.</summary>
        public object OpenSharedItem(string Path)
        {
            var lines = System.IO.File.ReadAllLines(Path);
            var item = new MailItem(null);
            item.OwnerSession = this;
            int i = 0;
            if (lines.Length > 0 && lines[0].StartsWith("Subject: ", StringComparison.Ordinal))
            {
                for (; i < lines.Length && lines[i].Length > 0; i++)
                {
                    int colon = lines[i].IndexOf(": ", StringComparison.Ordinal);
                    if (colon > 0)
                        item.Restore(lines[i].Substring(0, colon), lines[i].Substring(colon + 2));
                }
                i++;
            }
            item.Body = string.Join(Environment.NewLine, lines.Skip(i));
            return item;
        }

        public Recipient CreateRecipient(string recipientName) => new Recipient(this, recipientName, null);

        public object GetItemFromID(string entryIDItem, object entryIDStore = null)
        {
            var item = AllFolders().SelectMany(f => f.Items.All).FirstOrDefault(i => i.EntryID == entryIDItem);
            if (item == null)
                throw new ArgumentException("The item with the ID '" + entryIDItem + "' could not be found.", nameof(entryIDItem));
            return item;
        }

        public MAPIFolder GetFolderFromID(string entryIDFolder, object entryIDStore = null)
        {
            var folder = AllFolders().FirstOrDefault(f => f.EntryID == entryIDFolder);
            if (folder == null)
                throw new ArgumentException("The folder with the ID '" + entryIDFolder + "' could not be found.", nameof(entryIDFolder));
            return folder;
        }

        internal IEnumerable<MAPIFolder> AllFolders()
        {
            var stack = new Stack<MAPIFolder>(Folders.Cast<MAPIFolder>());
            while (stack.Count > 0)
            {
                var folder = stack.Pop();
                yield return folder;
                foreach (MAPIFolder child in folder.Folders)
                    stack.Push(child);
            }
        }

        /// <summary>Finds a contact whose name or e-mail address is the given text.</summary>
        internal ContactItem FindContact(string nameOrAddress)
        {
            var contacts = GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items.All.OfType<ContactItem>();
            return contacts.FirstOrDefault(c => string.Equals(c.FullName, nameOrAddress, StringComparison.OrdinalIgnoreCase)
                || string.Equals(c.Email1Address, nameOrAddress, StringComparison.OrdinalIgnoreCase)
                || string.Equals(c.Email2Address, nameOrAddress, StringComparison.OrdinalIgnoreCase)
                || string.Equals(c.Email3Address, nameOrAddress, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class Category
    {
        internal Category(string name, int color)
        {
            Name = name;
            Color = color;
        }

        public string Name { get; set; }
        public int Color { get; set; }
        public string CategoryID { get; } = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
    }

    /// <summary>The master list of categories of a store.</summary>
    public class Categories : IEnumerable
    {
        private readonly List<Category> categories = new List<Category>();

        public int Count => categories.Count;

        /// <summary>By 1-based position or by name; null when there is no such category.</summary>
        public Category this[object index] => index is string name
            ? categories.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
            : categories[Convert.ToInt32(index) - 1];

        public Category Add(string Name, object Color = null, object ShortcutKey = null)
        {
            if (this[Name] != null)
                throw new ArgumentException("The category '" + Name + "' already exists.");
            var category = new Category(Name, Color == null ? 0 : Convert.ToInt32(Color));
            categories.Add(category);
            return category;
        }

        public void Remove(object Index) => categories.Remove(this[Index]);

        public IEnumerator GetEnumerator() => categories.ToList().GetEnumerator();
    }
}
