/*
 * Names which two data sources a conflict comparison sets against each other.
 */
namespace jalsaRen.Core.GUI.Dialogs
{
	public enum ConflictCompareType
	{
        FormVsLocalStore , 

		LocalStoreVsRemoteStore 

	}
}
