/*
 * Declares what a welcome-screen page exposes to its host: validation, header and footer
 * visibility, header translation keys, and the border style and minimum size for its parent form.
 */
using System.Collections;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Interfaces
{
	/// <summary>
	/// Interface for Welcome Screen pages
	/// </summary>
	internal interface IWelcomeScreenPage
	{
		bool ValidatePage();

		bool ApplyHeaderTextToWindowTitle { get; }

		bool IsHeaderVisible { get; }
		bool IsFooterVisible { get; }
		string HeaderTranslationKey { get; }
		string HeaderDescriptionTranslationKey { get; }

		FormBorderStyle ParentFormBorder { get; }
		System.Drawing.Size ParentFormMinimumSize { get; }

		bool Visible { get; set; }

		/// <summary>
		/// The second flag tells the page whether the Next button caused the visibility change.
		/// </summary>
		void OnPageVisibleChanged(bool visible, bool nextButtonClicked);

		void OnLanguageChanged();

		void AddParameters(Hashtable parameters);
	}
}
