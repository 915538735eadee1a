/*
 * Loads an item into a control in a fixed order. Permissions are set up only on a first load, not
 * on an update. Controls that implement IPermissionEnabledControl then get their visibility from
 * the item store, and the item itself is loaded last. A null store or item throws before any step
 * runs.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Extensions
{
	public static class IOutlookControlExtensions
	{
		public static void LoadControl(this IOutlookControl outlookControl, IUserLicenseLocalItemStore itemStore, OutlookItem item, bool isNewItem, bool isUpdating)
		{
			if (itemStore == null)
				throw new ArgumentNullException("itemStore");
			if (item == null)
				throw new ArgumentNullException("item");

			if (!isUpdating)
				outlookControl.InitUserPermissions(item, isNewItem);

			var permissionsControl = outlookControl as IPermissionEnabledControl;
			if (permissionsControl != null)
				permissionsControl.SetControlVisibility(itemStore, item);

			// Runs after the permission and visibility steps, so the control already has its
			// settings when the item arrives.
			outlookControl.LoadItem(item, isUpdating);
		}
	}
}
