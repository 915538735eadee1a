/*
 * Defines the journal item window, which passes its store, form manager, parameters, item id and
 * print flag to the shared base form under the "Journal" folder, then builds its designer layout.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections;
using System.Windows.Forms;

namespace EFJournal
{
    public partial class EFJournalForm : OutlookForm
    {
        public EFJournalForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
            : base(itemStore, "Journal", formManager, parameters, itemGuid, isPrintOnly)
        {
            this.InitializeComponent();
        }
    }
}
