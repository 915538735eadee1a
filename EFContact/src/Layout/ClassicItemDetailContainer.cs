/*
 * Backs a contact detail layout. It gives the base container the designer-built layout control and
 * registers the five phone editors with the synchronizer after load. During validation it checks
 * telephone fields that are empty and have no control on the form against their column mandatory
 * type. An empty hidden mandatory field fails validation with a warning, while empty
 * optional-mandatory ones ask the user whether to continue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;

namespace EFContact.Layout
{
	public partial class ClassicItemDetailContainer : ItemDetailContainerBase
	{
		public ClassicItemDetailContainer()
		{
			InitializeComponent();
		}

		public override jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl LayoutControl
		{
			get { return this.layoutControl; }
		}

		protected override void OnAfterLoaded(jalsaRen.Core.GUI.Interfaces.IDataItemDetailForm detailForm, jalsaRen.Core.GUI.EventArgs.FormEventArgs e)
		{
			// Runs after load, once the editors exist; the same synchronizer is disposed in
			// Dispose.
			contactEditValuesSynchronizer.Add(this.phoneContactEdit1);
			contactEditValuesSynchronizer.Add(this.phoneContactEdit2);
			contactEditValuesSynchronizer.Add(this.phoneContactEdit3);
			contactEditValuesSynchronizer.Add(this.phoneContactEdit4);
			contactEditValuesSynchronizer.Add(this.phoneContactEdit5);
		}

		protected override void OnValidateControls(IDataItemDetailForm detailForm, jalsaRen.Core.GUI.EventArgs.ControlsValidationEventArgs e)
		{
			List<string> emptyColumns = new List<string>();
			string firstArlOptionalEmptyColumn = null;

			foreach (var telField in this.telephoneFields)
			{
				// Only fields that are empty in the data item and have no control on the form
				// count here, so the user cannot see or fill them in this layout.
				if (String.IsNullOrEmpty(this.DataItem.GetString(telField)) &&
				    this.ParentItemDetailForm.Controls.GetFieldControls(telField).IsEmpty())
				{
					var columnPermission = this.ParentItemDetailForm.PermissionsManager.RequestColumnMandatoryType("Contacts", telField);
					if (columnPermission == ColumnMandatoryType.None)
					{
						continue;
					}

					var columnName = this.ParentItemDetailForm.TableDefinition.DefaultView.GetColumn(telField).Caption;
					if (columnPermission == ColumnMandatoryType.Optional)
					{
						emptyColumns.Add(columnName);
					}
					else
					{
						// A type other than None or Optional stops the scan, and only its caption
						// is reported; optional captions already collected are ignored.
						firstArlOptionalEmptyColumn = columnName;
						break;
					}
				}
			}

			if (emptyColumns.Count == 0 && firstArlOptionalEmptyColumn == null)
			{
				return;
			}

			if (firstArlOptionalEmptyColumn == null)
			{
				// For example, two empty optional fields captioned A and B pick the plural key and
				// fill the message with 'A', 'B'.
				string msg = this.ParentItemDetailForm.GetFormResourceString(emptyColumns.Count > 1
					? "QUESTION_HIDDEN_OPTIONALMANDATORYFIELDS_AREEMPTY"
					: "QUESTION_HIDDEN_OPTIONALMANDATORYFIELD_ISEMPTY");
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append("'").Append(String.Join("', '", emptyColumns)).Append("'");
				// &= keeps any earlier failure, and a No answer fails validation.
				e.Result &= jalsaRen.Core.GUI.Common.MessageBoxHelper.Ask(String.Format(msg, sb.ToString()), MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
			}
			else
			{
				jalsaRen.Core.GUI.Common.MessageBoxHelper.Warn(String.Format(this.ParentItemDetailForm.GetFormResourceString("WARNING_HIDDEN_MANDATORYFIELD_ISEMPTY"), firstArlOptionalEmptyColumn));
				e.Result = false;
			}
		}
	}
}
