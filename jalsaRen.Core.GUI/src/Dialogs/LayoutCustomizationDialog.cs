using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.GUI.Dialogs
{
	/// <summary>
	/// Customization window of an item form's layout: placed beside the form, it passes the keys it
	/// does not use on to the form, asks before selected items are removed with Delete, and lets the
	/// form decide whether it may close.
	/// </summary>
	public class LayoutCustomizationDialog : UserCustomizationForm, ICustomizationContainer
	{
		private readonly ILayoutCustomizableForm parentForm;

		public LayoutCustomizationDialog(ILayoutCustomizableForm parentForm)
		{
			this.parentForm = parentForm ?? throw new ArgumentNullException(nameof(parentForm));
			KeyPreview = true;
			StartPosition = FormStartPosition.Manual;
		}

		/// <summary>
		/// Raised when the window is about to close; a handler may cancel it.
		/// </summary>
		public event FormClosingEventHandler LayoutCustomizationDialogClosing;

		/// <summary>
		/// Raised before the selected layout items are removed; a handler may cancel it.
		/// </summary>
		public event EventHandler<LayoutItemRemovingArgs> LayoutItemRemoving;

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			// Next to the form's right edge, as high as the form.
			Location = new Point(parentForm.Location.X + parentForm.Size.Width, parentForm.Location.Y);
			Height = parentForm.Size.Height;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
			{
				return;
			}

			if (e.KeyCode == Keys.Delete && OwnerControl is jalsaRenOutlookFormLayoutControl layoutControl)
			{
				BaseLayoutItem[] selectedItems = layoutControl.GetSelectedItems();
				if (selectedItems.Length > 0)
				{
					var args = new LayoutItemRemovingArgs(selectedItems);
					LayoutItemRemoving?.Invoke(this, args);
					e.Handled = args.Cancel;
				}
				return;
			}

			parentForm.ProcessKey(e);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			LayoutCustomizationDialogClosing?.Invoke(this, e);
			base.OnFormClosing(e);
		}
	}
}
