/*
 * Shows a selected workflow diagram as two lists and edits its flows through a DiagramWizard. The
 * left list holds a "<initial>" row with no Tag, then each state of the diagram; the right list
 * holds the resulting states of the left selection. When a diagram is selected, the page puts
 * itself and its toolbar into the shared panels, stores the diagram in _activeDiagram and refills
 * the left list. Toolbar buttons and double-clicks open the wizard in a mode that depends on which
 * list has a selection, and afterwards tell the diagram to reload.
 */
namespace WorkflowPage
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.Utils;

    using jalsaRen.Core.DataInterface;

	public class DiagramPage : AdministrationPage.AdministrationPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ListView lstInitial;
        private System.Windows.Forms.ListView lstResulting;
        /// <summary>
        /// Stays null until the first diagram selection event arrives, and every toolbar and
        /// double-click action dereferences it.
        /// </summary>
        private WorkflowDiagram _activeDiagram = null;
        /// <summary>
        /// Created once per page; GetToolbar returns this same instance, and the constructor
        /// subscribes its ButtonClick.
        /// </summary>
        private DiagramToolbar DiagramToolbar = new DiagramToolbar();

		/// <summary>
		/// WorkflowDiagram_OnDiagramSelect compares this value with the page already in the content
		/// panel to decide whether to mount this page again.
		/// </summary>
		public override string Name
		{
            get
            {
                return "Diagrams";
            }
		}

        /// <summary>
        /// Always reports false, whatever the control's real visibility.
        /// </summary>
        public override bool Visible
        {
            get 
            {
                return false;   
            }
        }


		public DiagramPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            if (this.DesignMode)
                return;

            DiagramToolbar.ButtonClick += new AdministrationPage.AdministrationToolbar.ButtonClickEvent(DiagramToolbar_ButtonClick);

            // Subscribes through the type, not an instance, so a selection on any diagram reaches
            // this page.
            WorkflowDiagram.OnDiagramSelect += new DiagramSelectedHandler(WorkflowDiagram_OnDiagramSelect);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lstInitial = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.lstResulting = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lstInitial
            // 
            this.lstInitial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.lstInitial.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lstInitial.Location = new System.Drawing.Point(8, 0);
            this.lstInitial.Name = "lstInitial";
            this.lstInitial.Size = new System.Drawing.Size(216, 344);
            this.lstInitial.TabIndex = 6;
            this.lstInitial.View = System.Windows.Forms.View.Details;
            this.lstInitial.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstInitial_MouseDoubleClick);
            this.lstInitial.Enter += new System.EventHandler(this.lstInitial_Enter);
            this.lstInitial.SelectedIndexChanged += new System.EventHandler(this.lstInitial_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Initial states";
            this.columnHeader1.Width = 212;
            // 
            // lstResulting
            // 
            this.lstResulting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstResulting.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.lstResulting.Location = new System.Drawing.Point(232, 0);
            this.lstResulting.Name = "lstResulting";
            this.lstResulting.Size = new System.Drawing.Size(216, 344);
            this.lstResulting.TabIndex = 7;
            this.lstResulting.View = System.Windows.Forms.View.Details;
            this.lstResulting.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstResulting_MouseDoubleClick);
            this.lstResulting.SelectedIndexChanged += new System.EventHandler(this.lstResulting_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Resulting states";
            this.columnHeader2.Width = 200;
            // 
            // DiagramPage
            // 
            this.Controls.Add(this.lstResulting);
            this.Controls.Add(this.lstInitial);
            this.Size = new System.Drawing.Size(456, 344);
            this.ResumeLayout(false);

        }
        #endregion

        public override AdministrationPage.AdministrationToolbar GetToolbar()
        {
            return DiagramToolbar;
        }

        /// <summary>
        /// Maps the toolbar's action strings to handlers; any other string is ignored.
        /// </summary>
        private void DiagramToolbar_ButtonClick(string Action)
        {
            switch (Action)
            {
                case "Open":
                    ModifyFlow();
                    break;
                case "Create":
                    ShowWizard();
                    break;
                case "Delete":
                    DeleteFlow();
                    break;
            }
        }

        /// <summary>
        /// Both branches can run in one call when both lists have a selection, and the lists are
        /// reloaded only after both have finished.
        /// </summary>
        private void DeleteFlow()
        {
            try
            {
                DiagramWizard _wizard = new DiagramWizard(AdministrationInterface.Connection, _activeDiagram, DiagramWizardMode.dwmDelete);

                // Opens the delete wizard only if some state, or the "<initial>" pseudo state, has
                // at least one resulting state. For example, a diagram with states A and B and no
                // flows returns here without showing the wizard or reloading.
                if (lstResulting.SelectedItems.Count > 0)
                {
                    OutlookItem[] sItems = _activeDiagram.StateItems;
                    OutlookItem[] oItems = null;

                    bool _used = false;
                    foreach (OutlookItem s in sItems)
                    {
                        oItems = _activeDiagram.GetResultingStates((s as OutlookItem).ItemID);

                        if (oItems != null && oItems.Length > 0)
                        {
                            _used = true;
                            break;
                        }
                    }

                    // "<initial>" is the key the diagram uses for the start of the workflow, which
                    // has no state item.
                    oItems = _activeDiagram.GetResultingStates("<initial>");

                    if (oItems != null && oItems.Length > 0)
                        _used = true;

                    if (!_used)
                        return;

                    _wizard.AddToStore("WizardMode", "DeleteExisting");

                    _wizard.ShowDialog(this);
                }

                if (lstInitial.SelectedItems.Count > 0)
                {
                    // Answering No still reloads, so any change made by the wizard above appears
                    // in the lists.
                    if (MessageBox.Show(String.Format("Are you sure that you want to delete state {0} and all it's related flows?", lstInitial.SelectedItems[0].Text), "jalsaRen Administration", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        _activeDiagram.NotifyReload();
                        ReloadDiagramData();
                        return;
                    }

                    OutlookItem sItem = lstInitial.SelectedItems[0].Tag as OutlookItem;
                    // The same state ID is substituted for both placeholders, which matches flows
                    // that lead into the state or out of it.
                    string fSql = String.Format("ParentStatusGUID = '{0}' OR ChildStatusGUID = '{0}'", sItem.ItemID);
                    OutlookItem[] outlookItems = null;

                    OutlookItem[] fItems = AdministrationInterface.Connection.SearchItems(new string[] { "ItemGUID" }, fSql, "Flows");
                    if (fItems != null && fItems.Length > 0)
                    {
                        foreach (OutlookItem fItem in fItems)
                        {
                            // Deletes each flow's related actions before the flow itself, and
                            // deletes the state only after all its flows.
                            outlookItems = AdministrationInterface.Connection.GetRelatedItems(fItem, "Actions", "WORKFLOWACTION");
                            if (outlookItems != null && outlookItems.Length > 0)
                            {
                                foreach (OutlookItem aItem in outlookItems)
                                {
                                    AdministrationInterface.Connection.DeleteItem(aItem.ItemID, "Actions");

                                }
                            }

                            AdministrationInterface.Connection.DeleteItem(fItem.ItemID, "Flows");

                        }
                    }

                    // delete the state
                    AdministrationInterface.Connection.DeleteItem(sItem.ItemID, "EnumValues");
                }

                _activeDiagram.NotifyReload();
                ReloadDiagramData();
            }
            catch (Exception ex)
            {
                jalsaRen.Core.GUI.Forms.ErrorForm.DumpException(null, "Cannot delete the workflow!", ex);
            }
        }

        /// <summary>
        /// A selection in the resulting list takes priority, then a selection in the initial list;
        /// with neither, the full creation wizard opens.
        /// </summary>
        private void ModifyFlow()
        {
            if (lstResulting.SelectedItems.Count > 0)
                ModifyFlowFromChild();
            else if (lstInitial.SelectedItems.Count > 0)
                ModifyFlowFromParent();
            else
                ShowWizard();
        }

        /// <summary>
        /// Unlike ShowWizard, this calls only NotifyReload and does not refill the lists.
        /// </summary>
        private void ModifyFlowFromParent()
        {
            if (lstInitial.SelectedItems.Count < 1)
                return;

            DiagramWizard _wizard = new DiagramWizard(AdministrationInterface.Connection, _activeDiagram, DiagramWizardMode.dwmParentSelected);

            OutlookItem sItem = (OutlookItem)lstInitial.SelectedItems[0].Tag;
            string parStateID = "<initial>";
            // The "<initial>" row has a null Tag, so it maps to the "<initial>" key, and the
            // ParentState stored below is then null.
            if (sItem != null)
                parStateID = sItem.ItemID;

            OutlookItem[] cItems = _activeDiagram.GetResultingStates(parStateID);
            // A state with no resulting states returns without opening the wizard.
            if (cItems == null || cItems.Length < 1)
                return;
            
            _wizard.AddToStore("WizardMode", "ModifyExisting");
            _wizard.AddToStore("ParentState", sItem);

            _wizard.ShowDialog(this);

            _activeDiagram.NotifyReload();

        }

        /// <summary>
        /// Relies on the left list having a selection whenever the right one does, which normally
        /// holds because the right list is filled only from a left selection.
        /// </summary>
        private void ModifyFlowFromChild()
        {
            
            DiagramWizard _wizard = new DiagramWizard(AdministrationInterface.Connection, _activeDiagram, DiagramWizardMode.dwmChildSelected);

            
            // detect parent state
            OutlookItem pState = (OutlookItem)lstInitial.SelectedItems[0].Tag;

            // detect child state
            OutlookItem cState = (OutlookItem)lstResulting.SelectedItems[0].Tag; 

            // get the Flow item to edit
            OutlookItem fItem = _activeDiagram.GetFlowItem(pState == null ? null : pState.ItemID, cState.ItemID);

            // The wizard reads these keys from its store; ParentState is null when the flow starts
            // at "<initial>".
            _wizard.AddToStore("WizardMode", "ModifyExisting");
            _wizard.AddToStore("ParentState", pState);
            _wizard.AddToStore("ChildState", cState);
            _wizard.AddToStore("FlowItem", fItem);

            _wizard.ShowDialog(this);

            _activeDiagram.NotifyReload();
        }

        /// <summary>
        /// Opens the wizard with no preset states, then reloads both the diagram and the lists,
        /// which clears both selections.
        /// </summary>
        private void ShowWizard()
        {
            try
            {
                DiagramWizard _wizard = new DiagramWizard(AdministrationInterface.Connection, _activeDiagram, DiagramWizardMode.dwmComplete);
                _wizard.ShowDialog(this);
                _activeDiagram.NotifyReload();
                ReloadDiagramData();
            }
            catch (Exception ex)
            {
                jalsaRen.Core.GUI.Forms.ErrorForm.DumpException(null, "Cannot show the wizard!", ex);
            }
        }

        /// <summary>
        /// Clears the right list on every change of the left selection, including deselection, so
        /// it never shows results for a stale parent.
        /// </summary>
        private void lstInitial_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstResulting.Items.Clear();
            lstResulting.SelectedItems.Clear();
            if (lstInitial.SelectedItems.Count < 1)
                return;            

            OutlookItem item = (OutlookItem)lstInitial.SelectedItems[0].Tag;
            string itemId = null;
            if (item == null)
                itemId = "<initial>";
            else
                itemId = item.ItemID ;
            
            // For example, selecting the "<initial>" row queries with "<initial>", and selecting
            // state A queries with A's ItemID.
            OutlookItem[] oIts = _activeDiagram.GetResultingStates(itemId);

            if (oIts == null || oIts.Length < 1)
                return;
            
            ListViewItem lviChild = null;
            foreach (OutlookItem oIt in oIts)
            {
                // Each row is labelled with the item's "en" field and keeps the item in Tag for
                // the flow methods.
                lviChild = lstResulting.Items.Add(oIt["en"] as string);
                lviChild.Tag = oIt ;
            }
        }

        /// <summary>
        /// Adds the "&lt;initial&gt;" row first and without a Tag; the other methods use the null
        /// Tag to tell it apart from real states.
        /// </summary>
        private void ReloadDiagramData()
        {
            lstInitial.Items.Clear();
            lstResulting.Items.Clear();

            OutlookItem[] aIts = _activeDiagram.StateItems;
            lstInitial.Items.Add("<initial>");
            
            if ( aIts != null && aIts.Length > 0)
            {
                ListViewItem lvi = null;
                foreach (OutlookItem oIt in aIts)
                {
                    lvi = lstInitial.Items.Add(oIt["en"] as string);
                    lvi.Tag = oIt;
                }
            }
        }

        /// <summary>
        /// Mounts this page and its toolbar only when the content panel's first control is not
        /// already a page with the same Name, so repeated selections don't rebuild the panels.
        /// </summary>
        private void WorkflowDiagram_OnDiagramSelect(object o, EventArgs e)
        {
            AdministrationPage.AdministrationPage ap = null;
            if (AdministrationInterface.ContentPanel.Controls != null && AdministrationInterface.ContentPanel.Controls.Count > 0)
                ap = AdministrationInterface.ContentPanel.Controls[0] as AdministrationPage.AdministrationPage;

            if (ap == null || ap.Name != Name)
            {
                AdministrationInterface.ContentPanel.Controls.Clear();
                this.Dock = DockStyle.Fill;
                AdministrationInterface.ContentPanel.Controls.Add(this);

                AdministrationInterface.ToolbarPanel.Controls.Clear();
                AdministrationPage.AdministrationToolbar dToolbar = GetToolbar();
                if (dToolbar != null)
                {
                    dToolbar.Dock = DockStyle.Fill;
                    AdministrationInterface.ToolbarPanel.Controls.Add(dToolbar);
                }
            }
            // The sender must be the selected WorkflowDiagram; the cast throws for any other
            // object.
            _activeDiagram = (WorkflowDiagram)o;

            this.ReloadDiagramData();
        }

        /// <summary>
        /// Only left-button double-clicks open the wizard, and errors go to the error form rather
        /// than propagating out of the event.
        /// </summary>
        private void lstResulting_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            try
            {
                if (lstResulting.SelectedItems.Count < 1)
                    return;

                ModifyFlowFromChild();
            }
            catch (Exception ex)
            {
                jalsaRen.Core.GUI.Forms.ErrorForm.DumpException(null, "Cannot show the wizard", ex);
            }
        }

        private void lstInitial_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            try
            {
                if (lstInitial.SelectedItems.Count < 1)
                    return;

                ModifyFlowFromParent();
            }
            catch (Exception ex)
            {
                jalsaRen.Core.GUI.Forms.ErrorForm.DumpException(null, "Cannot show the wizard", ex);
            }
        }

        /// <summary>
        /// Clears the right-hand selection when focus enters the left list, so ModifyFlow and
        /// DeleteFlow then act on the left selection.
        /// </summary>
        private void lstInitial_Enter(object sender, EventArgs e)
        {
            lstResulting.SelectedItems.Clear();
        }

        private void lstResulting_SelectedIndexChanged(object sender, EventArgs e)
        {
        }


    }
}
