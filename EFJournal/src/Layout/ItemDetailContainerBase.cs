/*
 * Journal detail panel for an item form, built on the shared detail-container base. Initialize
 * attaches its handlers to the parent form's load, validate and save events. On load,
 * system-generated journals have their editable fields locked, and History or Item Conflict
 * journals also get their Note locked. After loading, the event dates are either locked or given a
 * minimum date. Saving a new journal marks it manual, can cancel when a calendar item was already
 * converted, and afterwards tags the source calendar entry.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.FormsCommon.Controls;
using jalsaRen.Core.FormsCommon.Helpers;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Helpers;
using DataTable = System.Data.DataTable;
using CategorizationHelper = jalsaRen.Core.OutlookAccess.Helpers.CategorizationHelper;
using DateTimePickerInitValueType = jalsaRen.Core.GUI.DateTimePickerInitValueType;

namespace EFJournal.Layout
{
	/// <summary>
	/// Database journal item outlook detail form
	/// </summary>
	public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
	{
		#region Fields

		private IContainer components;
		private readonly StartDateEndDateValidator startDateEndDateValidator;

		#region Controls

		/// <summary>
		/// Refers to the Company.
		/// </summary>
		protected ParentContactsTextBox srtCompany;

		/// <summary>
		/// Refers to the Contact.
		/// </summary>
		protected ChildContactsTextBox srtContact;

		/// <summary>
		/// Refers to the superior item.
		/// </summary>
		protected SuperiorItemMultiObjectLookup molSuperiorItem;

		/// <summary>
		/// Refers to the event start time.
		/// </summary>
		protected jalsaRenDateTimePicker dtpEventStart;

		/// <summary>
		/// Refers to the importance.
		/// </summary>
		protected jalsaRenEnumComboBox cboImportance;

		/// <summary>
		/// Refers to the event end time.
		/// </summary>
		protected jalsaRenDateTimePicker dtpEventEnd;

		/// <summary>
		/// Refers to the type.
		/// </summary>
		protected jalsaRenWorkflowTypeComboBox cboType;

		/// <summary>
		/// Refers to the text box.
		/// </summary>
		protected jalsaRenTextBox txtTitle;

		/// <summary>
		/// Refers to the marketing.
		/// </summary>
		protected jalsaRenSingleRelationTextBox srtMarketing;

		/// <summary>
		/// Refers to the phone box.
		/// </summary>
		protected jalsaRenPhoneBox phbTelephone;

		/// <summary>
		/// Refers to the picture.
		/// </summary>
		protected jalsaRenPhotoBox picPicture;

		#endregion

		#endregion

		#region Constructors

		public ItemDetailContainerBase()
		{
			InitializeComponent();
			// The validator needs both date pickers, so it can only be built after
			// InitializeComponent has created them.
			startDateEndDateValidator = new StartDateEndDateValidator(dtpEventStart, dtpEventEnd);
		}

		#endregion

		#region Overrided members

		/// <summary>
		/// Gets the item type control.
		/// </summary>
		public override jalsaRenTypeComboBox ItemTypeControl
		{
			get { return cboType; }
		}

		/// <summary>
		/// The as cast yields null when DataItem is some other type, and ExecuteLockJournalLogic
		/// dereferences this without a check.
		/// </summary>
		private JournalBusinessObject JournalItem
		{
			get { return DataItem as JournalBusinessObject; }
		}

		#endregion

		#region Method overrides

		protected override void Initialize(IDataItemDetailForm parentForm)
		{
			base.Initialize(parentForm);
			parentForm.AfterLoaded += OnAfterLoaded;
			parentForm.BeforeSaved += OnBeforeSaved;
			((IRelationGridParent)parentForm).AfterSaved += OnAfterSave;
			parentForm.ValidateItem += OnValidateItem;
			parentForm.Load += OnFormLoad;
		}

		#endregion

		#region Private methods

		private void OnFormLoad(object sender, EventArgs e)
		{
			// A missing System value defaults to false, so journals not flagged as system stay
			// fully editable and skip all locking.
			if (!DataItem.GetBoolean("System", false).Value)
			{
				return;
			}
			LockJournalFields();

			EnumerationsManager enumManager = new EnumerationsManager(ItemStore, true, null);
			// Enumeration entries are found by their name within JournalType, and the comparison
			// below reads .Value on both results.
			Guid? historyType = enumManager.GetEnumValueItemByName("JournalType - History", "JournalType")?.ItemGuid;
			Guid? itemConflictType =
				enumManager.GetEnumValueItemByName("JournalType - Item Conflict", "JournalType")?.ItemGuid;
			// TypeEn is compared against both looked-up types; a match on either also locks the
			// Note field on top of the fields already locked.
			if ((DataItem.GetGuid("TypeEn") == historyType.Value) ||
				(DataItem.GetGuid("TypeEn") == itemConflictType.Value))
			{
				((IOutlookControl)this.GetFieldControl("Note")).LockItem(true);
			}
		}

		private void OnAfterLoaded(object sender, FormEventArgs e)
		{
			ExecuteLockJournalLogic();
		}

		private void OnValidateItem(object sender, OutlookFormValidationEventArgs e)
		{
			// Strictly less than, so an end equal to the start passes validation.
			if (dtpEventEnd.DateTime < dtpEventStart.DateTime)
			{
				e.SetErrorMessage(this.GetResourceString("EndOccursBeforeStart"));
			}
		}

		private void OnBeforeSaved(object sender, CancelEventArgs e)
		{
			// Runs only while the item has not been created yet, so the item being saved is new.
			if (!DataItemCreated)
			{
				// Writing 0 makes every journal first saved through this form count as manual;
				// OnFormLoad then leaves it editable.
				DataItem["System"] = 0; // Make this journal manual
				if (DataItem["Calendar_ORIGIN"] != null)
				{
					GlobalSettingsManager manager = new GlobalSettingsManager(ItemStore, null);
					// The duplicate check runs only when journals for non-jalsaRen calendar items are
					// not allowed and the entry came from a calendar item.
					if (!manager.AllowJournalForNoneWayCalendar)
					{
						// The Calendar_ORIGIN check above guarantees a value, so reading .Value
						// here is expected to succeed.
						Guid itemId = DataItem.GetGuid("Calendar_ORIGIN").Value;
						CalendarHelper helper = new CalendarHelper(ItemStore);
						// The lookup is scoped to the current user, so another user's conversion
						// of the same calendar item does not block this save.
						if (helper.ExistsConvertedItem("Journal", itemId, ItemStore.UserGuid))
						{
							MessageBoxHelper.Warn(this, this.GetResourceString("JournalForCalendarAlreadyExists"));
							e.Cancel = true;
							return;
						}
					}
				}
			}
		}

		private void OnAfterSave(object sender, SaveItemEventArgs e)
		{
			// Only the first save of a new journal tags the calendar entry; later saves leave it
			// untouched.
			if (!e.IsNewItemSaving)
			{
				return;
			}
			// get calendar entry ID string
			var journalCalendarEntryId = Convert.ToString(DataItem["CalendarEntryID"]);
			// Convert.ToString turns a null field into an empty string, so null and empty both
			// skip tagging.
			if (string.IsNullOrEmpty(journalCalendarEntryId))
			{
				return;
			}
			CategorizationHelper.AddCalendarCategory(OutlookApplicationManager.Instance, journalCalendarEntryId, "Journal");
		}

		/// <summary>
		/// The sender must be a jalsaRenOutlookFormLayoutControl; the helper inspects the
		/// project-lead, company and contact relations and returns the control to focus, which is
		/// handed back through e.Argument.
		/// </summary>
		protected void OnGiveFocusToCustomControl(object sender, GenericEventArgs<Control> e)
		{
			var formLayoutControl = (jalsaRenOutlookFormLayoutControl)sender;
			LayoutControlHelper.GiveFocusToItemNameWhenRelationFieldsAreFilled(formLayoutControl,
				new[] {"vw_ProjectLead", "Companies_COMPANY", "Contacts_CONTACT"}, "FileAs", out Control control);
			e.Argument = control;
		}

		private void ExecuteLockJournalLogic()
		{
			// A read-only EventStart locks both pickers together; otherwise both share the item's
			// FirstAcceptableDate as the earliest selectable value.
			if (JournalItem.IsFieldReadOnly("EventStart"))
			{
				dtpEventStart.ReadOnly = true;
				dtpEventEnd.ReadOnly = true;
			}
			else
			{
				dtpEventStart.SetMinimumDateTime(JournalItem.FirstAcceptableDate);
				dtpEventEnd.SetMinimumDateTime(JournalItem.FirstAcceptableDate);
			}
		}

		/// <summary>
		/// Covers every input control on this panel except picPicture; the Note field lives outside
		/// this panel and is locked separately in OnFormLoad.
		/// </summary>
		private void LockJournalFields()
		{
			molSuperiorItem.ReadOnly = true;
			srtCompany.ReadOnly = true;
			srtContact.ReadOnly = true;
			srtMarketing.ReadOnly = true;
			txtTitle.ReadOnly = true;
			cboImportance.ReadOnly = true;
			cboType.ReadOnly = true;
			dtpEventEnd.ReadOnly = true;
			dtpEventStart.ReadOnly = true;
			phbTelephone.ReadOnly = true;
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Standard disposal pattern: components is released only on an explicit Dispose, then
			// the base class cleans up.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
			srtCompany = new ParentContactsTextBox();
			srtContact = new ChildContactsTextBox();
			molSuperiorItem = new SuperiorItemMultiObjectLookup();
			dtpEventStart = new jalsaRenDateTimePicker();
			cboImportance = new jalsaRenEnumComboBox();
			dtpEventEnd = new jalsaRenDateTimePicker();
			cboType = new jalsaRenWorkflowTypeComboBox();
			txtTitle = new jalsaRenTextBox();
			srtMarketing = new jalsaRenSingleRelationTextBox();
			phbTelephone = new jalsaRenPhoneBox();
			picPicture = new jalsaRenPhotoBox();
			((System.ComponentModel.ISupportInitialize) (txtTitle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (picPicture.Properties)).BeginInit();
			SuspendLayout();
			// 
			// srtCompany
			// 
			srtCompany.Anchor = System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right;
			srtCompany.ChildRelationTextBox = srtContact;
			srtCompany.DisplayMember = "CompanyName";
			srtCompany.LayoutFolderName = "Journal";
			srtCompany.LayoutKey = "Company";
			srtCompany.Location = new System.Drawing.Point(94, 59);
			srtCompany.MinimumSize = new System.Drawing.Size(160, 20);
			srtCompany.Name = "srtCompany";
			srtCompany.PermissionKey = "Company";
			srtCompany.RelationType = "COMPANY";
			srtCompany.Size = new System.Drawing.Size(394, 20);
			srtCompany.TabIndex = 1;
			srtCompany.TableName = "Companies";
			srtCompany.TooTipTranslate = "ChooseCompany";
			// 
			// srtContact
			// 
			srtContact.Anchor = System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right;
			srtContact.DisplayMember = "FileAs";
			srtContact.LayoutFolderName = "Journal";
			srtContact.LayoutKey = "Contact";
			srtContact.Location = new System.Drawing.Point(94, 83);
			srtContact.MinimumSize = new System.Drawing.Size(160, 20);
			srtContact.Name = "srtContact";
			srtContact.ParentRelationTextBox = srtCompany;
			srtContact.PermissionKey = "Contact";
			srtContact.RelationType = "CONTACT";
			srtContact.Size = new System.Drawing.Size(394, 20);
			srtContact.TabIndex = 2;
			srtContact.TableName = "Contacts";
			srtContact.TooTipTranslate = "ChooseContact";
			// 
			// molSuperiorItem
			// 
			molSuperiorItem.Anchor = System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right;
			molSuperiorItem.CompanyBox = srtCompany;
			molSuperiorItem.ContactBox = srtContact;
			molSuperiorItem.DatabaseObjectDescriptorType = DatabaseObjectDescriptorType.EmailSuperiorItemDescriptor;
			molSuperiorItem.DataTables = new[] {"Leads", "Projects"};
			molSuperiorItem.DisplayMember = "FileAs";
			molSuperiorItem.LayoutFolderName = "Journal";
			molSuperiorItem.LayoutKey = "SuperiorItem";
			molSuperiorItem.Location = new System.Drawing.Point(94, 35);
			molSuperiorItem.MinimumSize = new System.Drawing.Size(160, 20);
			molSuperiorItem.Name = "molSuperiorItem";
			molSuperiorItem.PermissionKey = "SuperiorItem";
			molSuperiorItem.RelationType = "SUPERIORITEM";
			molSuperiorItem.Size = new System.Drawing.Size(394, 20);
			molSuperiorItem.TabIndex = 0;
			molSuperiorItem.TableDefinitionXml = "SuperiorItemTableDefinition.xml";
			molSuperiorItem.ToolTipResourceKey = "SuperiorItemToolTip";
			molSuperiorItem.ValueMember = "ItemID";
			// 
			// dtpEventStart
			// 
			dtpEventStart.AllowNullInput = false;
			dtpEventStart.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			dtpEventStart.Appearance.BackColor = Color.Transparent;
			dtpEventStart.Appearance.Options.UseBackColor = true;
			dtpEventStart.DateTimeDataType = DateTimeDataType.DateTime;
			dtpEventStart.EditValue = null;
			dtpEventStart.Field = "EventStart";
			dtpEventStart.InitValue = DateTimePickerInitValueType.CurrentDate;
			dtpEventStart.Location = new System.Drawing.Point(582, 35);
			dtpEventStart.Name = "dtpEventStart";
			dtpEventStart.ReadOnly = false;
			dtpEventStart.Size = new System.Drawing.Size(208, 20);
			dtpEventStart.TabIndex = 4;
			// 
			// cboImportance
			// 
			cboImportance.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			cboImportance.EnumType = "Importance";
			cboImportance.Field = "ImportanceEn";
			cboImportance.Location = new System.Drawing.Point(582, 107);
			cboImportance.MinimumSize = new System.Drawing.Size(60, 20);
			cboImportance.Name = "cboImportance";
			cboImportance.Size = new System.Drawing.Size(208, 20);
			cboImportance.TabIndex = 7;
			// 
			// dtpEventEnd
			// 
			dtpEventEnd.AllowNullInput = false;
			dtpEventEnd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			dtpEventEnd.Appearance.BackColor = Color.Transparent;
			dtpEventEnd.Appearance.Options.UseBackColor = true;
			dtpEventEnd.DateTimeDataType = DateTimeDataType.DateTime;
			dtpEventEnd.EditValue = null;
			dtpEventEnd.Field = "EventEnd";
			dtpEventEnd.InitValue = DateTimePickerInitValueType.CurrentDate;
			dtpEventEnd.Location = new System.Drawing.Point(582, 59);
			dtpEventEnd.Name = "dtpEventEnd";
			dtpEventEnd.ReadOnly = false;
			dtpEventEnd.Size = new System.Drawing.Size(208, 20);
			dtpEventEnd.TabIndex = 5;
			// 
			// cboType
			// 
			cboType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			cboType.EnumType = "JournalType";
			cboType.Field = "TypeEn";
			cboType.Location = new System.Drawing.Point(582, 83);
			cboType.MinimumSize = new System.Drawing.Size(60, 20);
			cboType.Name = "cboType";
			cboType.Size = new System.Drawing.Size(208, 20);
			cboType.TabIndex = 6;
			// 
			// txtTitle
			// 
			txtTitle.Anchor = System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right;
			txtTitle.EditValue = "";
			txtTitle.Field = "FileAs";
			txtTitle.Location = new System.Drawing.Point(94, 107);
			txtTitle.MinimumSize = new System.Drawing.Size(60, 20);
			txtTitle.Name = "txtTitle";
			txtTitle.Properties.MaxLength = 256;
			txtTitle.Size = new System.Drawing.Size(394, 20);
			txtTitle.TabIndex = 3;
			// 
			// srtMarketing
			// 
			srtMarketing.DisplayMember = "FileAs";
			srtMarketing.LayoutFolderName = "Journal";
			srtMarketing.LayoutKey = "Marketing";
			srtMarketing.Location = new System.Drawing.Point(94, 104);
			srtMarketing.MinimumSize = new System.Drawing.Size(160, 20);
			srtMarketing.Name = "srtMarketing";
			srtMarketing.PermissionKey = "Marketing";
			srtMarketing.RelationType = "MARKETING";
			srtMarketing.Size = new System.Drawing.Size(394, 20);
			srtMarketing.TabIndex = 39;
			srtMarketing.TableName = "Marketing";
			srtMarketing.TooTipTranslate = "Marketing";
			// 
			// phbTelephone
			// 
			phbTelephone.EditValue = "";
			phbTelephone.Field = "Phone";
			phbTelephone.Location = new System.Drawing.Point(582, 128);
			phbTelephone.MinimumSize = new System.Drawing.Size(80, 20);
			phbTelephone.Name = "phbTelephone";
			phbTelephone.ReadOnly = false;
			phbTelephone.Size = new System.Drawing.Size(208, 20);
			phbTelephone.TabIndex = 40;
			// 
			// picPicture
			// 
			picPicture.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			picPicture.DefaultBitmapResourceName = "DocumentsNoPreviewPicture";
			picPicture.Field = "Picture";
			picPicture.Location = new System.Drawing.Point(0, 0);
			picPicture.Name = "picPicture";
			picPicture.Properties.Appearance.BackColor = Color.Transparent;
			picPicture.Properties.Appearance.Options.UseBackColor = true;
			picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			picPicture.Properties.NullText = " ";
			picPicture.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
			picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			picPicture.Size = new System.Drawing.Size(100, 96);
			picPicture.TabIndex = 1;
			// 
			// ItemDetailContainerBase
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Name = "ItemDetailContainerBase";
			((System.ComponentModel.ISupportInitialize) (txtTitle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize) (picPicture.Properties)).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
