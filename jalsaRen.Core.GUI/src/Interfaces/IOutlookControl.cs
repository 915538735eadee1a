using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Controls that can be docked to <see cref="IOutlookItemContainer"/> instance implement this interface.
    /// </summary>
    public interface IOutlookControl : IIsChanged
    {
        #region Events

        /// <summary>
        /// Occurs when mandatory type of control changes.
        /// </summary>
        event EventHandler MandatoryTypeChanged;

        /// <summary>
        /// raised when the user locked or unlocked the item
        /// </summary>
        event EventHandler<bool> ItemLocked;

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating if any control value is changed.
        /// </summary>
        bool IsFilled { get; }

        /// <summary>
        /// Gets whether the control could be changed.
        /// </summary>
        bool IsEditable { get; }

        /// <summary>
        /// Gets whether the control is visible. Visibility is checked even in parent containers.
        /// </summary>
        bool Visible { get; }

        /// <summary>
        /// Gets the item container with which the control is associated.
        /// </summary>
        IOutlookItemContainer OutlookItemContainer { get; }

        /// <summary>
        /// Gets resources provider.
        /// </summary>
        IResourcesProvider ResourcesProvider { get; }

        /// <summary>
        /// Gets manager of user licence
        /// local items storage.
        /// </summary>
        IUserLicenseLocalItemStore ItemStore { get; }

        /// <summary>
        /// Gets permission type for control.
        /// </summary>
        ControlPermissionType Permission { get; }

        /// <summary>
        /// Gets column's mandatory type.
        /// </summary>
        ColumnMandatoryType MandatoryType { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the control.
        /// </summary>
        /// <param name="itemStore">Manager of user licence
        /// local items storage.</param>
        /// <param name="outlookItemContainer">Item container to which the control belongs.</param>
        /// <param name="resourcesProvider">Resources provider.</param>
        void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore,
            IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider);

        /// <summary>
        /// Setup controls permissions with current <see cref="IOutlookItemContainer.DataItem">data item</see>.
        /// </summary>
        /// <param name="diItem">Updated data item.</param>
        /// <param name="isNew">If the current data is new.</param>
        void InitUserPermissions(OutlookItem diItem, bool isNew);

        /// <summary>
        /// Loads data from the specified <see cref="OutlookItem"/>.
        /// </summary>
        /// <param name="item">The item to load.</param>
        /// <param name="isUpdating">An indication that the item is updated (not setup for the first time).</param>
        void LoadItem(OutlookItem item, bool isUpdating);

        /// <summary>
        /// Locks or unlocks the item
        /// </summary>
        /// <param name="performLockAction">True means lock , False means unlock</param>
        void LockItem(bool performLockAction = true);

        /// <summary>
        /// Saves data to the specified <see cref="OutlookItem"/>.
        /// </summary>
        /// <param name="item">Item with which to synchronize.</param>
        /// <returns>Returns <see langword="true"/> if item was changed, <see langword="false"/> otherwise.</returns>
        /// <remarks>The method save item directly to the item represented by the <see cref="IOutlookItemContainer.DataItem"/>.
        /// The gived <paramref name="item"/> before the control save. Meaby will be removed from the item contract.
        /// </remarks>
        bool SaveIntoItem(OutlookItem item);

        /// <summary>
        /// Saves the additionl data.
        /// </summary>
        /// <param name="item">Item to save.</param>
        /// <returns><c>True</c> if value should be saved otherwise <c>False</c>.</returns>
        bool SaveAdditionalData(OutlookItem item);

        /// <summary>
        /// Sets up the control fullfill meaning according to current values.
        /// </summary>
        /// <param name="forcedMandatoryType">Forced state of mandatory. If null, <see cref="MandatoryType"/> is used.</param>
        void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null);

        /// <summary>
        /// Sets control value.
        /// </summary>
        /// <param name="value">New value of the control. Type of the <paramref name="value">value</paramref> depends on the
        /// <see cref="OutlookControl.Field">field name</see>.
        /// </param>
        void SetControlValue(object value);

        /// <summary>
        /// Sets control value to the default value.
        /// </summary>
        void SetDefaultValue();

        /// <summary>
        /// Sets the control's back color.
        /// </summary>
        /// <param name="color">New back color value.</param>
        void SetControlBackColor(Color color);

        /// <summary>
        /// Resets the control's back color.
        /// </summary>
        void ResetBackColor();

        /// <summary>
        /// Gets the control's value as a string.
        /// </summary>
        string GetStringValue();

        #endregion
    }
}
