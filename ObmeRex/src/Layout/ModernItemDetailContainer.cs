/*
 * A WinForms detail panel that places editors in a DevExpress layout control, adds a team button
 * to the parent form's header, and passes the layout control to the base class through
 * LayoutControl. The designer code builds a root group with four visible columns: main
 * information, time and finance, current state, and a rich-text note. Many other items are created
 * but parked in HiddenItems, so they are not visible on the panel. GetAdditionalHeaderCommands
 * yields the nested button descriptor. That descriptor hooks the parent form's events, finds the
 * "TeamRoles" relation tab on first use, and keeps its caption and enabled state in sync with that
 * tab and with edit permissions.
 */
using DevExpress.Utils;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.WPF.Forms.Models.HeaderObjectsDescriptors;
using jalsaRen.Core.GUI.WPF.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.WPF;
using jalsaRen.Core.Modules;

namespace ObmeRex.Layout
{
    public class ModernItemDetailContainer : ItemDetailContainerBase
    {
        /// <summary>
        /// Returns false, so the base class does not initialize this container at the moment a
        /// parent form is assigned; what happens instead is decided by the base class.
        /// </summary>
        protected override bool InitializeOnParentFormAssignment => false;
        /// <summary>
        /// Hands the designer-built layout control to the base class so it can work with this
        /// panel's layout.
        /// </summary>
        public override jalsaRenOutlookFormLayoutControl LayoutControl => this.layoutControl;

        /// <summary>
        /// Yields exactly one descriptor, and it is created only when the sequence is enumerated;
        /// its constructor uses ParentItemDetailForm, so that form must already be assigned by
        /// then.
        /// </summary>
        protected override IEnumerable<IHeaderObjectDescriptor> GetAdditionalHeaderCommands()
        {
            yield return new EditTeamHeaderButtonDescriptor(this);
        }

        /// <summary>
        /// All editors and layout items come from the designer method, so they exist once
        /// construction ends.
        /// </summary>
        public ModernItemDetailContainer()
        {
            this.InitializeComponent();
        }

        #region region of class' Disposing

        /// <summary>
        /// The designer components container is released only on an explicit Dispose call
        /// (disposing is true), and a null container is skipped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            // Let base class do the remaining shutdown
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Header button whose caption and enabled state follow the team relation tab and the
        /// container's edit permissions.
        /// </summary>
        private class EditTeamHeaderButtonDescriptor : HeaderButtonDescriptor
        {
            /// <summary>
            /// nameof makes each key equal its own name, so "EDIT_TEAM" and "CREATE_TEAM" are the
            /// resource keys passed to GetResourceString.
            /// </summary>
            private const string EDIT_TEAM = nameof(EDIT_TEAM);
            private const string CREATE_TEAM = nameof(CREATE_TEAM);

            private readonly ModernItemDetailContainer modernItemDetailContainer;
            /// <summary>
            /// Stays null until the first caption request, then caches the tab found by
            /// GetTeamRelationGridTabDescriptor.
            /// </summary>
            private IRelationGridTabPage teamRelationGridTabDescriptor;

            /// <summary>
            /// Subscribes to the parent form's created-state and refresh events, then sets Enabled
            /// once so the button starts in the right state before either event fires.
            /// </summary>
            public EditTeamHeaderButtonDescriptor(ModernItemDetailContainer modernItemDetailContainer) : base((string)null, "TeamRoles")
            {
                this.modernItemDetailContainer = modernItemDetailContainer;
                modernItemDetailContainer.ParentItemDetailForm.DataItemCreatedChanged += this.OnStateChanged;
                modernItemDetailContainer.ParentItemDetailForm.AfterRefreshed += this.OnFormRefreshed;
                this.UpdateEnabled();
            }

            /// <summary>
            /// Lazy lookup: the first access searches the relations control, and later accesses
            /// reuse the cache, so the RecordsCountChanged handler is attached only once.
            /// </summary>
            private IRelationGridTabPage TeamRelationsGridTabDescriptor =>
                this.teamRelationGridTabDescriptor ?? (this.teamRelationGridTabDescriptor = this.GetTeamRelationGridTabDescriptor());

            /// <summary>
            /// If CheckItemCreated returns false, no dialog opens and Enabled is left unchanged;
            /// otherwise Enabled is recomputed after the dialog returns.
            /// </summary>
            protected override void InvokeButtomClickActionCore()
            {
                if (!this.modernItemDetailContainer.ParentItemDetailForm.CheckItemCreated())
                {
                    return;
                }

                this.modernItemDetailContainer.ShowEditTeamDialog();
                this.Enabled = this.IsTeamEditable();
            }

            /// <summary>
            /// Picks the key from the tab's record count; for example 0 records gives CREATE_TEAM
            /// and 3 records gives EDIT_TEAM.
            /// </summary>
            protected override string GetCaption()
            {
                return this.GetResourceString(this.TeamRelationsGridTabDescriptor.RecordsCount > 0 ? EDIT_TEAM : CREATE_TEAM);
            }

            /// <summary>
            /// Matches the tab whose TableName is "TeamRoles" and skips null items; if no tab
            /// matches, it throws InvalidOperationException, which surfaces from the first caption
            /// request.
            /// </summary>
            private IRelationGridTabPage GetTeamRelationGridTabDescriptor()
            {
                IRelationGridTabPage result = this.modernItemDetailContainer.ParentItemDetailForm.RelationsControl.GetRelationGridTabDescriptor(item => item != null && item.TableName == "TeamRoles");
                if (result == null)
                {
                    throw new InvalidOperationException("Could not obtain marketing list relation grid tab descriptor");
                }

                result.RecordsCountChanged += this.OnTeamRecordsCountChanged;

                return result;
            }

            /// <summary>
            /// A data item that is not yet created needs only the "Users" field permission. A
            /// created item also needs IsEditable, so a created but read-only item gives false even
            /// when the permission allows editing.
            /// </summary>
            private bool IsTeamEditable()
            {
                return
                    (!this.modernItemDetailContainer.DataItemCreated || this.modernItemDetailContainer.IsEditable()) &&
                    new ControlPermissions(this.modernItemDetailContainer.ItemStore).IsFieldEditable(this.modernItemDetailContainer.DataItem, "Users", this.modernItemDetailContainer.IsNewItem);
            }

            /// <summary>
            /// Only marks the caption stale, so GetCaption runs again and switches between
            /// CREATE_TEAM and EDIT_TEAM as the count crosses zero.
            /// </summary>
            private void OnTeamRecordsCountChanged(object sender, EventArgs e)
            {
                this.InvalidateCaption();
            }

            /// <summary>
            /// Fires when the parent form's created state changes, since that state decides which
            /// branch of IsTeamEditable applies.
            /// </summary>
            private void OnStateChanged(object sender, EventArgs e)
            {
                this.UpdateEnabled();
            }

            /// <summary>
            /// After a form refresh, editability may differ, so Enabled is recomputed in the same
            /// way.
            /// </summary>
            private void OnFormRefreshed(object sender, RefreshFormEventArgs e)
            {
                this.UpdateEnabled();
            }

            private void UpdateEnabled()
            {
                this.Enabled = this.IsTeamEditable();
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtNote = new jalsaRenRichEditWithToolBar();
            this.layoutControl = new ModernLayoutControl();
            this.lciPicture = new jalsaRen.Core.GUI.Layout.PictureLayoutControlItem();
            this.layoutControlItem19 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciNextStep = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciLastActivity = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem24 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem25 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup6 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem26 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem28 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem27 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup7 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem21 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup5 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem29 = new jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem();
            this.layoutControlItem11 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem9 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem10 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem31 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem30 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem8 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem14 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem16 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem18 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup1 = new PrintableLangLayoutControlGroup();
            this.layoutControlGroup2 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem7 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup3 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem12 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem23 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem22 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem13 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup4 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem15 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem17 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem20 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup9 = new PrintableLangLayoutControlGroup();
            this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.nbxEstimatedWorkHours.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBEstimatedMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxHID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxTotalWorkHours.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBLicensesCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxPaymentMaturity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNextStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLastActivity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // nbxEstimatedWorkHours
            // 
            this.nbxEstimatedWorkHours.Location = new System.Drawing.Point(269, 131);
            this.nbxEstimatedWorkHours.Size = new System.Drawing.Size(187, 20);
            this.nbxEstimatedWorkHours.StyleController = this.layoutControl;
            // 
            // crbEstimatedOtherExpenses
            // 
            this.crbEstimatedOtherExpenses.Location = new System.Drawing.Point(269, 211);
            this.crbEstimatedOtherExpenses.Size = new System.Drawing.Size(187, 20);
            // 
            // jalsaRenNBEstimatedMargin
            // 
            this.jalsaRenNBEstimatedMargin.Location = new System.Drawing.Point(14, 211);
            this.jalsaRenNBEstimatedMargin.Size = new System.Drawing.Size(227, 20);
            this.jalsaRenNBEstimatedMargin.StyleController = this.layoutControl;
            // 
            // dtpProjectStart
            // 
            this.dtpProjectStart.ControlVisualStyle = ControlVisualStyle.Modern;
            this.dtpProjectStart.EditValue = null;
            this.dtpProjectStart.Location = new System.Drawing.Point(269, 51);
            this.dtpProjectStart.Size = new System.Drawing.Size(187, 20);
            this.dtpProjectStart.StyleController = this.layoutControl;
            // 
            // crbEstimatedPeopleExpenses
            // 
            this.crbEstimatedPeopleExpenses.Location = new System.Drawing.Point(269, 171);
            this.crbEstimatedPeopleExpenses.Size = new System.Drawing.Size(187, 20);
            // 
            // dtpProjectEnd
            // 
            this.dtpProjectEnd.ControlVisualStyle = ControlVisualStyle.Modern;
            this.dtpProjectEnd.EditValue = null;
            this.dtpProjectEnd.Location = new System.Drawing.Point(269, 91);
            this.dtpProjectEnd.Size = new System.Drawing.Size(187, 20);
            this.dtpProjectEnd.StyleController = this.layoutControl;
            // 
            // crbEstimatedPrice
            // 
            this.crbEstimatedPrice.Location = new System.Drawing.Point(269, 251);
            this.crbEstimatedPrice.Size = new System.Drawing.Size(187, 20);
            // 
            // cbxPaymentType
            // 
            this.cbxPaymentType.Location = new System.Drawing.Point(14, 211);
            this.cbxPaymentType.Size = new System.Drawing.Size(251, 20);
            this.cbxPaymentType.StyleController = this.layoutControl;
            // 
            // jalsaRenECBProjectOrigin
            // 
            this.jalsaRenECBProjectOrigin.Location = new System.Drawing.Point(14, 211);
            this.jalsaRenECBProjectOrigin.Size = new System.Drawing.Size(251, 20);
            this.jalsaRenECBProjectOrigin.StyleController = this.layoutControl;
            // 
            // tbxHID
            // 
            this.tbxHID.Location = new System.Drawing.Point(14, 211);
            this.tbxHID.Size = new System.Drawing.Size(251, 20);
            this.tbxHID.StyleController = this.layoutControl;
            // 
            // txtProjectName
            // 
            this.txtProjectName.Location = new System.Drawing.Point(14, 51);
            this.txtProjectName.Size = new System.Drawing.Size(227, 20);
            this.txtProjectName.StyleController = this.layoutControl;
            // 
            // cboType
            // 
            this.cboType.Location = new System.Drawing.Point(14, 171);
            this.cboType.Size = new System.Drawing.Size(227, 20);
            this.cboType.StyleController = this.layoutControl;
            // 
            // nbxTotalWorkHours
            // 
            this.nbxTotalWorkHours.Location = new System.Drawing.Point(484, 131);
            this.nbxTotalWorkHours.Size = new System.Drawing.Size(187, 20);
            this.nbxTotalWorkHours.StyleController = this.layoutControl;
            // 
            // crbPrice
            // 
            this.crbPrice.Location = new System.Drawing.Point(484, 131);
            this.crbPrice.Size = new System.Drawing.Size(187, 20);
            // 
            // crbPeopleExpenses
            // 
            this.crbPeopleExpenses.Location = new System.Drawing.Point(484, 131);
            this.crbPeopleExpenses.Size = new System.Drawing.Size(187, 20);
            // 
            // dtpProjectRealEnd
            // 
            this.dtpProjectRealEnd.ControlVisualStyle = ControlVisualStyle.Modern;
            this.dtpProjectRealEnd.Location = new System.Drawing.Point(484, 91);
            this.dtpProjectRealEnd.Size = new System.Drawing.Size(187, 20);
            this.dtpProjectRealEnd.StyleController = this.layoutControl;
            // 
            // crbOtherExpenses
            // 
            this.crbOtherExpenses.Location = new System.Drawing.Point(484, 131);
            this.crbOtherExpenses.Size = new System.Drawing.Size(187, 20);
            // 
            // jalsaRenNBMargin
            // 
            this.jalsaRenNBMargin.Location = new System.Drawing.Point(651, 337);
            this.jalsaRenNBMargin.Size = new System.Drawing.Size(302, 20);
            this.jalsaRenNBMargin.StyleController = this.layoutControl;
            // 
            // nbxDelay
            // 
            this.nbxDelay.Location = new System.Drawing.Point(484, 51);
            this.nbxDelay.Size = new System.Drawing.Size(187, 20);
            this.nbxDelay.StyleController = this.layoutControl;
            // 
            // srtSuperiorProject
            // 
            this.srtSuperiorProject.Location = new System.Drawing.Point(14, 343);
            this.srtSuperiorProject.Size = new System.Drawing.Size(691, 20);
            this.srtSuperiorProject.StyleController = this.layoutControl;
            // 
            // srtContactPerson
            // 
            this.srtContactPerson.Location = new System.Drawing.Point(14, 131);
            this.srtContactPerson.Size = new System.Drawing.Size(227, 20);
            this.srtContactPerson.StyleController = this.layoutControl;
            // 
            // srtCustomer
            // 
            this.srtCustomer.Location = new System.Drawing.Point(14, 91);
            this.srtCustomer.Size = new System.Drawing.Size(227, 20);
            this.srtCustomer.StyleController = this.layoutControl;
            // 
            // crbLicensePrice
            // 
            this.crbLicensePrice.Location = new System.Drawing.Point(580, 303);
            this.crbLicensePrice.Size = new System.Drawing.Size(128, 20);
            // 
            // jalsaRenNBLicensesCount
            // 
            this.jalsaRenNBLicensesCount.Location = new System.Drawing.Point(580, 263);
            this.jalsaRenNBLicensesCount.Size = new System.Drawing.Size(125, 20);
            this.jalsaRenNBLicensesCount.StyleController = this.layoutControl;
            // 
            // dtpInvoiceDate
            // 
            this.dtpInvoiceDate.ControlVisualStyle = ControlVisualStyle.Modern;
            this.dtpInvoiceDate.EditValue = null;
            this.dtpInvoiceDate.Location = new System.Drawing.Point(310, 263);
            this.dtpInvoiceDate.Size = new System.Drawing.Size(395, 20);
            this.dtpInvoiceDate.StyleController = this.layoutControl;
            // 
            // dtpPaymentDate
            // 
            this.dtpPaymentDate.ControlVisualStyle = ControlVisualStyle.Modern;
            this.dtpPaymentDate.EditValue = null;
            this.dtpPaymentDate.Location = new System.Drawing.Point(310, 343);
            this.dtpPaymentDate.Size = new System.Drawing.Size(395, 20);
            this.dtpPaymentDate.StyleController = this.layoutControl;
            // 
            // nbxPaymentMaturity
            // 
            this.nbxPaymentMaturity.Location = new System.Drawing.Point(310, 303);
            this.nbxPaymentMaturity.Size = new System.Drawing.Size(395, 20);
            this.nbxPaymentMaturity.StyleController = this.layoutControl;
            // 
            // deLastActivity
            // 
            this.deLastActivity.ControlVisualStyle = ControlVisualStyle.Modern;
            this.deLastActivity.Location = new System.Drawing.Point(651, 298);
            this.deLastActivity.Size = new System.Drawing.Size(302, 20);
            this.deLastActivity.StyleController = this.layoutControl;
            // 
            // deNextStep
            // 
            this.deNextStep.ControlVisualStyle = ControlVisualStyle.Modern;
            this.deNextStep.Location = new System.Drawing.Point(651, 298);
            this.deNextStep.Size = new System.Drawing.Size(302, 20);
            this.deNextStep.StyleController = this.layoutControl;
            // 
            // crbEstimatedProfit
            // 
            this.crbEstimatedProfit.Location = new System.Drawing.Point(269, 291);
            this.crbEstimatedProfit.Size = new System.Drawing.Size(187, 20);
            // 
            // crbProfit
            // 
            this.crbProfit.Location = new System.Drawing.Point(484, 291);
            this.crbProfit.Size = new System.Drawing.Size(187, 20);
            // 
            // picPicture
            // 
            this.picPicture.StyleController = this.layoutControl;
            // 
            // txtNote
            // 
            this.txtNote.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtNote.Location = new System.Drawing.Point(699, 35);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(227, 276);
            this.txtNote.TabIndex = 41;
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.jalsaRenNBEstimatedMargin);
            this.layoutControl.Controls.Add(this.dtpProjectStart);
            this.layoutControl.Controls.Add(this.dtpProjectEnd);
            this.layoutControl.Controls.Add(this.txtProjectName);
            this.layoutControl.Controls.Add(this.cboType);
            this.layoutControl.Controls.Add(this.crbPrice);
            this.layoutControl.Controls.Add(this.dtpProjectRealEnd);
            this.layoutControl.Controls.Add(this.nbxDelay);
            this.layoutControl.Controls.Add(this.srtContactPerson);
            this.layoutControl.Controls.Add(this.srtCustomer);
            this.layoutControl.Controls.Add(this.txtNote);
            this.layoutControl.Controls.Add(this.nbxEstimatedWorkHours);
            this.layoutControl.Controls.Add(this.crbEstimatedPeopleExpenses);
            this.layoutControl.Controls.Add(this.nbxTotalWorkHours);
            this.layoutControl.Controls.Add(this.crbPeopleExpenses);
            this.layoutControl.Controls.Add(this.crbOtherExpenses);
            this.layoutControl.Controls.Add(this.crbEstimatedProfit);
            this.layoutControl.Controls.Add(this.crbProfit);
            this.layoutControl.Controls.Add(this.crbEstimatedOtherExpenses);
            this.layoutControl.Controls.Add(this.crbEstimatedPrice);
            this.layoutControl.Controls.Add(this.deNextStep);
            this.layoutControl.Controls.Add(this.deLastActivity);
            this.layoutControl.Controls.Add(this.cbxPaymentType);
            this.layoutControl.Controls.Add(this.jalsaRenECBProjectOrigin);
            this.layoutControl.Controls.Add(this.tbxHID);
            this.layoutControl.Controls.Add(this.jalsaRenNBMargin);
            this.layoutControl.Controls.Add(this.srtSuperiorProject);
            this.layoutControl.Controls.Add(this.crbLicensePrice);
            this.layoutControl.Controls.Add(this.jalsaRenNBLicensesCount);
            this.layoutControl.Controls.Add(this.dtpInvoiceDate);
            this.layoutControl.Controls.Add(this.dtpPaymentDate);
            this.layoutControl.Controls.Add(this.nbxPaymentMaturity);
            this.layoutControl.Controls.Add(this.picPicture);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPicture,
            this.layoutControlItem19,
            this.lciNextStep,
            this.lciLastActivity,
            this.layoutControlItem24,
            this.layoutControlItem25,
            this.layoutControlGroup6,
            this.layoutControlItem26,
            this.layoutControlItem28,
            this.layoutControlItem27,
            this.layoutControlGroup7,
            this.layoutControlItem21,
            this.layoutControlGroup5,
            this.layoutControlItem29,
            this.layoutControlItem11,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem31,
            this.layoutControlItem30,
            this.layoutControlItem8,
            this.layoutControlItem3,
            this.layoutControlItem6,
            this.layoutControlItem2,
            this.layoutControlItem14,
            this.layoutControlItem16,
            this.layoutControlItem18,
            this.layoutControlItem4});
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(940, 325);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Controls.SetChildIndex(this.picPicture, 0);
            this.layoutControl.Controls.SetChildIndex(this.nbxPaymentMaturity, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpPaymentDate, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpInvoiceDate, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenNBLicensesCount, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbLicensePrice, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtSuperiorProject, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenNBMargin, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxHID, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenECBProjectOrigin, 0);
            this.layoutControl.Controls.SetChildIndex(this.cbxPaymentType, 0);
            this.layoutControl.Controls.SetChildIndex(this.deLastActivity, 0);
            this.layoutControl.Controls.SetChildIndex(this.deNextStep, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbEstimatedPrice, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbEstimatedOtherExpenses, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbProfit, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbEstimatedProfit, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbOtherExpenses, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbPeopleExpenses, 0);
            this.layoutControl.Controls.SetChildIndex(this.nbxTotalWorkHours, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbEstimatedPeopleExpenses, 0);
            this.layoutControl.Controls.SetChildIndex(this.nbxEstimatedWorkHours, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtNote, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtCustomer, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtContactPerson, 0);
            this.layoutControl.Controls.SetChildIndex(this.nbxDelay, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpProjectRealEnd, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbPrice, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboType, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtProjectName, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpProjectEnd, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpProjectStart, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenNBEstimatedMargin, 0);
            // 
            // lciPicture
            // 
            this.lciPicture.Control = this.picPicture;
            this.lciPicture.Location = new System.Drawing.Point(585, 0);
            this.lciPicture.Name = "picPreviewitem";
            this.lciPicture.Size = new System.Drawing.Size(177, 235);
            this.lciPicture.Text = "picPreviewitem";
            this.lciPicture.TextSize = new System.Drawing.Size(0, 0);
            this.lciPicture.TextVisible = false;
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.jalsaRenNBMargin;
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 200);
            this.layoutControlItem19.Name = "jalsaRenNBMarginitem";
            this.layoutControlItem19.Size = new System.Drawing.Size(306, 40);
            this.layoutControlItem19.Text = "Margin";
            this.layoutControlItem19.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem19.TextSize = new System.Drawing.Size(99, 13);
            this.layoutControlItem19.Translate = "Margin";
            // 
            // lciNextStep
            // 
            this.lciNextStep.Control = this.deNextStep;
            this.lciNextStep.Location = new System.Drawing.Point(0, 160);
            this.lciNextStep.Name = "lciNextStep";
            this.lciNextStep.Size = new System.Drawing.Size(306, 40);
            this.lciNextStep.Text = "NextStep";
            this.lciNextStep.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciNextStep.TextSize = new System.Drawing.Size(50, 20);
            this.lciNextStep.Translate = "NextStep";
            // 
            // lciLastActivity
            // 
            this.lciLastActivity.Control = this.deLastActivity;
            this.lciLastActivity.Location = new System.Drawing.Point(0, 120);
            this.lciLastActivity.Name = "lciLastActivity";
            this.lciLastActivity.Size = new System.Drawing.Size(306, 40);
            this.lciLastActivity.Text = "LastActivity";
            this.lciLastActivity.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciLastActivity.TextSize = new System.Drawing.Size(50, 20);
            this.lciLastActivity.Translate = "LastActivity";
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.crbLicensePrice;
            this.layoutControlItem24.Location = new System.Drawing.Point(0, 40);
            this.layoutControlItem24.Name = "item6";
            this.layoutControlItem24.Size = new System.Drawing.Size(129, 80);
            this.layoutControlItem24.Text = "LicensePrice";
            this.layoutControlItem24.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem24.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem24.Translate = "LicensePrice";
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.jalsaRenNBLicensesCount;
            this.layoutControlItem25.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem25.Name = "jalsaRenNBLicensesCountitem";
            this.layoutControlItem25.Size = new System.Drawing.Size(129, 120);
            this.layoutControlItem25.Text = "LicensesCount";
            this.layoutControlItem25.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem25.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem25.Translate = "LicensesCount";
            // 
            // layoutControlGroup6
            // 
            this.layoutControlGroup6.Location = new System.Drawing.Point(566, 325);
            this.layoutControlGroup6.Name = "gbxProductitem";
            this.layoutControlGroup6.Size = new System.Drawing.Size(153, 165);
            this.layoutControlGroup6.Text = "Product";
            this.layoutControlGroup6.Translate = "Product";
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.dtpInvoiceDate;
            this.layoutControlItem26.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem26.Name = "dtpInvoiceDateitem";
            this.layoutControlItem26.Size = new System.Drawing.Size(399, 40);
            this.layoutControlItem26.Text = "InvoiceDate";
            this.layoutControlItem26.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem26.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem26.Translate = "InvoiceDate";
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.nbxPaymentMaturity;
            this.layoutControlItem28.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem28.Name = "nbxPaymentMaturityitem";
            this.layoutControlItem28.Size = new System.Drawing.Size(399, 40);
            this.layoutControlItem28.Text = "PaymentMaturity";
            this.layoutControlItem28.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem28.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem28.Translate = "PaymentMaturity";
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.dtpPaymentDate;
            this.layoutControlItem27.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem27.Name = "dtpPaymentDateitem";
            this.layoutControlItem27.Size = new System.Drawing.Size(399, 40);
            this.layoutControlItem27.Text = "PaymentDate";
            this.layoutControlItem27.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem27.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem27.Translate = "PaymentDate";
            // 
            // layoutControlGroup7
            // 
            this.layoutControlGroup7.Location = new System.Drawing.Point(296, 325);
            this.layoutControlGroup7.Name = "gbxInvoicingDetailsitem";
            this.layoutControlGroup7.Size = new System.Drawing.Size(423, 85);
            this.layoutControlGroup7.Text = "InvoicingDetails";
            this.layoutControlGroup7.Translate = "InvoicingDetails";
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.srtSuperiorProject;
            this.layoutControlItem21.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem21.Name = "jalsaRenSingleRelationTextBoxitem";
            this.layoutControlItem21.Size = new System.Drawing.Size(695, 40);
            this.layoutControlItem21.Text = "SuperiorProjectLabel";
            this.layoutControlItem21.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem21.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem21.Translate = "SuperiorProjectLabel";
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.Location = new System.Drawing.Point(0, 325);
            this.layoutControlGroup5.Name = "langGroupBox2item";
            this.layoutControlGroup5.Size = new System.Drawing.Size(732, 52);
            this.layoutControlGroup5.Text = "AdditionalInformation";
            this.layoutControlGroup5.Translate = "AdditionalInformation";
            // 
            // layoutControlItem29
            // 
            this.layoutControlItem29.Location = new System.Drawing.Point(0, 325);
            this.layoutControlItem29.Name = "layoutControlItem29";
            this.layoutControlItem29.Size = new System.Drawing.Size(984, 76);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.tbxHID;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 160);
            this.layoutControlItem11.Name = "tbxHIDitem";
            this.layoutControlItem11.Size = new System.Drawing.Size(255, 40);
            this.layoutControlItem11.Text = "ProjectNumber";
            this.layoutControlItem11.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem11.Translate = "ProjectNumber";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.cbxPaymentType;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 160);
            this.layoutControlItem9.Name = "cbxPaymentTypeitem";
            this.layoutControlItem9.Size = new System.Drawing.Size(255, 40);
            this.layoutControlItem9.Text = "PaymentType";
            this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem9.Translate = "PaymentType";
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.jalsaRenECBProjectOrigin;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 160);
            this.layoutControlItem10.Name = "jalsaRenECBProjectOriginitem";
            this.layoutControlItem10.Size = new System.Drawing.Size(255, 120);
            this.layoutControlItem10.Text = "ProjectOrigin";
            this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem10.Translate = "ProjectOrigin";
            // 
            // layoutControlItem31
            // 
            this.layoutControlItem31.Control = this.crbProfit;
            this.layoutControlItem31.Location = new System.Drawing.Point(0, 240);
            this.layoutControlItem31.Name = "layoutControlItem31";
            this.layoutControlItem31.Size = new System.Drawing.Size(191, 40);
            this.layoutControlItem31.Text = "Profit";
            this.layoutControlItem31.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem31.TextSize = new System.Drawing.Size(78, 13);
            this.layoutControlItem31.Translate = "Profit";
            // 
            // layoutControlItem30
            // 
            this.layoutControlItem30.Control = this.crbEstimatedProfit;
            this.layoutControlItem30.Location = new System.Drawing.Point(0, 240);
            this.layoutControlItem30.Name = "layoutControlItem30";
            this.layoutControlItem30.Size = new System.Drawing.Size(191, 40);
            this.layoutControlItem30.Text = "EstimatedProfit";
            this.layoutControlItem30.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem30.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem30.Translate = "EstimatedProfit";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.crbEstimatedPrice;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 200);
            this.layoutControlItem8.Name = "item1";
            this.layoutControlItem8.Size = new System.Drawing.Size(191, 80);
            this.layoutControlItem8.Text = "EstimatedPrice";
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem8.Translate = "EstimatedPrice";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.crbEstimatedOtherExpenses;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 160);
            this.layoutControlItem3.Name = "jalsaRenCurrencyBoxitem";
            this.layoutControlItem3.Size = new System.Drawing.Size(191, 120);
            this.layoutControlItem3.Text = "EstimatedOtherExpenses";
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem3.Translate = "EstimatedOtherExpenses";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.crbEstimatedPeopleExpenses;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem6.Name = "item0";
            this.layoutControlItem6.Size = new System.Drawing.Size(191, 160);
            this.layoutControlItem6.Text = "EstimatedPeopleExpenses";
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem6.Translate = "EstimatedPeopleExpenses";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.nbxEstimatedWorkHours;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItem2.Name = "nbxEstimatedWorkHoursitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(191, 200);
            this.layoutControlItem2.Text = "EstimatedWorkHours";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem2.Translate = "EstimatedWorkHours";
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.nbxTotalWorkHours;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItem14.Name = "nbxTotalWorkHoursitem";
            this.layoutControlItem14.Size = new System.Drawing.Size(191, 40);
            this.layoutControlItem14.Text = "TotalWorkHours";
            this.layoutControlItem14.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem14.TextSize = new System.Drawing.Size(78, 13);
            this.layoutControlItem14.Translate = "TotalWorkHours";
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.crbPeopleExpenses;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItem16.Name = "jalsaRenNBPeopleExpensesitem";
            this.layoutControlItem16.Size = new System.Drawing.Size(191, 40);
            this.layoutControlItem16.Text = "PeopleExpenses";
            this.layoutControlItem16.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem16.TextSize = new System.Drawing.Size(78, 13);
            this.layoutControlItem16.Translate = "PeopleExpenses";
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.crbOtherExpenses;
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItem18.Name = "item3";
            this.layoutControlItem18.Size = new System.Drawing.Size(191, 40);
            this.layoutControlItem18.Text = "OtherExpenses";
            this.layoutControlItem18.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem18.TextSize = new System.Drawing.Size(78, 13);
            this.layoutControlItem18.Translate = "OtherExpenses";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.layoutControlGroup4,
            this.layoutControlGroup9});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(940, 325);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5,
            this.layoutControlItem7});
            this.layoutControlGroup2.Location = new System.Drawing.Point(255, 0);
            this.layoutControlGroup2.Name = "gbxTimeFinanceAnalysisitem";
            this.layoutControlGroup2.Size = new System.Drawing.Size(215, 325);
            this.layoutControlGroup2.Text = "TimeFinanceAnalysis";
            this.layoutControlGroup2.Translate = "TimeFinanceAnalysis";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.dtpProjectStart;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.Name = "dtpProjectStartitem";
            this.layoutControlItem5.Size = new System.Drawing.Size(191, 40);
            this.layoutControlItem5.Text = "ProjectStart";
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(58, 13);
            this.layoutControlItem5.Translate = "ProjectStart";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.dtpProjectEnd;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 40);
            this.layoutControlItem7.Name = "dtpProjectEnditem";
            this.layoutControlItem7.Size = new System.Drawing.Size(191, 240);
            this.layoutControlItem7.Text = "ProjectEnd";
            this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(58, 13);
            this.layoutControlItem7.Translate = "ProjectEnd";
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem12,
            this.layoutControlItem23,
            this.layoutControlItem22,
            this.layoutControlItem13});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "gbxMainInformationitem";
            this.layoutControlGroup3.Size = new System.Drawing.Size(255, 325);
            this.layoutControlGroup3.Text = "MainInformation";
            this.layoutControlGroup3.Translate = "MainInformation";
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.txtProjectName;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem12.Name = "txtProjectNameitem";
            this.layoutControlItem12.Size = new System.Drawing.Size(231, 40);
            this.layoutControlItem12.Text = "ProjectName";
            this.layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(96, 13);
            this.layoutControlItem12.Translate = "ProjectName";
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.srtCustomer;
            this.layoutControlItem23.Location = new System.Drawing.Point(0, 40);
            this.layoutControlItem23.Name = "item5";
            this.layoutControlItem23.Size = new System.Drawing.Size(231, 40);
            this.layoutControlItem23.Text = "CustomerLabel";
            this.layoutControlItem23.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem23.TextSize = new System.Drawing.Size(96, 13);
            this.layoutControlItem23.Translate = "CustomerLabel";
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.srtContactPerson;
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItem22.Name = "item4";
            this.layoutControlItem22.Size = new System.Drawing.Size(231, 40);
            this.layoutControlItem22.Text = "ContactPersonLabel";
            this.layoutControlItem22.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem22.TextSize = new System.Drawing.Size(96, 13);
            this.layoutControlItem22.Translate = "ContactPersonLabel";
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.cboType;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem13.Name = "cboTypeitem";
            this.layoutControlItem13.Size = new System.Drawing.Size(231, 160);
            this.layoutControlItem13.Text = "Type";
            this.layoutControlItem13.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(96, 13);
            this.layoutControlItem13.Translate = "Type";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.jalsaRenNBEstimatedMargin;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 160);
            this.layoutControlItem4.Name = "jalsaRenNBEstimatedMarginitem";
            this.layoutControlItem4.Size = new System.Drawing.Size(231, 120);
            this.layoutControlItem4.Text = "EstimatedMargin";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(96, 13);
            this.layoutControlItem4.Translate = "EstimatedMargin";
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem15,
            this.layoutControlItem17,
            this.layoutControlItem20});
            this.layoutControlGroup4.Location = new System.Drawing.Point(470, 0);
            this.layoutControlGroup4.Name = "gbxCurrentStateitem";
            this.layoutControlGroup4.Size = new System.Drawing.Size(215, 325);
            this.layoutControlGroup4.Text = "CurrentState";
            this.layoutControlGroup4.Translate = "CurrentState";
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.crbPrice;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItem15.Name = "item2";
            this.layoutControlItem15.Size = new System.Drawing.Size(191, 200);
            this.layoutControlItem15.Text = "Price";
            this.layoutControlItem15.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem15.TextSize = new System.Drawing.Size(39, 13);
            this.layoutControlItem15.Translate = "Price";
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.dtpProjectRealEnd;
            this.layoutControlItem17.Location = new System.Drawing.Point(0, 40);
            this.layoutControlItem17.Name = "dtpProjectRealEnditem";
            this.layoutControlItem17.Size = new System.Drawing.Size(191, 40);
            this.layoutControlItem17.Text = "RealEnd";
            this.layoutControlItem17.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem17.TextSize = new System.Drawing.Size(39, 13);
            this.layoutControlItem17.Translate = "RealEnd";
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.nbxDelay;
            this.layoutControlItem20.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem20.Name = "nbxDelayitem";
            this.layoutControlItem20.Size = new System.Drawing.Size(191, 40);
            this.layoutControlItem20.Text = "Delay";
            this.layoutControlItem20.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem20.TextSize = new System.Drawing.Size(39, 13);
            this.layoutControlItem20.Translate = "Delay";
            // 
            // layoutControlGroup9
            // 
            this.layoutControlGroup9.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup9.Location = new System.Drawing.Point(685, 0);
            this.layoutControlGroup9.Name = "layoutControlGroup9";
            this.layoutControlGroup9.Size = new System.Drawing.Size(255, 325);
            this.layoutControlGroup9.Text = "Note";
            this.layoutControlGroup9.Translate = "Note";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.txtNote;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(231, 280);
            this.layoutControlItem1.Text = "Note";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.Translate = "Note";
            // 
            // ModernItemDetailContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.layoutControl);
            this.MinimumSize = new System.Drawing.Size(900, 325);
            this.Name = "ModernItemDetailContainer";
            this.Size = new System.Drawing.Size(940, 325);
            ((System.ComponentModel.ISupportInitialize)(this.nbxEstimatedWorkHours.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBEstimatedMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxHID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxTotalWorkHours.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBLicensesCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxPaymentMaturity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNextStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLastActivity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Checked for null in Dispose before it is released.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private jalsaRenRichEditWithToolBar txtNote;
        /// <summary>
        /// Every editor is added to this control's Controls, and Root is set to
        /// layoutControlGroup1.
        /// </summary>
        private ModernLayoutControl layoutControl;
        /// <summary>
        /// Binds picPicture but sits in HiddenItems, so the picture is not visible on the panel.
        /// </summary>
        private jalsaRen.Core.GUI.Layout.PictureLayoutControlItem lciPicture;
        /// <summary>
        /// Root group without borders or padding that holds the four visible column groups side by
        /// side.
        /// </summary>
        private PrintableLangLayoutControlGroup layoutControlGroup1;
        private PrintableLangLayoutControlGroup layoutControlGroup2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem4;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem5;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem6;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem7;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem8;
        private PrintableLangLayoutControlGroup layoutControlGroup3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem9;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem10;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem11;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem12;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem13;
        private PrintableLangLayoutControlGroup layoutControlGroup4;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem14;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem15;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem16;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem17;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem18;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem19;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem20;
        private PrintableLangLayoutControlGroup layoutControlGroup5;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem21;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem22;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem23;
        private PrintableLangLayoutControlGroup layoutControlGroup6;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem24;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem25;
        private PrintableLangLayoutControlGroup layoutControlGroup7;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem26;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem27;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem28;
        private PrintableLangLayoutControlGroup layoutControlGroup9;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem1;
        /// <summary>
        /// Custom-fields layout item with no Control assigned; it is placed in HiddenItems.
        /// </summary>
        private jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem29;
        /// <summary>
        /// Both date items, for last activity and next step, are in HiddenItems.
        /// </summary>
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciLastActivity;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem lciNextStep;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem30;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem31;
    }
}
