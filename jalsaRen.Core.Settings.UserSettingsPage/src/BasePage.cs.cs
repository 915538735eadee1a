/*
 * Base user control for settings pages. It reads the page name and other strings from the
 * resources of the assembly that a subclass returns from PageAssembly, or from shared resources.
 * It reads hyperlink and text colors from the current skin once and keeps them. Pages are visible
 * by default and are enabled only when the database is ready.
 */
using System;
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.Settings.UserSettingsPage
{
	public class BasePage : UserControl
	{
		/// <summary>
		/// Static, so the first page to read a color fixes it for every later page; Color.Empty
		/// marks "not read yet".
		/// </summary>
		private static Color _hyperlinkColor = Color.Empty;

		private static Color _textColor = Color.Empty;

		public string PageName => GetStringFromPageAssemblyResources("PageName");

		/// <summary>
		/// Throws unless a subclass overrides it, so PageName and
		/// GetStringFromPageAssemblyResources need that override.
		/// </summary>
		protected virtual System.Reflection.Assembly PageAssembly => throw new NotImplementedException();

		protected Color HyperlinkColor
		{
			get
			{
				if (_hyperlinkColor == Color.Empty)
				{
					// Falls back to Color.Blue when the skin defines no hyperlink text color.
					_hyperlinkColor = EditorsSkins.GetSkin(base.LookAndFeel).Colors.GetColor(EditorsSkins.SkinHyperlinkTextColor, Color.Blue);
				}
				return _hyperlinkColor;
			}
		}

		protected Color TextColor
		{
			get
			{
				if (_textColor == Color.Empty)
				{
					_textColor = CommonSkins.GetSkin(base.LookAndFeel)[CommonSkins.SkinButton].Color.ForeColor;
				}
				return _textColor;
			}
		}

		public virtual bool IsVisible(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore)
		{
			return true;
		}

		public virtual bool IsEnabled()
		{
			return ApplicationSettings.IsDatabaseReady;
		}

		protected string GetStringFromPageAssemblyResources(string key)
		{
			return StaticCachedResourceStringManager.GetResourceString(PageAssembly, key);
		}

		protected string GetSharedResourceString(string translateKey)
		{
			return StaticCachedResourceStringManager.GetSharedResourceString(translateKey);
		}
	}
}
