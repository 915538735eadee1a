/*
 * Import dialog button contract: click event, translation key, state, text, and handler removal.
 */
using System;

namespace jalsaRen.Core.GUI.DataImport.Interfaces
{
	internal interface IImportDialogButton
	{
		event EventHandler Click;
		string Translate { get; set; }
		bool Enabled { get; set; }
		bool Visible { get; set; }
		string Text { get; set; }
		void RemoveClickEventHandler();
	}
}
