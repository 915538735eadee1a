/*
 * Declares a progress dialog with init, show, set-text and destroy steps, plus a callback taking
 * current and total counts and a file name.
 */
using System.Windows.Forms;

namespace jalsaRen.Core.Interfaces
{
	/// <summary>
	/// Summary description for IProgressBarInterface.
	/// </summary>
	public interface IProgressBarInterface
	{
		Form FormWithProgress { get; }

		bool OnLineStore_OnProgress(int currentProgress, int totalProgress, string fileName);

		void ProgressDialogSetText(string Text);

		void ProgressDialogShow();	
		
		void ProgressDialogInit();

		void ProgressDialogDestroy();
	}
}
