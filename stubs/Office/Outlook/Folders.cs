// Stand-in for the Outlook interop assembly (not the real library): in-memory folders and item collections
// written from what this project calls. Find/Restrict understand simple filters only:
// "[Property] = 'value'" (also <>, <, >, <=, >=) and "@SQL=" conditions on a few known MAPI names with = and
// LIKE, joined by And.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook.StandIn;

namespace Microsoft.Office.Interop.Outlook
{
    public class MAPIFolder
    {
        internal MAPIFolder(NameSpace session, MAPIFolder parent, string name, OlItemType defaultItemType)
        {
            Session = session;
            ParentFolder = parent;
            Name = name;
            DefaultItemType = defaultItemType;
            EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
            Folders = new Folders(this);
            Items = new Items(this);
        }

        internal MAPIFolder ParentFolder { get; private set; }

        public Application Application => Session.Application;
        public NameSpace Session { get; }
        public OlObjectClass Class => OlObjectClass.olFolder;
        public object Parent => (object)ParentFolder ?? Session;
        public string Name { get; set; }
        public string Description { get; set; }
        public string EntryID { get; }
        public string StoreID => Session.StoreID;
        public OlItemType DefaultItemType { get; }
        public string DefaultMessageClass => ItemCore.MessageClassOf(DefaultItemType);
        public Folders Folders { get; }
        public Items Items { get; }
        public int UnReadItemCount => Items.All.OfType<MailItem>().Count(m => m.UnRead);
        public string FolderPath => ParentFolder == null ? "\\\\" + Name : ParentFolder.FolderPath + "\\" + Name;
        public string FullFolderPath => FolderPath;
        public string WebViewURL { get; set; }
        public bool WebViewOn { get; set; }

        public void Delete()
        {
            var deleted = Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            if (ParentFolder == null)
                throw new InvalidOperationException("A store's root folder cannot be deleted.");
            if (ParentFolder == deleted)
                ParentFolder.Folders.RemoveFolder(this);
            else
                MoveTo(deleted);
        }

        public void MoveTo(MAPIFolder destinationFolder)
        {
            ParentFolder?.Folders.RemoveFolder(this);
            ParentFolder = destinationFolder;
            destinationFolder.Folders.AddFolder(this);
        }

        public void Display() => Application.Explorers.Add(this, OlFolderDisplayMode.olFolderDisplayNormal).Display();

        /// <summary>
        /// The displayMode argument is ignored here, so the explorer always opens in normal mode;
        /// Outlook uses the mode it is given.
        /// </summary>
        public Explorer GetExplorer(object displayMode = null) => Application.Explorers.Add(this, OlFolderDisplayMode.olFolderDisplayNormal);

        public override string ToString() => Name;
    }

    public class Folder : MAPIFolder
    {
        internal Folder(NameSpace session, MAPIFolder parent, string name, OlItemType defaultItemType)
            : base(session, parent, name, defaultItemType) { }
    }

    public class Folders : IEnumerable
    {
        private readonly List<MAPIFolder> folders = new List<MAPIFolder>();

        internal Folders(object parent) => Parent = parent;

        public object Parent { get; }
        public OlObjectClass Class => OlObjectClass.olFolders;
        public int Count => folders.Count;

        /// <summary>By 1-based position or by name.</summary>
        public MAPIFolder this[object index]
        {
            get
            {
                // A name that matches no folder throws ArgumentException in this stub, whereas
                // Outlook raises a COMException.
                if (index is string name)
                    return folders.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
                        ?? throw new ArgumentException("Folder '" + name + "' not found.");
                return folders[Convert.ToInt32(index) - 1];
            }
        }


        public MAPIFolder Add(string name, object type = null)
        {
            if (folders.Any(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)))
                throw new InvalidOperationException("A folder named '" + name + "' already exists.");
            var parent = Parent as MAPIFolder;
            var itemType = type == null ? parent?.DefaultItemType ?? OlItemType.olMailItem : ItemCore.ItemTypeOfFolderType(Convert.ToInt32(type));
            var session = parent?.Session ?? (NameSpace)Parent;
            return AddFolder(new Folder(session, parent, name, itemType));
        }

        public void Remove(int index) => folders.RemoveAt(index - 1);

        internal MAPIFolder AddFolder(MAPIFolder folder)
        {
            folders.Add(folder);
            return folder;
        }

        internal void RemoveFolder(MAPIFolder folder) => folders.Remove(folder);

        public IEnumerator GetEnumerator() => folders.ToList().GetEnumerator();
    }

    public class Items : IEnumerable, ItemsEvents_Event
    {
        private readonly MAPIFolder folder;
        private readonly List<ItemCore> fixedItems;
        private string findFilter;
        private int findPosition;
        private int enumPosition;
        private string sortProperty;
        private bool sortDescending;

        internal Items(MAPIFolder folder) => this.folder = folder;

        private Items(MAPIFolder folder, List<ItemCore> items)
        {
            this.folder = folder;
            fixedItems = items;
        }

        public event ItemsEvents_ItemAddEventHandler ItemAdd;
        public event ItemsEvents_ItemChangeEventHandler ItemChange;
        public event ItemsEvents_ItemRemoveEventHandler ItemRemove;

        internal List<ItemCore> Stored { get; } = new List<ItemCore>();

        internal IEnumerable<ItemCore> All
        {
            get
            {
                IEnumerable<ItemCore> items = fixedItems ?? Stored;
                if (sortProperty != null)
                    items = sortDescending ? items.OrderByDescending(i => i.GetValue(sortProperty), Comparer<object>.Create(CompareValues))
                                           : items.OrderBy(i => i.GetValue(sortProperty), Comparer<object>.Create(CompareValues));
                return items.ToList();
            }
        }

        public Application Application => folder.Application;
        public object Parent => folder;
        public OlObjectClass Class => OlObjectClass.olItems;
        public int Count => All.Count();
        /// <summary>
        /// This stub only stores the flag and never reads it; Outlook expands recurring
        /// appointments into their occurrences when it is true and the items are sorted by Start.
        /// </summary>
        public bool IncludeRecurrences { get; set; }

        /// <summary>By 1-based position, or the first item whose subject is the given text.</summary>
        public object this[object index]
        {
            get
            {
                // A subject that matches no item throws ArgumentException in this stub, whereas
                // Outlook raises a COMException.
                if (index is string subject)
                    return All.FirstOrDefault(i => i.Subject == subject) ?? throw new ArgumentException("Item '" + subject + "' not found.");
                return All.ElementAt(Convert.ToInt32(index) - 1);
            }
        }


        /// <summary>A new, unsaved item of the given type (OlItemType or message class) in this folder.</summary>
        public object Add(object type = null)
        {
            OlItemType itemType = type == null ? folder.DefaultItemType
                : type is string messageClass ? ItemCore.ItemTypeOfMessageClass(messageClass)
                : (OlItemType)Convert.ToInt32(type);
            var item = ItemCore.Create(itemType, folder);
            if (type is string mc)
                item.MessageClass = mc;
            return item;
        }

        public object Find(string filter)
        {
            findFilter = filter;
            findPosition = 0;
            return FindNext();
        }

        public object FindNext()
        {
            if (findFilter == null)
                return null;
            var items = All.ToList();
            while (findPosition < items.Count)
            {
                var item = items[findPosition++];
                if (Matches(item, findFilter))
                    return item;
            }
            return null;
        }

        public Items Restrict(string filter) => new Items(folder, All.Where(i => Matches(i, filter)).ToList());

        public void Sort(string property, object descending = null)
        {
            sortProperty = property.Trim().Trim('[', ']');
            sortDescending = descending != null && Convert.ToBoolean(descending);
        }

        public object GetFirst() { enumPosition = 0; return GetNext(); }

        public object GetNext() { var items = All.ToList(); return enumPosition < items.Count ? items[enumPosition++] : null; }

        public object GetLast() { var items = All.ToList(); enumPosition = items.Count; return items.LastOrDefault(); }

        public object GetPrevious() { var items = All.ToList(); enumPosition -= 1; return enumPosition >= 1 ? items[enumPosition - 1] : null; }

        public void Remove(int index) => ((ItemCore)this[index]).Delete();

        public IEnumerator GetEnumerator() => All.GetEnumerator();

        internal void Store(ItemCore item)
        {
            if (Stored.Contains(item))
            {
                ItemChange?.Invoke(item);
                return;
            }
            Stored.Add(item);
            ItemAdd?.Invoke(item);
        }

        internal void Unstore(ItemCore item)
        {
            if (Stored.Remove(item))
                ItemRemove?.Invoke();
        }

        #region Filters

        private static readonly Dictionary<string, string> KnownSqlNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["http://schemas.microsoft.com/mapi/proptag/0x1000001F"] = "Body",
            ["http://schemas.microsoft.com/mapi/proptag/0x0037001F"] = "Subject",
            ["http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/811C000B"] = "Complete",
            ["http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8503000B"] = "ReminderSet",
            ["urn:schemas:httpmail:subject"] = "Subject",
        };

        private static readonly Regex Condition = new Regex(
            @"^\s*(?:\[(?<name>[^\]]+)\]|""(?<sql>[^""]+)"")\s*(?<op><>|<=|>=|=|<|>|LIKE)\s*(?:'(?<value>(?:[^']|'')*)'|(?<value>[^\s)]+))\s*$",
            RegexOptions.IgnoreCase);

        internal static bool Matches(ItemCore item, string filter)
        {
            bool sql = filter.StartsWith("@SQL=", StringComparison.OrdinalIgnoreCase);
            if (sql)
                filter = filter.Substring(5);
            // Conditions are split on And only, so a filter that uses Or or Not fails to parse and
            // throws here, though Outlook accepts both.
            foreach (var part in Regex.Split(filter, @"\s+AND\s+", RegexOptions.IgnoreCase))
            {
                var condition = Condition.Match(part.Trim().Trim('(', ')').Trim());
                if (!condition.Success)
                    throw new ArgumentException("Cannot parse the condition '" + part + "'.", nameof(filter));
                string name = condition.Groups["name"].Success ? condition.Groups["name"].Value
                    : KnownSqlNames.TryGetValue(condition.Groups["sql"].Value, out var known) ? known
                    : throw new ArgumentException("Unknown property '" + condition.Groups["sql"].Value + "'.", nameof(filter));
                string op = condition.Groups["op"].Value.ToUpperInvariant();
                string value = condition.Groups["value"].Value.Replace("''", "'");
                if (!Test(item.GetValue(name), op, value))
                    return false;
            }
            return true;
        }

        private static bool Test(object actual, string op, string expected)
        {
            if (op == "LIKE")
            {
                var pattern = "^" + Regex.Escape(expected).Replace("%", ".*").Replace("_", ".") + "$";
                return Regex.IsMatch(Convert.ToString(actual, CultureInfo.InvariantCulture) ?? string.Empty, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            int c = CompareValues(actual, Parse(expected, actual));
            switch (op)
            {
                case "=": return c == 0;
                case "<>": return c != 0;
                case "<": return c < 0;
                case ">": return c > 0;
                case "<=": return c <= 0;
                default: return c >= 0;
            }
        }

        private static object Parse(string text, object like)
        {
            switch (like)
            {
                case bool _: return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(text, "yes", StringComparison.OrdinalIgnoreCase);
                case DateTime _: return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out var d) ? (object)d : text;
                case Enum _:
                case int _:
                case double _:
                case decimal _: return double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var n) ? (object)n : text;
                default: return text;
            }
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null)
                return a == null ? (b == null || (b as string) == string.Empty ? 0 : -1) : ((a as string) == string.Empty ? 0 : 1);
            if (a is Enum || a is int || a is double || a is decimal)
                return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b is string s && double.TryParse(s, out var n) ? n : b));
            if (a is bool ab && b is bool bb)
                return ab.CompareTo(bb);
            if (a is DateTime ad && b is DateTime bd)
                return ad.CompareTo(bd);
            return string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
