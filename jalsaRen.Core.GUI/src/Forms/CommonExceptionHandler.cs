using System;
using System.Windows.Forms;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.GUI.Common;

namespace jalsaRen.Core.GUI.Forms {
  /// <summary>
  /// Handles the exceptions that carry a message meant for the user: the message is shown in a
  /// plain error box instead of the error form.
  /// </summary>
  public static class CommonExceptionHandler {
    /// <summary>
    /// Looks through the exception and its inner exceptions for a user friendly message. Returns
    /// true when one was found and shown.
    /// </summary>
    public static bool DisplayMessageBox(IWin32Window owner, Exception exception) {
      for (Exception current = exception; current != null; current = current.InnerException) {
        if (current is UserFriendlyMessageExceptionBase userFriendlyException) {
          MessageBoxHelper.Error(owner, userFriendlyException.UserFriendlyMessage);
          return true;
        }
      }
      return false;
    }
  }
}
