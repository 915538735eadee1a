/*
 * Exposes a COM-visible settings object whose ShowDialog opens the settings dialog inside a
 * temporary AppDomain that is created before the call and unloaded after it.
 */
using System.Runtime.InteropServices;

namespace jalsaRen.Core.Proxy
{
	/// <summary>
	/// The class of unmanaged settings.
	/// </summary>
	[Guid("5223D240-CB5C-421b-910A-6F5A468917ED")]
	[ProgId("jalsaRenOutlookClient.SettingsProxy")]
	[ClassInterface(ClassInterfaceType.None)]
	public class Settings : ISettings
	{
		/// <summary>
		/// Shows the dialog as Settings dictates
		/// </summary>
		public void ShowDialog()
		{
			DomainMaker domainMaker = new DomainMaker();
			domainMaker.CreateDomain("jalsaRen.Core.Settings");
			// A null argument list suits the parameterless ShowDialog; InvokeMethod throws
			// InvalidOperationException if the type or method cannot be found.
			domainMaker.InvokeMethod("jalsaRen.Core.Settings.Settings", "ShowDialog", null);
			domainMaker.UnloadDomain();
		}
	}

	#region Interfaces
	[Guid("78650259-D4D3-4d5f-904D-0924E0777984")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
	public interface ISettings
	{
		#region ISettings Members
		/// <summary>
		/// Late-bound IDispatch clients reach ShowDialog through dispatch ID 1.
		/// </summary>
		[DispId(1)]
		void ShowDialog();
		#endregion ISettings Members
	}
	#endregion Interfaces
}
