using System.Runtime.Remoting;
using System.Threading;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Remoting {
  
  /// <summary>
  /// Created to work around .NET Remoting bug that enables
  /// lease timeout to remote Synchronization objects.
  /// </summary>
  public class RemotingManualResetEvent : EventWaitHandle {
    
    /// <summary>
    /// Ctor.
    /// </summary>
    /// <param name="initialState">Initial state of the event (set or reset)</param>
    public RemotingManualResetEvent(bool initialState)
      : base(initialState, EventResetMode.ManualReset) {
    }

    /// <summary>
    /// Prevents lease timeout / deactivation.
		/// </summary>
		/// <returns>Always null</returns>
    public override object InitializeLifetimeService() {
      return null;
    }

  }
}
