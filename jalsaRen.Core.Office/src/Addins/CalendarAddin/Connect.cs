/*
 * Adds ribbon buttons to the appointment inspector and context-menu entries to the calendar, all
 * of which convert appointments into work reports or journal entries. Ribbon callbacks share a few
 * helpers: GetItemLabel gives the text, GetItemVisible gives visibility, and the two
 * IsCreating...Allowed checks give enablement. Selection-based clicks go through
 * OnConvertToButtonClick to ConvertAppointmentHelper, while inspector buttons go through
 * ExecuteAction with a jalsaRenActions value. RibbonOnLoad stores the ribbon so that
 * wnd_WindowUpdate can later invalidate the two inspector buttons and make the host ask for their
 * state again.
 */
namespace jalsaRen.Core.Office.Addins.CalendarAddin
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using Base;
    using Extensions;
    using GUI.Forms;
    using Helpers;
    using ItemManagers;
    using log4net;
    using OutlookAccess;
    using OutlookAccess.Folders;
    using OutlookStub.Helpers;
    using Resources;
    using Wrappers;
    using Explorer = Microsoft.Office.Interop.Outlook.Explorer;
    using OlItemType = Microsoft.Office.Interop.Outlook.OlItemType;
    using OlDefaultFolders = Microsoft.Office.Interop.Outlook.OlDefaultFolders;

    [ComVisible(false)]
    public class Connect : ConnectBase
    {
        #region Members

        /// <summary>
        /// The BUTTON tags name the inspector ribbon controls and also identify the legacy
        /// command-bar buttons. CreateContextMenu passes these tags in and ContextMenuButton_Click
        /// compares against them.
        /// </summary>
        private const string BUTTON_CONVERT_TO_WORKREPORT = "btnConvertAppointmentToWorkReports";
        private const string BUTTON_CONVERT_TO_JOURNAL = "btnConvertAppointmentToJournal";

        /// <summary>
        /// The MENU tags name the selection context-menu entries handled by the GetMenu...
        /// callbacks and by RibbonOnMenuAction.
        /// </summary>
        private const string MENU_CONVERT_TO_WORKREPORT = "mniConvertAppointmentToWorkReport";
        private const string MENU_CONVERT_TO_JOURNAL = "mniConvertAppointmentToJournal";
        #endregion

        #region Constructors
        
        public Connect(Application application, Explorer mainExplorer)
            : base(application, mainExplorer)
        { }
        #endregion

        #region ConnectBase override

        protected override OlItemType ItemType
        {
            get { return OlItemType.olAppointmentItem; }
        }

        protected override string ContextMenuPrefix
        {
            get { return "ContextMenuAppointments"; }
        }

        protected override WindowWrapperBase CreateWindow(Inspector inspector, ItemManagers.ItemManagerBase itemManager,
            FormManager formManager, Controllers.Base.AttachControllerBase attachController)
        {
            return new CalendarWindowWrapper(inspector, itemManager, formManager, attachController);
        }

        /// <summary>
        /// Invalidating the two buttons makes the ribbon call GetEnabled, GetImage and the label
        /// callbacks again for them. Before RibbonOnLoad has run, ribbonUI is null and nothing
        /// happens.
        /// </summary>
        protected override void wnd_WindowUpdate(object sender, EventArgs e)
        {
            if (this.ribbonUI != null)
            {
                this.ribbonUI.InvalidateControl(BUTTON_CONVERT_TO_WORKREPORT);
                this.ribbonUI.InvalidateControl(BUTTON_CONVERT_TO_JOURNAL);
            }
        }

        /// <summary>
        /// Every default calendar folder returned is tracked by the new manager; if the array is
        /// empty, the manager tracks no folder.
        /// </summary>
        protected override ItemManagerBase CreateItemManager(Application outlookApplication, OutlookWindowsManager windowManager)
        {
            CalendarItemManager itemManager = new CalendarItemManager(outlookApplication, windowManager);
            FolderBase[] folders = outlookApplication.GetDefaultFolders(OlDefaultFolders.olFolderCalendar);
            if (folders.IsEmpty())
            {
                return itemManager;
            }
            
            foreach (FolderBase folder in folders)
            {
                itemManager.TrackFolder(folder);
            }

            return itemManager;

        }

        public override string GetCustomUI(string ribbonID)
        {
            // Only the appointment inspector ribbon gets the embedded XML; any other ribbon id
            // gets null.
            if (ribbonID == "Microsoft.Outlook.Appointment")
            {
                return jalsaRenResources.LoadStringFromResource(GetType(), "AddinCalendarRibbon.xml");
            }

            return null;
        }

        public override void RibbonOnLoad(Interop.Ribbon.IRibbonUI ribbon)
        {
            this.ribbonUI = ribbon;
        }

        /// <summary>
        /// The result is null for an unknown tag or when the current item is not an
        /// AppointmentItem. Otherwise the button is enabled only if the wrapper is loaded and the
        /// check allows the item. The item is wrapped in a one-element array, and the using block
        /// disposes it once the result is computed.
        /// </summary>
        public override bool? GetEnabled(Inspector inspector, string tag)
        {
            switch (tag)
            {
                case BUTTON_CONVERT_TO_JOURNAL:
                    using (AppointmentItem appointment = inspector.GetCurrentItem() as AppointmentItem)
                    {
                        return appointment == null ? (bool?)null : IsWrapperLoaded(inspector) && this.IsCreatingJournalFromAppointmentItemAllowed(new[] { appointment });
                    }

                case BUTTON_CONVERT_TO_WORKREPORT:
                    using (AppointmentItem appointment = inspector.GetCurrentItem() as AppointmentItem)
                    {
                        return appointment == null ? (bool?)null : IsWrapperLoaded(inspector) && this.IsCreatingWorkReportFromAppointmentItemAllowed(new[] { appointment });
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Each check gets the selection as an AppointmentItem array, so an empty array makes both
        /// checks return false.
        /// </summary>
        public override bool? GetMenuEnabled(Selection selection, string tag)
        {
            switch (tag)
            {
                case MENU_CONVERT_TO_WORKREPORT:
                    return this.IsCreatingWorkReportFromAppointmentItemAllowed(selection.GetItemsAsArray<AppointmentItem>());

                case MENU_CONVERT_TO_JOURNAL:
                    return this.IsCreatingJournalFromAppointmentItemAllowed(selection.GetItemsAsArray<AppointmentItem>());
                default:
                    return null;
            }
        }

        /// <summary>
        /// Menu tags get 16-pixel icons and inspector button tags get 32-pixel icons of the same
        /// name. Any other tag gets null.
        /// </summary>
        public override Image GetImage(string tag)
        {
            switch (tag)
            {
                case MENU_CONVERT_TO_WORKREPORT:
                    return jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("ConvertToWorkReport", jalsaRen.Resources.IconSizes.Size16);

                case BUTTON_CONVERT_TO_WORKREPORT:
                    return jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("ConvertToWorkReport", jalsaRen.Resources.IconSizes.Size32);

                case MENU_CONVERT_TO_JOURNAL:
                    return jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("ConvertToJournal", jalsaRen.Resources.IconSizes.Size16);
                case BUTTON_CONVERT_TO_JOURNAL:
                    return jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("ConvertToJournal", jalsaRen.Resources.IconSizes.Size32);

                default:
                    return null;
            }
        }

        public override string GetMenuLabel(string tag)
        {
            return GetItemLabel(tag);
        }

        public override string GetInspectorLabel(Inspector inspector, string tag)
        {
            return GetItemLabel(tag);
        }

        /// <summary>
        /// None of these controls toggle, so the pressed state is always null.
        /// </summary>
        public override bool? GetMenuPressed(Selection selection, string tag)
        {
            return null;
        }

        public override bool? GetPressed(Inspector inspector, string tag)
        {
            return null;
        }

        public override bool? GetVisible(Inspector inspector, string tag)
        {
            return this.GetItemVisible(tag);
        }

        public override bool? GetMenuVisible(string tag, Selection selection)
        {
            return this.GetItemVisible(tag);
        }

        /// <summary>
        /// Only the inspector buttons have a supertip; menu tags fall through to null.
        /// </summary>
        public override string GetSupertip(string tag)
        {
            switch (tag)
            {
                case BUTTON_CONVERT_TO_WORKREPORT:
                    return StaticCachedResourceStringManager.GetResourceString(
                        System.Reflection.Assembly.GetExecutingAssembly(), "CONVERT_TO_WORKREPORT_TIP");
                case BUTTON_CONVERT_TO_JOURNAL:
                    return StaticCachedResourceStringManager.GetResourceString(
                        System.Reflection.Assembly.GetExecutingAssembly(), "CONVERT_CALENDAR_TO_JOURNAL_TIP");
                default:
                    return null;
            }
        }

        /// <summary>
        /// The global setting is read on each click and passed on as the flag for calendar items
        /// that have not been imported.
        /// </summary>
        public override void RibbonOnMenuAction(Selection selection, string tag, bool pressed = false)
        {
            switch (tag)
            {
                case MENU_CONVERT_TO_WORKREPORT:
                    OnConvertToButtonClick("WorkReports", selection, FormManager.Instance.GlobalSettingsManager.AllowWorkReportForNoneWayCalendar);
                    break;

                case MENU_CONVERT_TO_JOURNAL:
                    OnConvertToButtonClick("Journal", selection, FormManager.Instance.GlobalSettingsManager.AllowJournalForNoneWayCalendar);
                    break;
            }
        }

        /// <summary>
        /// Inspector buttons act on the open item through ExecuteAction instead of going through
        /// ConvertAppointmentHelper.
        /// </summary>
        public override void RibbonOnAction(Inspector inspector, string tag, bool pressed = false)
        {
            switch (tag)
            {
                case BUTTON_CONVERT_TO_WORKREPORT:
                    ExecuteAction(inspector, jalsaRenActions.ConvertToWorkReport);
                    break;

                case BUTTON_CONVERT_TO_JOURNAL:
                    ExecuteAction(inspector, jalsaRenActions.ConvertToJournal);
                    break;
            }
        }

        /// <summary>
        /// Builds the legacy command-bar context menu. The new buttons are inserted at the position
        /// of an existing control; if that control is missing, no button is added.
        /// </summary>
        public override void CreateContextMenu(Microsoft.Office.Core.CommandBar commandBar, Selection selection)
        {
            const int OFFICE_COMMAND_BAR_INDEX = 478;
            Microsoft.Office.Core.CommandBarControl openMenu = this.navigationControlsBuilder.FindControl(commandBar, OFFICE_COMMAND_BAR_INDEX);
            if (openMenu == null)
            {
                return;
            }

            AppointmentItem[] appointments = selection.GetItemsAsArray<AppointmentItem>();

            // This compares the number of appointments with the number of selected items. A mixed
            // selection, such as two appointments and one mail, gives false and hides both
            // buttons.
            bool onlyAppointments = appointments.Length == selection.Count;

            Microsoft.Office.Core.CommandBarButton button = null;
            if (AddinsHelper.IsModuleAccessible("Journal", false))
            {
                button = CreateContextMenuButton(
                    commandBar, "CONVERT_TO_JOURNAL",
                    Connect.BUTTON_CONVERT_TO_JOURNAL, "ConvertToJournal", openMenu.Index);

                button.Visible = AddinsHelper.IsModuleAccessible("Journal", false) && onlyAppointments;
                // Enablement uses the same rules as the ribbon menu, so both menus agree for the
                // same selection.
                button.Enabled = this.IsCreatingJournalFromAppointmentItemAllowed(appointments);
                button.BeginGroup = true;
            }

            if (AddinsHelper.IsModuleAccessible("WorkReports", false))
            {
                Microsoft.Office.Core.CommandBarButton workReportButton = CreateContextMenuButton(
                    commandBar, "CONVERT_TO_WORKREPORT",
                    Connect.BUTTON_CONVERT_TO_WORKREPORT, "ConvertToWorkReport", openMenu.Index);

                workReportButton.Visible = AddinsHelper.IsModuleAccessible("WorkReports", false) && onlyAppointments;
                workReportButton.Enabled = this.IsCreatingWorkReportFromAppointmentItemAllowed(appointments);
                // A separator goes before the work-report button only when no journal button was
                // added. For example, if the Journal module is inaccessible, button stays null and
                // this button starts the group.
                workReportButton.BeginGroup = button == null;
            }
        }

        #endregion

        #region initialization and helper methods
        
        /// <summary>
        /// The selection is allowed when it is non-empty and either the global setting is on or
        /// every appointment has a superior item that exists. For example, with three appointments
        /// where the second lacks a superior item, the loop returns false at the second.
        /// </summary>
        private bool IsCreatingWorkReportFromAppointmentItemAllowed(IEnumerable<ItemBase> items)
        {
            if (items.IsEmpty())
            {
                return false;
            }

            if (FormManager.Instance.GlobalSettingsManager.AllowWorkReportForNoneWayCalendar)
            {
                return true;
            }

            foreach (AppointmentItem item in items)
            {
                if (!this.HasSuperiorItem(item))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This applies the same rules as the work-report check, but uses the journal setting
        /// instead.
        /// </summary>
        private bool IsCreatingJournalFromAppointmentItemAllowed(IEnumerable<ItemBase> items)
        {
            if (items.IsEmpty())
            {
                return false;
            }

            if (FormManager.Instance.GlobalSettingsManager.AllowJournalForNoneWayCalendar)
            {
                return true;
            }

            foreach (AppointmentItem item in items)
            {
                if (!this.HasSuperiorItem(item))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Both the superior Guid and a non-empty superior folder name are required before the item
        /// store is asked. A missing part returns false without any lookup.
        /// </summary>
        private bool HasSuperiorItem(AppointmentItem appointmentItem)
        {
            if (appointmentItem == null)
            {
                return false;
            }

            Guid? superiorGuid = appointmentItem.SuperiorItemGuid;
            string superiorFolderName = appointmentItem.SuperiorFolderName;

            if (!superiorGuid.HasValue || string.IsNullOrEmpty(superiorFolderName))
            {
                return false;
            }

            return FormManager.Instance.ItemStore.ItemExists(superiorGuid.Value, superiorFolderName);
        }

        /// <summary>
        /// The whole selection is converted in one call, and the flag tells the helper whether
        /// calendar items that have not been imported may be converted.
        /// </summary>
        private void OnConvertToButtonClick(string folderName, Selection selection, bool enableForNotImportedCalendarItems)
        {
            AppointmentItem[] appointments = selection.GetItemsAsArray<AppointmentItem>();

            new ConvertAppointmentHelper(FormManager.Instance.ItemStore).ConvertAppointmentsTo(folderName, appointments, enableForNotImportedCalendarItems);
        }

        /// <summary>
        /// Exceptions are caught and shown through ErrorForm so they do not reach the Outlook event
        /// caller. Identifiers not listed here are ignored.
        /// </summary>
        public override void ContextMenuButton_Click(string buttonIdentifier, Selection selection)
        {
            try
            {
                if (buttonIdentifier == BUTTON_CONVERT_TO_WORKREPORT)
                {
                    OnConvertToButtonClick("WorkReports", selection, FormManager.Instance.GlobalSettingsManager.AllowWorkReportForNoneWayCalendar);
                }
                else if (buttonIdentifier == BUTTON_CONVERT_TO_JOURNAL)
                {
                    OnConvertToButtonClick("Journal", selection, FormManager.Instance.GlobalSettingsManager.AllowJournalForNoneWayCalendar);
                }
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException("Unhandled exception in the ContextMenuButton_Click method", ex);
            }

        }

        /// <summary>
        /// Gets the item label.
        /// </summary>
        private string GetItemLabel(string tag)
        {
            // Action
            switch (tag)
            {
                // The button tag and the menu tag of the same action resolve to one resource
                // string, so both entries show the same text.
                case BUTTON_CONVERT_TO_WORKREPORT:
                case MENU_CONVERT_TO_WORKREPORT:
                    return StaticCachedResourceStringManager.GetResourceString(
                        System.Reflection.Assembly.GetExecutingAssembly(), "CONVERT_TO_WORKREPORT");
                case BUTTON_CONVERT_TO_JOURNAL:
                case MENU_CONVERT_TO_JOURNAL:
                    return StaticCachedResourceStringManager.GetResourceString(
                        System.Reflection.Assembly.GetExecutingAssembly(), "CONVERT_TO_JOURNAL");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Determines whether [is item visible] [the specified tag].
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns>
        /// 	<c>true</c> if [is item visible] [the specified tag]; otherwise, <c>false</c>.
        /// </returns>
        private bool? GetItemVisible(string tag)
        {
            // The first switch filters by tag. The group and menu tags become false when the
            // current folder does not hold appointments, button tags skip that folder check, and
            // unknown tags get null.
            switch (tag)
            {
                // Group and action
                case "jalsaRenGroup":
                case MENU_CONVERT_TO_WORKREPORT:
                case MENU_CONVERT_TO_JOURNAL:
                    if (outlookApplication.GetCurrentFolderDefaultItemType() != OlItemType.olAppointmentItem)
                    {
                        return false;
                    }
                    break;

                case BUTTON_CONVERT_TO_WORKREPORT:
                case BUTTON_CONVERT_TO_JOURNAL:
                    break;
                default:
                    return null;
            }

            // The second switch requires module access. Each action needs Calendar plus its own
            // module, and "jalsaRenGroup" reaches the default case, so it shows when Calendar and
            // at least one of WorkReports or Journal are accessible.
            switch (tag)
            {
                case MENU_CONVERT_TO_WORKREPORT:
                case BUTTON_CONVERT_TO_WORKREPORT:
                    return AddinsHelper.IsModuleAccessible("Calendar", false) &&
                           AddinsHelper.IsModuleAccessible("WorkReports", false);
                case MENU_CONVERT_TO_JOURNAL:
                case BUTTON_CONVERT_TO_JOURNAL:
                    return AddinsHelper.IsModuleAccessible("Calendar", false) &&
                           AddinsHelper.IsModuleAccessible("Journal", false);
                default:
                    return AddinsHelper.IsModuleAccessible("Calendar", false) &&
                           (AddinsHelper.IsModuleAccessible("WorkReports", false) ||
                            AddinsHelper.IsModuleAccessible("Journal", false));
            }
        }

        #endregion
        /// <summary>
        /// No GDPR separator is supplied, so the result is always null.
        /// </summary>
        public override bool? GetGdprSeparatorVisible(Inspector inspector)
        {
            return null;
        }
    }
}
