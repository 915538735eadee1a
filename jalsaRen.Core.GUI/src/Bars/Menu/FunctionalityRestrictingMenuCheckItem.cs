/*
 * A menu check item bound to a licence Functionality. It counts as restricted when the loaded
 * licence restricts that functionality outright. It also counts as restricted when the restriction
 * is limiting and its limit is non-null and lower than the item count reported by the
 * CountRestrictionLimitedItems handlers. Clicking a restricted item shows the licence upgrade
 * prompt instead of running the normal click.
 */
using System;
using DevExpress.Utils.Menu;
using jalsaRen.Core.Events;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.GUI.Extensions;

namespace jalsaRen.Core.GUI.Bars.Menu
{
	public class FunctionalityRestrictingMenuCheckItem : DXMenuCheckItem, IFunctionalityRestrictingElement
	{
		public FunctionalityRestrictingMenuCheckItem(Functionality functionality)
		{
			RestrictedByFunctionality = functionality;
		}

		public FunctionalityRestrictingMenuCheckItem(Functionality functionality, string caption)
			: base(caption)
		{
			RestrictedByFunctionality = functionality;
		}

		/// <summary>
		/// Needs a handler whenever a limiting restriction is checked, or GetItemsCount throws; the
		/// handler writes the count into the event argument.
		/// </summary>
		public event EventHandler<GenericEventArgs<int>> CountRestrictionLimitedItems;

		public Functionality RestrictedByFunctionality { get; }

		public bool IsFunctionalityRestrictedByLicence => IsFunctionalityRestricted();

		public void RefreshLicenceFunctionalityRestriction() {}

		internal EventHandler<GenericEventArgs<int>> GetCountItemsHandler()
		{
			// Lets a bar item built from this menu item query the same count handlers, as the
			// popup menu adapter does when it creates check items.
			return (semder, e) => e.Argument = GetItemsCount();
		}
		
		private bool IsFunctionalityRestricted()
		{
			if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(RestrictedByFunctionality, out var restriction) == false)
				return false;

			if (restriction.IsLimiting == false)
				return true;
			
			var licenceLimit = restriction.CurrentLimit;
			int itemsCount = GetItemsCount();

			// Limit 5 with 6 items is restricted, while limit 5 with 5 items is not; a null limit
			// makes the comparison false, so the item is never restricted.
			return licenceLimit < itemsCount && licenceLimit != null;
		}

		private int GetItemsCount()
		{
			if (CountRestrictionLimitedItems == null)
				throw new InvalidOperationException(string.Format("{0} event is expected to be handled", nameof(CountRestrictionLimitedItems)));

			var argument = new GenericEventArgs<int>();
			CountRestrictionLimitedItems(this, argument);
			return argument.Argument;
		}

		protected override void OnClick()
		{
			if (IsFunctionalityRestricted())
				UserLicenseLocalHelper.Instance.ShowUpgradeLicenceWhenFunctionalityIsRestricted(RestrictedByFunctionality);
			else
				base.OnClick();
		}
	}
}
