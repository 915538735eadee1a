/*
 * Provides the window for a single document item: it builds on OutlookForm with the "Documents"
 * folder and adds a ribbon group for opening the file and, when document version tracking is on,
 * for showing revisions. Both buttons are enabled only while the data item exists, and their state
 * is re-checked on every DataItemCreatedChanged event. Clicks go to EFDocumentModule.OpenDocument
 * for the file and to the item detail container for revisions.
 */
using System;
using System.Collections;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Bars;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;

namespace EFDocument
{
    /// <summary>
    /// Represents the document form GUI.
    /// </summary>
    public partial class EFDocumentForm : OutlookForm
    {
        /// <summary>
        /// The form constructor. For exact parameters description see the base class <see cref="OutlookForm"/>.
        /// </summary>
        public EFDocumentForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
            : base(itemStore, "Documents", formManager, parameters, itemGuid, isPrintOnly)
        {
            // Runs after the base constructor, so the controls are created once the base form has
            // been set up.
            InitializeComponent();
        }

        /// <summary>
        /// Additional ribbon tasks specific for documents.
        /// </summary>
        protected override void OnCreateAdditionalRibbonButton()
        {
            RibbonPageGroup group = AddNewRibbonGroup("MG_Documents");
            var btnOpenDocument = AddNewRibbonButton("OPEN_DOCUMENT", "OpenDocument", group, barButtonOpenAttachment_ItemClick, RibbonItemStyles.Large, -1);
            FunctionalityRestrictingBarButtonItem btnShowRevisions = null;
            // The setting is read once, when the ribbon is built; if it is off, the revisions
            // button is never created and btnShowRevisions stays null.
            if (new GlobalSettingsManager(ItemStore).TrackDocumentVersions)
            {
                btnShowRevisions = AddNewRibbonButton("SHOW_REVISIONS", "Revisions", group, barButtonShowDocumentRevisions_ItemClick, RibbonItemStyles.SmallWithText, -1,
                    "SHOW_REVISIONS_TOOLTIP");
                btnShowRevisions.RestrictedByGlobalSetting = "TrackDocumentVersions";
            }

            // Dynamically enables/disables RibbonButtons
            void SetButtonsEnabled(object sender, EventArgs e)
            {
                btnOpenDocument.Enabled = DataItemCreated;

                // If document revisions are not enabled, return early
                if (btnShowRevisions == null)
                    return;

                btnShowRevisions.Enabled = DataItemCreated;
            }

            // The event fires only on later changes, so the handler is also called once at once to
            // set the starting state.
            DataItemCreatedChanged += SetButtonsEnabled;
            SetButtonsEnabled(this, EventArgs.Empty);
        }

        private void barButtonOpenAttachment_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The form itself is passed as the progress object that OpenDocument drives during a
            // download.
            EFDocumentModule.OpenDocument(this, diItem.ItemGuid, itemStore);
        }
        private void barButtonShowDocumentRevisions_ItemClick(object sender, ItemClickEventArgs e)
        {
            itemDetailContainer.ShowRevision();
        }
    }
}
