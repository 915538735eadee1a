/*
 * Gives validation handlers an OutlookItem made by CopyToOutlookItem or Copy rather than the
 * caller's own reference; null input throws. A handler reports a problem through SetErrorMessage.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class OutlookFormValidationEventArgs : System.EventArgs
	{
		public OutlookItem Item { get; }
		public string ErrorMessageText { get; private set; }
		public bool Handled { get; set; }

		public OutlookFormValidationEventArgs(BusinessObject businessObject)
		{
			if (businessObject == null)
				throw new ArgumentNullException(nameof(businessObject));

			Item = businessObject.CopyToOutlookItem();
		}

		public OutlookFormValidationEventArgs(OutlookItem item)
		{
			if (item == null)
				throw new ArgumentNullException(nameof(item));

			Item = item.Copy();
		}

		/// <summary>
		/// Sets Handled together with the message, so any stored error message always comes with
		/// Handled true.
		/// </summary>
		public void SetErrorMessage(string message)
		{
			Handled = true;
			ErrorMessageText = message;
		}
	}
}
