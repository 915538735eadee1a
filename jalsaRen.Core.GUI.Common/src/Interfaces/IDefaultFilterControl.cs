/*
 * Maps a bound property and a proposed ClauseType to the ClauseType to use.
 */
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Data;

namespace jalsaRen.Core.GUI.Common.Interfaces
{
	public interface IDefaultFilterControl
	{
		ClauseType GetDefaultOperationCore(IBoundProperty property, ClauseType operation);
	}
}
