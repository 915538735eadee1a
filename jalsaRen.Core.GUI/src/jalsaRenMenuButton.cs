/*
 * Binds a button to one data field of an Outlook item: clicking it drops a menu of enumeration
 * values, and the chosen entry's text becomes the button text, which is later written back to that
 * field. The host first calls InitializeOutlookControl to supply the item store, container and
 * resources. It then calls InitUserPermissions to work out the permission and mandatory state, and
 * LoadItem to show the stored value. SaveIntoItem copies Text back unless the permission is
 * Disabled or ReadOnly. IsChanged is set by SetControlValue and menu clicks, and cleared by
 * LoadItem, SaveIntoItem and MakeNotChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using Color = System.Drawing.Color;
using Label = System.Windows.Forms.Label;

namespace jalsaRen.Core.GUI
{
   /// <summary>
   /// jalsaRenMenuButton
   /// </summary>
   [ToolboxItem(true)]
   [ToolboxBitmap(typeof(jalsaRenMenuButton))]
   public partial class jalsaRenMenuButton : Button, IOutlookControl, IIsChanged
   {
      #region -- Protected --
      /// <summary>
      /// Permission
      /// </summary> 
      protected ControlPermissionType permission = ControlPermissionType.Enabled;
      #endregion

      #region -- Properties --
      /// <summary>
      /// Name of the item field that is read and written; when null or empty, loading shows the
      /// default value and both saving and permission setup skip the item.
      /// </summary>
      [Category("jalsaRen")]
      [Description("Data field name")]
      [Browsable(true)]
      public string Field { get; set; }

      /// <summary>
      /// Passed to EnumerationsManager.LoadEnumeration on the first click, and the Text of each
      /// returned value becomes one menu entry.
      /// </summary>
      [Category("jalsaRen")]
      [Description("Enum type (value of column Type in table Enums)")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      [DefaultValue("")]
      public string EnumType { get; set; }

      /// <summary>
      /// Shown when the loaded value is null; an empty or null default leaves the button text
      /// empty.
      /// </summary>
      [Category("jalsaRen")]
      [Description("Default value of control")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      [DefaultValue("")]
      public string DefaultValue { get; set; }
      #endregion

      #region -- IOutlookControl Implementation --
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public ControlPermissionType Permission
      {
         get { return permission; }
      }

      // Mandatory type
      private ColumnMandatoryType mandatoryType;

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public ColumnMandatoryType MandatoryType
      {
         get
         {
            return mandatoryType;
         }
      }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public IUserLicenseLocalItemStore ItemStore { get; private set; }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public IResourcesProvider ResourcesProvider { get; private set; }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public IOutlookItemContainer OutlookItemContainer { get; private set; }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool IsFilled
      {
         get
         {
            // Only text with at least one non-whitespace character counts, so "  " is not filled.
            return (Text != null && Text.ToString().Trim().Length >= 1);
         }
      }

      public void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
      {
         ItemStore = itemStore;
         OutlookItemContainer = outlookItemContainer;
         ResourcesProvider = resourcesProvider;
      }

      /// <summary>
      /// Inits control's user permissions.
      /// </summary> 
      public virtual void InitUserPermissions(OutlookItem diItem, bool isNew)
      {
         // With no field or item, the permission keeps its previous value (Enabled at first) and
         // the mandatory state is not evaluated.
         if (string.IsNullOrEmpty(Field) || diItem == null)
            return;

         permission = new ControlPermissions(ItemStore).GetControlPermissionType(diItem, Field, isNew);
         // Any permission other than Enabled disables the button and skips SetMandatoryState, so
         // mandatoryType keeps whatever it held before.
         if (Permission != ControlPermissionType.Enabled)
         {
            Enabled = false;
            return;
         }
         SetMandatoryState();
      }

      /// <summary>
      /// Load item and initializes control
      /// </summary>
      public void LoadItem(OutlookItem diItem, bool isUpdating)
      {
         object value = (string.IsNullOrEmpty(Field) || diItem == null) ? null : diItem[Field];
         SetControlValue(value);
         // SetControlValue always marks the control changed, so the flag is reset here so that a
         // freshly loaded value does not count as an edit.
         IsChanged = false;
      }

      /// <summary>
      /// Save control value into data item. Returns success flag.
      /// </summary>
      public bool SaveIntoItem(OutlookItem diItem)
      {
         // These two permissions report success without touching the item and leave IsChanged as
         // it was.
         if (permission == ControlPermissionType.Disabled || permission == ControlPermissionType.ReadOnly)
            return true;
            
         if (!string.IsNullOrEmpty(Field) && diItem != null)
            diItem[Field] = Text;
         IsChanged = false;
         return true;
      }

      /// <summary>
      /// Save control's additional data.
      /// </summary> 
      public bool SaveAdditionalData(OutlookItem item)
      {
         return true;
      }

      /// <summary>
      /// Sets control value from object.
      /// </summary>
      public void SetControlValue(object value)
      {
         // A Disabled control shows the placeholder text instead of the value, and IsChanged is
         // not touched.
         if (permission == ControlPermissionType.Disabled)
         {
            Text = ControlPermissions.DISABLED_CONTROL_TEXT;
            return;
         }

         if (value != null)
         {
            Text = Convert.ToString(value);
         }
         else
         {
            Text = !string.IsNullOrEmpty(DefaultValue) ? DefaultValue : string.Empty;
         }

         // Every call marks the control changed, including SetDefaultValue; LoadItem clears the
         // flag again afterwards.
         IsChanged = true;
      }

      /// <summary>
      /// Sets default value
      /// </summary>
      public void SetDefaultValue()
      {
         SetControlValue(null);
      }

      /// <summary>
      /// Sets control's back color.
      /// </summary>
      public void SetControlBackColor(Color color)
      {
      }

      /// <summary>
      /// Gets control's text value.
      /// </summary>
      public string GetStringValue()
      {
         return Text;
      }

      /// <summary>
      /// Shows context menu.
      /// </summary>
      protected override void OnClick(System.EventArgs e)
      {
         // The menu is built only once, so a later change to EnumType is not reflected while
         // ContextMenu stays assigned.
         if (ContextMenu == null)
         {
            CreateContextMenu();
         }

         if (ContextMenu != null)
         {
            // The point is in the parent's coordinates, which places the menu just below the
            // button's bottom-left corner.
            ContextMenu.Show(Parent, new Point(Bounds.X, Bounds.Bottom));
         }
      }

      /// <summary>
      /// Creates context menu.
      /// </summary>
      private void CreateContextMenu()
      {
         EnumerationsManager enumMgr = new EnumerationsManager(ItemStore, true);
         EnumValueItem[] enumVal = enumMgr.LoadEnumeration(EnumType, false);

         ContextMenu cm = new ContextMenu();
         // A null enumeration still yields an empty menu that is assigned, so the next click does
         // not try to load it again.
         if (enumVal != null)
         {
            foreach (EnumValueItem i in enumVal)
            {
               MenuItem item = new MenuItem(i.Text, MenuItem_Click);
               cm.MenuItems.Add(item);
            }
         }

         ContextMenu = cm;
      }

      /// <summary>
      /// Event handler for menu item click.
      /// </summary>
      private void MenuItem_Click(object sender, System.EventArgs e)
      {
         MenuItem mi = sender as MenuItem;
         if (mi != null)
         {
            // The entry's display text is what gets stored, so SaveIntoItem writes that text into
            // the field.
            Text = mi.Text;
            IsChanged = true;
         }
      }

      #endregion

      /// <summary>
      /// Lock or unlock control
      /// </summary>
      /// <param name="performLockAction"></param>
      public void LockItem(bool performLockAction = true)
      {
         Enabled = !performLockAction;
         // Enabled is updated before the event fires, so handlers already see the new state.
         ItemLocked?.Invoke(this, performLockAction);
      }

      public event EventHandler<bool> ItemLocked;

      public event EventHandler MandatoryTypeChanged;

      /// <summary>
      /// Takes the forced type, else the field's mandatory rule for the item's folder.
      /// </summary>
      public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
      {
         var previousMandatoryType = mandatoryType;
         // Without a forced type, OutlookItemContainer must have been set by
         // InitializeOutlookControl, because its FolderName is read here.
         mandatoryType = forcedMandatoryType ?? Helpers.ControlValidationHelper.GetControlMandatoryState(ItemStore, OutlookItemContainer.FolderName, Field);
         // The event fires only when the value actually differs, so repeated calls with the same
         // outcome stay silent.
         if (previousMandatoryType != mandatoryType)
            MandatoryTypeChanged?.Invoke(this, System.EventArgs.Empty);
      }
      
      #region IIsChanged
      [Browsable(false)]
      public bool IsChanged { get; private set; }

      /// <summary>
      /// Initializes IsChanged field
      /// </summary>
      void IIsChanged.MakeNotChanged()
      {
         // This is an explicit interface member, so it is reachable only through an IIsChanged
         // reference.
         IsChanged = false;
      }
      #endregion

      /// <summary> Is control editable </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool IsEditable => Enabled;

      /// <summary>
      /// Forwards the interface's Visible to the control's own Visible property.
      /// </summary>
      bool IOutlookControl.Visible => Visible;
   }
}
