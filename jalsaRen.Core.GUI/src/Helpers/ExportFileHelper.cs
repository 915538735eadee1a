/*
 * Asks the user whether to open an exported file and, on Yes, starts it through Process; a failure
 * to start is logged as a warning, not rethrown.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;

namespace jalsaRen.Core.GUI.Helpers
{
	public static class ExportFileHelper
	{
		public static void AskAndOpenExportedFile(string filePath)
		{
			// An empty string also raises ArgumentNullException.
			if(string.IsNullOrEmpty(filePath))
			{
				throw new ArgumentNullException("filePath");
			}

			DialogResult result = MessageBoxHelper.Ask(ResourceManager.GetResourceString("OPEN_EXPORTED_FILE"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

			if(result == DialogResult.Yes)
			{
				try
				{
					using(Process process = new Process())
					{
						process.StartInfo.FileName = filePath;
						process.StartInfo.ErrorDialog = true;
						process.Start();
					}
				}
				catch(Exception x)
				{
					Logger.LogWarning("Error occured during opening file '" + filePath + "'", x);
				}
			}
		}
	}
}
