/*
 * Holds only a dialog's name, in one public field.
 */
#region Using

using jalsaRen.Core.Data;

#endregion Using

namespace jalsaRen.Core.Modules
{
	#region DialogInformation

	public sealed class DialogInformation
	{
		#region Public members

		public string DialogName;

		#endregion // Public members
	}

	#endregion // DialogInformation
}
