using System;
using jalsaRen.Core.Licence.Enumerations;

namespace jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors
{
	/// <summary>
	/// Menu entry for an on/off flag of the item; its caption tells the current state.
	/// </summary>
	public abstract class ToggleMenuItemDescriptor : MenuItemDescriptor
	{
		protected ToggleMenuItemDescriptor(string captionResourceString, string imageResourceName, Action onClickAction = null, Func<bool> canExecute = null, Functionality? restrictedByFunctionality = null)
			: base(captionResourceString, imageResourceName, onClickAction, canExecute, null, restrictedByFunctionality)
		{
		}

		protected override bool ShowCheckedStatusInCaption => true;
	}
}
