/*
 * Reads the setting's type from the item, builds a GlobalSettingsDialogBase for that type, shows
 * it modally and returns its result. The dialog is disposed afterwards. ShowEditor is virtual and
 * GetEditorDialog protected, so derived editors can change either step.
 */
using System.Windows.Forms;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.GlobalSettings.Dialogs;
using jalsaRen.Core.Administration.Pages.GlobalSettings.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.GlobalSettings.GlobalSettingsEditors
{
	/// <summary>
	/// Default editor: shows the value dialog for the setting's type; the dialog saves the item on OK.
	/// </summary>
	class BasicGlobalSettingsEditor : IGlobalSettingsEditor
	{
		public virtual DialogResult ShowEditor(IAdministrationInterface administrationInterface, OutlookItem editItem)
		{
			// The item must carry a Type value; an empty one makes Value throw before any dialog
			// opens.
			GlobalSettingsType type = (GlobalSettingsType)editItem.GetByte("Type").Value;

			// Modal dialogs are not disposed when they close, so the using block releases it after
			// ShowDialog returns.
			using (GlobalSettingsDialogBase editorDialog = GetEditorDialog(type, administrationInterface, editItem))
			{
				return editorDialog.ShowDialog();
			}
		}

		protected GlobalSettingsDialogBase GetEditorDialog(GlobalSettingsType type, IAdministrationInterface administrationInterface, OutlookItem editItem)
		{
			return new GlobalSettingsDialogBase(type, administrationInterface, editItem);
		}
	}
}
