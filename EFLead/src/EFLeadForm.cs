/*
 * Edits a lead record: the constructor ties the base form to the "Leads" store, then builds the
 * layout. Saving goes through the detail container first, which may convert the lead instead of
 * doing a normal save.
 */
using DevExpress.XtraEditors;
using EFLead.Layout;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections;
using jalsaRen.Core.GUI.Interfaces;

namespace EFLead
{
    public sealed partial class EFLeadForm : OutlookForm
    {
        #region Properties
        /// <summary>
        /// Gives callers the workflow strip docked at the top of the form.
        /// </summary>
        public jalsaRenWorkflowView WorkflowPanel
        {
            get { return pnlWorkflow; }
        }
        #endregion

        #region Constructors
        public EFLeadForm( IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Nullable<Guid> itemGuid = null, bool isPrintOnly = false )
            : base( itemStore, "Leads", formManager, parameters, itemGuid, isPrintOnly )
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        public override bool SaveItem( bool closing = false, bool refreshAfterSave = true, bool displayOptionalMessages = true )
        {
            // When conversion is requested, its result replaces the normal save, and the closing,
            // refresh and message flags are not used.
            if ( itemDetailContainer.ShouldConvertLeadOnSave() )
            {
                return itemDetailContainer.ConvertLead();
            }

            return base.SaveItem( closing, refreshAfterSave, displayOptionalMessages );
        }
        #endregion
    }
}
