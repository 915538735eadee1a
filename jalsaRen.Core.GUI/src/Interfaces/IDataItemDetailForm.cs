using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.WPF.Forms.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Actions;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.ItemOperations;
using jalsaRen.Core.Xml.TableDefinition;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.GUI.Interfaces
{
    public interface IDataItemDetailForm : IResourcesProvider, ILinkableDataItemContainer, ILinkWithItemContainer, ILinkWithNewDataProvider,IRelationGridParent, ILayoutCustomizableForm, IPrintableForm, IProgressBarInterface
    {
        #region Events

        /// <summary>
        /// Called when form before is ready to show.
        /// </summary>
        event EventHandler Load;

        /// <summary>
        /// Called after form was loaded.
        /// </summary>
        event EventHandler<FormEventArgs> AfterLoaded;

        /// <summary>
        /// Called after form was refreshed.
        /// </summary>
        event EventHandler<RefreshFormEventArgs> AfterRefreshed;

        /// <summary>
        /// Called after form was removed.
        /// </summary>
        event EventHandler<FormEventArgs> AfterRemoved;

        /// <summary>
        /// Called before form data is saved.
        /// </summary>
        event CancelEventHandler BeforeSaved;


        /// <summary>
        /// Raised through OnNewRelatedItemCreated once an item has been created as a link of this
        /// one.
        /// </summary>
        event TableEvent NewRelatedItemCreated;

        /// <summary>
        /// Called when value of <see cref="DataItemCreated"/> is changed.
        /// </summary>
        event EventHandler DataItemCreatedChanged;

        /// <summary>
        /// Called when validation of some controls should be performed. The event arguments should be filled
        /// with results.
        /// </summary>
        event EventHandler<ControlsValidationEventArgs> ValidateControls;

        /// <summary>
        /// Called when validation of the whole item should be performed. The event arguments should be filled
        /// with results.
        /// </summary>
        event EventHandler<OutlookFormValidationEventArgs> ValidateItem;

        /// <summary>
        /// Called when form is closing, and form changes are to be saved - you can add handling of your custom dialog here.
        /// </summary>
        event EventHandler<HandledCancelEventArgs> FormWithChangesClosing;

        /// <summary>
        /// Occurs after resources (<see cref="EventArgs.Empty"/>)are disposed.
        /// </summary>
        new event EventHandler Disposed;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the data item.
        /// </summary>
        BusinessObject DataItem { get; }

        /// <summary>
        /// Kontejner pre evidecne data
        /// </summary>
        ItemDetailContainerBase ItemDetailContainer { get; }

        /// <summary>
        /// Prava pouzivatela
        /// </summary>
        PermissionsManager PermissionsManager { get; }

        /// <summary>
        /// Gets table definition of form table
        /// </summary>
        TableDefinition TableDefinition { get; }

        /// <summary>
        /// Gets the process flow editor control
        /// </summary>
        IWorkflowView WorkflowView { get; }

        /// <summary>
        /// Gets the evidence's layout control
        /// </summary>
        jalsaRenOutlookFormLayoutControl LayoutControl { get; }

        /// <summary>
        /// Gets persitance state of the form
        /// </summary>
        PersistWindowState PersistState { get; }

        /// <summary>
        /// Collection of jalsaRen Actions in <c>ru_before_scrypt</c> event that are fired
        /// when signle value is changed.
        /// </summary>
        /// <remarks>
        /// Hashtable key is a field name and value
        /// is a list of item actions that are linked to it.
        /// </remarks>
        Dictionary<string, List<Action>> ValueChangedCustomActions { get; }

        /// <summary>
        /// Bool value, if <c>True</c> the form is suppending customaction invoking,
        /// mean while value <c>False</c> means that invoking is activated.
        /// </summary>
        bool IsValueChangedCustomActionsInvokingSuspended { get; set; }

        /// <summary>
        /// Gets the form has been loaded.
        /// </summary>
        bool FormLoaded { get; }

        /// <summary>
        /// Check this before touching the form from callbacks, because events may arrive after
        /// disposal.
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// Keyed values used to prefill fields on a new item.
        /// </summary>
        Hashtable InitialValuesParameters { get; }

        /// <summary>
        /// While this is true, the user is rearranging the layout, and data edits should not be
        /// assumed.
        /// </summary>
        bool IsLayoutCustomizing { get; }

        /// <summary>
        /// Indicates whether this form currently has window activation.
        /// </summary>
        bool IsActive { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Saves item.
        /// </summary>
        /// <param name="closing">Is form in the process of being closed.</param>
        /// <param name="refreshAfterSave">Hovori o tom ci sa ma updatovat kontrol hned po zmacknuti OUTLOOK FORM SAVE</param>
        /// <param name="displayOptionalMessages">Display messages that are optional and can be hidden e. g. ...</param>
        /// <returns>Returns <c>true</c> if the item was saved succesfully, otherwise <c>false</c>.</returns>
        bool SaveItem(bool closing = false, bool refreshAfterSave = true, bool displayOptionalMessages = true);

        /// <summary>
        /// Sets form locked to readonly access
        /// </summary>
        void LockForm();

        /// <summary>
        /// Called when new item (i.e. a contact) is created as a link of an existing one.
        /// </summary>
        /// <param name="parentItemDataProvider">Contains information about existing item.</param>
        /// <param name="relationType">Type of relation between the parent item and the new one.</param>
        void OnNewRelatedItemCreated(ILinkWithNewDataProvider parentItemDataProvider, string relationType);

        /// <summary>
        /// Forces form to hide message from WindowNotification module
        /// </summary>
        void HideWindowNotification();

        /// <summary>
        /// Forces form to hide specific message from WindowNotification module
        /// </summary>
        /// <param name="notificationTitle">Specific notification title.</param>
        /// <param name="suppressAnimation">Force hiding without animation.</param>
        void HideWindowNotification(string notificationTitle, bool suppressAnimation = false);

        /// <summary>
        /// Prohides feedback message from window notification module.
        /// </summary>
        void HideFeedbackRequest();

        /// <summary>
        /// Show window notification on top of the form
        /// </summary>
        /// <param name="title">Notification title.</param>
        /// <param name="message">Notification text.</param>
        /// <param name="notificationType">Notification Type.</param>
        /// <param name="resetWithItemSave">Reset sent marker when item is saved.</param>
        /// <param name="checkDuplicity">Check notification title duplicity.</param>
        /// <param name="notificationCloseCallback">Callback method invoked after notification closure</param>
        void ShowWindowNotification(string title, string message, NotificationType notificationType = NotificationType.Info, bool resetWithItemSave = true, bool checkDuplicity = true, System.Action notificationCloseCallback = null, params jalsaRen.Core.GUI.Data.NotificationHyperlink[] links);

        /// <summary>
        /// Show feedback module on top of the form
        /// </summary>
        void ShowFeedbackRequest();

        /// <summary>
        /// Displays the form.
        /// </summary>
        new void Show();

        /// <summary>
        /// Refresh form and its grids.
        /// </summary>
        /// <param name="forceRefreshWithoutSave">Force form to refresh without prior save</param>
        /// <param name="isOnSaveRefresh"><c>True</c> if refresh function was called from save item function</param>
        /// <param name="isOnShowOpenedFormRefresh"><c>True</c> if refresh function was called from module manager's show opened form function</param>
        bool RefreshForm(bool forceRefreshWithoutSave = false, bool isOnSaveRefresh = false, bool isOnShowOpenedFormRefresh = false);
        
        /// <summary>
        /// Updates only the header area; unlike RefreshForm it neither reloads the grids nor saves.
        /// </summary>
        void RefreshHeaderInformation();

        /// <summary>
        /// Closes the form.
        /// </summary>
        new void Close();

        /// <summary>
        /// Validuje kontrolu a svoje deti
        /// </summary>
        bool ValidateChildren();

        /// <summary>
        /// Get the control on witch the user has currently focused.
        /// (It's not fully tested so can return invalid value in some cases.)
        /// </summary>
        /// <returns>Formless outlook control or null.</returns>
        IOutlookControl GetFocusedOutlookControl();

        /// <summary>
        /// Sets focus to the control that requires value input and fails validation.
        /// </summary>
        /// <param name="validationFailedControls">Control with validation result.</param>
        void FocusInvalidValueControl(Dictionary<Control, ValidationResult> validationFailedControls);

        /// <summary>
        /// Call this after data that the title depends on changes, such as a save.
        /// </summary>
        void RefreshWindowTitle();

        /// <summary>
        /// Re-applies license-based enabling to the form; call it after licensing changes.
        /// </summary>
        void RefreshLicenseRestrictions();
        #endregion
    }
}
