/*
 * Creates the editor controls for a folder's user-defined additional fields, one kind of control
 * per field type, and wraps them in layout items for an item's detail form. Both public entry
 * points go through one internal factory. The factory picks the control by type, initializes it
 * against the store and container, names it after the column and enforces a minimum size; each
 * created control is then registered with the container's value synchronizer. The two entry points
 * produce different controls: the layout path gets plain check boxes and default-aligned text,
 * while CreateAdditionalFieldControl gets layout check boxes and far-aligned number and date text.
 * AdditionalFieldNumericBox adds masks for whole numbers, percentages and file sizes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Layout;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.Interfaces;
using DevExpress.XtraEditors.Controls;
using LayoutControlItem = DevExpress.XtraLayout.LayoutControlItem;

namespace jalsaRen.Core.GUI.Helpers
{
	internal class AdditionalFieldsHelper
	{
		/// <summary>
		/// Shared size settings. The two layout values are scaled for the current DPI once, when
		/// the class is first used.
		/// </summary>
		public static int DefaultControlMinimumWidth = 40;
		public static int MinLayoutControlWidth = DevExpressGuiHelper.GetDpiScaledSize(360);
		public static int LayoutControlSeparatorHeight = DevExpressGuiHelper.GetDpiScaledSize(4);

		private static int ClassicStyleDefaultControlHeight = 20;
		/// <summary>
		/// Measured on the first memo box created in modern style, then reused for all later ones.
		/// </summary>
		private static int? ModernStyleDefaultControlHeight = null;

		public static Dictionary<Control, LayoutControlItem> GetAdditionalFieldsLayoutControlItems(IDataItemDetailForm dataItemForm)
		{
			Dictionary<Control, LayoutControlItem> result = new Dictionary<Control, LayoutControlItem>();

			AdditionalFieldsManager afManager = new AdditionalFieldsManager(dataItemForm.ItemStore);
			AdditionalFieldItem[] afItems = afManager.GetFields(dataItemForm.FolderName);

			// No fields gives null, not an empty dictionary, so callers must check for null.
			if(afItems.IsEmpty())
			{
				return null;
			}

			// Only the Carts folder in modern style gets the classic font on its field controls.
			Font specialFont = dataItemForm.FolderName == "Carts" && ApplicationSettings.ApplicationVisualStyle == ApplicationVisualStyle.Modern
				? ClassicStyleController.GetClassicStyleFont()
				: null;

			foreach(AdditionalFieldItem afi in afItems)
			{
				// The form serves as both the item container and the resources provider. Unlike
				// CreateAdditionalFieldControl, this path sets no permissions and loads no item
				// data into the control.
				IFieldControl fieldControl = CreateAdditionalFieldControlInternal(dataItemForm.ItemStore, dataItemForm, dataItemForm, afi);

				if(specialFont != null)
				{
					((Control)fieldControl).Font = specialFont;
				}

				dataItemForm.AdditionalFieldsValueSynchronizator.RegisterAdditionalFieldControl(fieldControl);

				// Each item is placed at the origin, named after the column, captioned with the
				// field name, and uses the root group's caption position.
				LayoutControlItem lci = new jalsaRen.Core.GUI.Common.Layout.LayoutControlItem
				{
					Control = (Control)fieldControl,
					Location = new Point(0, 0),
					Name = afi.ColumnName,
					Text = afi.Name,
					TextVisible = true,
					TextLocation = dataItemForm.LayoutControl.Root.TextLocation
				};

				// Each pass creates a new control, so keys never collide even if two fields share
				// a column name.
				result.Add((Control)fieldControl, lci);
			}

			return result;
		}

		public static IFieldControl CreateAdditionalFieldControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider, AdditionalFieldItem item)
		{
			// Passes true, so check boxes become layout check boxes and number and date text
			// aligns far. Permissions are set before the current item is loaded, and the control
			// is registered only after that.
			IFieldControl fieldControl = CreateAdditionalFieldControlInternal(itemStore, outlookItemContainer, resourcesProvider, item, true);
			fieldControl.InitUserPermissions(outlookItemContainer.DataItem, outlookItemContainer.IsNewItem);
			fieldControl.LoadItem(outlookItemContainer.DataItem, false);

			outlookItemContainer.AdditionalFieldsValueSynchronizator.RegisterAdditionalFieldControl(fieldControl);

			return fieldControl;
		}

		private static IFieldControl CreateAdditionalFieldControlInternal(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider, AdditionalFieldItem item, bool isControlGeneratedForLayoutCustomization = false)
		{
			// Only controls created for the form path keep default text alignment.
			bool forceTextAllignToLeft = !isControlGeneratedForLayoutCustomization;

			IFieldControl fieldControl;
			switch(item.Type)
			{
				case AdditionalFieldType.TextBox:
					{
						fieldControl = CreateTextBoxControl(item);
						break;
					}

				case AdditionalFieldType.ComboBox:
					{
						fieldControl = CreateComboBoxControl(item);
						break;
					}
				case AdditionalFieldType.NumericBox:
					{
						fieldControl = CreateNumericBoxControl(item, forceTextAllignToLeft);
						break;
					}
				case AdditionalFieldType.Relation:
					{
						fieldControl = CreateRelationControl(item, outlookItemContainer);
						break;
					}
				case AdditionalFieldType.CheckBox:
					{
						fieldControl = CreateCheckBoxControl(item, isControlGeneratedForLayoutCustomization);
						break;
					}
				case AdditionalFieldType.LinkTextBox:
					{
						fieldControl = CreateLinkTextBoxControl(item);
						break;
					}
				case AdditionalFieldType.DateEdit:
					{
						fieldControl = CreateDateControl(item, forceTextAllignToLeft);
						break;
					}
				case AdditionalFieldType.MemoBox:
					{
						fieldControl = CreateMemoBoxControl(item);
						break;
					}
				case AdditionalFieldType.MultiSelectComboBox:
					{
						fieldControl = CreateMultiValueComboBoxControl(item);
						break;
					}

				default:
					// An unlisted field type fails here, before any control is initialized.
					throw new Exception("Unknown additional field type");
			}

			fieldControl.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);

			// Every factory must return a WinForms control, because the name, font, size and
			// layout item all need one.
			if(!(fieldControl is Control control))
			{
				throw new InvalidOperationException("Additional field control must be of Control type");
			}

			control.Name = item.ColumnName;

			// Example: a minimum size of 0×20 with a touch factor of 1.5 becomes 40×30, because
			// the width is raised to at least DefaultControlMinimumWidth and the height is scaled
			// and truncated. Layout check boxes keep their own size.
			if(!(fieldControl is LayoutCheckBox))
			{
				// Set control minimum size base to touch scale factor
				control.MinimumSize = new Size(Math.Max(control.MinimumSize.Width, DefaultControlMinimumWidth), (int)(control.MinimumSize.Height * LookAndFeel.TouchScaleFactor));
			}

			return fieldControl;
		}

		private static IFieldControl CreateTextBoxControl(AdditionalFieldItem item)
		{
			jalsaRenTextBox result = new jalsaRenTextBox();

			result.Field = item.ColumnName;
			result.ToolTip = item.Comment;
			// The length limit and the optional regex mask come from the field definition.
			result.Properties.MaxLength = item.GetMaxLength();

			SetEditMask(item, result);

			return result;
		}

		private static IFieldControl CreateComboBoxControl(AdditionalFieldItem item)
		{
			string columnName = item.ColumnName;
			jalsaRenEnumComboBox result = new jalsaRenEnumComboBox
			{
				EnumType = columnName.ToUpperInvariant(),
				Field = columnName,
				ToolTip = item.Comment
			};
			result.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;

			return result;
		}

		private static IFieldControl CreateMultiValueComboBoxControl(AdditionalFieldItem item)
		{
			// Unlike the single-choice combo, the enumeration comes from the field's own EnumName.
			return new jalsaRenCheckedComboBoxEdit
			{
				Field = item.ColumnName,
				EnumType = item.EnumName,
				ToolTip = item.Comment
			};
		}

		private static IFieldControl CreateNumericBoxControl(AdditionalFieldItem item, bool forceTextAllignToLeft)
		{
			AdditionalFieldNumericBox result = new AdditionalFieldNumericBox
			{
				Field = item.ColumnName,
				ToolTip = item.Comment,
				ValidatorType = item.GetDecimalFieldValidatorType().ToGui()
			};

			result.Properties.Appearance.TextOptions.HAlignment = forceTextAllignToLeft ? HorzAlignment.Default : HorzAlignment.Far;

			return result;
		}

		private static IFieldControl CreateRelationControl(AdditionalFieldItem item, IOutlookItemContainer outlookItemContainer)
		{
			string columnName = item.ColumnName;

			jalsaRenSingleRelationTextBox result;
			// A container can supply its own relation box; otherwise a plain one is created.
			ICreateSingleRelationTextBoxContainer createSingleRelationTextBoxContainer = outlookItemContainer as ICreateSingleRelationTextBoxContainer;
			if(createSingleRelationTextBoxContainer != null)
			{
				result = createSingleRelationTextBoxContainer.CreateSingleRelationTextBox();
			}
			else
			{
				result = new jalsaRenSingleRelationTextBox();
			}
			// Related items created new from this box do not have their data filled in
			// automatically.
			result.AutoFillDataWhenNewRelatedItemCreated = false;
			result.TableName = item.GetRelatedTable();
			// The relation type is the upper-cased column name and the permission key its
			// lower-cased form, so a column Customer gives CUSTOMER and customer.
			result.RelationType = columnName.ToUpperInvariant();
			result.Field = columnName;
			result.PermissionKey = result.RelationType.ToLowerInvariant();
			result.ToolTipText = item.Comment;
			result.LayoutFolderName = outlookItemContainer.FolderName;
			result.LayoutKey = columnName;

			return result;
		}

		private static IFieldControl CreateCheckBoxControl(AdditionalFieldItem item, bool isControlGeneratedForLayoutCustomization)
		{
			if(isControlGeneratedForLayoutCustomization)
			{
				return new LayoutCheckBox
				{
					Field = item.ColumnName,
					ToolTip = item.Comment
				};
			}
			else
			{
				jalsaRenCheckBox result = new jalsaRenCheckBox
				{
					Field = item.ColumnName,
					ToolTip = item.Comment
				};
				((Control)result).Text = null;

				return result;
			}
		}

		private static IFieldControl CreateLinkTextBoxControl(AdditionalFieldItem item)
		{
			jalsaRenLinkTextBox result = new jalsaRenLinkTextBox();

			result.Field = item.ColumnName;
			// The link box is made editable with a standard text editor, then limited and masked
			// like a text box.
			result.Properties.ReadOnly = false;
			result.Properties.TextEditStyle = TextEditStyles.Standard;
			result.Properties.MaxLength = item.GetMaxLength();
			result.LinkType = item.GetLinkType();
			result.ControlVisualStyle = GetControlVisualStyle();

			SetEditMask(item, result);
			return result;
		}

		private static IFieldControl CreateDateControl(AdditionalFieldItem item, bool forceTextAllignToLeft)
		{
			IFieldControl result;
			// Fields that also hold a time get a date-time picker that accepts null, and date-only
			// fields get a date editor. Neither starts with a preset value.
			if(item.GetIsDateTime())
			{
				result = new jalsaRenDateTimePicker
				{
					AllowNullInput = true,
					ControlVisualStyle = GetControlVisualStyle(),
					InitValue = DateTimePickerInitValueType.None,
					HorizontalAlignment = forceTextAllignToLeft ? HorzAlignment.Default : HorzAlignment.Far,
					ToolTip = item.Comment
				};
			}
			else
			{
				jalsaRenDateEdit dateEdit = new jalsaRenDateEdit
				{
					ControlVisualStyle = GetControlVisualStyle(),
					InitValue = DateTimePickerInitValueType.None,
					ToolTip = item.Comment
				};
				dateEdit.Properties.Appearance.TextOptions.HAlignment = forceTextAllignToLeft ? HorzAlignment.Default : HorzAlignment.Far;
				result = dateEdit;
			}

			result.Field = item.ColumnName;

			return result;
		}

		private static IFieldControl CreateMemoBoxControl(AdditionalFieldItem item)
		{
			IFieldControl result = new jalsaRenMemoEdit
			{
				Field = item.ColumnName,
				ToolTip = item.Comment
			};

			int defaultControlHeight;
			switch(ApplicationSettings.ApplicationVisualStyle)
			{
				case ApplicationVisualStyle.Classic:
					defaultControlHeight = ClassicStyleDefaultControlHeight;
					break;

				case ApplicationVisualStyle.Modern:
					// The null-coalescing assignment stores the measured height on first use, so
					// later memo boxes skip the measurement.
					defaultControlHeight = ModernStyleDefaultControlHeight ?? (ModernStyleDefaultControlHeight = GetModernStyleDefaultControlHeight((jalsaRenMemoEdit)result)).Value;
					break;

				default:
					throw new NotImplementedException();
			}

			int memoBoxLinesCount = item.GetMemoBoxLinesCount();
			// Each extra line adds one control height plus a separator. Example: classic style, 3
			// lines and a separator of 4 give 20 + 2 × (20 + 4) = 68 pixels.
			int loutControlItemMinHeight = memoBoxLinesCount == 1 ? defaultControlHeight : defaultControlHeight + ((memoBoxLinesCount - 1) * (defaultControlHeight + LayoutControlSeparatorHeight));

			((Control)result).MinimumSize = new Size(DefaultControlMinimumWidth, loutControlItemMinHeight);
			((Control)result).MaximumSize = new Size(0, loutControlItemMinHeight);

			return result;
		}

		private static void SetEditMask(AdditionalFieldItem item, TextEdit textBox)
		{
			string editMask = item.GetEditMask();

			// No mask is set when the definition has none; a mask that is set is treated as a
			// regular expression.
			if(string.IsNullOrEmpty(editMask))
			{
				return;
			}

			textBox.Properties.Mask.EditMask = editMask;
			textBox.Properties.Mask.MaskType = MaskType.RegEx;
		}

		private static ControlVisualStyle GetControlVisualStyle()
		{
			switch(ApplicationSettings.ApplicationVisualStyle)
			{
				case ApplicationVisualStyle.Classic:
					return ControlVisualStyle.Classic;

				case ApplicationVisualStyle.Modern:
					return ControlVisualStyle.Modern;

				default:
					throw new NotImplementedException();
			}
		}

		private static int GetModernStyleDefaultControlHeight(MemoEditBase memoEdit)
		{
			int memoEditMinHeight = memoEdit.CalcMinHeight() + 4; // Calculated min height + spin edit margin top + margin bottom
			if(!DevExpressGuiHelper.IsHigherDpiScaledUsed())
			{
				return memoEditMinHeight;
			}
			else
			{
				// On scaled displays the measured height is divided by the scale factor, giving an
				// unscaled value like the classic constant. Example: 30 measured at factor 1.5
				// gives 20.
				return Convert.ToInt32(memoEditMinHeight / DevExpress.Skins.DpiProvider.Default.DpiScaleFactor);
			}
		}
	}

	/// <summary>
	/// Numeric box for additional fields. It adds whole-number, percent and file-size masks and
	/// returns Int64 values for whole-number fields.
	/// </summary>
	internal class AdditionalFieldNumericBox : jalsaRenNumericBox
	{
		protected override object GetNumericValue(object value)
		{
			if(this.ValidatorType == ValidatorTypes.Int64)
			{
				// Convert.ToInt64 rounds a fractional value to the nearest whole number, with ties
				// going to the even one.
				return Convert.ToInt64(value);
			}
			else
			{
				return base.GetNumericValue(value);
			}
		}

		protected override void SetValidator()
		{
			switch(this.ValidatorType)
			{
				case ValidatorTypes.Int64:
					// Int64 uses the Number mask with zero decimal places.
					SetEditMask(NumericValidator.GetFormatMask(ValidatorTypes.Number.ToCore(), 0));
					break;

				case ValidatorTypes.Percentual:
					SetEditMask("###,##0.0 %");
					break;

				case ValidatorTypes.FileSize:
					SetEditMask("###,###,##0 B");
					break;

				default:
					base.SetValidator();
					// Other types keep the base validator and return here, so the mask settings
					// below apply only to the three cases above.
					return;
			}

			// The mask also serves as the display format, so values are shown through it even when
			// not being edited.
			this.Properties.Mask.MaskType = MaskType.Numeric;
			this.Properties.Mask.UseMaskAsDisplayFormat = true;
		}
	}
}
