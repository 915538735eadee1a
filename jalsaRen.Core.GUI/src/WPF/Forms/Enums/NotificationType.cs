/*
 * Severity levels for a notification: informational, warning or error.
 */
namespace jalsaRen.Core.GUI.WPF.Forms.Enums
{
	public enum NotificationType
	{
		Info,
		Warning,
		Error
	}
}
