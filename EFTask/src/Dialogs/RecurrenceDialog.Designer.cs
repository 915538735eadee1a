using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.OutlookAccess;
using EFTask.Controls;
using DayOfWeek = System.DayOfWeek;
using RadioButton=EFTask.Controls.RadioButton;

namespace EFTask.Dialogs
{
	public partial class RecurrenceDialog : jalsaRenDialog
	{
		/// <summary>
		/// Layout items tagged "0" to "3" belong to the Daily, Weekly, Monthly or Yearly radio with
		/// the same Tag.
		/// </summary>
		private void InitializeComponent()
		{
			this.LayoutControl = new DevExpress.XtraLayout.LayoutControl();
			this.chbDaily = new EFTask.Controls.RadioButton();
			this.dtePatternStartDate = new DevExpress.XtraEditors.DateEdit();
			this.dtePatternEndDate = new DevExpress.XtraEditors.DateEdit();
			this.chbNoEndDate = new EFTask.Controls.RadioButton();
			this.chbEndAfter = new EFTask.Controls.RadioButton();
			this.layoutControlItem9 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.spnOcurrences = new EFTask.Controls.IntegerSpinEdit();
			this.chbEndBy = new EFTask.Controls.RadioButton();
			this.layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.chbWeekly = new EFTask.Controls.RadioButton();
			this.chbMonthly = new EFTask.Controls.RadioButton();
			this.chbYearly = new EFTask.Controls.RadioButton();
			this.chbRecurEveryWeek = new EFTask.Controls.RadioButton();
			this.layoutControlItem31 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.spnWeeksInterval = new EFTask.Controls.IntegerSpinEdit();
			this.layoutControlItem16 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.chbMonday = new EFTask.Controls.DayOfWeekCheckBox();
			this.layoutControlItem17 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.chbTuesday = new EFTask.Controls.DayOfWeekCheckBox();
			this.layoutControlItem18 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.chbWednesday = new EFTask.Controls.DayOfWeekCheckBox();
			this.layoutControlItem19 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.chbThursday = new EFTask.Controls.DayOfWeekCheckBox();
			this.layoutControlItem20 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.chbFriday = new EFTask.Controls.DayOfWeekCheckBox();
			this.layoutControlItem21 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.chbSaturday = new EFTask.Controls.DayOfWeekCheckBox();
			this.layoutControlItem23 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.chbSunday = new EFTask.Controls.DayOfWeekCheckBox();
			this.chbRegenerateTaskWeekly = new EFTask.Controls.RadioButton();
			this.layoutControlItem25 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.spnWeeksAfterCompleted = new EFTask.Controls.IntegerSpinEdit();
			this.spnDaysInterval = new EFTask.Controls.IntegerSpinEdit();
			this.chbRecurEveryDay = new EFTask.Controls.RadioButton();
			this.layoutControlItem26 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.chbRecurEveryWeekday = new EFTask.Controls.RadioButton();
			this.chbRegenerateNewTaskDaily = new EFTask.Controls.RadioButton();
			this.layoutControlItem30 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.spnDaysAfterCompleted = new EFTask.Controls.IntegerSpinEdit();
			this.spnDays2 = new EFTask.Controls.IntegerSpinEdit();
			this.chbRecurEveryMonth = new EFTask.Controls.RadioButton();
			this.layoutControlItem15 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem33 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.spnMonths = new EFTask.Controls.IntegerSpinEdit();
			this.chbRecurEveryDayOfMonth = new EFTask.Controls.RadioButton();
			this.layoutControlItem36 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.cboInstance = new EFTask.Controls.AutoWidthLookUpEdit();
			this.layoutControlItem37 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.cboDayOfWeek = new EFTask.Controls.AutoWidthLookUpEdit();
			this.layoutControlItem38 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.spnMonths2 = new EFTask.Controls.IntegerSpinEdit();
			this.chbRegenerateNewTaskMonthly = new EFTask.Controls.RadioButton();
			this.layoutControlItem39 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.spnMonthsAfterCompleted = new EFTask.Controls.IntegerSpinEdit();
			this.chbRecurEveryYear = new EFTask.Controls.RadioButton();
			this.layoutControlItem43 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.spnDays3 = new EFTask.Controls.IntegerSpinEdit();
			this.layoutControlItem44 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.cboMonthOfTheYear = new EFTask.Controls.AutoWidthLookUpEdit();
			this.chbRecurEveryMonthOfYear = new EFTask.Controls.RadioButton();
			this.layoutControlItem45 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.cboInstance2 = new EFTask.Controls.AutoWidthLookUpEdit();
			this.layoutControlItem46 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.cboDayOfWeek2 = new EFTask.Controls.AutoWidthLookUpEdit();
			this.layoutControlItem47 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.cboMonthOfTheYear2 = new EFTask.Controls.AutoWidthLookUpEdit();
			this.chbRegenerateNewTaskYearly = new EFTask.Controls.RadioButton();
			this.layoutControlItem48 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.spnYearsAfterCompleted = new EFTask.Controls.IntegerSpinEdit();
			this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlGroup2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup();
			this.checkEdit1item = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem11 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem12 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem13 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
			this.layoutControlItem24 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem6 = new RecurrenceDialog.AlwaysVisibleEmptySpaceItem();
			this.emptySpaceItem7 = new RecurrenceDialog.AlwaysVisibleEmptySpaceItem();
			this.layoutControlItem27 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem28 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem29 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem14 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem32 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem34 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem35 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem13 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem40 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem12 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem41 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem42 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem15 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem14 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem18 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem19 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup();
			this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem7 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem8 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem20 = new RecurrenceDialog.AlwaysVisibleEmptySpaceItem();
			this.layoutControlItem22 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.btnCancel = new jalsaRen.Core.GUI.Common.Lang.LangButton();
			this.btnOk = new jalsaRen.Core.GUI.Common.Lang.LangButton();
			this.btnRemoveRecurrence = new jalsaRen.Core.GUI.Common.Lang.LangButton();
			this.layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.layoutControlItem10 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.emptySpaceItem21 = new RecurrenceDialog.AlwaysVisibleEmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).BeginInit();
			this.LayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chbDaily.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtePatternStartDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtePatternStartDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtePatternEndDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtePatternEndDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbNoEndDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbEndAfter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnOcurrences.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbEndBy.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbWeekly.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbMonthly.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbYearly.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryWeek.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnWeeksInterval.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbMonday.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbTuesday.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbWednesday.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbThursday.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbFriday.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbSaturday.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbSunday.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRegenerateTaskWeekly.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnWeeksAfterCompleted.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnDaysInterval.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryDay.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryWeekday.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRegenerateNewTaskDaily.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnDaysAfterCompleted.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnDays2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryMonth.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnMonths.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryDayOfMonth.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboInstance.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboDayOfWeek.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnMonths2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRegenerateNewTaskMonthly.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnMonthsAfterCompleted.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryYear.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem43)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnDays3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem44)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboMonthOfTheYear.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryMonthOfYear.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem45)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboInstance2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem46)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboDayOfWeek2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem47)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboMonthOfTheYear2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRegenerateNewTaskYearly.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem48)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnYearsAfterCompleted.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1item)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).BeginInit();
			this.SuspendLayout();
			// 
			// LayoutControl
			// 
			this.LayoutControl.AllowCustomization = false;
			this.LayoutControl.AutoScroll = false;
			this.LayoutControl.AutoSize = true;
			this.LayoutControl.Controls.Add(this.chbDaily);
			this.LayoutControl.Controls.Add(this.dtePatternStartDate);
			this.LayoutControl.Controls.Add(this.dtePatternEndDate);
			this.LayoutControl.Controls.Add(this.chbNoEndDate);
			this.LayoutControl.Controls.Add(this.chbEndAfter);
			this.LayoutControl.Controls.Add(this.chbEndBy);
			this.LayoutControl.Controls.Add(this.spnOcurrences);
			this.LayoutControl.Controls.Add(this.chbWeekly);
			this.LayoutControl.Controls.Add(this.chbMonthly);
			this.LayoutControl.Controls.Add(this.chbYearly);
			this.LayoutControl.Controls.Add(this.chbRecurEveryWeek);
			this.LayoutControl.Controls.Add(this.chbMonday);
			this.LayoutControl.Controls.Add(this.chbTuesday);
			this.LayoutControl.Controls.Add(this.chbWednesday);
			this.LayoutControl.Controls.Add(this.chbThursday);
			this.LayoutControl.Controls.Add(this.chbFriday);
			this.LayoutControl.Controls.Add(this.chbSaturday);
			this.LayoutControl.Controls.Add(this.chbSunday);
			this.LayoutControl.Controls.Add(this.chbRegenerateTaskWeekly);
			this.LayoutControl.Controls.Add(this.spnWeeksAfterCompleted);
			this.LayoutControl.Controls.Add(this.spnDaysInterval);
			this.LayoutControl.Controls.Add(this.chbRecurEveryDay);
			this.LayoutControl.Controls.Add(this.chbRecurEveryWeekday);
			this.LayoutControl.Controls.Add(this.chbRegenerateNewTaskDaily);
			this.LayoutControl.Controls.Add(this.spnDaysAfterCompleted);
			this.LayoutControl.Controls.Add(this.spnWeeksInterval);
			this.LayoutControl.Controls.Add(this.spnDays2);
			this.LayoutControl.Controls.Add(this.chbRecurEveryMonth);
			this.LayoutControl.Controls.Add(this.spnMonths);
			this.LayoutControl.Controls.Add(this.chbRecurEveryDayOfMonth);
			this.LayoutControl.Controls.Add(this.chbRegenerateNewTaskMonthly);
			this.LayoutControl.Controls.Add(this.cboInstance);
			this.LayoutControl.Controls.Add(this.cboDayOfWeek);
			this.LayoutControl.Controls.Add(this.spnMonths2);
			this.LayoutControl.Controls.Add(this.spnMonthsAfterCompleted);
			this.LayoutControl.Controls.Add(this.chbRecurEveryYear);
			this.LayoutControl.Controls.Add(this.chbRecurEveryMonthOfYear);
			this.LayoutControl.Controls.Add(this.chbRegenerateNewTaskYearly);
			this.LayoutControl.Controls.Add(this.spnDays3);
			this.LayoutControl.Controls.Add(this.cboMonthOfTheYear);
			this.LayoutControl.Controls.Add(this.cboInstance2);
			this.LayoutControl.Controls.Add(this.cboDayOfWeek2);
			this.LayoutControl.Controls.Add(this.cboMonthOfTheYear2);
			this.LayoutControl.Controls.Add(this.spnYearsAfterCompleted);
			this.LayoutControl.Location = new System.Drawing.Point(0, 0);
			this.LayoutControl.Name = "LayoutControl";
			this.LayoutControl.Root = this.Root;
			this.LayoutControl.Size = new System.Drawing.Size(509, 536);
			this.LayoutControl.TabIndex = 1;
			// 
			// chbDaily
			// 
			this.chbDaily.AutoSizeInLayoutControl = true;
			this.chbDaily.DependentLayoutItems = null;
			this.chbDaily.Location = new System.Drawing.Point(24, 46);
			this.chbDaily.Name = "chbDaily";
			this.chbDaily.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbDaily.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbDaily.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbDaily.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbDaily.Properties.Caption = "Daily";
			this.chbDaily.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbDaily.Properties.RadioGroupIndex = 0;
			this.chbDaily.Size = new System.Drawing.Size(46, 20);
			this.chbDaily.StyleController = this.LayoutControl;
			this.chbDaily.TabIndex = 0;
			this.chbDaily.TabStop = false;
			this.chbDaily.Tag = "0";
			this.chbDaily.Translate = "Daily";
			this.chbDaily.CheckedChanged += new System.EventHandler(this.OnRecurrenceTypeChanged);
			// 
			// dtePatternStartDate
			// 
			this.dtePatternStartDate.EditValue = null;
			this.dtePatternStartDate.Location = new System.Drawing.Point(51, 428);
			this.dtePatternStartDate.MaximumSize = new System.Drawing.Size(120, 0);
			this.dtePatternStartDate.Name = "dtePatternStartDate";
			this.dtePatternStartDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dtePatternStartDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dtePatternStartDate.Size = new System.Drawing.Size(120, 20);
			this.dtePatternStartDate.StyleController = this.LayoutControl;
			this.dtePatternStartDate.TabIndex = 4;
			this.dtePatternStartDate.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// dtePatternEndDate
			// 
			this.dtePatternEndDate.EditValue = null;
			this.dtePatternEndDate.Enabled = false;
			this.dtePatternEndDate.Location = new System.Drawing.Point(268, 429);
			this.dtePatternEndDate.MaximumSize = new System.Drawing.Size(120, 0);
			this.dtePatternEndDate.Name = "dtePatternEndDate";
			this.dtePatternEndDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dtePatternEndDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dtePatternEndDate.Size = new System.Drawing.Size(120, 20);
			this.dtePatternEndDate.StyleController = this.LayoutControl;
			this.dtePatternEndDate.TabIndex = 5;
			this.dtePatternEndDate.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// chbNoEndDate
			// 
			this.chbNoEndDate.AutoSizeInLayoutControl = true;
			this.chbNoEndDate.DependentLayoutItems = null;
			this.chbNoEndDate.EditValue = true;
			this.chbNoEndDate.Location = new System.Drawing.Point(187, 481);
			this.chbNoEndDate.Name = "chbNoEndDate";
			this.chbNoEndDate.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbNoEndDate.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbNoEndDate.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbNoEndDate.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbNoEndDate.Properties.Caption = "NoEndDate";
			this.chbNoEndDate.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbNoEndDate.Properties.RadioGroupIndex = 2;
			this.chbNoEndDate.Size = new System.Drawing.Size(77, 20);
			this.chbNoEndDate.StyleController = this.LayoutControl;
			this.chbNoEndDate.TabIndex = 6;
			this.chbNoEndDate.Translate = "NoEndDate";
			// 
			// chbEndAfter
			// 
			this.chbEndAfter.AutoSizeInLayoutControl = true;
			this.chbEndAfter.DependentLayoutItems = new DevExpress.XtraLayout.LayoutControlItem[] {
        this.layoutControlItem9};
			this.chbEndAfter.Location = new System.Drawing.Point(187, 455);
			this.chbEndAfter.Name = "chbEndAfter";
			this.chbEndAfter.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbEndAfter.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbEndAfter.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbEndAfter.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbEndAfter.Properties.Caption = "EndAfter";
			this.chbEndAfter.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbEndAfter.Properties.RadioGroupIndex = 2;
			this.chbEndAfter.Size = new System.Drawing.Size(66, 20);
			this.chbEndAfter.StyleController = this.LayoutControl;
			this.chbEndAfter.TabIndex = 7;
			this.chbEndAfter.TabStop = false;
			this.chbEndAfter.Translate = "EndAfter";
			// 
			// layoutControlItem9
			// 
			this.layoutControlItem9.Control = this.spnOcurrences;
			this.layoutControlItem9.Enabled = false;
			this.layoutControlItem9.Location = new System.Drawing.Point(244, 26);
			this.layoutControlItem9.Name = "layoutControlItem9";
			this.layoutControlItem9.Size = new System.Drawing.Size(113, 26);
			this.layoutControlItem9.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem9.Text = "Occurences";
			this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Right;
			this.layoutControlItem9.TextSize = new System.Drawing.Size(56, 13);
			this.layoutControlItem9.Translate = "Occurences";
			// 
			// spnOcurrences
			// 
			this.spnOcurrences.Enabled = false;
			this.spnOcurrences.Location = new System.Drawing.Point(268, 455);
			this.spnOcurrences.Name = "spnOcurrences";
			this.spnOcurrences.Size = new System.Drawing.Size(50, 20);
			this.spnOcurrences.StyleController = this.LayoutControl;
			this.spnOcurrences.TabIndex = 9;
			this.spnOcurrences.Value = 10;
			this.spnOcurrences.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// chbEndBy
			// 
			this.chbEndBy.AutoSizeInLayoutControl = true;
			this.chbEndBy.DependentLayoutItems = new DevExpress.XtraLayout.LayoutControlItem[] {
        this.layoutControlItem4};
			this.chbEndBy.Location = new System.Drawing.Point(187, 429);
			this.chbEndBy.Name = "chbEndBy";
			this.chbEndBy.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbEndBy.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbEndBy.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbEndBy.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbEndBy.Properties.Caption = "EndBy";
			this.chbEndBy.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbEndBy.Properties.RadioGroupIndex = 2;
			this.chbEndBy.Size = new System.Drawing.Size(53, 20);
			this.chbEndBy.StyleController = this.LayoutControl;
			this.chbEndBy.TabIndex = 8;
			this.chbEndBy.TabStop = false;
			this.chbEndBy.Translate = "EndBy";
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.dtePatternEndDate;
			this.layoutControlItem4.Location = new System.Drawing.Point(244, 0);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(221, 26);
			this.layoutControlItem4.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem4.Text = "layoutControlItem4";
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// chbWeekly
			// 
			this.chbWeekly.AutoSizeInLayoutControl = true;
			this.chbWeekly.DependentLayoutItems = null;
			this.chbWeekly.Location = new System.Drawing.Point(24, 72);
			this.chbWeekly.Name = "chbWeekly";
			this.chbWeekly.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbWeekly.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbWeekly.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbWeekly.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbWeekly.Properties.Caption = "Weekly";
			this.chbWeekly.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbWeekly.Properties.RadioGroupIndex = 0;
			this.chbWeekly.Size = new System.Drawing.Size(58, 20);
			this.chbWeekly.StyleController = this.LayoutControl;
			this.chbWeekly.TabIndex = 10;
			this.chbWeekly.TabStop = false;
			this.chbWeekly.Tag = "1";
			this.chbWeekly.Translate = "Weekly";
			this.chbWeekly.CheckedChanged += new System.EventHandler(this.OnRecurrenceTypeChanged);
			// 
			// chbMonthly
			// 
			this.chbMonthly.AutoSizeInLayoutControl = true;
			this.chbMonthly.DependentLayoutItems = null;
			this.chbMonthly.Location = new System.Drawing.Point(24, 98);
			this.chbMonthly.Name = "chbMonthly";
			this.chbMonthly.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbMonthly.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbMonthly.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbMonthly.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbMonthly.Properties.Caption = "Monthly";
			this.chbMonthly.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbMonthly.Properties.RadioGroupIndex = 0;
			this.chbMonthly.Size = new System.Drawing.Size(61, 20);
			this.chbMonthly.StyleController = this.LayoutControl;
			this.chbMonthly.TabIndex = 11;
			this.chbMonthly.TabStop = false;
			this.chbMonthly.Tag = "2";
			this.chbMonthly.Translate = "Monthly";
			this.chbMonthly.CheckedChanged += new System.EventHandler(this.OnRecurrenceTypeChanged);
			// 
			// chbYearly
			// 
			this.chbYearly.AutoSizeInLayoutControl = true;
			this.chbYearly.DependentLayoutItems = null;
			this.chbYearly.Location = new System.Drawing.Point(24, 124);
			this.chbYearly.Name = "chbYearly";
			this.chbYearly.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbYearly.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbYearly.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbYearly.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbYearly.Properties.Caption = "Yearly";
			this.chbYearly.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbYearly.Properties.RadioGroupIndex = 0;
			this.chbYearly.Size = new System.Drawing.Size(53, 20);
			this.chbYearly.StyleController = this.LayoutControl;
			this.chbYearly.TabIndex = 12;
			this.chbYearly.TabStop = false;
			this.chbYearly.Tag = "3";
			this.chbYearly.Translate = "Yearly";
			this.chbYearly.CheckedChanged += new System.EventHandler(this.OnRecurrenceTypeChanged);
			// 
			// chbRecurEveryWeek
			// 
			this.chbRecurEveryWeek.AutoSizeInLayoutControl = true;
			this.chbRecurEveryWeek.DependentLayoutItems = new DevExpress.XtraLayout.LayoutControlItem[] {
        this.layoutControlItem31,
        this.layoutControlItem16,
        this.layoutControlItem17,
        this.layoutControlItem18,
        this.layoutControlItem19,
        this.layoutControlItem20,
        this.layoutControlItem21,
        this.layoutControlItem23};
			this.chbRecurEveryWeek.EditValue = true;
			this.chbRecurEveryWeek.Location = new System.Drawing.Point(114, 124);
			this.chbRecurEveryWeek.Name = "chbRecurEveryWeek";
			this.chbRecurEveryWeek.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryWeek.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbRecurEveryWeek.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryWeek.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbRecurEveryWeek.Properties.Caption = "RecurEvery";
			this.chbRecurEveryWeek.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbRecurEveryWeek.Properties.RadioGroupIndex = 1;
			this.chbRecurEveryWeek.Size = new System.Drawing.Size(79, 20);
			this.chbRecurEveryWeek.StyleController = this.LayoutControl;
			this.chbRecurEveryWeek.TabIndex = 13;
			this.chbRecurEveryWeek.Translate = "RecurEvery";
			// 
			// layoutControlItem31
			// 
			this.layoutControlItem31.Control = this.spnWeeksInterval;
			this.layoutControlItem31.Location = new System.Drawing.Point(173, 78);
			this.layoutControlItem31.Name = "layoutControlItem31";
			this.layoutControlItem31.Size = new System.Drawing.Size(110, 26);
			this.layoutControlItem31.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem31.Tag = "1";
			this.layoutControlItem31.Text = "week(s) on";
			this.layoutControlItem31.TextLocation = DevExpress.Utils.Locations.Right;
			this.layoutControlItem31.TextSize = new System.Drawing.Size(53, 13);
			this.layoutControlItem31.Translate = "WeeksOn";
			// 
			// spnWeeksInterval
			// 
			this.spnWeeksInterval.Location = new System.Drawing.Point(197, 124);
			this.spnWeeksInterval.Name = "spnWeeksInterval";
			this.spnWeeksInterval.Size = new System.Drawing.Size(50, 20);
			this.spnWeeksInterval.StyleController = this.LayoutControl;
			this.spnWeeksInterval.TabIndex = 30;
			this.spnWeeksInterval.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// layoutControlItem16
			// 
			this.layoutControlItem16.Control = this.chbMonday;
			this.layoutControlItem16.Location = new System.Drawing.Point(101, 104);
			this.layoutControlItem16.Name = "layoutControlItem16";
			this.layoutControlItem16.Size = new System.Drawing.Size(90, 26);
			this.layoutControlItem16.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem16.Tag = "1";
			this.layoutControlItem16.Text = "layoutControlItem16";
			this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem16.TextVisible = false;
			// 
			// chbMonday
			// 
			this.chbMonday.Location = new System.Drawing.Point(125, 150);
			this.chbMonday.Name = "chbMonday";
			this.chbMonday.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbMonday.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbMonday.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbMonday.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbMonday.Properties.Caption = "Monday";
			this.chbMonday.Size = new System.Drawing.Size(86, 20);
			this.chbMonday.StyleController = this.LayoutControl;
			this.chbMonday.TabIndex = 15;
			this.chbMonday.Translate = "Monday";
			this.chbMonday.CheckedChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// layoutControlItem17
			// 
			this.layoutControlItem17.Control = this.chbTuesday;
			this.layoutControlItem17.Location = new System.Drawing.Point(191, 104);
			this.layoutControlItem17.Name = "layoutControlItem17";
			this.layoutControlItem17.Size = new System.Drawing.Size(90, 26);
			this.layoutControlItem17.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem17.Tag = "1";
			this.layoutControlItem17.Text = "layoutControlItem17";
			this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem17.TextVisible = false;
			// 
			// chbTuesday
			// 
			this.chbTuesday.Location = new System.Drawing.Point(215, 150);
			this.chbTuesday.Name = "chbTuesday";
			this.chbTuesday.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbTuesday.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbTuesday.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbTuesday.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbTuesday.Properties.Caption = "Tuesday";
			this.chbTuesday.Size = new System.Drawing.Size(86, 20);
			this.chbTuesday.StyleController = this.LayoutControl;
			this.chbTuesday.TabIndex = 16;
			this.chbTuesday.Translate = "Tuesday";
			this.chbTuesday.CheckedChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// layoutControlItem18
			// 
			this.layoutControlItem18.Control = this.chbWednesday;
			this.layoutControlItem18.Location = new System.Drawing.Point(281, 104);
			this.layoutControlItem18.Name = "layoutControlItem18";
			this.layoutControlItem18.Size = new System.Drawing.Size(91, 26);
			this.layoutControlItem18.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem18.Tag = "1";
			this.layoutControlItem18.Text = "layoutControlItem18";
			this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem18.TextVisible = false;
			// 
			// chbWednesday
			// 
			this.chbWednesday.Location = new System.Drawing.Point(305, 150);
			this.chbWednesday.Name = "chbWednesday";
			this.chbWednesday.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbWednesday.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbWednesday.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbWednesday.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbWednesday.Properties.Caption = "Wednesday";
			this.chbWednesday.Size = new System.Drawing.Size(87, 20);
			this.chbWednesday.StyleController = this.LayoutControl;
			this.chbWednesday.TabIndex = 17;
			this.chbWednesday.Translate = "Wednesday";
			this.chbWednesday.CheckedChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// layoutControlItem19
			// 
			this.layoutControlItem19.Control = this.chbThursday;
			this.layoutControlItem19.Location = new System.Drawing.Point(372, 104);
			this.layoutControlItem19.Name = "layoutControlItem19";
			this.layoutControlItem19.Size = new System.Drawing.Size(93, 52);
			this.layoutControlItem19.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem19.Tag = "1";
			this.layoutControlItem19.Text = "layoutControlItem19";
			this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem19.TextVisible = false;
			// 
			// chbThursday
			// 
			this.chbThursday.Location = new System.Drawing.Point(396, 150);
			this.chbThursday.Name = "chbThursday";
			this.chbThursday.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbThursday.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbThursday.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbThursday.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbThursday.Properties.Caption = "Thursday";
			this.chbThursday.Size = new System.Drawing.Size(89, 20);
			this.chbThursday.StyleController = this.LayoutControl;
			this.chbThursday.TabIndex = 18;
			this.chbThursday.Translate = "Thursday";
			this.chbThursday.CheckedChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// layoutControlItem20
			// 
			this.layoutControlItem20.Control = this.chbFriday;
			this.layoutControlItem20.Location = new System.Drawing.Point(101, 130);
			this.layoutControlItem20.Name = "layoutControlItem20";
			this.layoutControlItem20.Size = new System.Drawing.Size(90, 26);
			this.layoutControlItem20.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem20.Tag = "1";
			this.layoutControlItem20.Text = "layoutControlItem20";
			this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem20.TextVisible = false;
			// 
			// chbFriday
			// 
			this.chbFriday.Location = new System.Drawing.Point(125, 176);
			this.chbFriday.Name = "chbFriday";
			this.chbFriday.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbFriday.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbFriday.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbFriday.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbFriday.Properties.Caption = "Friday";
			this.chbFriday.Size = new System.Drawing.Size(86, 20);
			this.chbFriday.StyleController = this.LayoutControl;
			this.chbFriday.TabIndex = 19;
			this.chbFriday.Translate = "Friday";
			this.chbFriday.CheckedChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// layoutControlItem21
			// 
			this.layoutControlItem21.Control = this.chbSaturday;
			this.layoutControlItem21.Location = new System.Drawing.Point(191, 130);
			this.layoutControlItem21.Name = "layoutControlItem21";
			this.layoutControlItem21.Size = new System.Drawing.Size(90, 26);
			this.layoutControlItem21.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem21.Tag = "1";
			this.layoutControlItem21.Text = "layoutControlItem21";
			this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem21.TextVisible = false;
			// 
			// chbSaturday
			// 
			this.chbSaturday.Location = new System.Drawing.Point(215, 176);
			this.chbSaturday.Name = "chbSaturday";
			this.chbSaturday.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbSaturday.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbSaturday.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbSaturday.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbSaturday.Properties.Caption = "Saturday";
			this.chbSaturday.Size = new System.Drawing.Size(86, 20);
			this.chbSaturday.StyleController = this.LayoutControl;
			this.chbSaturday.TabIndex = 20;
			this.chbSaturday.Translate = "Saturday";
			this.chbSaturday.CheckedChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// layoutControlItem23
			// 
			this.layoutControlItem23.Control = this.chbSunday;
			this.layoutControlItem23.Location = new System.Drawing.Point(281, 130);
			this.layoutControlItem23.Name = "layoutControlItem23";
			this.layoutControlItem23.Size = new System.Drawing.Size(91, 26);
			this.layoutControlItem23.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem23.Tag = "1";
			this.layoutControlItem23.Text = "layoutControlItem23";
			this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem23.TextVisible = false;
			// 
			// chbSunday
			// 
			this.chbSunday.Location = new System.Drawing.Point(305, 176);
			this.chbSunday.Name = "chbSunday";
			this.chbSunday.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbSunday.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbSunday.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbSunday.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbSunday.Properties.Caption = "Sunday";
			this.chbSunday.Size = new System.Drawing.Size(87, 20);
			this.chbSunday.StyleController = this.LayoutControl;
			this.chbSunday.TabIndex = 22;
			this.chbSunday.Translate = "Sunday";
			this.chbSunday.CheckedChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// chbRegenerateTaskWeekly
			// 
			this.chbRegenerateTaskWeekly.AutoSizeInLayoutControl = true;
			this.chbRegenerateTaskWeekly.DependentLayoutItems = new DevExpress.XtraLayout.LayoutControlItem[] {
        this.layoutControlItem25};
			this.chbRegenerateTaskWeekly.Location = new System.Drawing.Point(114, 202);
			this.chbRegenerateTaskWeekly.Name = "chbRegenerateTaskWeekly";
			this.chbRegenerateTaskWeekly.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRegenerateTaskWeekly.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbRegenerateTaskWeekly.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRegenerateTaskWeekly.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbRegenerateTaskWeekly.Properties.Caption = "RegenerateNewTask";
			this.chbRegenerateTaskWeekly.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbRegenerateTaskWeekly.Properties.RadioGroupIndex = 1;
			this.chbRegenerateTaskWeekly.Size = new System.Drawing.Size(123, 20);
			this.chbRegenerateTaskWeekly.StyleController = this.LayoutControl;
			this.chbRegenerateTaskWeekly.TabIndex = 23;
			this.chbRegenerateTaskWeekly.TabStop = false;
			this.chbRegenerateTaskWeekly.Translate = "RegenerateNewTask";
			this.chbRegenerateTaskWeekly.CheckedChanged += new System.EventHandler(this.OnRegenerateOccurrenceTypeCheckedChanged);
			// 
			// layoutControlItem25
			// 
			this.layoutControlItem25.Control = this.spnWeeksAfterCompleted;
			this.layoutControlItem25.Enabled = false;
			this.layoutControlItem25.Location = new System.Drawing.Point(217, 156);
			this.layoutControlItem25.Name = "layoutControlItem25";
			this.layoutControlItem25.Size = new System.Drawing.Size(233, 26);
			this.layoutControlItem25.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem25.Tag = "1";
			this.layoutControlItem25.Text = "week(s) after each task is completed";
			this.layoutControlItem25.TextLocation = DevExpress.Utils.Locations.Right;
			this.layoutControlItem25.TextSize = new System.Drawing.Size(176, 13);
			this.layoutControlItem25.Translate = "WeeksAfterEachTaskIsCompleted";
			// 
			// spnWeeksAfterCompleted
			// 
			this.spnWeeksAfterCompleted.Location = new System.Drawing.Point(241, 202);
			this.spnWeeksAfterCompleted.Name = "spnWeeksAfterCompleted";
			this.spnWeeksAfterCompleted.Size = new System.Drawing.Size(50, 20);
			this.spnWeeksAfterCompleted.StyleController = this.LayoutControl;
			this.spnWeeksAfterCompleted.TabIndex = 24;
			// 
			// spnDaysInterval
			// 
			this.spnDaysInterval.Location = new System.Drawing.Point(169, 46);
			this.spnDaysInterval.Name = "spnDaysInterval";
			this.spnDaysInterval.Size = new System.Drawing.Size(50, 20);
			this.spnDaysInterval.StyleController = this.LayoutControl;
			this.spnDaysInterval.TabIndex = 25;
			this.spnDaysInterval.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// chbRecurEveryDay
			// 
			this.chbRecurEveryDay.AutoSizeInLayoutControl = true;
			this.chbRecurEveryDay.DependentLayoutItems = new DevExpress.XtraLayout.LayoutControlItem[] {
        this.layoutControlItem26};
			this.chbRecurEveryDay.EditValue = true;
			this.chbRecurEveryDay.Location = new System.Drawing.Point(114, 46);
			this.chbRecurEveryDay.Name = "chbRecurEveryDay";
			this.chbRecurEveryDay.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryDay.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbRecurEveryDay.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryDay.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbRecurEveryDay.Properties.Caption = "Every";
			this.chbRecurEveryDay.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbRecurEveryDay.Properties.RadioGroupIndex = 3;
			this.chbRecurEveryDay.Size = new System.Drawing.Size(51, 20);
			this.chbRecurEveryDay.StyleController = this.LayoutControl;
			this.chbRecurEveryDay.TabIndex = 26;
			this.chbRecurEveryDay.Tag = "";
			this.chbRecurEveryDay.Translate = "Every";
			this.chbRecurEveryDay.CheckedChanged += new System.EventHandler(this.OnEndDateDependingControlEditValueChanged);
			// 
			// layoutControlItem26
			// 
			this.layoutControlItem26.Control = this.spnDaysInterval;
			this.layoutControlItem26.Location = new System.Drawing.Point(145, 0);
			this.layoutControlItem26.Name = "layoutControlItem26";
			this.layoutControlItem26.Size = new System.Drawing.Size(88, 26);
			this.layoutControlItem26.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem26.Tag = "0";
			this.layoutControlItem26.Text = "day(s)";
			this.layoutControlItem26.TextLocation = DevExpress.Utils.Locations.Right;
			this.layoutControlItem26.TextSize = new System.Drawing.Size(31, 13);
			this.layoutControlItem26.Translate = "Days";
			// 
			// chbRecurEveryWeekday
			// 
			this.chbRecurEveryWeekday.DependentLayoutItems = null;
			this.chbRecurEveryWeekday.Location = new System.Drawing.Point(114, 72);
			this.chbRecurEveryWeekday.Name = "chbRecurEveryWeekday";
			this.chbRecurEveryWeekday.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryWeekday.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbRecurEveryWeekday.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryWeekday.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbRecurEveryWeekday.Properties.Caption = "EveryWeekday";
			this.chbRecurEveryWeekday.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbRecurEveryWeekday.Properties.RadioGroupIndex = 3;
			this.chbRecurEveryWeekday.Size = new System.Drawing.Size(371, 20);
			this.chbRecurEveryWeekday.StyleController = this.LayoutControl;
			this.chbRecurEveryWeekday.TabIndex = 27;
			this.chbRecurEveryWeekday.TabStop = false;
			this.chbRecurEveryWeekday.Translate = "EveryWeekday";
			this.chbRecurEveryWeekday.CheckedChanged += new System.EventHandler(this.OnEndDateDependingControlEditValueChanged);
			// 
			// chbRegenerateNewTaskDaily
			// 
			this.chbRegenerateNewTaskDaily.AutoSizeInLayoutControl = true;
			this.chbRegenerateNewTaskDaily.DependentLayoutItems = new DevExpress.XtraLayout.LayoutControlItem[] {
        this.layoutControlItem30};
			this.chbRegenerateNewTaskDaily.Location = new System.Drawing.Point(114, 98);
			this.chbRegenerateNewTaskDaily.Name = "chbRegenerateNewTaskDaily";
			this.chbRegenerateNewTaskDaily.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRegenerateNewTaskDaily.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbRegenerateNewTaskDaily.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRegenerateNewTaskDaily.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbRegenerateNewTaskDaily.Properties.Caption = "RegenerateNewTask";
			this.chbRegenerateNewTaskDaily.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbRegenerateNewTaskDaily.Properties.RadioGroupIndex = 3;
			this.chbRegenerateNewTaskDaily.Size = new System.Drawing.Size(123, 20);
			this.chbRegenerateNewTaskDaily.StyleController = this.LayoutControl;
			this.chbRegenerateNewTaskDaily.TabIndex = 28;
			this.chbRegenerateNewTaskDaily.TabStop = false;
			this.chbRegenerateNewTaskDaily.Translate = "RegenerateNewTask";
			this.chbRegenerateNewTaskDaily.CheckedChanged += new System.EventHandler(this.OnRegenerateOccurrenceTypeCheckedChanged);
			// 
			// layoutControlItem30
			// 
			this.layoutControlItem30.Control = this.spnDaysAfterCompleted;
			this.layoutControlItem30.Enabled = false;
			this.layoutControlItem30.Location = new System.Drawing.Point(217, 52);
			this.layoutControlItem30.Name = "layoutControlItem30";
			this.layoutControlItem30.Size = new System.Drawing.Size(226, 26);
			this.layoutControlItem30.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem30.Tag = "0";
			this.layoutControlItem30.Text = "day(s) after each task is completed";
			this.layoutControlItem30.TextLocation = DevExpress.Utils.Locations.Right;
			this.layoutControlItem30.TextSize = new System.Drawing.Size(169, 13);
			this.layoutControlItem30.Translate = "DaysAfterEachTaskIsCompleted";
			// 
			// spnDaysAfterCompleted
			// 
			this.spnDaysAfterCompleted.Location = new System.Drawing.Point(241, 98);
			this.spnDaysAfterCompleted.Name = "spnDaysAfterCompleted";
			this.spnDaysAfterCompleted.Size = new System.Drawing.Size(50, 20);
			this.spnDaysAfterCompleted.StyleController = this.LayoutControl;
			this.spnDaysAfterCompleted.TabIndex = 29;
			// 
			// spnDays2
			// 
			this.spnDays2.Location = new System.Drawing.Point(160, 228);
			this.spnDays2.Name = "spnDays2";
			this.spnDays2.Properties.Mask.EditMask = "##";
			this.spnDays2.Properties.MaxValue = new decimal(new int[] {
            31,
            0,
            0,
            0});
			this.spnDays2.Size = new System.Drawing.Size(50, 20);
			this.spnDays2.StyleController = this.LayoutControl;
			this.spnDays2.TabIndex = 31;
			this.spnDays2.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// chbRecurEveryMonth
			// 
			this.chbRecurEveryMonth.AutoSizeInLayoutControl = true;
			this.chbRecurEveryMonth.DependentLayoutItems = new DevExpress.XtraLayout.LayoutControlItem[] {
        this.layoutControlItem15,
        this.layoutControlItem33};
			this.chbRecurEveryMonth.EditValue = true;
			this.chbRecurEveryMonth.Location = new System.Drawing.Point(114, 228);
			this.chbRecurEveryMonth.Name = "chbRecurEveryMonth";
			this.chbRecurEveryMonth.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryMonth.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbRecurEveryMonth.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryMonth.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbRecurEveryMonth.Properties.Caption = "Day";
			this.chbRecurEveryMonth.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbRecurEveryMonth.Properties.RadioGroupIndex = 4;
			this.chbRecurEveryMonth.Size = new System.Drawing.Size(42, 20);
			this.chbRecurEveryMonth.StyleController = this.LayoutControl;
			this.chbRecurEveryMonth.TabIndex = 32;
			this.chbRecurEveryMonth.Translate = "Day";
			this.chbRecurEveryMonth.CheckedChanged += new System.EventHandler(this.OnEndDateDependingControlEditValueChanged);
			// 
			// layoutControlItem15
			// 
			this.layoutControlItem15.Control = this.spnDays2;
			this.layoutControlItem15.Location = new System.Drawing.Point(136, 182);
			this.layoutControlItem15.Name = "layoutControlItem15";
			this.layoutControlItem15.Size = new System.Drawing.Size(98, 26);
			this.layoutControlItem15.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem15.Tag = "2";
			this.layoutControlItem15.Text = "of every";
			this.layoutControlItem15.TextLocation = DevExpress.Utils.Locations.Right;
			this.layoutControlItem15.TextSize = new System.Drawing.Size(41, 13);
			this.layoutControlItem15.Translate = "OfEvery";
			// 
			// layoutControlItem33
			// 
			this.layoutControlItem33.Control = this.spnMonths;
			this.layoutControlItem33.Location = new System.Drawing.Point(234, 182);
			this.layoutControlItem33.Name = "layoutControlItem33";
			this.layoutControlItem33.Size = new System.Drawing.Size(100, 26);
			this.layoutControlItem33.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem33.Tag = "2";
			this.layoutControlItem33.Text = "month(s)";
			this.layoutControlItem33.TextLocation = DevExpress.Utils.Locations.Right;
			this.layoutControlItem33.TextSize = new System.Drawing.Size(43, 13);
			this.layoutControlItem33.Translate = "Months";
			// 
			// spnMonths
			// 
			this.spnMonths.Location = new System.Drawing.Point(258, 228);
			this.spnMonths.Name = "spnMonths";
			this.spnMonths.Size = new System.Drawing.Size(50, 20);
			this.spnMonths.StyleController = this.LayoutControl;
			this.spnMonths.TabIndex = 33;
			this.spnMonths.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// chbRecurEveryDayOfMonth
			// 
			this.chbRecurEveryDayOfMonth.AutoSizeInLayoutControl = true;
			this.chbRecurEveryDayOfMonth.DependentLayoutItems = new DevExpress.XtraLayout.LayoutControlItem[] {
        this.layoutControlItem36,
        this.layoutControlItem37,
        this.layoutControlItem38};
			this.chbRecurEveryDayOfMonth.Location = new System.Drawing.Point(114, 254);
			this.chbRecurEveryDayOfMonth.Name = "chbRecurEveryDayOfMonth";
			this.chbRecurEveryDayOfMonth.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryDayOfMonth.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbRecurEveryDayOfMonth.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryDayOfMonth.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbRecurEveryDayOfMonth.Properties.Caption = "The";
			this.chbRecurEveryDayOfMonth.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbRecurEveryDayOfMonth.Properties.RadioGroupIndex = 4;
			this.chbRecurEveryDayOfMonth.Size = new System.Drawing.Size(41, 20);
			this.chbRecurEveryDayOfMonth.StyleController = this.LayoutControl;
			this.chbRecurEveryDayOfMonth.TabIndex = 34;
			this.chbRecurEveryDayOfMonth.TabStop = false;
			this.chbRecurEveryDayOfMonth.Translate = "The";
			this.chbRecurEveryDayOfMonth.CheckedChanged += new System.EventHandler(this.OnEndDateDependingControlEditValueChanged);
			// 
			// layoutControlItem36
			// 
			this.layoutControlItem36.Control = this.cboInstance;
			this.layoutControlItem36.Enabled = false;
			this.layoutControlItem36.Location = new System.Drawing.Point(135, 208);
			this.layoutControlItem36.Name = "layoutControlItem36";
			this.layoutControlItem36.Size = new System.Drawing.Size(54, 26);
			this.layoutControlItem36.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem36.Tag = "2";
			this.layoutControlItem36.Text = "layoutControlItem36";
			this.layoutControlItem36.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem36.TextVisible = false;
			// 
			// cboInstance
			// 
			this.cboInstance.Location = new System.Drawing.Point(159, 254);
			this.cboInstance.Name = "cboInstance";
			this.cboInstance.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.cboInstance.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cboInstance.Size = new System.Drawing.Size(50, 20);
			this.cboInstance.StyleController = this.LayoutControl;
			this.cboInstance.TabIndex = 36;
			this.cboInstance.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// layoutControlItem37
			// 
			this.layoutControlItem37.Control = this.cboDayOfWeek;
			this.layoutControlItem37.Enabled = false;
			this.layoutControlItem37.Location = new System.Drawing.Point(195, 208);
			this.layoutControlItem37.Name = "layoutControlItem37";
			this.layoutControlItem37.Size = new System.Drawing.Size(98, 26);
			this.layoutControlItem37.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem37.Tag = "2";
			this.layoutControlItem37.Text = "of every";
			this.layoutControlItem37.TextLocation = DevExpress.Utils.Locations.Right;
			this.layoutControlItem37.TextSize = new System.Drawing.Size(41, 13);
			this.layoutControlItem37.Translate = "OfEvery";
			// 
			// cboDayOfWeek
			// 
			this.cboDayOfWeek.Location = new System.Drawing.Point(219, 254);
			this.cboDayOfWeek.Name = "cboDayOfWeek";
			this.cboDayOfWeek.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.cboDayOfWeek.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cboDayOfWeek.Size = new System.Drawing.Size(50, 20);
			this.cboDayOfWeek.StyleController = this.LayoutControl;
			this.cboDayOfWeek.TabIndex = 37;
			this.cboDayOfWeek.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// layoutControlItem38
			// 
			this.layoutControlItem38.Control = this.spnMonths2;
			this.layoutControlItem38.Enabled = false;
			this.layoutControlItem38.Location = new System.Drawing.Point(293, 208);
			this.layoutControlItem38.Name = "layoutControlItem38";
			this.layoutControlItem38.Size = new System.Drawing.Size(100, 26);
			this.layoutControlItem38.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem38.Tag = "2";
			this.layoutControlItem38.Text = "month(s)";
			this.layoutControlItem38.TextLocation = DevExpress.Utils.Locations.Right;
			this.layoutControlItem38.TextSize = new System.Drawing.Size(43, 13);
			this.layoutControlItem38.Translate = "Months";
			// 
			// spnMonths2
			// 
			this.spnMonths2.Location = new System.Drawing.Point(317, 254);
			this.spnMonths2.Name = "spnMonths2";
			this.spnMonths2.Size = new System.Drawing.Size(50, 20);
			this.spnMonths2.StyleController = this.LayoutControl;
			this.spnMonths2.TabIndex = 38;
			this.spnMonths2.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// chbRegenerateNewTaskMonthly
			// 
			this.chbRegenerateNewTaskMonthly.AutoSizeInLayoutControl = true;
			this.chbRegenerateNewTaskMonthly.DependentLayoutItems = new DevExpress.XtraLayout.LayoutControlItem[] {
        this.layoutControlItem39};
			this.chbRegenerateNewTaskMonthly.Location = new System.Drawing.Point(114, 280);
			this.chbRegenerateNewTaskMonthly.Name = "chbRegenerateNewTaskMonthly";
			this.chbRegenerateNewTaskMonthly.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRegenerateNewTaskMonthly.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbRegenerateNewTaskMonthly.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRegenerateNewTaskMonthly.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbRegenerateNewTaskMonthly.Properties.Caption = "RegenerateNewTask";
			this.chbRegenerateNewTaskMonthly.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbRegenerateNewTaskMonthly.Properties.RadioGroupIndex = 4;
			this.chbRegenerateNewTaskMonthly.Size = new System.Drawing.Size(123, 20);
			this.chbRegenerateNewTaskMonthly.StyleController = this.LayoutControl;
			this.chbRegenerateNewTaskMonthly.TabIndex = 35;
			this.chbRegenerateNewTaskMonthly.TabStop = false;
			this.chbRegenerateNewTaskMonthly.Translate = "RegenerateNewTask";
			this.chbRegenerateNewTaskMonthly.CheckedChanged += new System.EventHandler(this.OnRegenerateOccurrenceTypeCheckedChanged);
			// 
			// layoutControlItem39
			// 
			this.layoutControlItem39.Control = this.spnMonthsAfterCompleted;
			this.layoutControlItem39.Enabled = false;
			this.layoutControlItem39.Location = new System.Drawing.Point(217, 234);
			this.layoutControlItem39.Name = "layoutControlItem39";
			this.layoutControlItem39.Size = new System.Drawing.Size(238, 26);
			this.layoutControlItem39.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem39.Tag = "2";
			this.layoutControlItem39.Text = "month(s) after each task is completed";
			this.layoutControlItem39.TextLocation = DevExpress.Utils.Locations.Right;
			this.layoutControlItem39.TextSize = new System.Drawing.Size(181, 13);
			this.layoutControlItem39.Translate = "MonthsAfterEachTaskIsCompleted";
			// 
			// spnMonthsAfterCompleted
			// 
			this.spnMonthsAfterCompleted.Location = new System.Drawing.Point(241, 280);
			this.spnMonthsAfterCompleted.Name = "spnMonthsAfterCompleted";
			this.spnMonthsAfterCompleted.Size = new System.Drawing.Size(50, 20);
			this.spnMonthsAfterCompleted.StyleController = this.LayoutControl;
			this.spnMonthsAfterCompleted.TabIndex = 39;
			// 
			// chbRecurEveryYear
			// 
			this.chbRecurEveryYear.AutoSizeInLayoutControl = true;
			this.chbRecurEveryYear.DependentLayoutItems = new DevExpress.XtraLayout.LayoutControlItem[] {
        this.layoutControlItem43,
        this.layoutControlItem44};
			this.chbRecurEveryYear.EditValue = true;
			this.chbRecurEveryYear.Location = new System.Drawing.Point(114, 306);
			this.chbRecurEveryYear.Name = "chbRecurEveryYear";
			this.chbRecurEveryYear.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryYear.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbRecurEveryYear.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryYear.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbRecurEveryYear.Properties.Caption = "Every2";
			this.chbRecurEveryYear.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbRecurEveryYear.Properties.RadioGroupIndex = 5;
			this.chbRecurEveryYear.Size = new System.Drawing.Size(57, 20);
			this.chbRecurEveryYear.StyleController = this.LayoutControl;
			this.chbRecurEveryYear.TabIndex = 40;
			this.chbRecurEveryYear.Translate = "Every2";
			this.chbRecurEveryYear.CheckedChanged += new System.EventHandler(this.OnEndDateDependingControlEditValueChanged);
			// 
			// layoutControlItem43
			// 
			this.layoutControlItem43.Control = this.spnDays3;
			this.layoutControlItem43.Location = new System.Drawing.Point(151, 260);
			this.layoutControlItem43.Name = "layoutControlItem43";
			this.layoutControlItem43.Size = new System.Drawing.Size(54, 26);
			this.layoutControlItem43.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem43.Tag = "3";
			this.layoutControlItem43.Text = "layoutControlItem43";
			this.layoutControlItem43.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem43.TextVisible = false;
			// 
			// spnDays3
			// 
			this.spnDays3.Location = new System.Drawing.Point(175, 306);
			this.spnDays3.Name = "spnDays3";
			this.spnDays3.Properties.Mask.EditMask = "##";
			this.spnDays3.Properties.MaxValue = new decimal(new int[] {
            31,
            0,
            0,
            0});
			this.spnDays3.Size = new System.Drawing.Size(50, 20);
			this.spnDays3.StyleController = this.LayoutControl;
			this.spnDays3.TabIndex = 43;
			this.spnDays3.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// layoutControlItem44
			// 
			this.layoutControlItem44.Control = this.cboMonthOfTheYear;
			this.layoutControlItem44.Location = new System.Drawing.Point(211, 260);
			this.layoutControlItem44.Name = "layoutControlItem44";
			this.layoutControlItem44.Size = new System.Drawing.Size(54, 26);
			this.layoutControlItem44.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem44.Tag = "3";
			this.layoutControlItem44.Text = "layoutControlItem44";
			this.layoutControlItem44.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem44.TextVisible = false;
			// 
			// cboMonthOfTheYear
			// 
			this.cboMonthOfTheYear.Location = new System.Drawing.Point(235, 306);
			this.cboMonthOfTheYear.Name = "cboMonthOfTheYear";
			this.cboMonthOfTheYear.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.cboMonthOfTheYear.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cboMonthOfTheYear.Size = new System.Drawing.Size(50, 20);
			this.cboMonthOfTheYear.StyleController = this.LayoutControl;
			this.cboMonthOfTheYear.TabIndex = 44;
			this.cboMonthOfTheYear.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// chbRecurEveryMonthOfYear
			// 
			this.chbRecurEveryMonthOfYear.AutoSizeInLayoutControl = true;
			this.chbRecurEveryMonthOfYear.DependentLayoutItems = new DevExpress.XtraLayout.LayoutControlItem[] {
        this.layoutControlItem45,
        this.layoutControlItem46,
        this.layoutControlItem47};
			this.chbRecurEveryMonthOfYear.Location = new System.Drawing.Point(114, 332);
			this.chbRecurEveryMonthOfYear.Name = "chbRecurEveryMonthOfYear";
			this.chbRecurEveryMonthOfYear.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryMonthOfYear.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbRecurEveryMonthOfYear.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRecurEveryMonthOfYear.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbRecurEveryMonthOfYear.Properties.Caption = "The";
			this.chbRecurEveryMonthOfYear.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbRecurEveryMonthOfYear.Properties.RadioGroupIndex = 5;
			this.chbRecurEveryMonthOfYear.Size = new System.Drawing.Size(41, 20);
			this.chbRecurEveryMonthOfYear.StyleController = this.LayoutControl;
			this.chbRecurEveryMonthOfYear.TabIndex = 41;
			this.chbRecurEveryMonthOfYear.TabStop = false;
			this.chbRecurEveryMonthOfYear.Translate = "The";
			this.chbRecurEveryMonthOfYear.CheckedChanged += new System.EventHandler(this.OnEndDateDependingControlEditValueChanged);
			// 
			// layoutControlItem45
			// 
			this.layoutControlItem45.Control = this.cboInstance2;
			this.layoutControlItem45.Enabled = false;
			this.layoutControlItem45.Location = new System.Drawing.Point(135, 286);
			this.layoutControlItem45.Name = "layoutControlItem45";
			this.layoutControlItem45.Size = new System.Drawing.Size(54, 26);
			this.layoutControlItem45.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem45.Tag = "3";
			this.layoutControlItem45.Text = "layoutControlItem45";
			this.layoutControlItem45.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem45.TextVisible = false;
			// 
			// cboInstance2
			// 
			this.cboInstance2.Location = new System.Drawing.Point(159, 332);
			this.cboInstance2.Name = "cboInstance2";
			this.cboInstance2.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.cboInstance2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cboInstance2.Size = new System.Drawing.Size(50, 20);
			this.cboInstance2.StyleController = this.LayoutControl;
			this.cboInstance2.TabIndex = 45;
			this.cboInstance2.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// layoutControlItem46
			// 
			this.layoutControlItem46.Control = this.cboDayOfWeek2;
			this.layoutControlItem46.Enabled = false;
			this.layoutControlItem46.Location = new System.Drawing.Point(195, 286);
			this.layoutControlItem46.Name = "layoutControlItem46";
			this.layoutControlItem46.Size = new System.Drawing.Size(54, 26);
			this.layoutControlItem46.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem46.Tag = "3";
			this.layoutControlItem46.Text = "layoutControlItem46";
			this.layoutControlItem46.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem46.TextVisible = false;
			// 
			// cboDayOfWeek2
			// 
			this.cboDayOfWeek2.Location = new System.Drawing.Point(219, 332);
			this.cboDayOfWeek2.Name = "cboDayOfWeek2";
			this.cboDayOfWeek2.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.cboDayOfWeek2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cboDayOfWeek2.Size = new System.Drawing.Size(50, 20);
			this.cboDayOfWeek2.StyleController = this.LayoutControl;
			this.cboDayOfWeek2.TabIndex = 46;
			this.cboDayOfWeek2.EditValueChanged += new System.EventHandler(this.OnPatternEndDateCalculationDependentControlValueChanged);
			// 
			// layoutControlItem47
			// 
			this.layoutControlItem47.Control = this.cboMonthOfTheYear2;
			this.layoutControlItem47.Enabled = false;
			this.layoutControlItem47.Location = new System.Drawing.Point(255, 286);
			this.layoutControlItem47.Name = "layoutControlItem47";
			this.layoutControlItem47.Size = new System.Drawing.Size(68, 26);
			this.layoutControlItem47.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem47.Tag = "3";
			this.layoutControlItem47.Text = "of";
			this.layoutControlItem47.TextSize = new System.Drawing.Size(11, 13);
			this.layoutControlItem47.Translate = "Of";
			// 
			// cboMonthOfTheYear2
			// 
			this.cboMonthOfTheYear2.Location = new System.Drawing.Point(293, 332);
			this.cboMonthOfTheYear2.Name = "cboMonthOfTheYear2";
			this.cboMonthOfTheYear2.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.cboMonthOfTheYear2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cboMonthOfTheYear2.Size = new System.Drawing.Size(50, 20);
			this.cboMonthOfTheYear2.StyleController = this.LayoutControl;
			this.cboMonthOfTheYear2.TabIndex = 47;
			// 
			// chbRegenerateNewTaskYearly
			// 
			this.chbRegenerateNewTaskYearly.AutoSizeInLayoutControl = true;
			this.chbRegenerateNewTaskYearly.DependentLayoutItems = new DevExpress.XtraLayout.LayoutControlItem[] {
        this.layoutControlItem48};
			this.chbRegenerateNewTaskYearly.Location = new System.Drawing.Point(114, 358);
			this.chbRegenerateNewTaskYearly.Name = "chbRegenerateNewTaskYearly";
			this.chbRegenerateNewTaskYearly.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRegenerateNewTaskYearly.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbRegenerateNewTaskYearly.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbRegenerateNewTaskYearly.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbRegenerateNewTaskYearly.Properties.Caption = "RegenerateNewTask";
			this.chbRegenerateNewTaskYearly.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.chbRegenerateNewTaskYearly.Properties.RadioGroupIndex = 5;
			this.chbRegenerateNewTaskYearly.Size = new System.Drawing.Size(123, 20);
			this.chbRegenerateNewTaskYearly.StyleController = this.LayoutControl;
			this.chbRegenerateNewTaskYearly.TabIndex = 42;
			this.chbRegenerateNewTaskYearly.TabStop = false;
			this.chbRegenerateNewTaskYearly.Translate = "RegenerateNewTask";
			this.chbRegenerateNewTaskYearly.CheckedChanged += new System.EventHandler(this.OnRegenerateOccurrenceTypeCheckedChanged);
			// 
			// layoutControlItem48
			// 
			this.layoutControlItem48.Control = this.spnYearsAfterCompleted;
			this.layoutControlItem48.Enabled = false;
			this.layoutControlItem48.Location = new System.Drawing.Point(217, 312);
			this.layoutControlItem48.Name = "layoutControlItem48";
			this.layoutControlItem48.Size = new System.Drawing.Size(235, 26);
			this.layoutControlItem48.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem48.Tag = "3";
			this.layoutControlItem48.Text = "years(s) after each task is completed";
			this.layoutControlItem48.TextLocation = DevExpress.Utils.Locations.Right;
			this.layoutControlItem48.TextSize = new System.Drawing.Size(178, 13);
			this.layoutControlItem48.Translate = "YearsAfterEachTaskIsCompleted";
			// 
			// spnYearsAfterCompleted
			// 
			this.spnYearsAfterCompleted.Location = new System.Drawing.Point(241, 358);
			this.spnYearsAfterCompleted.Name = "spnYearsAfterCompleted";
			this.spnYearsAfterCompleted.Size = new System.Drawing.Size(50, 20);
			this.spnYearsAfterCompleted.StyleController = this.LayoutControl;
			this.spnYearsAfterCompleted.TabIndex = 39;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup1,
            this.emptySpaceItem21});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(509, 536);
			this.Root.TextVisible = false;
			// 
			// layoutControlGroup2
			// 
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.checkEdit1item,
            this.layoutControlItem11,
            this.layoutControlItem12,
            this.layoutControlItem13,
            this.simpleSeparator1,
            this.layoutControlItem16,
            this.layoutControlItem17,
            this.layoutControlItem18,
            this.layoutControlItem19,
            this.layoutControlItem20,
            this.layoutControlItem21,
            this.layoutControlItem23,
            this.layoutControlItem24,
            this.emptySpaceItem3,
            this.layoutControlItem25,
            this.emptySpaceItem4,
            this.emptySpaceItem6,
            this.emptySpaceItem7,
            this.layoutControlItem26,
            this.layoutControlItem27,
            this.emptySpaceItem8,
            this.layoutControlItem28,
            this.layoutControlItem29,
            this.layoutControlItem30,
            this.emptySpaceItem9,
            this.layoutControlItem14,
            this.layoutControlItem31,
            this.emptySpaceItem2,
            this.layoutControlItem15,
            this.layoutControlItem32,
            this.emptySpaceItem10,
            this.layoutControlItem33,
            this.layoutControlItem34,
            this.layoutControlItem35,
            this.layoutControlItem36,
            this.emptySpaceItem11,
            this.layoutControlItem37,
            this.emptySpaceItem13,
            this.layoutControlItem38,
            this.layoutControlItem39,
            this.layoutControlItem40,
            this.emptySpaceItem12,
            this.layoutControlItem41,
            this.layoutControlItem42,
            this.layoutControlItem43,
            this.emptySpaceItem15,
            this.emptySpaceItem16,
            this.emptySpaceItem14,
            this.layoutControlItem44,
            this.layoutControlItem45,
            this.layoutControlItem46,
            this.emptySpaceItem18,
            this.layoutControlItem47,
            this.emptySpaceItem19,
            this.layoutControlItem48,
            this.emptySpaceItem17});
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
			this.layoutControlGroup2.Size = new System.Drawing.Size(489, 383);
			this.layoutControlGroup2.Text = "Recurrence Pattern";
			this.layoutControlGroup2.Translate = "RecurrencePattern";
			// 
			// checkEdit1item
			// 
			this.checkEdit1item.Control = this.chbDaily;
			this.checkEdit1item.Location = new System.Drawing.Point(0, 0);
			this.checkEdit1item.Name = "checkEdit1item";
			this.checkEdit1item.Size = new System.Drawing.Size(65, 26);
			this.checkEdit1item.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.checkEdit1item.Text = "checkEdit1item";
			this.checkEdit1item.TextSize = new System.Drawing.Size(0, 0);
			this.checkEdit1item.TextVisible = false;
			// 
			// layoutControlItem11
			// 
			this.layoutControlItem11.Control = this.chbWeekly;
			this.layoutControlItem11.Location = new System.Drawing.Point(0, 26);
			this.layoutControlItem11.Name = "layoutControlItem11";
			this.layoutControlItem11.Size = new System.Drawing.Size(65, 26);
			this.layoutControlItem11.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem11.Text = "layoutControlItem11";
			this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem11.TextVisible = false;
			// 
			// layoutControlItem12
			// 
			this.layoutControlItem12.Control = this.chbMonthly;
			this.layoutControlItem12.Location = new System.Drawing.Point(0, 52);
			this.layoutControlItem12.Name = "layoutControlItem12";
			this.layoutControlItem12.Size = new System.Drawing.Size(65, 26);
			this.layoutControlItem12.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem12.Text = "layoutControlItem12";
			this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem12.TextVisible = false;
			// 
			// layoutControlItem13
			// 
			this.layoutControlItem13.Control = this.chbYearly;
			this.layoutControlItem13.Location = new System.Drawing.Point(0, 78);
			this.layoutControlItem13.Name = "layoutControlItem13";
			this.layoutControlItem13.Size = new System.Drawing.Size(65, 260);
			this.layoutControlItem13.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem13.Text = "layoutControlItem13";
			this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem13.TextVisible = false;
			// 
			// simpleSeparator1
			// 
			this.simpleSeparator1.AllowHotTrack = false;
			this.simpleSeparator1.Location = new System.Drawing.Point(77, 0);
			this.simpleSeparator1.Name = "simpleSeparator1";
			this.simpleSeparator1.Size = new System.Drawing.Size(1, 338);
			// 
			// layoutControlItem24
			// 
			this.layoutControlItem24.Control = this.chbRegenerateTaskWeekly;
			this.layoutControlItem24.Location = new System.Drawing.Point(90, 156);
			this.layoutControlItem24.Name = "layoutControlItem24";
			this.layoutControlItem24.Size = new System.Drawing.Size(127, 26);
			this.layoutControlItem24.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem24.Tag = "1";
			this.layoutControlItem24.Text = "layoutControlItem24";
			this.layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem24.TextVisible = false;
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(90, 104);
			this.emptySpaceItem3.MaxSize = new System.Drawing.Size(11, 0);
			this.emptySpaceItem3.MinSize = new System.Drawing.Size(11, 10);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(11, 52);
			this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem3.Tag = "1";
			this.emptySpaceItem3.Text = "1";
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem4
			// 
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.Location = new System.Drawing.Point(450, 156);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new System.Drawing.Size(15, 26);
			this.emptySpaceItem4.Tag = "1";
			this.emptySpaceItem4.Text = "1";
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem6
			// 
			this.emptySpaceItem6.AllowHotTrack = false;
			this.emptySpaceItem6.Location = new System.Drawing.Point(78, 0);
			this.emptySpaceItem6.MaxSize = new System.Drawing.Size(12, 0);
			this.emptySpaceItem6.MinSize = new System.Drawing.Size(12, 10);
			this.emptySpaceItem6.Name = "emptySpaceItem6";
			this.emptySpaceItem6.Size = new System.Drawing.Size(12, 338);
			this.emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem7
			// 
			this.emptySpaceItem7.AllowHotTrack = false;
			this.emptySpaceItem7.Location = new System.Drawing.Point(65, 0);
			this.emptySpaceItem7.MaxSize = new System.Drawing.Size(12, 0);
			this.emptySpaceItem7.MinSize = new System.Drawing.Size(12, 10);
			this.emptySpaceItem7.Name = "emptySpaceItem7";
			this.emptySpaceItem7.Size = new System.Drawing.Size(12, 338);
			this.emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem27
			// 
			this.layoutControlItem27.Control = this.chbRecurEveryDay;
			this.layoutControlItem27.Location = new System.Drawing.Point(90, 0);
			this.layoutControlItem27.Name = "layoutControlItem27";
			this.layoutControlItem27.Size = new System.Drawing.Size(55, 26);
			this.layoutControlItem27.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem27.Tag = "0";
			this.layoutControlItem27.Text = "layoutControlItem27";
			this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem27.TextVisible = false;
			// 
			// emptySpaceItem8
			// 
			this.emptySpaceItem8.AllowHotTrack = false;
			this.emptySpaceItem8.Location = new System.Drawing.Point(233, 0);
			this.emptySpaceItem8.Name = "emptySpaceItem8";
			this.emptySpaceItem8.Size = new System.Drawing.Size(232, 26);
			this.emptySpaceItem8.Tag = "0";
			this.emptySpaceItem8.Text = "0";
			this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem28
			// 
			this.layoutControlItem28.Control = this.chbRecurEveryWeekday;
			this.layoutControlItem28.Location = new System.Drawing.Point(90, 26);
			this.layoutControlItem28.Name = "layoutControlItem28";
			this.layoutControlItem28.Size = new System.Drawing.Size(375, 26);
			this.layoutControlItem28.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem28.Tag = "0";
			this.layoutControlItem28.Text = "layoutControlItem28";
			this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem28.TextVisible = false;
			// 
			// layoutControlItem29
			// 
			this.layoutControlItem29.Control = this.chbRegenerateNewTaskDaily;
			this.layoutControlItem29.Location = new System.Drawing.Point(90, 52);
			this.layoutControlItem29.Name = "layoutControlItem29";
			this.layoutControlItem29.Size = new System.Drawing.Size(127, 26);
			this.layoutControlItem29.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem29.Tag = "0";
			this.layoutControlItem29.Text = "layoutControlItem29";
			this.layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem29.TextVisible = false;
			// 
			// emptySpaceItem9
			// 
			this.emptySpaceItem9.AllowHotTrack = false;
			this.emptySpaceItem9.Location = new System.Drawing.Point(443, 52);
			this.emptySpaceItem9.Name = "emptySpaceItem9";
			this.emptySpaceItem9.Size = new System.Drawing.Size(22, 26);
			this.emptySpaceItem9.Tag = "0";
			this.emptySpaceItem9.Text = "0";
			this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem14
			// 
			this.layoutControlItem14.Control = this.chbRecurEveryWeek;
			this.layoutControlItem14.Location = new System.Drawing.Point(90, 78);
			this.layoutControlItem14.Name = "layoutControlItem14";
			this.layoutControlItem14.Size = new System.Drawing.Size(83, 26);
			this.layoutControlItem14.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem14.Tag = "1";
			this.layoutControlItem14.Text = "layoutControlItem14";
			this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem14.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(283, 78);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(182, 26);
			this.emptySpaceItem2.Tag = "1";
			this.emptySpaceItem2.Text = "1";
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem32
			// 
			this.layoutControlItem32.Control = this.chbRecurEveryMonth;
			this.layoutControlItem32.Location = new System.Drawing.Point(90, 182);
			this.layoutControlItem32.Name = "layoutControlItem32";
			this.layoutControlItem32.Size = new System.Drawing.Size(46, 26);
			this.layoutControlItem32.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem32.Tag = "2";
			this.layoutControlItem32.Text = "layoutControlItem32";
			this.layoutControlItem32.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem32.TextVisible = false;
			// 
			// emptySpaceItem10
			// 
			this.emptySpaceItem10.AllowHotTrack = false;
			this.emptySpaceItem10.Location = new System.Drawing.Point(334, 182);
			this.emptySpaceItem10.Name = "emptySpaceItem10";
			this.emptySpaceItem10.Size = new System.Drawing.Size(131, 26);
			this.emptySpaceItem10.Tag = "2";
			this.emptySpaceItem10.Text = "2";
			this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem34
			// 
			this.layoutControlItem34.Control = this.chbRecurEveryDayOfMonth;
			this.layoutControlItem34.Location = new System.Drawing.Point(90, 208);
			this.layoutControlItem34.Name = "layoutControlItem34";
			this.layoutControlItem34.Size = new System.Drawing.Size(45, 26);
			this.layoutControlItem34.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem34.Tag = "2";
			this.layoutControlItem34.Text = "layoutControlItem34";
			this.layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem34.TextVisible = false;
			// 
			// layoutControlItem35
			// 
			this.layoutControlItem35.Control = this.chbRegenerateNewTaskMonthly;
			this.layoutControlItem35.Location = new System.Drawing.Point(90, 234);
			this.layoutControlItem35.Name = "layoutControlItem35";
			this.layoutControlItem35.Size = new System.Drawing.Size(127, 26);
			this.layoutControlItem35.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem35.Tag = "2";
			this.layoutControlItem35.Text = "layoutControlItem35";
			this.layoutControlItem35.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.layoutControlItem35.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem35.TextToControlDistance = 0;
			this.layoutControlItem35.TextVisible = false;
			// 
			// emptySpaceItem11
			// 
			this.emptySpaceItem11.AllowHotTrack = false;
			this.emptySpaceItem11.Location = new System.Drawing.Point(393, 208);
			this.emptySpaceItem11.Name = "emptySpaceItem11";
			this.emptySpaceItem11.Size = new System.Drawing.Size(72, 26);
			this.emptySpaceItem11.Tag = "2";
			this.emptySpaceItem11.Text = "2";
			this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem13
			// 
			this.emptySpaceItem13.AllowHotTrack = false;
			this.emptySpaceItem13.Location = new System.Drawing.Point(189, 208);
			this.emptySpaceItem13.MaxSize = new System.Drawing.Size(6, 0);
			this.emptySpaceItem13.MinSize = new System.Drawing.Size(6, 10);
			this.emptySpaceItem13.Name = "emptySpaceItem13";
			this.emptySpaceItem13.Size = new System.Drawing.Size(6, 26);
			this.emptySpaceItem13.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem13.Tag = "2";
			this.emptySpaceItem13.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem40
			// 
			this.layoutControlItem40.Control = this.chbRecurEveryYear;
			this.layoutControlItem40.Location = new System.Drawing.Point(90, 260);
			this.layoutControlItem40.Name = "layoutControlItem40";
			this.layoutControlItem40.Size = new System.Drawing.Size(61, 26);
			this.layoutControlItem40.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem40.Tag = "3";
			this.layoutControlItem40.Text = "layoutControlItem40";
			this.layoutControlItem40.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem40.TextVisible = false;
			// 
			// emptySpaceItem12
			// 
			this.emptySpaceItem12.AllowHotTrack = false;
			this.emptySpaceItem12.Location = new System.Drawing.Point(455, 234);
			this.emptySpaceItem12.Name = "emptySpaceItem12";
			this.emptySpaceItem12.Size = new System.Drawing.Size(10, 26);
			this.emptySpaceItem12.Tag = "2";
			this.emptySpaceItem12.Text = "2";
			this.emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem41
			// 
			this.layoutControlItem41.Control = this.chbRecurEveryMonthOfYear;
			this.layoutControlItem41.Location = new System.Drawing.Point(90, 286);
			this.layoutControlItem41.Name = "layoutControlItem41";
			this.layoutControlItem41.Size = new System.Drawing.Size(45, 26);
			this.layoutControlItem41.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem41.Tag = "3";
			this.layoutControlItem41.Text = "layoutControlItem41";
			this.layoutControlItem41.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem41.TextVisible = false;
			// 
			// layoutControlItem42
			// 
			this.layoutControlItem42.Control = this.chbRegenerateNewTaskYearly;
			this.layoutControlItem42.Location = new System.Drawing.Point(90, 312);
			this.layoutControlItem42.Name = "layoutControlItem42";
			this.layoutControlItem42.Size = new System.Drawing.Size(127, 26);
			this.layoutControlItem42.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem42.Tag = "3";
			this.layoutControlItem42.Text = "layoutControlItem42";
			this.layoutControlItem42.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.layoutControlItem42.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem42.TextToControlDistance = 0;
			this.layoutControlItem42.TextVisible = false;
			// 
			// emptySpaceItem15
			// 
			this.emptySpaceItem15.AllowHotTrack = false;
			this.emptySpaceItem15.Location = new System.Drawing.Point(323, 286);
			this.emptySpaceItem15.Name = "emptySpaceItem15";
			this.emptySpaceItem15.Size = new System.Drawing.Size(142, 26);
			this.emptySpaceItem15.Tag = "3";
			this.emptySpaceItem15.Text = "3";
			this.emptySpaceItem15.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem16
			// 
			this.emptySpaceItem16.AllowHotTrack = false;
			this.emptySpaceItem16.Location = new System.Drawing.Point(452, 312);
			this.emptySpaceItem16.Name = "emptySpaceItem16";
			this.emptySpaceItem16.Size = new System.Drawing.Size(13, 26);
			this.emptySpaceItem16.Tag = "3";
			this.emptySpaceItem16.Text = "3";
			this.emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem14
			// 
			this.emptySpaceItem14.AllowHotTrack = false;
			this.emptySpaceItem14.Location = new System.Drawing.Point(265, 260);
			this.emptySpaceItem14.Name = "emptySpaceItem14";
			this.emptySpaceItem14.Size = new System.Drawing.Size(200, 26);
			this.emptySpaceItem14.Tag = "3";
			this.emptySpaceItem14.Text = "3";
			this.emptySpaceItem14.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem18
			// 
			this.emptySpaceItem18.AllowHotTrack = false;
			this.emptySpaceItem18.Location = new System.Drawing.Point(189, 286);
			this.emptySpaceItem18.MaxSize = new System.Drawing.Size(6, 0);
			this.emptySpaceItem18.MinSize = new System.Drawing.Size(6, 10);
			this.emptySpaceItem18.Name = "emptySpaceItem18";
			this.emptySpaceItem18.Size = new System.Drawing.Size(6, 26);
			this.emptySpaceItem18.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem18.Tag = "3";
			this.emptySpaceItem18.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem19
			// 
			this.emptySpaceItem19.AllowHotTrack = false;
			this.emptySpaceItem19.Location = new System.Drawing.Point(249, 286);
			this.emptySpaceItem19.MaxSize = new System.Drawing.Size(6, 0);
			this.emptySpaceItem19.MinSize = new System.Drawing.Size(6, 10);
			this.emptySpaceItem19.Name = "emptySpaceItem19";
			this.emptySpaceItem19.Size = new System.Drawing.Size(6, 26);
			this.emptySpaceItem19.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem19.Tag = "3";
			this.emptySpaceItem19.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem17
			// 
			this.emptySpaceItem17.AllowHotTrack = false;
			this.emptySpaceItem17.Location = new System.Drawing.Point(205, 260);
			this.emptySpaceItem17.MaxSize = new System.Drawing.Size(6, 0);
			this.emptySpaceItem17.MinSize = new System.Drawing.Size(6, 10);
			this.emptySpaceItem17.Name = "emptySpaceItem17";
			this.emptySpaceItem17.Size = new System.Drawing.Size(6, 26);
			this.emptySpaceItem17.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem17.Tag = "3";
			this.emptySpaceItem17.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem7,
            this.emptySpaceItem1,
            this.layoutControlItem8,
            this.layoutControlItem5,
            this.layoutControlItem4,
            this.layoutControlItem9,
            this.emptySpaceItem5,
            this.emptySpaceItem20});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 383);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
			this.layoutControlGroup1.Size = new System.Drawing.Size(489, 123);
			this.layoutControlGroup1.Text = "Range of Recurrence";
			this.layoutControlGroup1.Translate = "RangeOfRecurrence";
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.dtePatternStartDate;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(151, 78);
			this.layoutControlItem1.Text = "Start";
			this.layoutControlItem1.TextSize = new System.Drawing.Size(24, 13);
			this.layoutControlItem1.Translate = "Start";
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.chbEndAfter;
			this.layoutControlItem7.Location = new System.Drawing.Point(163, 26);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Size = new System.Drawing.Size(81, 26);
			this.layoutControlItem7.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem7.Text = "layoutControlItem7";
			this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(244, 52);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(221, 26);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.Control = this.chbNoEndDate;
			this.layoutControlItem8.Location = new System.Drawing.Point(163, 52);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Size = new System.Drawing.Size(81, 26);
			this.layoutControlItem8.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem8.Text = "layoutControlItem8";
			this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem8.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.chbEndBy;
			this.layoutControlItem5.Location = new System.Drawing.Point(163, 0);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(81, 26);
			this.layoutControlItem5.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 1);
			this.layoutControlItem5.Text = "layoutControlItem5";
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// emptySpaceItem5
			// 
			this.emptySpaceItem5.AllowHotTrack = false;
			this.emptySpaceItem5.Location = new System.Drawing.Point(357, 26);
			this.emptySpaceItem5.Name = "emptySpaceItem5";
			this.emptySpaceItem5.Size = new System.Drawing.Size(108, 26);
			this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem20
			// 
			this.emptySpaceItem20.AllowHotTrack = false;
			this.emptySpaceItem20.CustomizationFormText = "emptySpaceItem7";
			this.emptySpaceItem20.Location = new System.Drawing.Point(151, 0);
			this.emptySpaceItem20.MaxSize = new System.Drawing.Size(12, 0);
			this.emptySpaceItem20.MinSize = new System.Drawing.Size(12, 10);
			this.emptySpaceItem20.Name = "emptySpaceItem20";
			this.emptySpaceItem20.Size = new System.Drawing.Size(12, 78);
			this.emptySpaceItem20.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem20.Text = "emptySpaceItem7";
			this.emptySpaceItem20.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem22
			// 
			this.layoutControlItem22.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem22.Name = "layoutControlItem22";
			this.layoutControlItem22.Size = new System.Drawing.Size(0, 0);
			this.layoutControlItem22.Text = "layoutControlItem22";
			this.layoutControlItem22.TextSize = new System.Drawing.Size(50, 20);
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.dtePatternStartDate;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem2.Name = "layoutControlItem1";
			this.layoutControlItem2.Size = new System.Drawing.Size(692, 240);
			this.layoutControlItem2.Text = "Start";
			this.layoutControlItem2.TextSize = new System.Drawing.Size(24, 13);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.dtePatternStartDate;
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem3.Name = "layoutControlItem1";
			this.layoutControlItem3.Size = new System.Drawing.Size(692, 240);
			this.layoutControlItem3.Text = "Start";
			this.layoutControlItem3.TextSize = new System.Drawing.Size(24, 13);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(329, 529);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Translate = "Cancel";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(248, 529);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "Ok";
			this.btnOk.Translate = "Ok";
			// 
			// btnRemoveRecurrence
			// 
			this.btnRemoveRecurrence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRemoveRecurrence.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.btnRemoveRecurrence.Enabled = false;
			this.btnRemoveRecurrence.Location = new System.Drawing.Point(410, 529);
			this.btnRemoveRecurrence.Name = "btnRemoveRecurrence";
			this.btnRemoveRecurrence.Size = new System.Drawing.Size(115, 23);
			this.btnRemoveRecurrence.TabIndex = 5;
			this.btnRemoveRecurrence.Text = "RemoveRecurrence";
			this.btnRemoveRecurrence.Translate = "RemoveRecurrence";
			this.btnRemoveRecurrence.Click += new System.EventHandler(this.OnRemoveRecurrenceButtonClick);
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.chbNoEndDate;
			this.layoutControlItem6.Location = new System.Drawing.Point(335, 0);
			this.layoutControlItem6.Name = "layoutControlItem5";
			this.layoutControlItem6.Size = new System.Drawing.Size(80, 240);
			this.layoutControlItem6.Text = "layoutControlItem5";
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// layoutControlItem10
			// 
			this.layoutControlItem10.Control = this.chbDaily;
			this.layoutControlItem10.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem10.Name = "checkEdit1item";
			this.layoutControlItem10.Size = new System.Drawing.Size(535, 23);
			this.layoutControlItem10.Text = "checkEdit1item";
			this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem10.TextVisible = false;
			// 
			// emptySpaceItem21
			// 
			this.emptySpaceItem21.AllowHotTrack = false;
			this.emptySpaceItem21.Location = new System.Drawing.Point(0, 506);
			this.emptySpaceItem21.Name = "emptySpaceItem21";
			this.emptySpaceItem21.Size = new System.Drawing.Size(489, 10);
			this.emptySpaceItem21.TextSize = new System.Drawing.Size(0, 0);
			// 
			// RecurrenceDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(537, 564);
			this.Controls.Add(this.btnRemoveRecurrence);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.LayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RecurrenceDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Task Recurrence";
			((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).EndInit();
			this.LayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chbDaily.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtePatternStartDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtePatternStartDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtePatternEndDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtePatternEndDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbNoEndDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbEndAfter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnOcurrences.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbEndBy.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbWeekly.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbMonthly.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbYearly.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryWeek.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnWeeksInterval.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbMonday.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbTuesday.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbWednesday.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbThursday.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbFriday.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbSaturday.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbSunday.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRegenerateTaskWeekly.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnWeeksAfterCompleted.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnDaysInterval.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryDay.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryWeekday.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRegenerateNewTaskDaily.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnDaysAfterCompleted.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnDays2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryMonth.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnMonths.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryDayOfMonth.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboInstance.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboDayOfWeek.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnMonths2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRegenerateNewTaskMonthly.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnMonthsAfterCompleted.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryYear.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem43)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnDays3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem44)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboMonthOfTheYear.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRecurEveryMonthOfYear.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem45)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboInstance2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem46)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboDayOfWeek2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem47)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboMonthOfTheYear2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chbRegenerateNewTaskYearly.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem48)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnYearsAfterCompleted.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1item)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
