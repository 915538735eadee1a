// Stand-in for the Outlook interop assembly (not the real library): user properties, recipients, address
// entries and attachments of the in-memory Outlook items, written from what this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Outlook.StandIn;

namespace Microsoft.Office.Interop.Outlook
{
    public class UserProperties : IEnumerable
    {
        private readonly List<UserProperty> properties = new List<UserProperty>();

        internal UserProperties(ItemCore item) => Parent = item;

        internal ItemCore Parent { get; }
        public OlObjectClass Class => OlObjectClass.olUserProperties;
        public int Count => properties.Count;

        /// <summary>By 1-based position or by name.</summary>
        public UserProperty this[object index] => index is string name ? Find(name) : properties[Convert.ToInt32(index) - 1];

        /// <summary>
        /// AddToFolderFields and DisplayFormat are ignored in this stub, whereas Outlook uses
        /// AddToFolderFields to add the new property to the fields of the item's folder and
        /// DisplayFormat to choose how the value is shown.
        /// </summary>
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            var existing = Find(Name);
            if (existing != null)
                return existing;
            var property = new UserProperty(this, Name, Type);
            properties.Add(property);
            return property;
        }

        public UserProperty Find(string Name, object Custom = null)
            => properties.FirstOrDefault(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));

        public void Remove(int Index) => properties.RemoveAt(Index - 1);

        public IEnumerator GetEnumerator() => properties.ToList().GetEnumerator();
    }

    public class UserProperty
    {
        private object value;

        internal UserProperty(UserProperties parent, string name, OlUserPropertyType type)
        {
            Parent = parent;
            Name = name;
            Type = type;
        }

        public UserProperties Parent { get; }
        public OlObjectClass Class => OlObjectClass.olUserProperty;
        public string Name { get; }
        public OlUserPropertyType Type { get; }
        public string Formula { get; set; }

        public object Value
        {
            get => value ?? DefaultValue();
            set
            {
                this.value = Convert(value);
                Parent.Parent.OnCustomPropertyChange(Name);
            }
        }

        public void Delete()
        {
            var index = Parent.Cast<UserProperty>().ToList().IndexOf(this);
            if (index >= 0)
                Parent.Remove(index + 1);
        }

        private object DefaultValue()
        {
            switch (Type)
            {
                case OlUserPropertyType.olYesNo: return false;
                case OlUserPropertyType.olNumber:
                case OlUserPropertyType.olCurrency:
                case OlUserPropertyType.olPercent: return 0.0;
                case OlUserPropertyType.olInteger:
                case OlUserPropertyType.olDuration: return 0;
                case OlUserPropertyType.olDateTime: return new DateTime(4501, 1, 1);
                default: return string.Empty;
            }
        }

        private object Convert(object v)
        {
            if (v == null)
                return null;
            switch (Type)
            {
                case OlUserPropertyType.olYesNo: return System.Convert.ToBoolean(v);
                case OlUserPropertyType.olNumber:
                case OlUserPropertyType.olCurrency:
                case OlUserPropertyType.olPercent: return System.Convert.ToDouble(v);
                case OlUserPropertyType.olInteger:
                case OlUserPropertyType.olDuration: return System.Convert.ToInt32(v);
                case OlUserPropertyType.olDateTime: return System.Convert.ToDateTime(v);
                case OlUserPropertyType.olText:
                case OlUserPropertyType.olKeywords: return System.Convert.ToString(v);
                default: return v;
            }
        }
    }

    public class Recipients : IEnumerable
    {
        private readonly List<Recipient> recipients = new List<Recipient>();

        internal Recipients(ItemCore item) => Parent = item;

        public object Parent { get; }
        public OlObjectClass Class => OlObjectClass.olRecipients;
        public int Count => recipients.Count;
        public Recipient this[object index] => index is string name ? recipients.FirstOrDefault(r => r.Name == name) : recipients[Convert.ToInt32(index) - 1];

        public Recipient Add(string Name)
        {
            var item = (ItemCore)Parent;
            var recipient = new Recipient(item.Session, Name, null) { Type = (int)OlMailRecipientType.olTo };
            recipients.Add(recipient);
            return recipient;
        }

        public void Remove(int Index) => recipients.RemoveAt(Index - 1);

        public bool ResolveAll() => recipients.Aggregate(true, (all, r) => r.Resolve() && all);

        public IEnumerator GetEnumerator() => recipients.ToList().GetEnumerator();

        internal string Line(OlMailRecipientType type)
            => string.Join("; ", recipients.Where(r => r.Type == (int)type).Select(r => r.Name));

        internal void SetLine(OlMailRecipientType type, string line)
        {
            recipients.RemoveAll(r => r.Type == (int)type);
            foreach (var name in (line ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => n.Length > 0))
                Add(name).Type = (int)type;
        }
    }

    public class Recipient
    {
        private readonly NameSpace session;

        internal Recipient(NameSpace session, string name, string address)
        {
            this.session = session;
            Name = name;
            Address = address;
        }

        public OlObjectClass Class => OlObjectClass.olRecipient;
        public NameSpace Session => session;
        public string Name { get; private set; }
        public string Address { get; private set; }
        public int Type { get; set; } = (int)OlMailRecipientType.olTo;
        public bool Resolved { get; private set; }
        public OlResponseStatus MeetingResponseStatus { get; set; } = OlResponseStatus.olResponseNone;
        public AddressEntry AddressEntry => Resolved ? new AddressEntry(Name, Address) : null;
        /// <summary>
        /// EntryID here is just the resolved address, and AddressEntry.ID below does the same; in
        /// Outlook both are opaque entry identifiers that are not e-mail addresses, so code
        /// comparing them with addresses works only in this stub.
        /// </summary>
        public string EntryID => Resolved ? Address : null;

        /// <summary>Resolves against the contacts, or as a plain e-mail address.</summary>
        public bool Resolve()
        {
            if (Resolved)
                return true;
            var contact = session?.FindContact(Address ?? Name);
            if (contact != null)
            {
                Address = new[] { contact.Email1Address, contact.Email2Address, contact.Email3Address }.FirstOrDefault(a => string.Equals(a, Name, StringComparison.OrdinalIgnoreCase)) ?? contact.Email1Address;
                Name = contact.FullName;
                Resolved = !string.IsNullOrEmpty(Address);
            }
            else if ((Address ?? Name)?.Contains("@") == true)
            {
                Address = Address ?? Name;
                Resolved = true;
            }
            return Resolved;
        }
    }

    public class AddressEntry
    {
        internal AddressEntry(string name, string address)
        {
            Name = name;
            Address = address;
        }

        public OlObjectClass Class => OlObjectClass.olAddressEntry;
        public string Name { get; set; }
        public string Address { get; set; }
        public string Type => "SMTP";
        public string ID => Address;
    }

    public class AddressEntries : IEnumerable
    {
        private readonly List<AddressEntry> entries;

        internal AddressEntries(IEnumerable<AddressEntry> entries) => this.entries = entries.ToList();

        public int Count => entries.Count;
        public AddressEntry this[object index] => index is string name ? entries.FirstOrDefault(e => e.Name == name) : entries[Convert.ToInt32(index) - 1];
        public IEnumerator GetEnumerator() => entries.GetEnumerator();
    }

    /// <summary>The contacts folder as an address list (there is no Exchange here).</summary>
    public class AddressList
    {
        private readonly NameSpace session;

        internal AddressList(NameSpace session) => this.session = session;

        public OlObjectClass Class => OlObjectClass.olAddressList;
        public string Name => "Contacts";
        public OlAddressListType AddressListType => OlAddressListType.olOutlookAddressList;
        public AddressEntries AddressEntries => new AddressEntries(session.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items.All.OfType<ContactItem>()
            .Where(c => !string.IsNullOrEmpty(c.Email1Address)).Select(c => new AddressEntry(c.FullName, c.Email1Address)));
    }

    public class AddressLists : IEnumerable
    {
        private readonly List<AddressList> lists;

        internal AddressLists(NameSpace session) => lists = new List<AddressList> { new AddressList(session) };

        public OlObjectClass Class => OlObjectClass.olAddressLists;
        public int Count => lists.Count;
        public AddressList this[object index] => index is string name ? lists.FirstOrDefault(l => l.Name == name) : lists[Convert.ToInt32(index) - 1];
        public IEnumerator GetEnumerator() => lists.GetEnumerator();
    }

    public class Attachments : IEnumerable
    {
        private readonly List<Attachment> attachments = new List<Attachment>();

        internal Attachments(ItemCore item) => Parent = item;

        public object Parent { get; }
        public OlObjectClass Class => OlObjectClass.olAttachments;
        public int Count => attachments.Count;
        public Attachment this[object index] => attachments[Convert.ToInt32(index) - 1];

        /// <summary>Attaches a file (its content is copied) or an item.</summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            // Type and Position are ignored here. An attached item keeps only its body text, as
            // UTF-8 bytes, whereas Outlook embeds the whole item with its properties.
            Attachment attachment;
            if (Source is string path)
                attachment = new Attachment(this, Path.GetFileName(path), (string)DisplayName ?? Path.GetFileName(path), File.ReadAllBytes(path));
            else if (Source is ItemCore item)
                attachment = new Attachment(this, (item.Subject ?? "Untitled") + ".msg", (string)DisplayName ?? item.Subject, System.Text.Encoding.UTF8.GetBytes(item.Body ?? string.Empty));
            else
                throw new ArgumentException("Unsupported attachment source.", nameof(Source));
            if (DisplayName is string name)
                attachment.FileName = name;
            attachments.Add(attachment);
            return attachment;
        }

        public void Remove(int Index) => attachments.RemoveAt(Index - 1);

        internal void Remove(Attachment attachment) => attachments.Remove(attachment);

        public IEnumerator GetEnumerator() => attachments.ToList().GetEnumerator();
    }

    public class Attachment
    {
        private readonly Attachments parent;
        private readonly byte[] content;

        internal Attachment(Attachments parent, string fileName, string displayName, byte[] content)
        {
            this.parent = parent;
            FileName = fileName;
            DisplayName = displayName;
            this.content = content;
        }

        public OlObjectClass Class => OlObjectClass.olAttachment;
        public string FileName { get; internal set; }
        public string DisplayName { get; set; }
        public string PathName => null;
        /// <summary>
        /// Always olByValue in this stub, even for an attachment made from an item; Outlook reports
        /// an attached item as olEmbeddeditem.
        /// </summary>
        public OlAttachmentType Type => OlAttachmentType.olByValue;
        public int Size => content.Length;
        public int Index => parent.Cast<Attachment>().ToList().IndexOf(this) + 1;

        /// <summary>
        /// Writes only the stored bytes, so an item attachment saved here holds just the body text,
        /// not a message file that Outlook could open.
        /// </summary>
        public void SaveAsFile(string Path) => File.WriteAllBytes(Path, content);

        public void Delete() => parent.Remove(this);
    }
}
