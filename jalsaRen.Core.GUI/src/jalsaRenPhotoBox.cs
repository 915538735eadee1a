/*
 * Shows a picture stored as image bytes in an item field, and takes part in the same permission,
 * mandatory, change-tracking and locking cycle as the other field controls.
 * InitializeOutlookControl must run first, because InitUserPermissions and SetMandatoryState read
 * ItemStore and OutlookItemContainer. A typical pass is InitUserPermissions, then LoadItem, then
 * user edits, then SaveIntoItem. Loading and saving both go through EditValue and Image. The
 * picture is always stored as PNG bytes, and GetStringValue and SetControlValueFromString carry
 * the same bytes as Base64. Edits raise OnEditValueChanged, which sets IsChanged; loading, saving
 * and MakeNotChanged clear it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using PictureEdit = jalsaRen.Core.GUI.Common.Editors.PictureEdit;

namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Picture (photo, logo, preview) of an item, kept in an item field as image bytes, with the
	/// permission, mandatory, change-tracking and lock behaviour of the other field controls.
	/// </summary>
	[ToolboxItem(true)]
	public class jalsaRenPhotoBox : PictureEdit, IFieldControl, IPrintablePictureBox
	{
		/// <summary>
		/// Backing field for MandatoryType, whose setter notifies listeners only when the value
		/// really changes.
		/// </summary>
		private ColumnMandatoryType mandatoryType;
		/// <summary>
		/// Built on the first read of Menu and reused after that, so every caller gets the same
		/// item instances.
		/// </summary>
		private DXPopupMenu menu;

		public jalsaRenPhotoBox()
		{
			MinimumSize = new Size(20, 20);
		}

		public event EventHandler MandatoryTypeChanged;

		public event EventHandler<bool> ItemLocked;

		[Category("jalsaRen"), Description("Data field name"), Browsable(true)]
		public string Field { get; set; }

		/// <summary>
		/// Name of the resource bitmap printed in place of a missing picture.
		/// </summary>
		[Category("jalsaRen"), Description("Resource bitmap shown when there is no picture"), DefaultValue(null)]
		public string DefaultBitmapResourceName { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string PermissionKey => Field;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ControlPermissionType Permission { get; protected set; } = ControlPermissionType.Enabled;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEditAreaVisible { get; set; } = true;

		/// <summary>
		/// Based on the shown Image, so a control cleared because of a Disabled permission counts
		/// as empty.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsFilled => Image != null;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColumnMandatoryType MandatoryType
		{
			get { return mandatoryType; }
			protected set
			{
				// Repeated SetMandatoryState calls that give the same state do not raise
				// MandatoryTypeChanged again.
				if (mandatoryType == value)
				{
					return;
				}
				mandatoryType = value;
				MandatoryTypeChanged?.Invoke(this, System.EventArgs.Empty);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUserLicenseLocalItemStore ItemStore { get; private set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IResourcesProvider ResourcesProvider { get; private set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IOutlookItemContainer OutlookItemContainer { get; private set; }

		[Browsable(false)]
		public bool IsChanged { get; private set; }

		/// <summary>
		/// False when the control is disabled or read-only, which covers both LockItem(true) and
		/// the ReadOnly permission.
		/// </summary>
		public bool IsEditable => Enabled && !Properties.ReadOnly;

		/// <summary>
		/// The picture commands (load, save, cut, copy, paste, delete), each tagged with its StringId.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DXPopupMenu Menu => menu ?? (menu = CreateMenu());

		/// <summary>
		/// Printing falls back to the named resource bitmap only when there is no picture; with no
		/// resource name it yields null.
		/// </summary>
		public Image PrintImage => Image ?? (string.IsNullOrEmpty(DefaultBitmapResourceName) ? null : ResourceManager.Instance.GetBitmap(DefaultBitmapResourceName));

		public void SetImage(Image image)
		{
			Image = image;
		}

		/// <summary>
		/// Reachable only through IIsChanged; it clears the flag without writing anything to the
		/// item.
		/// </summary>
		void IIsChanged.MakeNotChanged()
		{
			IsChanged = false;
		}

		public void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
		{
			ItemStore = itemStore;
			OutlookItemContainer = outlookItemContainer;
			ResourcesProvider = resourcesProvider;
		}

		/// <summary>
		/// Without a field or an item it returns early, so Permission keeps its previous value,
		/// which starts as Enabled.
		/// </summary>
		public virtual void InitUserPermissions(OutlookItem diItem, bool isNew)
		{
			if (string.IsNullOrEmpty(Field) || diItem == null)
			{
				return;
			}

			// The permission is looked up with ItemStore, so InitializeOutlookControl must already
			// have run. Only the Enabled case computes the mandatory state; ReadOnly and Disabled
			// leave MandatoryType unchanged.
			Permission = new ControlPermissions(ItemStore).GetControlPermissionType(diItem, PermissionKey, isNew);
			switch (Permission)
			{
				case ControlPermissionType.ReadOnly:
					Properties.ReadOnly = true;
					break;
				case ControlPermissionType.Disabled:
					Enabled = false;
					break;
				case ControlPermissionType.Enabled:
					SetMandatoryState();
					break;
			}
		}

		public virtual void LoadItem(OutlookItem diItem, bool isUpdating)
		{
			// An empty Field or a null item clears the picture. IsChanged is reset afterwards
			// because assigning EditValue goes through OnEditValueChanged, which would otherwise
			// mark a freshly loaded picture as changed.
			SetControlValue(string.IsNullOrEmpty(Field) || diItem == null ? null : diItem[Field]);
			IsChanged = false;
		}

		/// <summary>
		/// Always returns true, so a caller never sees a failed save from this control.
		/// </summary>
		public virtual bool SaveIntoItem(OutlookItem diItem)
		{
			// Hidden and read-only pictures are never written back.
			if (Permission == ControlPermissionType.Disabled || Permission == ControlPermissionType.ReadOnly)
			{
				return true;
			}

			if (!string.IsNullOrEmpty(Field) && diItem != null)
			{
				// The image is re-encoded as PNG whatever format it was loaded in. A removed
				// picture writes null into the byte[] field.
				diItem.SetFieldValue(Field, typeof(byte[]), Image == null ? null : ToBytes(Image));
			}
			// Cleared even when nothing was written because Field or the item was missing.
			IsChanged = false;
			return true;
		}

		public bool SaveAdditionalData(OutlookItem item) => true;

		public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
		{
			// A forced type wins. Otherwise the state is looked up by folder name and field, so
			// OutlookItemContainer must not be null here.
			MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(ItemStore, OutlookItemContainer.FolderName, Field);
		}

		/// <summary>
		/// DBNull from the item is treated as no picture.
		/// </summary>
		public void SetControlValue(object value)
		{
			// A hidden picture is not shown.
			EditValue = Permission == ControlPermissionType.Disabled ? null : (value is DBNull ? null : value);
		}

		public void SetControlValueFromString(string value)
		{
			// An empty string clears the picture. Text that is not valid Base64 makes
			// Convert.FromBase64String throw FormatException.
			SetControlValue(string.IsNullOrEmpty(value) ? null : Convert.FromBase64String(value));
		}

		public void SetDefaultValue()
		{
			SetControlValue(null);
		}

		public void SetControlBackColor(Color color)
		{
			BackColor = color;
		}

		public virtual string GetStringValue()
		{
			// Produces Base64 of the PNG bytes, or an empty string when there is no picture, which
			// SetControlValueFromString turns back into null.
			return Image == null ? string.Empty : Convert.ToBase64String(ToBytes(Image));
		}

		public void LockItem(bool performLockAction = true)
		{
			// Passing false clears ReadOnly. Listeners receive the same flag that was applied.
			Properties.ReadOnly = performLockAction;
			ItemLocked?.Invoke(this, performLockAction);
		}

		protected override void OnEditValueChanged()
		{
			// A Disabled control always shows null, so value changes there are not counted as
			// edits.
			if (Permission != ControlPermissionType.Disabled)
			{
				IsChanged = true;
			}
			base.OnEditValueChanged();
		}

		/// <summary>
		/// Items are added in the order load, save, cut, copy, paste, delete. Delete only sets
		/// Image to null, so it is tracked as an edit like any other.
		/// </summary>
		private DXPopupMenu CreateMenu()
		{
			var popupMenu = new DXPopupMenu();
			popupMenu.Items.Add(CreateMenuItem(StringId.PictureEditMenuLoad, "PictureLoad", LoadImage));
			popupMenu.Items.Add(CreateMenuItem(StringId.PictureEditMenuSave, "PictureSave", SaveImage));
			popupMenu.Items.Add(CreateMenuItem(StringId.PictureEditMenuCut, "PictureCut", CutImage));
			popupMenu.Items.Add(CreateMenuItem(StringId.PictureEditMenuCopy, "PictureCopy", CopyImage));
			popupMenu.Items.Add(CreateMenuItem(StringId.PictureEditMenuPaste, "PicturePaste", PasteImage));
			popupMenu.Items.Add(CreateMenuItem(StringId.PictureEditMenuDelete, "PictureDelete", () => Image = null));
			return popupMenu;
		}

		private DXMenuItem CreateMenuItem(StringId stringId, string captionResourceKey, Action action)
		{
			// Captions come from resource keys, and the StringId in Tag lets callers find a
			// command regardless of its caption language.
			return new DXMenuItem(ResourceManager.GetResourceString(captionResourceKey), (sender, e) => action()) { Tag = stringId };
		}

		private static byte[] ToBytes(Image image)
		{
			using (var stream = new System.IO.MemoryStream())
			{
				// PNG is used for every save, and the stream is disposed after ToArray has copied
				// its bytes.
				image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Explicit interface members forward to the control's own Enabled, EditValueChanged and
		/// Visible.
		/// </summary>
		bool IFieldControl.Enabled
		{
			get => Enabled;
			set => Enabled = value;
		}

		event EventHandler ISimpleFieldControl.EditValueChanged
		{
			add { EditValueChanged += value; }
			remove { EditValueChanged -= value; }
		}

		bool IOutlookControl.Visible => Visible;
	}
}
