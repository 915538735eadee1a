using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.SmartControls;

namespace ObmeRex.Layout
{
	partial class ClassicItemDetailContainer
	{
		#region General

		private void InitializeComponent()
		{
            this.txtNote = new jalsaRen.Core.GUI.jalsaRenRichEdit();
            this.layoutControl = new jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl();
            this.lciPicture = new jalsaRen.Core.GUI.Layout.PictureLayoutControlItem();
            this.lciLastActivity = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciNextStep = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem19 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup1 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlGroup2 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem7 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem8 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem30 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup3 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem9 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem10 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem11 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem12 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem13 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup4 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem14 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem15 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem16 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem17 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem18 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem20 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem31 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup5 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem22 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem23 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem21 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup6 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem24 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem25 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup7 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem26 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem27 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem28 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup9 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.splitterItem2 = new jalsaRen.Core.GUI.SmartControls.NoteAndCustomFieldsSplitterItem();
            this.layoutControlItem29 = new jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem();
            ((System.ComponentModel.ISupportInitialize)(this.nbxEstimatedWorkHours.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBEstimatedMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpProjectStart.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpProjectStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpProjectEnd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpProjectEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxHID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxTotalWorkHours.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpProjectRealEnd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpProjectRealEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBLicensesCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpInvoiceDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpInvoiceDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpPaymentDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpPaymentDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxPaymentMaturity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deLastActivity.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deLastActivity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deNextStep.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deNextStep.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLastActivity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNextStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
            this.SuspendLayout();
            // 
            // nbxEstimatedWorkHours
            // 
            this.nbxEstimatedWorkHours.StyleController = this.layoutControl;
            // 
            // crbEstimatedOtherExpenses
            // 
            this.crbEstimatedOtherExpenses.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.crbEstimatedOtherExpenses.Appearance.Options.UseBackColor = true;
            // 
            // jalsaRenNBEstimatedMargin
            // 
            this.jalsaRenNBEstimatedMargin.StyleController = this.layoutControl;
            // 
            // dtpProjectStart
            // 
            this.dtpProjectStart.StyleController = this.layoutControl;
            // 
            // dtpProjectEnd
            // 
            this.dtpProjectEnd.StyleController = this.layoutControl;
            // 
            // cbxPaymentType
            // 
            this.cbxPaymentType.StyleController = this.layoutControl;
            // 
            // jalsaRenECBProjectOrigin
            // 
            this.jalsaRenECBProjectOrigin.StyleController = this.layoutControl;
            // 
            // tbxHID
            // 
            this.tbxHID.StyleController = this.layoutControl;
            // 
            // txtProjectName
            // 
            this.txtProjectName.StyleController = this.layoutControl;
            // 
            // cboType
            // 
            this.cboType.StyleController = this.layoutControl;
            // 
            // nbxTotalWorkHours
            // 
            this.nbxTotalWorkHours.StyleController = this.layoutControl;
            // 
            // dtpProjectRealEnd
            // 
            this.dtpProjectRealEnd.StyleController = this.layoutControl;
            // 
            // jalsaRenNBMargin
            // 
            this.jalsaRenNBMargin.StyleController = this.layoutControl;
            // 
            // nbxDelay
            // 
            this.nbxDelay.StyleController = this.layoutControl;
            // 
            // srtSuperiorProject
            // 
            this.srtSuperiorProject.StyleController = this.layoutControl;
            // 
            // srtContactPerson
            // 
            this.srtContactPerson.StyleController = this.layoutControl;
            // 
            // srtCustomer
            // 
            this.srtCustomer.StyleController = this.layoutControl;
            // 
            // jalsaRenNBLicensesCount
            // 
            this.jalsaRenNBLicensesCount.StyleController = this.layoutControl;
            // 
            // dtpInvoiceDate
            // 
            this.dtpInvoiceDate.StyleController = this.layoutControl;
            // 
            // dtpPaymentDate
            // 
            this.dtpPaymentDate.StyleController = this.layoutControl;
            // 
            // nbxPaymentMaturity
            // 
            this.nbxPaymentMaturity.StyleController = this.layoutControl;
            // 
            // deLastActivity
            // 
            this.deLastActivity.StyleController = this.layoutControl;
            // 
            // deNextStep
            // 
            this.deNextStep.StyleController = this.layoutControl;
            // 
            // picPicture
            // 
            this.picPicture.StyleController = this.layoutControl;
            // 
            // txtNote
            // 
            this.txtNote.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.txtNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNote.Field = "Note";
            this.txtNote.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.txtNote.Location = new System.Drawing.Point(14, 365);
            this.txtNote.MinimumSize = new System.Drawing.Size(60, 20);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(693, 22);
            this.txtNote.TabIndex = 35;
            this.txtNote.UseDeferredDataBindingNotifications = false;
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.deNextStep);
            this.layoutControl.Controls.Add(this.deLastActivity);
            this.layoutControl.Controls.Add(this.nbxEstimatedWorkHours);
            this.layoutControl.Controls.Add(this.crbEstimatedOtherExpenses);
            this.layoutControl.Controls.Add(this.jalsaRenNBEstimatedMargin);
            this.layoutControl.Controls.Add(this.dtpProjectStart);
            this.layoutControl.Controls.Add(this.crbEstimatedPeopleExpenses);
            this.layoutControl.Controls.Add(this.dtpProjectEnd);
            this.layoutControl.Controls.Add(this.crbEstimatedPrice);
            this.layoutControl.Controls.Add(this.cbxPaymentType);
            this.layoutControl.Controls.Add(this.jalsaRenECBProjectOrigin);
            this.layoutControl.Controls.Add(this.tbxHID);
            this.layoutControl.Controls.Add(this.txtProjectName);
            this.layoutControl.Controls.Add(this.cboType);
            this.layoutControl.Controls.Add(this.nbxTotalWorkHours);
            this.layoutControl.Controls.Add(this.crbPrice);
            this.layoutControl.Controls.Add(this.crbPeopleExpenses);
            this.layoutControl.Controls.Add(this.dtpProjectRealEnd);
            this.layoutControl.Controls.Add(this.crbOtherExpenses);
            this.layoutControl.Controls.Add(this.jalsaRenNBMargin);
            this.layoutControl.Controls.Add(this.nbxDelay);
            this.layoutControl.Controls.Add(this.srtSuperiorProject);
            this.layoutControl.Controls.Add(this.srtContactPerson);
            this.layoutControl.Controls.Add(this.srtCustomer);
            this.layoutControl.Controls.Add(this.crbLicensePrice);
            this.layoutControl.Controls.Add(this.jalsaRenNBLicensesCount);
            this.layoutControl.Controls.Add(this.dtpInvoiceDate);
            this.layoutControl.Controls.Add(this.dtpPaymentDate);
            this.layoutControl.Controls.Add(this.nbxPaymentMaturity);
            this.layoutControl.Controls.Add(this.txtNote);
            this.layoutControl.Controls.Add(this.crbEstimatedProfit);
            this.layoutControl.Controls.Add(this.crbProfit);
            this.layoutControl.Controls.Add(this.picPicture);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPicture,
            this.lciLastActivity,
            this.lciNextStep,
            this.layoutControlItem4,
            this.layoutControlItem19});
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(984, 401);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Controls.SetChildIndex(this.picPicture, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbProfit, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbEstimatedProfit, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtNote, 0);
            this.layoutControl.Controls.SetChildIndex(this.nbxPaymentMaturity, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpPaymentDate, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpInvoiceDate, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenNBLicensesCount, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbLicensePrice, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtCustomer, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtContactPerson, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtSuperiorProject, 0);
            this.layoutControl.Controls.SetChildIndex(this.nbxDelay, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenNBMargin, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbOtherExpenses, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpProjectRealEnd, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbPeopleExpenses, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbPrice, 0);
            this.layoutControl.Controls.SetChildIndex(this.nbxTotalWorkHours, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboType, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtProjectName, 0);
            this.layoutControl.Controls.SetChildIndex(this.tbxHID, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenECBProjectOrigin, 0);
            this.layoutControl.Controls.SetChildIndex(this.cbxPaymentType, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbEstimatedPrice, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpProjectEnd, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbEstimatedPeopleExpenses, 0);
            this.layoutControl.Controls.SetChildIndex(this.dtpProjectStart, 0);
            this.layoutControl.Controls.SetChildIndex(this.jalsaRenNBEstimatedMargin, 0);
            this.layoutControl.Controls.SetChildIndex(this.crbEstimatedOtherExpenses, 0);
            this.layoutControl.Controls.SetChildIndex(this.nbxEstimatedWorkHours, 0);
            this.layoutControl.Controls.SetChildIndex(this.deLastActivity, 0);
            this.layoutControl.Controls.SetChildIndex(this.deNextStep, 0);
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
            // lciLastActivity
            // 
            this.lciLastActivity.Control = this.deLastActivity;
            this.lciLastActivity.Location = new System.Drawing.Point(0, 120);
            this.lciLastActivity.Name = "lciLastActivity";
            this.lciLastActivity.Size = new System.Drawing.Size(288, 24);
            this.lciLastActivity.Text = "LastActivity";
            this.lciLastActivity.TextSize = new System.Drawing.Size(50, 20);
            this.lciLastActivity.Translate = "LastActivity";
            // 
            // lciNextStep
            // 
            this.lciNextStep.Control = this.deNextStep;
            this.lciNextStep.Location = new System.Drawing.Point(0, 120);
            this.lciNextStep.Name = "lciNextStep";
            this.lciNextStep.Size = new System.Drawing.Size(288, 24);
            this.lciNextStep.Text = "NextStep";
            this.lciNextStep.TextSize = new System.Drawing.Size(50, 20);
            this.lciNextStep.Translate = "NextStep";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.jalsaRenNBEstimatedMargin;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 144);
            this.layoutControlItem4.Name = "jalsaRenNBEstimatedMarginitem";
            this.layoutControlItem4.Size = new System.Drawing.Size(294, 24);
            this.layoutControlItem4.Text = "EstimatedMargin";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem4.Translate = "EstimatedMargin";
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.jalsaRenNBMargin;
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 144);
            this.layoutControlItem19.Name = "jalsaRenNBMarginitem";
            this.layoutControlItem19.Size = new System.Drawing.Size(313, 24);
            this.layoutControlItem19.Text = "Margin";
            this.layoutControlItem19.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem19.TextSize = new System.Drawing.Size(99, 13);
            this.layoutControlItem19.Translate = "Margin";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.layoutControlGroup4,
            this.layoutControlGroup5,
            this.layoutControlGroup6,
            this.layoutControlGroup7,
            this.layoutControlGroup9,
            this.splitterItem2,
            this.layoutControlItem29});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(984, 401);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem30});
            this.layoutControlGroup2.Location = new System.Drawing.Point(317, 0);
            this.layoutControlGroup2.Name = "gbxTimeFinanceAnalysisitem";
            this.layoutControlGroup2.Size = new System.Drawing.Size(324, 213);
            this.layoutControlGroup2.Text = "TimeFinanceAnalysis";
            this.layoutControlGroup2.Translate = "TimeFinanceAnalysis";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.nbxEstimatedWorkHours;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem2.Name = "nbxEstimatedWorkHoursitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(300, 24);
            this.layoutControlItem2.Text = "EstimatedWorkHours";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem2.Translate = "EstimatedWorkHours";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.crbEstimatedOtherExpenses;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItem3.Name = "jalsaRenCurrencyBoxitem";
            this.layoutControlItem3.Size = new System.Drawing.Size(300, 24);
            this.layoutControlItem3.Text = "EstimatedOtherExpenses";
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem3.Translate = "EstimatedOtherExpenses";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.dtpProjectStart;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.Name = "dtpProjectStartitem";
            this.layoutControlItem5.Size = new System.Drawing.Size(300, 24);
            this.layoutControlItem5.Text = "ProjectStart";
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem5.Translate = "ProjectStart";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.crbEstimatedPeopleExpenses;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem6.Name = "item0";
            this.layoutControlItem6.Size = new System.Drawing.Size(300, 24);
            this.layoutControlItem6.Text = "EstimatedPeopleExpenses";
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem6.Translate = "EstimatedPeopleExpenses";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.dtpProjectEnd;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem7.Name = "dtpProjectEnditem";
            this.layoutControlItem7.Size = new System.Drawing.Size(300, 24);
            this.layoutControlItem7.Text = "ProjectEnd";
            this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem7.Translate = "ProjectEnd";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.crbEstimatedPrice;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem8.Name = "item1";
            this.layoutControlItem8.Size = new System.Drawing.Size(300, 24);
            this.layoutControlItem8.Text = "EstimatedPrice";
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem8.Translate = "EstimatedPrice";
            // 
            // layoutControlItem30
            // 
            this.layoutControlItem30.Control = this.crbEstimatedProfit;
            this.layoutControlItem30.Location = new System.Drawing.Point(0, 144);
            this.layoutControlItem30.Name = "layoutControlItem30";
            this.layoutControlItem30.Size = new System.Drawing.Size(300, 24);
            this.layoutControlItem30.Text = "EstimatedProfit";
            this.layoutControlItem30.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem30.Translate = "EstimatedProfit";
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem12,
            this.layoutControlItem13});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "gbxMainInformationitem";
            this.layoutControlGroup3.Size = new System.Drawing.Size(317, 213);
            this.layoutControlGroup3.Text = "MainInformation";
            this.layoutControlGroup3.Translate = "MainInformation";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.cbxPaymentType;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem9.Name = "cbxPaymentTypeitem";
            this.layoutControlItem9.Size = new System.Drawing.Size(293, 24);
            this.layoutControlItem9.Text = "PaymentType";
            this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(71, 13);
            this.layoutControlItem9.Translate = "PaymentType";
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.jalsaRenECBProjectOrigin;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItem10.Name = "jalsaRenECBProjectOriginitem";
            this.layoutControlItem10.Size = new System.Drawing.Size(293, 72);
            this.layoutControlItem10.Text = "ProjectOrigin";
            this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(71, 13);
            this.layoutControlItem10.Translate = "ProjectOrigin";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.tbxHID;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem11.Name = "tbxHIDitem";
            this.layoutControlItem11.Size = new System.Drawing.Size(293, 24);
            this.layoutControlItem11.Text = "ProjectNumber";
            this.layoutControlItem11.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(71, 13);
            this.layoutControlItem11.Translate = "ProjectNumber";
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.txtProjectName;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem12.Name = "txtProjectNameitem";
            this.layoutControlItem12.Size = new System.Drawing.Size(293, 24);
            this.layoutControlItem12.Text = "ProjectName";
            this.layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(71, 13);
            this.layoutControlItem12.Translate = "ProjectName";
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.cboType;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem13.Name = "cboTypeitem";
            this.layoutControlItem13.Size = new System.Drawing.Size(293, 24);
            this.layoutControlItem13.Text = "Type";
            this.layoutControlItem13.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(71, 13);
            this.layoutControlItem13.Translate = "Type";
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItem17,
            this.layoutControlItem18,
            this.layoutControlItem20,
            this.layoutControlItem31});
            this.layoutControlGroup4.Location = new System.Drawing.Point(641, 0);
            this.layoutControlGroup4.Name = "gbxCurrentStateitem";
            this.layoutControlGroup4.Size = new System.Drawing.Size(343, 213);
            this.layoutControlGroup4.Text = "CurrentState";
            this.layoutControlGroup4.Translate = "CurrentState";
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.nbxTotalWorkHours;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem14.Name = "nbxTotalWorkHoursitem";
            this.layoutControlItem14.Size = new System.Drawing.Size(319, 24);
            this.layoutControlItem14.Text = "TotalWorkHours";
            this.layoutControlItem14.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem14.TextSize = new System.Drawing.Size(78, 13);
            this.layoutControlItem14.Translate = "TotalWorkHours";
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.crbPrice;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem15.Name = "item2";
            this.layoutControlItem15.Size = new System.Drawing.Size(319, 24);
            this.layoutControlItem15.Text = "Price";
            this.layoutControlItem15.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem15.TextSize = new System.Drawing.Size(78, 13);
            this.layoutControlItem15.Translate = "Price";
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.crbPeopleExpenses;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem16.Name = "jalsaRenNBPeopleExpensesitem";
            this.layoutControlItem16.Size = new System.Drawing.Size(319, 24);
            this.layoutControlItem16.Text = "PeopleExpenses";
            this.layoutControlItem16.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem16.TextSize = new System.Drawing.Size(78, 13);
            this.layoutControlItem16.Translate = "PeopleExpenses";
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.dtpProjectRealEnd;
            this.layoutControlItem17.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem17.Name = "dtpProjectRealEnditem";
            this.layoutControlItem17.Size = new System.Drawing.Size(319, 24);
            this.layoutControlItem17.Text = "RealEnd";
            this.layoutControlItem17.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem17.TextSize = new System.Drawing.Size(78, 13);
            this.layoutControlItem17.Translate = "RealEnd";
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.crbOtherExpenses;
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItem18.Name = "item3";
            this.layoutControlItem18.Size = new System.Drawing.Size(319, 24);
            this.layoutControlItem18.Text = "OtherExpenses";
            this.layoutControlItem18.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem18.TextSize = new System.Drawing.Size(78, 13);
            this.layoutControlItem18.Translate = "OtherExpenses";
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.nbxDelay;
            this.layoutControlItem20.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem20.Name = "nbxDelayitem";
            this.layoutControlItem20.Size = new System.Drawing.Size(319, 24);
            this.layoutControlItem20.Text = "Delay";
            this.layoutControlItem20.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem20.TextSize = new System.Drawing.Size(78, 13);
            this.layoutControlItem20.Translate = "Delay";
            // 
            // layoutControlItem31
            // 
            this.layoutControlItem31.Control = this.crbProfit;
            this.layoutControlItem31.Location = new System.Drawing.Point(0, 144);
            this.layoutControlItem31.Name = "layoutControlItem31";
            this.layoutControlItem31.Size = new System.Drawing.Size(319, 24);
            this.layoutControlItem31.Text = "Profit";
            this.layoutControlItem31.TextSize = new System.Drawing.Size(78, 13);
            this.layoutControlItem31.Translate = "Profit";
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem22,
            this.layoutControlItem23,
            this.layoutControlItem21});
            this.layoutControlGroup5.Location = new System.Drawing.Point(0, 213);
            this.layoutControlGroup5.Name = "langGroupBox2item";
            this.layoutControlGroup5.Size = new System.Drawing.Size(317, 117);
            this.layoutControlGroup5.Text = "AdditionalInformation";
            this.layoutControlGroup5.Translate = "AdditionalInformation";
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.srtContactPerson;
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem22.Name = "item4";
            this.layoutControlItem22.Size = new System.Drawing.Size(293, 24);
            this.layoutControlItem22.Text = "ContactPersonLabel";
            this.layoutControlItem22.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem22.TextSize = new System.Drawing.Size(99, 13);
            this.layoutControlItem22.Translate = "ContactPersonLabel";
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.srtCustomer;
            this.layoutControlItem23.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem23.Name = "item5";
            this.layoutControlItem23.Size = new System.Drawing.Size(293, 24);
            this.layoutControlItem23.Text = "CustomerLabel";
            this.layoutControlItem23.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem23.TextSize = new System.Drawing.Size(99, 13);
            this.layoutControlItem23.Translate = "CustomerLabel";
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.srtSuperiorProject;
            this.layoutControlItem21.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem21.Name = "jalsaRenSingleRelationTextBoxitem";
            this.layoutControlItem21.Size = new System.Drawing.Size(293, 24);
            this.layoutControlItem21.Text = "SuperiorProjectLabel";
            this.layoutControlItem21.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem21.TextSize = new System.Drawing.Size(99, 13);
            this.layoutControlItem21.Translate = "SuperiorProjectLabel";
            // 
            // layoutControlGroup6
            // 
            this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem24,
            this.layoutControlItem25});
            this.layoutControlGroup6.Location = new System.Drawing.Point(641, 213);
            this.layoutControlGroup6.Name = "gbxProductitem";
            this.layoutControlGroup6.Size = new System.Drawing.Size(343, 117);
            this.layoutControlGroup6.Text = "Product";
            this.layoutControlGroup6.Translate = "Product";
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.crbLicensePrice;
            this.layoutControlItem24.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem24.Name = "item6";
            this.layoutControlItem24.Size = new System.Drawing.Size(319, 48);
            this.layoutControlItem24.Text = "LicensePrice";
            this.layoutControlItem24.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem24.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem24.Translate = "LicensePrice";
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.jalsaRenNBLicensesCount;
            this.layoutControlItem25.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem25.Name = "jalsaRenNBLicensesCountitem";
            this.layoutControlItem25.Size = new System.Drawing.Size(319, 24);
            this.layoutControlItem25.Text = "LicensesCount";
            this.layoutControlItem25.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem25.TextSize = new System.Drawing.Size(69, 13);
            this.layoutControlItem25.Translate = "LicensesCount";
            // 
            // layoutControlGroup7
            // 
            this.layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem26,
            this.layoutControlItem27,
            this.layoutControlItem28});
            this.layoutControlGroup7.Location = new System.Drawing.Point(317, 213);
            this.layoutControlGroup7.Name = "gbxInvoicingDetailsitem";
            this.layoutControlGroup7.Size = new System.Drawing.Size(324, 117);
            this.layoutControlGroup7.Text = "InvoicingDetails";
            this.layoutControlGroup7.Translate = "InvoicingDetails";
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.dtpInvoiceDate;
            this.layoutControlItem26.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem26.Name = "dtpInvoiceDateitem";
            this.layoutControlItem26.Size = new System.Drawing.Size(300, 24);
            this.layoutControlItem26.Text = "InvoiceDate";
            this.layoutControlItem26.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem26.TextSize = new System.Drawing.Size(82, 13);
            this.layoutControlItem26.Translate = "InvoiceDate";
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.dtpPaymentDate;
            this.layoutControlItem27.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem27.Name = "dtpPaymentDateitem";
            this.layoutControlItem27.Size = new System.Drawing.Size(300, 24);
            this.layoutControlItem27.Text = "PaymentDate";
            this.layoutControlItem27.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem27.TextSize = new System.Drawing.Size(82, 13);
            this.layoutControlItem27.Translate = "PaymentDate";
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.nbxPaymentMaturity;
            this.layoutControlItem28.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem28.Name = "nbxPaymentMaturityitem";
            this.layoutControlItem28.Size = new System.Drawing.Size(300, 24);
            this.layoutControlItem28.Text = "PaymentMaturity";
            this.layoutControlItem28.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem28.TextSize = new System.Drawing.Size(82, 13);
            this.layoutControlItem28.Translate = "PaymentMaturity";
            // 
            // layoutControlGroup9
            // 
            this.layoutControlGroup9.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup9.Location = new System.Drawing.Point(0, 330);
            this.layoutControlGroup9.Name = "layoutControlGroup9";
            this.layoutControlGroup9.Size = new System.Drawing.Size(721, 71);
            this.layoutControlGroup9.Text = "Note";
            this.layoutControlGroup9.Translate = "Note";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.txtNote;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(697, 26);
            this.layoutControlItem1.Text = "Note";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.Translate = "Note";
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.CustomFieldsLayoutControl = this.layoutControlItem29;
            this.splitterItem2.Inverted = true;
            this.splitterItem2.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem2.Location = new System.Drawing.Point(721, 330);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.NoteLayoutControlGroup = this.layoutControlGroup9;
            this.splitterItem2.RegistryName = "jalsaRenCustomFieldsControl";
            this.splitterItem2.Size = new System.Drawing.Size(10, 71);
            // 
            // layoutControlItem29
            // 
            this.layoutControlItem29.Location = new System.Drawing.Point(731, 330);
            this.layoutControlItem29.Name = "layoutControlItem29";
            this.layoutControlItem29.Size = new System.Drawing.Size(253, 71);
            // 
            // ClassicItemDetailContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.layoutControl);
            this.Name = "ClassicItemDetailContainer";
            this.Size = new System.Drawing.Size(984, 401);
            ((System.ComponentModel.ISupportInitialize)(this.nbxEstimatedWorkHours.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBEstimatedMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpProjectStart.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpProjectStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpProjectEnd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpProjectEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbxHID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxTotalWorkHours.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpProjectRealEnd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpProjectRealEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenNBLicensesCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpInvoiceDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpInvoiceDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpPaymentDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpPaymentDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbxPaymentMaturity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deLastActivity.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deLastActivity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deNextStep.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deNextStep.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLastActivity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNextStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
            this.ResumeLayout(false);
        }

		#endregion

        #region Private Fields

        private jalsaRenOutlookFormLayoutControl layoutControl;
        private PictureLayoutControlItem lciPicture;
        private PrintableLangLayoutControlGroup layoutControlGroup1;
        private PrintableLangLayoutControlGroup layoutControlGroup2;
        private LangLayoutControlItem layoutControlItem2;
        private LangLayoutControlItem layoutControlItem3;
        private LangLayoutControlItem layoutControlItem4;
        private LangLayoutControlItem layoutControlItem5;
        private LangLayoutControlItem layoutControlItem6;
        private LangLayoutControlItem layoutControlItem7;
        private LangLayoutControlItem layoutControlItem8;
        private PrintableLangLayoutControlGroup layoutControlGroup3;
        private LangLayoutControlItem layoutControlItem9;
        private LangLayoutControlItem layoutControlItem10;
        private LangLayoutControlItem layoutControlItem11;
        private LangLayoutControlItem layoutControlItem12;
        private LangLayoutControlItem layoutControlItem13;
        private PrintableLangLayoutControlGroup layoutControlGroup4;
        private LangLayoutControlItem layoutControlItem14;
        private LangLayoutControlItem layoutControlItem15;
        private LangLayoutControlItem layoutControlItem16;
        private LangLayoutControlItem layoutControlItem17;
        private LangLayoutControlItem layoutControlItem18;
        private LangLayoutControlItem layoutControlItem19;
        private LangLayoutControlItem layoutControlItem20;
        private PrintableLangLayoutControlGroup layoutControlGroup5;
        private LangLayoutControlItem layoutControlItem21;
        private LangLayoutControlItem layoutControlItem22;
        private LangLayoutControlItem layoutControlItem23;
        private PrintableLangLayoutControlGroup layoutControlGroup6;
        private LangLayoutControlItem layoutControlItem24;
        private LangLayoutControlItem layoutControlItem25;
        private PrintableLangLayoutControlGroup layoutControlGroup7;
        private LangLayoutControlItem layoutControlItem26;
        private LangLayoutControlItem layoutControlItem27;
        private LangLayoutControlItem layoutControlItem28;
        private PrintableLangLayoutControlGroup layoutControlGroup9;
        private LangLayoutControlItem layoutControlItem1;
        private NoteAndCustomFieldsSplitterItem splitterItem2;
        private jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem29;
        private LangLayoutControlItem lciLastActivity;
        private LangLayoutControlItem lciNextStep;
        private LangLayoutControlItem layoutControlItem30;
        private LangLayoutControlItem layoutControlItem31;

        #endregion

    }
}
