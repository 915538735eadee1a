/*
 * Two-state response outcome; Fail is 0, so a default value reads as Fail.
 */
namespace jalsaRen.Core.Api.Emailkampanecz.Models
{
	public enum ResponseStatus
	{
		Fail = 0,
		Success = 1
    }
}
