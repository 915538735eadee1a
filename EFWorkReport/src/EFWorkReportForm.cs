using System;
using System.Collections;
using System.Windows.Forms;

using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;

namespace EFWorkReport
{
    public partial class EFWorkReportForm : OutlookForm
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="itemStore">Item Store for loading, creating and manipulating the work report items.</param>
        /// <param name="formManager">Reference to form manager</param>
        /// <param name="parameters">Input parameters from modules.</param>
        /// <param name="itemGuid">Item guid of a work report item. If set, form will load this item on start-up.</param>
        /// <param name="isPrintOnly">Flag whether the form should be used only for WYSIWYG print function.</param>
        public EFWorkReportForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
            : base(itemStore, "WorkReports", formManager, parameters, itemGuid, isPrintOnly)
        {
            //
            // Windows Form Designer support
            //
            InitializeComponent();
        }
    }
}
