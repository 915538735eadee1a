/*
 * Blocks the base handling of a newly created related item while the loaded licence restricts
 * sub-projects; otherwise defers to the base text box.
 */
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.GUI.EventArgs;

namespace ObmeRex.Controls
{
	public class SuperiorProjectSingleRelationTextBox : jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox
	{
		protected override void OnNewRelatedItemCreated(LinkEventArgs args)
		{
			if (this.ItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.SubProjects))
			{
				// Returning early means the base handler never runs for this item.
				return;
			}

			base.OnNewRelatedItemCreated(args);
		}
	}

}
