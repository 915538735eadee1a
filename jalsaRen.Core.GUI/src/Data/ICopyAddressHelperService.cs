/*
 * Contract that checks whether an address can be copied and then copies it.
 */
namespace jalsaRen.Core.GUI.Data
{
	internal interface ICopyAddressHelperService
	{
		bool CanCopy();

		void Copy();
	}
}
