using System.IO;

namespace jalsaRen.Core.Interfaces
{
	/// <summary>
	/// Summary description for IICQWrapper.
	/// </summary>
	public interface IICQWrapper
	{
		/// <summary>
		/// Returns a status image stream for the given number.
		/// </summary>
		Stream GetStatusIcon(string icqNumber);
	}
}
