/*
 * Declares the members each settings page provides: name, order, enabled state, initialization,
 * saving, and a restart flag.
 */
using System.Windows.Forms;
namespace UserSettingsPage
{
	public interface IUserSettingsPage
	{
		string GetPageName();
		int PageIndex();
		bool Enabled();
		void Initialize();
		void Save();
		bool NeedRestart{ get;}
	}
}
