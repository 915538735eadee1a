/*
 * Builds the detail window for "Bonuses" folder items. Its arguments and the folder name go to
 * OutlookForm, and then a workflow view docked on top sits over a split container that holds the
 * classic detail layout and the grid tabs.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;

namespace JalriVan
{
    /// <summary>
    /// Detail form of a bonus: the workflow bar on top, the classic layout above the relation
    /// grids, bound to the "Bonuses" folder.
    /// </summary>
    public class JalriVanForm : OutlookForm
    {
        public JalriVanForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
            : base(itemStore, "Bonuses", formManager, parameters, itemGuid, isPrintOnly)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting child index 0 last keeps the Fill split container in front, so the Top workflow
        /// view is docked first and is not covered.
        /// </summary>
        private void InitializeComponent()
        {
            var pnlWorkflow = new jalsaRenWorkflowView { Name = "pnlWorkflow", Dock = DockStyle.Top, Height = 40 };
            var splitContainerControl = new jalsaRenSplitContainerControl
            {
                Name = "splitContainerControl",
                Dock = DockStyle.Fill,
                Horizontal = false,
                CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel1,
                RegistryName = "RelationGridTabs",
                SplitterPosition = 224
            };
            splitContainerControl.Panel1.AutoScroll = true;
            splitContainerControl.Panel1.Controls.Add(new Layout.ClassicItemDetailContainer { Name = "itemDetailContainer", Dock = DockStyle.Fill });
            splitContainerControl.Panel2.Controls.Add(new jalsaRenGridTabControl { Name = "jalsaRenGridTabControl", Dock = DockStyle.Fill, TabStop = false });

            SuspendLayout();
            ClientSize = new System.Drawing.Size(804, 521);
            MinimumSize = new System.Drawing.Size(640, 480);
            Controls.Add(splitContainerControl);
            Controls.Add(pnlWorkflow);
            Controls.SetChildIndex(pnlWorkflow, 0);
            Controls.SetChildIndex(splitContainerControl, 0);
            Name = "JalriVanForm";
            Text = "JalriVan";
            ResumeLayout(false);
        }
    }
}
