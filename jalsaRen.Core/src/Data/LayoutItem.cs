using System;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;

using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Contains data for one layout row
    /// </summary>
    public class LayoutItem : IComparable
    {
        /// <summary>
        /// Null only for instances built by GetSystemDefaultLayout, which also sets
        /// compressedDefinition, so GetDefinition never reaches the store for them.
        /// </summary>
        readonly IItemStore itemStore;
        /// <summary>
        /// Holds the definition after its first load, so the Layouts table is queried at most once
        /// per instance. Once set, it is never cleared.
        /// </summary>
        byte[] compressedDefinition;

        /// <summary>
        /// Creates in instance initialized from specified <see cref="IDataItem"/>.
        /// </summary>
        /// <param name="data">Item with data from Layouts table.</param>
        /// <param name="itemStore">Item store that will be used to obtain layout definition.</param>
        public LayoutItem (IDataItem data, IItemStore itemStore)
            : this ((Guid)data["ItemID"], (string)data["FileAs"], data.GetBoolean ("Default", false).Value, data.GetBoolean ("System", false).Value)
        {
            // The chained constructor has already run at this point, so a missing or null ItemID
            // or FileAs column fails in the cast before this check.
            if (itemStore == null)
                throw new ArgumentNullException ("itemStore");

            this.itemStore = itemStore;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutItem"/> class.
        /// 
        /// Default private constructor.
        /// </summary>
        /// <param name="itemGuid">
        /// 
        /// The item GUID.
        /// 
        /// </param>
        /// <param name="fileAs">
        /// 
        /// The file as.
        /// 
        /// </param>
        /// <param name="isDefault">
        /// 
        /// The is default.
        /// 
        /// </param>
        /// <param name="isSystem">
        /// 
        /// The is system.
        /// 
        /// </param>
        /// <param name="compressedDefinition"></param>
        LayoutItem (Guid itemGuid, string fileAs, bool isDefault, bool isSystem, byte[] compressedDefinition = null)
        {
            ItemGuid = itemGuid;
            FileAs = fileAs;
            IsDefault = isDefault;
            IsSystem = isSystem;
            this.compressedDefinition = compressedDefinition;
        }

        /// <summary>
        /// Gets definition of layout.
        /// </summary>
        /// <returns>XML stream containing layout definition.</returns>
        public Stream GetDefinition ()
        {
            // Any non-null array, even an empty one, is decompressed and no lookup is made.
            // GetSystemDefaultLayout relies on this because its instance has no item store.
            if (compressedDefinition != null)
            {
                return StringCompressionHelper.DecompressString (compressedDefinition);
            }
            
            // Reads only the Definition column of the row whose ItemID matches this layout.
            var dataSet = itemStore.SearchItemsIntoDataSet ("ItemID = @ItemGUID", "Layouts", new[]
            {
                new DbQueryParameter("@ItemGUID", ItemGuid)
            }, null, "Definition");

            if (!dataSet.DataSetHasData ())
                throw new InvalidOperationException (string.Format ("Could not found layout with {0} = '{1}'", "ItemID", ItemGuid));

            // A missing row and an empty definition throw separate exceptions, so callers can tell
            // which of the two happened.
            string definition = dataSet.GetFirstRow().GetString("Definition", null);
            if (string.IsNullOrEmpty (definition))
                throw new InvalidOperationException (string.Format ("Could not obtain definition of layout with {0} = '{1}'", "ItemID", ItemGuid));

            // The compressed copy is kept for later calls. The caller gets a stream over the
            // uncompressed UTF-8 text, so this first call does not decompress anything.
            this.compressedDefinition = StringCompressionHelper.CompressString (definition);
            return new MemoryStream (Encoding.UTF8.GetBytes (definition));
        }

        /// <summary>
        /// Unique identifier of layout.
        /// </summary>
        public Guid ItemGuid 
        { 
            get; 
            private set; 
        }

        /// <summary>
        /// Layout name.
        /// </summary>
        public string FileAs 
        { 
            get; 
            private set; 
        }

        /// <summary>
        /// <value> True if specified layout is used by its item type by default. </value>
        /// </summary>
        public bool IsDefault 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// <value> True if specified layout cannot be modified nor deleted. </value>
        /// </summary>
        public bool IsSystem 
        { 
            get; 
            private set; 
        }

        /// <inheritdoc cref="IComparable.CompareTo"/>
        public int CompareTo (object obj)
        {
            // Any object that is not a LayoutItem, null included, compares as equal and is not
            // ordered.
            if (!(obj is LayoutItem))
                return 0;

            // Special treatment for system layouts - who needs localization here?
            var layoutItem = (LayoutItem) obj;

            // System layouts always sort before user layouts, whatever their names.
            if (IsSystem && !layoutItem.IsSystem)
                return -1;

            if (!IsSystem && layoutItem.IsSystem)
                return 1;

            // Layouts of the same kind are ordered by FileAs, ignoring case, using the current UI
            // culture. The order can therefore differ between threads with different cultures.
            return StringComparer.Create (Thread.CurrentThread.CurrentUICulture, true).Compare (FileAs, layoutItem.FileAs);
        }

        /// <summary>
        /// Gets default system layout with specified fileAs
        /// </summary>
        /// <param name="fileAs">File as of created item</param>
        /// <returns>Default system layout item</returns>
        public static LayoutItem GetSystemDefaultLayout(string fileAs)
        {
            // ItemGuid = Guid.Empty
            // IsSystem = true
            // IsDefault = true

            return new LayoutItem(Guid.Empty, fileAs, isDefault: true, isSystem: true, compressedDefinition: new byte[0]);
        }
    }
}
