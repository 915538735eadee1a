/*
 * Runs the standard editor and, when the data protection rules are switched on, offers to go to
 * the activity history tracking page.
 */
using System;
using System.Windows.Forms;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.GlobalSettings.GlobalSettingsEditors
{
	class ApplyGeneralDataProtectionRulesEditor : BasicGlobalSettingsEditor
	{
		public override DialogResult ShowEditor(Administration.AdministrationPage.IAdministrationInterface administrationInterface, OutlookItem editItem)
		{
			DialogResult dialogResult = base.ShowEditor(administrationInterface, editItem);
			if (dialogResult != DialogResult.OK)
			{
				return dialogResult;
			}
			// Only the exact value "1", after trimming, counts as switched on; any other value
			// returns the editor's OK as normal.
			if (editItem.GetString("Value").Trim() == "1"
				&& AskUserToShowActivityHistoryTrackingPage())
			{
				administrationInterface.NavigateToPage(PageTypes.ActivityHistoryTracking);
				// Returning None instead of OK makes the settings page skip its display refresh,
				// because the administration view is moving to another page.
				return DialogResult.None;
			}
			return dialogResult;
		}

		private bool AskUserToShowActivityHistoryTrackingPage()
		{
			return MessageBoxHelper.Ask(this.GetResourceString("AskToShowHistoryTrackingPage"))
					== DialogResult.Yes;
		}
	}
}
