/*
 * Copies one module row from a DataTable into a typed ModuleItem: a byte type identifier, a
 * display name and three history and private-item flags.
 */
namespace jalsaRen.Core.Administration.Pages.ActivityHistoryTrackingPage {
	using System.ComponentModel;
	using System.Data;
	using System.Text;
	using System.Windows.Forms;
	using jalsaRen.Core.Extensions;

    internal class ModuleItem {
        /// <summary>
        /// Each value is read with .Value, so the row needs non-null values in all five columns for
        /// construction to succeed.
        /// </summary>
        public ModuleItem(DataRow moduleRow) {
            this.ObjectTypeId = moduleRow.GetByte("ObjectTypeID").Value;
            // The row's folder name is not kept; only the friendly name looked up from it is
            // stored.
            this.DisplayName = jalsaRen.Core.Modules.ModuleManager.GetModuleFriendlyName(moduleRow.GetString("FolderName"));
            this.TrackHistory = moduleRow.GetBoolean("TrackHistory").Value;
            this.PrivateItemsEnabled = moduleRow.GetBoolean("PrivateItemsEnabled").Value;
            this.SupportsPrivateItems = moduleRow.GetBoolean("SupportsPrivateItems").Value;
        }

        public byte ObjectTypeId { get; private set; }       
        /// <summary>
        /// These flags have public setters, so callers can change them after construction, unlike
        /// ObjectTypeId and DisplayName.
        /// </summary>
        public bool TrackHistory { get; set; }
        public bool PrivateItemsEnabled { get; set; }
        public bool SupportsPrivateItems { get; set; }
        public string DisplayName { get; private set; }

    }

    public class FeaturesDataSet { }   
}
