/*
 * Builds the display text for an item detail header element. It reads a string from whichever kind
 * of field control backs the element, and falls back to a configured default when that string is
 * empty. It also formats a pair of date controls as a date or a time range. The base class calls
 * these overrides while building and refreshing the bound Value.
 */
using System;
using System.Linq;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.WPF.Forms.Views;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Json.ItemDetailHeader.DataObjects;

namespace jalsaRen.Core.GUI.WPF
{
	internal class BindingStringValueChangedNotificator : BindingValueChangedNotificatorBase<string>
	{
		public BindingStringValueChangedNotificator(RowElement element, Forms.ItemDetailWindow dataItemDetailForm,
			string defaultValue = null)
			: base(element, dataItemDetailForm, defaultValue)
		{
		}

		/// <summary>
		/// A search lookup editor also updates on each change to the text in its mask box, so
		/// typing refreshes the header before the edit value is committed. The base call still adds
		/// the EditValueChanged subscription and the Refresh entry.
		/// </summary>
		protected override void AssignHandlerToValueChangedEvent(ISimpleFieldControl fieldControl, Action updateValueAction)
		{
			if (fieldControl is SearchLookUpEdit edit) 
			{
				edit.MaskBox.TextChanged += (sender, e) => updateValueAction();
			}
			base.AssignHandlerToValueChangedEvent(fieldControl, updateValueAction);
		}
		
		protected override string GetFieldControlValue(ISimpleFieldControl simpleFieldControl)
		{
			var rowElementValue = GetFieldControlValueInternal(simpleFieldControl);
			
			// With no default configured, null or empty control text passes through unchanged.
			// With a default, both null and empty text are replaced by it.
			if (defaultValue == null)
			{
				return rowElementValue;
			}

			if (string.IsNullOrEmpty(rowElementValue))
			{
				return defaultValue;
			}

			return rowElementValue;
		}

		private string GetFieldControlValueInternal(ISimpleFieldControl simpleFieldControl)
		{
			// The checks run from most to least specific: lookup display text, workflow status
			// text, print text, the field control's own string, and finally Convert.ToString of
			// the raw edit value.
			if (simpleFieldControl is SearchLookUpEdit searchControl)
			{
				return searchControl.Properties.GetDisplayText(searchControl.EditValue);
			}

			if (simpleFieldControl is WorkflowPanelView workflowView)
			{
				var workflowItemGuid = workflowView.EditValue;
				// A workflow view with no item GUID yields null, which GetFieldControlValue may
				// then replace with the default.
				return workflowItemGuid.HasValue ? workflowView.GetWorkflowStatusText(workflowItemGuid.Value) : null;
			}

			if (simpleFieldControl is IPrintableTextBox printableTextBox)
			{
				return printableTextBox.PrintText;
			}

			if (simpleFieldControl is IFieldControl fldControl)
			{
				return fldControl.GetStringValue();
			}

			return Convert.ToString(simpleFieldControl.EditValue);
		}

		protected override string GetDateTimePeriod(ISimpleFieldControl[] sourceFieldControls)
		{
			var firstElementValue = (DateTime?)sourceFieldControls.First().EditValue;
			var lastElementValue = (DateTime?)sourceFieldControls.Last().EditValue;
			if (firstElementValue == null || lastElementValue == null)
			{
				return null;
			}

			// Suppose both values fall on the same day, one at 09:00 and one at 17:30; the result
			// is the short date plus ", 09:00 - 17:30". Equal times give the date alone, and
			// different days give "date - date", all in the current culture's short date format.
			if (firstElementValue.Value.Date == lastElementValue.Value.Date)
			{
				if (firstElementValue.Value.TimeOfDay != lastElementValue.Value.TimeOfDay)
				{
					return firstElementValue.Value.Date.ToShortDateString() + ", " +
						   firstElementValue.Value.TimeOfDay.ToString("hh\\:mm") + " - " + lastElementValue.Value.TimeOfDay.ToString("hh\\:mm");
				}
				return firstElementValue.Value.Date.ToShortDateString();
			}
			return firstElementValue.Value.Date.ToShortDateString() + " - " + lastElementValue.Value.Date.ToShortDateString();
		}
	}
}
