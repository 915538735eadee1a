/*
 * Wraps an Outlook appointment inspector window. It docks a panel whose combo selects a superior
 * (parent) item for the appointment, and it converts the appointment into work reports or journal
 * entries through ConvertAppointmentHelper. LoadInitialValues fills the combo from the
 * appointment's superior fields, its "LinkWithNew-" user properties or its TASKPARENT relations.
 * It also sets the combo's null text and read-only state from database readiness, create
 * permission and tracked-folder status. When the user edits the combo, panel_EditValueChanged and
 * OnSuperiorItemChanged prefill data from the new parent and rewrite the appointment's ItemGuid
 * and superior fields; the disableSuperiorItemChange flag holds this back while the combo is
 * filled from code. Office 2003 command bar buttons are enabled in InternalUpdateWindow, their
 * toolbar placement is kept in ApplicationSettings, and their COM objects are released in Dispose.
 */
using System;
using jalsaRen.Core.Office.Addins.CalendarAddin.Controls;
using jalsaRen.Core.Office.Controllers.Base;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Office.ItemManagers;
using jalsaRen.Core.Office;
using jalsaRen.Core.Office.Wrappers;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.Properties;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Resources;
using jalsaRen.Core.OutlookStub.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Data;
using System.Linq;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Interfaces;
#pragma warning disable 618

namespace jalsaRen.Core.Office.Wrappers
{
	/// <summary>
	/// Serializable, but every COM and UI field declared here is NonSerialized. Of this class's own
	/// fields, only disableSuperiorItemChange and the three button name strings are serialized.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
    internal class CalendarWindowWrapper : WindowWrapperBase
	{
		/// <summary>
		/// Created by CreateDockedControl. LoadInitialValues, TranslateControls, OnItemCreated and
		/// DockedPanelMinimumHeight use it without a null check, so they expect it to exist by the
		/// time they run.
		/// </summary>
		[NonSerialized]
		private OutlookCalendarWindowPanel panel;

        [NonSerialized]
	    private readonly NavigationControlsBuilder navigationControlsBuilder = new NavigationControlsBuilder(false);
        [NonSerialized]
        private Microsoft.Office.Core.CommandBar office2003commandBar;
        [NonSerialized]
        private Microsoft.Office.Core.CommandBarPopup office2003commandBarPopup;
        /// <summary>
        /// SetConvertToButtonEnabled only ever switches these buttons on, and Dispose releases them
        /// as COM objects.
        /// </summary>
        [NonSerialized]
        private Microsoft.Office.Core.CommandBarButton office2003btnConvertToWorkReport;
        [NonSerialized]
        private Microsoft.Office.Core.CommandBarButton office2003btnConvertToJournal;

	    /// <summary>
	    /// While true, OnSuperiorItemChanged ignores combo edits. LoadInitialValues sets it before
	    /// filling the combo from stored data, so loading does not rewrite the appointment, and its
	    /// finally block clears it again.
	    /// </summary>
	    private bool disableSuperiorItemChange;

		#region Constructors

	    private const string JALSAREN_COMMANDBAR_NAME = "Toolbar.Calendar.jalsaRen";

        private readonly string convertToWorkReportButtonName;
        private readonly string convertToJournalButtonName;
        private readonly string convertToPopupName;

        public CalendarWindowWrapper(
                Inspector inspector,
				ItemManagerBase itemManger, 
				IFormManager formManager, 
				AttachControllerBase attachController
			) : base(inspector, itemManger, formManager, attachController)
		{
            // Suffixing WindowHandle makes the names distinct per inspector window; for example,
            // handle 1234 gives "Toolbar.Calendar.jalsaRen.ConvertToWorkReport.1234".
            convertToWorkReportButtonName = "Toolbar.Calendar.jalsaRen.ConvertToWorkReport." + WindowHandle;
            convertToJournalButtonName = "Toolbar.Calendar.jalsaRen.ConvertToJournal." + WindowHandle;
            convertToPopupName = "Toolbar.Calendar.jalsaRen.ConvertTo." + WindowHandle;
		}

		#endregion

		#region Overrides

		public override RelationItems RelationItems { get { throw new NotImplementedException(); } }

		/// <summary>
		/// When the base initialization fails it returns false and leaves the descriptor untouched.
		/// Otherwise it stores the appointment's ItemGuid, or a newly created one, so that
		/// OnSuperiorItemChanged can later give an unlinked appointment this same guid.
		/// </summary>
		public override bool Initialize(ItemBase item)
		{
			if (!base.Initialize(item))
                return false;

		    var appointment = item as AppointmentItem;
		    itemDescriptor.ItemGuid = appointment.ItemGuid ?? OutlookItem.CreateNewGuid();
		    return true;
		}

		public override void OnLinkWithChange(
			ItemBase item,
			RelationChangedEventArgs args
			)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override bool OnLinkWithNew(
			ItemBase item,
			LinkEventArgs args
			)
		{
			throw new NotImplementedException();
		}

		public override bool OnLinkWithExisting(LinkEventArgs args)
		{
			throw new NotImplementedException();
		}

		protected override void LinkWithNew(LinkEventArgs args)
		{
			throw new NotImplementedException();
		}

		protected override bool LinkWithExisting(LinkEventArgs args)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Only the two conversion actions are handled, each with the item cast to AppointmentItem;
		/// any other action returns false instead of throwing.
		/// </summary>
		public override object ExecuteAction(
				jalsaRenActions action, 
				ItemBase item, 
				System.Collections.Hashtable parameters)
		{
			switch(action)
			{
                case jalsaRenActions.ConvertToWorkReport:
					return OnConvertToWorkReport(item as AppointmentItem);
				case jalsaRenActions.ConvertToJournal:
					return OnConvertToJournal(item as AppointmentItem);
			}
			return false;
		}

		/// <summary>
		/// Saves the appointment before converting it. The global setting passed in is the same one
		/// SetConvertToButtonEnabled uses to decide whether the button needs a superior item.
		/// </summary>
		private bool OnConvertToWorkReport(AppointmentItem appointment)
		{
            appointment.Save();
            return new ConvertAppointmentHelper(formManager.ItemStore).ConvertAppointmentsTo("WorkReports", new ItemBase[] { appointment }, formManager.GlobalSettingsManager.AllowWorkReportForNoneWayCalendar); 
		}

		/// <summary>
		/// Follows the same steps as OnConvertToWorkReport, but targets "Journal" and uses the
		/// journal-specific global setting.
		/// </summary>
		private bool OnConvertToJournal(AppointmentItem appointment)
		{
            appointment.Save();
            var helper = new ConvertAppointmentHelper(formManager.ItemStore);
            return helper.ConvertAppointmentsTo("Journal", new ItemBase[] { appointment }, formManager.GlobalSettingsManager.AllowJournalForNoneWayCalendar);
		}

		/// <summary>
		/// Subscribing here routes every combo edit through panel_EditValueChanged for as long as
		/// the panel lives.
		/// </summary>
		protected override System.Windows.Forms.Control CreateDockedControl()
		{
			panel = new OutlookCalendarWindowPanel();
            panel.EditValueChanged += panel_EditValueChanged;
			return panel;
		}

        /// <summary>
        /// Acts only when the combo value differs from the stored SuperiorItemGuid, so re-selecting
        /// the current parent does nothing, while clearing the combo on a linked item counts as a
        /// change. The item fetched from GetItemBase is disposed once the check is done.
        /// </summary>
        void panel_EditValueChanged(object sender, System.EventArgs e)
        {
            // A non-null combo value is unboxed as Guid, so the combo is expected to hold Guid
            // values.
            var relatedItemKey = panel.ComboEditValue == null ? (Guid?)null : (Guid)panel.ComboEditValue;
            using (var item = GetItemBase() as AppointmentItem)
            {
                if (item == null) return;
                if (item.SuperiorItemGuid != relatedItemKey)
                    OnSuperiorItemChanged(item);
            }
        }

		/// <summary>
		/// Chooses what the combo shows in this order: a stored superior item, then a TASKPARENT
		/// relation for a saved item with a guid, then the LinkWithNew parent for an item with a
		/// guid but no entry ID, then a locked message for an assigned appointment. Permission and
		/// tracked-folder checks afterwards can still lock the combo.
		/// </summary>
		public override void LoadInitialValues(Inspector inspector)
		{
            TranslateControls();
            using (var appointmentItem = inspector.GetCurrentItem() as AppointmentItem)
            {
                try
                {
                    if (appointmentItem == null)
                        return;

                    // Without a ready database the whole panel is disabled and shows a
                    // not-synchronized message. The steps below still run.
                    if (!ApplicationSettings.IsDatabaseReady)
                    {
                        panel.NullText = StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), "CALENDAR_PARENT_NOT_SYNCHRONIZED");
                        panel.Enabled = false; // disallow link with existing because of database not synchronized
                    }
                    else
                    {
                        panel.NullText = TranslateResource("CALENDAR_PARENT_EMPTY");
                    }

                    // These user properties name a parent item, its folder and the relation type;
                    // any of them may be null.
                    var parentItemGuid = appointmentItem.GetGuidUserProperty("LinkWithNew-ItemId");
                    var parentFolderName = appointmentItem.GetStringUserProperty("LinkWithNew-Folder");
                    var relationType = appointmentItem.GetStringUserProperty("LinkWithNew-RelationType");

                    // The panel receives the window handle and this wrapper before any related
                    // item is loaded into it.
                    panel.ParentWindowHandle = WindowHandle;
                    panel.InitializeControl(this, formManager.ItemStore);

                    // For a new item with a GENERAL relation, the combo is set from that relation
                    // and the method returns. This skips the superior, permission and
                    // tracked-folder steps below, but the finally block still runs.
                    if(IsNew)
                    {
                        if (parentItemGuid != null)
                            OnNewItemLinkedBeingCreated(parentItemGuid.Value, parentFolderName, relationType);

                        if (relationType == "GENERAL")
                        {
                            OnNewAppointmentUsingGeneralRelation(parentItemGuid.Value, parentFolderName);
                            return;   
                        }
                    }

                    if (appointmentItem != null)
                    {
                        if (appointmentItem.SuperiorItemGuid != null)
                        {
                            // Set before loading, so any EditValueChanged raised by the panel does
                            // not reach OnSuperiorItemChanged and overwrite the stored superior
                            // fields.
                            this.disableSuperiorItemChange = true;
                            panel.LoadRelatedItem(appointmentItem.SuperiorItemGuid.Value, appointmentItem.SuperiorFolderName);
                        }
                        else if (appointmentItem.ItemGuid != null && appointmentItem.EntryID != null)
                        {
                            this.disableSuperiorItemChange = true;
                            // A saved item with no superior field looks up its TASKPARENT
                            // relations. Only the first identifier found is shown, and the combo
                            // is made read-only whether or not one exists.
                            var relatedIdentifiers = new Data.RelationsManager(formManager.ItemStore).GetRelatedItemIdentificators(appointmentItem.ItemGuid.Value, "TASKPARENT", null, null);
                            if (!relatedIdentifiers.IsEmpty())
                            {
                                var parentIdentifier = relatedIdentifiers.First();
                                panel.SetRelatedItemValue(parentIdentifier.ItemGuid, parentIdentifier.FolderName);
                            }
                            else
                                panel.NullText = TranslateResource("ITEM_NOT_AVAILABLE");
                            panel.ComboReadOnly = true; //prevent user from changing the value
                        }
                        else if (appointmentItem.ItemGuid != null)
                        {
                            // A parent from the Users folder is not shown as a superior item.
                            // Instead that user is invited, and the parent relation recorded for
                            // the created item is removed.
                            if (parentFolderName != null && parentFolderName == "Users")
                            {
                                this.InviteUser(appointmentItem, parentItemGuid.Value);
                                itemManager.RemoveParentRelationFromItemCreated(appointmentItem);
                            }
                            else if (parentItemGuid != null)
                            {
                                panel.SetRelatedItemValue(parentItemGuid.Value, parentFolderName);
                            }
                        }
                        else if (appointmentItem.EntryID != null && appointmentItem.IsAssigned)
                        {
                            this.SetNullTextAndMakeReadOnly("APPOINTMENT_ASSIGNED_CANNOT_SET_SUPERIOR_ITEM");
                        }
                    }

                    // Without create permission in this module the combo is locked and the method
                    // returns, so the tracked-folder check is skipped in that case.
                    if(!formManager.PermissionsManager.CanCreateItemsInModule(FolderName))
                    {
                        this.SetNullTextAndMakeReadOnly("CALENDAR_PARENT_INSUFFICIENT_PERMISSIONS");
                        return;
                    }

                    // This can replace null text set earlier, for example the text from the
                    // assigned-appointment branch.
                    if (!appointmentItem.IsInTrackedFolder())
                        this.SetNullTextAndMakeReadOnly("CALENDAR_NOT_IN_TRACKED_FOLDER");

                }
                finally
                {
                    // Runs on every exit, including early returns and exceptions, so user edits
                    // made after loading are handled normally.
                    this.disableSuperiorItemChange = false;
                }
            }
		}

        /// <summary>
        /// Does nothing when GetSuperiorItemIdentificator returns null. The flag is cleared first,
        /// so any EditValueChanged raised by SetRelatedItemValue is not held back from
        /// OnSuperiorItemChanged.
        /// </summary>
        private void OnNewAppointmentUsingGeneralRelation(Guid parentItemGuid, string folderName)
        {
            var superiorItem = GetSuperiorItemIdentificator(parentItemGuid, folderName);
            if (superiorItem != null)
            {
                disableSuperiorItemChange = false;
                panel.SetRelatedItemValue(superiorItem.ItemGuid, superiorItem.FolderName);
            }
        }

        private void SetNullTextAndMakeReadOnly(string resourceKey)
        {
            panel.NullText = TranslateResource(resourceKey);
            panel.ComboReadOnly = true;
        }

        /// <summary>
        /// No invitation is sent when the linked user is the current user (matched by UserGuid) or
        /// has no Email1Address.
        /// </summary>
        private void InviteUser(AppointmentItem appointment, Guid itemGuid)
        {
            if (formManager.PermissionsManager.UserGuid == itemGuid) return;
            string userEmail = formManager.ItemStore.LoadItem(itemGuid, "Users")["Email1Address"] as string;
            if (!string.IsNullOrEmpty(userEmail))
                appointment.InviteUser(userEmail);
        }

        /// <summary>
        /// The previous parent is loaded from the stored superior fields at the start, before those
        /// fields are overwritten at the end; the new parent comes from the selected row's ItemID
        /// and ObjectType.
        /// </summary>
        private void OnSuperiorItemChanged(AppointmentItem appointment)
        {
            if (disableSuperiorItemChange) return;
            var selectedRow = panel.SelectedRow;
            var selectedGuid = selectedRow == null ? (Guid?) null : selectedRow.ItemID;
            var folderName = selectedRow == null ? null : selectedRow.ObjectType;
            var parentItem = appointment.SuperiorItemGuid == null ? null : formManager.ItemStore.LoadItem(appointment.SuperiorItemGuid.Value, appointment.SuperiorFolderName);
            var newParentItem = selectedGuid == null ? null : formManager.ItemStore.LoadItem(selectedGuid.Value, folderName);

            UpdateAppointmentInformation(appointment, newParentItem, parentItem);

            // Selecting a row marks the appointment as new when it lacks a guid or an entry ID,
            // and gives it the descriptor's guid if it has none. Clearing the selection unmarks it
            // and drops its ItemGuid along with both superior fields.
            if (selectedRow != null)
            {
                if (appointment.ItemGuid == null || string.IsNullOrEmpty(appointment.EntryID))
                    this.SetIsNew(appointment, true);

                if (appointment.ItemGuid == null)
                    appointment.ItemGuid = itemDescriptor.ItemGuid;

                appointment.SuperiorItemGuid = selectedGuid;
                appointment.SuperiorFolderName = folderName;
            }
            else
            {
                this.SetIsNew(appointment, false);
                appointment.ItemGuid = null;
                appointment.SuperiorItemGuid = null;
                appointment.SuperiorFolderName = null;
            }
        }

        /// <summary>
        /// CalendarInformationFiller first decides whether prefill applies at all. If it does, a
        /// new parent updates the appointment's parameters, while a null one resets them, with the
        /// previous parent passed in.
        /// </summary>
        private void UpdateAppointmentInformation(AppointmentItem appointment, OutlookItem newSuperiorItem, OutlookItem previousSuperiorItem)
        {
            var informationFiller = new CalendarInformationFiller(formManager.ItemStore);
            if (!informationFiller.CanPrefillDataOnItem(appointment, newSuperiorItem, previousSuperiorItem))
                return;

            if (newSuperiorItem != null)
                informationFiller.UpdateItemParameters(appointment, newSuperiorItem, previousSuperiorItem);
            else
                informationFiller.ResetItemParameters(appointment, previousSuperiorItem);
        }

        /// <summary>
        /// Office major version 15 and later show the translated label as is. Earlier versions,
        /// such as 14, get a trailing ":".
        /// </summary>
        private void TranslateControls()
        {
            panel.LabelText = jalsaRenResources.Translate(System.Reflection.Assembly.GetExecutingAssembly(), "CALENDAR_PARENT_LABEL");

            if (OfficeUtils.OfficeMajorVersion >= 15)
                return;

            panel.LabelText = panel.LabelText + ":";
        }
        #endregion

        /// <summary>
        /// The conversion buttons are updated before the base window update runs.
        /// </summary>
        public override void InternalUpdateWindow(ItemBase item)
        {
            SetConvertToButtonEnabled(office2003btnConvertToWorkReport, formManager.GlobalSettingsManager.AllowWorkReportForNoneWayCalendar);
            SetConvertToButtonEnabled(office2003btnConvertToJournal, formManager.GlobalSettingsManager.AllowJournalForNoneWayCalendar);
            base.InternalUpdateWindow(item);
        }

        /// <summary>
        /// This method only enables buttons. A null button, one that is already enabled, or a
        /// database or agent that is not ready leaves the button as it is. When the setting is
        /// false, the appointment must have a SuperiorItemGuid; for example, a false setting and no
        /// superior item keeps the button disabled.
        /// </summary>
        private void SetConvertToButtonEnabled(Microsoft.Office.Core.CommandBarButton button, bool enableForNotImportedCalendarItems)
        {
            if (button != null && !button.Enabled && WindowManager.IsDatabaseReadyAndIsAgentRunning())
            {
                if (enableForNotImportedCalendarItems)
                {
                    button.Enabled = true;
                }
                else
                {
                    using (var appointment = GetItemBase() as AppointmentItem)
                    {
                        if (appointment != null)
                        {
                            if (appointment.SuperiorItemGuid != null)
                                button.Enabled = true;
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Once the item has been created, a superior item already chosen in the combo can no
        /// longer be changed.
        /// </summary>
        public override void OnItemCreated()
        {
            if (panel.ComboEditValue != null)
                panel.ComboReadOnly = true;
        }

        public override void OnItemRemoved(ItemBase itemBase)
        {

        }

        #region IDisposable members

        /// <summary>
        /// COM references are released on both the disposing and the non-disposing path, while the
        /// managed panel and builder are disposed only when disposing is true. The Disposed check
        /// stops a repeated call from running this cleanup again.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (!Disposed)
			{
                if (office2003btnConvertToWorkReport != null)
                {
                    InteropUtils.ReleaseComObject(office2003btnConvertToWorkReport);
                    office2003btnConvertToWorkReport = null;
                }
                if (office2003btnConvertToJournal != null)
                {
                    InteropUtils.ReleaseComObject(office2003btnConvertToJournal);
                    office2003btnConvertToJournal = null;
                }
                if (office2003commandBarPopup != null)
                {
                    InteropUtils.ReleaseComObject(office2003commandBarPopup);
                    office2003commandBarPopup = null;
                }
				if (disposing)
				{
                    if(navigationControlsBuilder != null)
                        navigationControlsBuilder.Dispose();
					if(panel != null)
						panel.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

	    /// <summary>
	    /// The item counts as new until its descriptor has an entry ID.
	    /// </summary>
	    public override bool IsNew
	    {
	        get { return itemDescriptor == null || string.IsNullOrEmpty(itemDescriptor.EntryId); }
	    }

        /// <summary>
        /// This reads from the panel, so it must not be used before CreateDockedControl has run.
        /// </summary>
        protected override int DockedPanelMinimumHeight
        {
            get { return panel.MinimumSize.Height; }
        }

        private string TranslateResource(string resourceKey)
        {
            return StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), resourceKey);
        }
        #region Office 2003 toolbar methods

        /// <summary>
        /// Each stored value is applied only when present, so unset values keep the bar's current
        /// placement. Position is cast back from the int stored by SaveOffice2003ToolbarPosition.
        /// </summary>
        protected override void LoadOffice2003ToolbarPosition()
        {
            if (office2003commandBar == null)
                return;

            var left = ApplicationSettings.InspectorCalendarToolBarLeft;
            if (left != null)
                office2003commandBar.Left = (int)left;

            var top = ApplicationSettings.InspectorCalendarToolBarTop;
            if (top != null)
                office2003commandBar.Top = (int)top;

            var rowIndex = ApplicationSettings.InspectorCalendarToolBarRowIndex;
            if (rowIndex != null)
                office2003commandBar.RowIndex = (int)rowIndex;

            var position = ApplicationSettings.InspectorCalendarToolBarPosition;
            if (position != null)
                office2003commandBar.Position = (Microsoft.Office.Core.MsoBarPosition)position;

            base.LoadOffice2003ToolbarPosition();
        }

        /// <summary>
        /// Stores all four values, with Position cast to int so that LoadOffice2003ToolbarPosition
        /// can cast it back.
        /// </summary>
        protected override void SaveOffice2003ToolbarPosition()
        {
            if (office2003commandBar == null)
                return;

            ApplicationSettings.InspectorCalendarToolBarLeft = office2003commandBar.Left;
            ApplicationSettings.InspectorCalendarToolBarTop = office2003commandBar.Top;
            ApplicationSettings.InspectorCalendarToolBarRowIndex = office2003commandBar.RowIndex;
            ApplicationSettings.InspectorCalendarToolBarPosition = ((int)office2003commandBar.Position);

            base.SaveOffice2003ToolbarPosition();
        }

        /// <summary>
        /// Any exception is caught and logged, so none escapes this click handler. The fetched
        /// appointment is disposed after conversion, and the conversion result is ignored.
        /// </summary>
        private void btnCovert2WorkReport_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                using (var appointment = GetItemBase() as AppointmentItem)
                {
                    if (appointment == null)
                        return;

                    OnConvertToWorkReport(appointment);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Unhandled exception in the btnCovert2WorkReport_Click method", ex);
            }
        }

        /// <summary>
        /// Journal counterpart of btnCovert2WorkReport_Click, with the same null check, disposal
        /// and logging.
        /// </summary>
        private void btnCovert2Journal_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                using (var appointment = GetItemBase() as AppointmentItem)
                {
                    if (appointment == null)
                        return;

                    OnConvertToJournal(appointment);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Unhandled exception in the btnCovert2Journal_Click method", ex);
            }
        }

        #endregion
	}
}
