#region using

using System;
using System.Collections;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

#endregion

namespace DorveZa
{
    /// <summary>
    ///  The form that shows a user.
    /// </summary>
    public partial class DorveZaForm : OutlookForm
    {
        /// <summary>
        ///  Creates the form for the given item store.
        /// </summary>
        /// <param name="itemStore"> The local item store to be used for the form. </param>
        /// <param name="formManager"> The form manager which is the parent of the form. </param>
        /// <param name="parameters">The parameters which is passed to each opened form.</param>
        /// <param name="itemGuid">Opens the item with the specified GUID.</param>
        /// <param name="isPrintOnly">Defines whether the item should be opened to print or for reading/edit.</param>
        public DorveZaForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
            : base(itemStore, "Users", formManager, parameters, itemGuid, isPrintOnly)
        {
            // Builds the workflow bar, the detail container and the related-record tabs. The base
            // constructor has already run with the "Users" folder by this point, so the designer
            // controls are added only after the base form is set up.
            InitializeComponent();
        }
    }
}
