/*
 * A single parameterless method, SetCultureText, for implementers to provide.
 */
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Data;

namespace jalsaRen.Core.GUI.Common.Interfaces
{
	public interface ILangControl
	{
		void SetCultureText();
	}
}
