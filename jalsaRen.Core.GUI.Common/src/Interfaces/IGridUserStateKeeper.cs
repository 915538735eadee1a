/*
 * Parameterless save and restore methods for an implementer's grid user state.
 */
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Data;

namespace jalsaRen.Core.GUI.Common.Interfaces
{
	public interface IGridUserStateKeeper
	{
		void RestoreGridUserState();

		void SaveGridUserState();
	}
}
