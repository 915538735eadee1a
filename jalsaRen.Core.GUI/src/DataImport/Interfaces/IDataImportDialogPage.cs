/*
 * Contract for an import dialog page: title, header, info text colour, initialization state and
 * its completion event, plus descriptors for four buttons.
 */
using System;
using System.Drawing;

namespace jalsaRen.Core.GUI.DataImport.Interfaces
{
	public interface IDataImportDialogPage
	{
		event EventHandler InitializationCompleted;

		string GetTitle();

		string HeaderText { get; }

		Color PageInfoTextColor { get; }

		bool IsInitialized { get; }

		ImportDialogButtonDescriptor ProcessButton { get; }

		ImportDialogButtonDescriptor CancelButton { get; }

		ImportDialogButtonDescriptor BackButton { get; }

		ImportDialogButtonDescriptor SpecialButton { get; }
	}
}
