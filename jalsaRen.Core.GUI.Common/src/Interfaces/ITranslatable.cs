/*
 * A read/write string property marked Localizable so the designer localizes it.
 */
using System.ComponentModel;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Data;

namespace jalsaRen.Core.GUI.Common.Interfaces
{
	public interface ITranslatable
	{
		[Localizable(true)]
		string Translate { get; set; }
	}
}
