/*
 * Helper types nested in the recurrence dialog. ComboBoxItem holds a byte value and looks up its
 * display text from a resource key on first use. The validator keeps two date editors in order,
 * pulling one editor's date to match the other when start would fall after end. The last type
 * subclasses the layout EmptySpaceItem and adds nothing of its own.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using EFTask.Controls;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Dialogs;
using System;

namespace EFTask.Dialogs
{
	public partial class RecurrenceDialog : jalsaRenDialog
	{
		#region Nested
		internal class ComboBoxItem
		{
			private readonly string translationKey;

			private string displayText;


			internal ComboBoxItem(int index, string translationKey, byte? value = null)
			{
				Index = index;
				this.translationKey = translationKey;
				// With no explicit value, the index becomes the value, so index 3 gives Value 3.
				Value = value ?? (byte)index;
			}

			public byte Value { get; }

			public string DisplayText => ToString();
			internal int Index { get; }

			public override string ToString()
			{
				// The resolved text is cached, but an empty lookup result is retried on the next
				// call.
				if (string.IsNullOrEmpty(displayText))
				{
					displayText = this.GetResourceString(translationKey);
				}

				return displayText;
			}
		}
		#endregion

		#region Nested
		private class RecurrenceDialogStartDateEndDateValidator
		{
			protected readonly DateEdit startDateControl;
			protected readonly DateEdit endDateControl;


			internal RecurrenceDialogStartDateEndDateValidator(DateEdit startDateControl, DateEdit endDateControl)
			{
				if (startDateControl == null)
				{
					throw new ArgumentNullException(nameof(startDateControl));
				}
				if (endDateControl == null)
				{
					throw new ArgumentNullException(nameof(endDateControl));
				}

				this.startDateControl = startDateControl;
				this.endDateControl = endDateControl;

				this.startDateControl.EditValueChanged += OnStartDateChanged;
				this.endDateControl.EditValueChanged += OnEndDateChanged;
			}


			protected virtual void OnStartDateChanged(object sender, EventArgs e)
			{
				if (startDateControl.EditValue == null || endDateControl.EditValue == null)
				{
					return;
				}
				// Equal dates are accepted. With start on the 10th and end on the 8th, end is
				// moved to the 10th.
				if ((DateTime)endDateControl.EditValue >= (DateTime)startDateControl.EditValue)
				{
					return;
				}

				endDateControl.EditValue = startDateControl.EditValue;
			}

			protected virtual void OnEndDateChanged(object sender, EventArgs e)
			{
				if (startDateControl.EditValue == null || endDateControl.EditValue == null)
				{
					return;
				}
				if ((DateTime)startDateControl.EditValue <= (DateTime)endDateControl.EditValue)
				{
					return;
				}

				// This assignment raises the start editor's change event, whose handler sees equal
				// dates and returns, so the two handlers do not loop.
				startDateControl.EditValue = endDateControl.EditValue;
			}
		}
		#endregion

		private class AlwaysVisibleEmptySpaceItem : EmptySpaceItem
		{
			public AlwaysVisibleEmptySpaceItem()
			{
			}
			public AlwaysVisibleEmptySpaceItem(LayoutControlGroup parent) : base(parent)
			{
			}
		}
	}
}
