using System.Runtime.InteropServices;

namespace jalsaRen.Core.OutlookStub
{
	/// <summary>
	///	The interface that the COM class OutlookStub implements in order to expose that
	///	implementation code to clients.  The COM Guid attribute is supplied on this interface
	///	so that COM clients can distinguish it from other interfaces.
	/// </summary>
	[Guid("28372EF2-2A78-48d0-AB79-59151D7202F6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IOutlookStub
	{
		/// <summary>
		/// Late-bound COM callers bind to these DispIds, so existing ids must stay stable when
		/// members are added.
		/// </summary>
		[DispId(1)]
		void ToolbarAction(string actionId, object selectedItem);

		[DispId(2)]
		void ItemChanged(object selectedItem, bool showProgressNotification);

		[DispId(3)]
		bool IsAgentRunning();
	}
}
