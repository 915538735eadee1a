using System;
using System.IO;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Forms;
using Xunit;

namespace jalsaRen.Core.GUI.Tests
{
	public class LogViewerTests
	{
		/// <summary>
		/// The "application log" job of the add-in's menu: the dialog opens on the screen (Xvfb) with the log file's lines.
		/// </summary>
		[Fact]
		public void TheLogViewerOpensWithTheApplicationLog()
		{
			string line = "Log line " + Guid.NewGuid();
			Directory.CreateDirectory(Path.GetDirectoryName(ApplicationSettings.LogPath));
			File.AppendAllText(ApplicationSettings.LogPath, line + Environment.NewLine);

			using (var viewer = new LogViewer())
			{
				viewer.Show();
				Application.DoEvents();

				Assert.True(viewer.Visible);
				Assert.Equal(viewer.GetWindowTitle(), viewer.Text);
				Assert.Contains(line, viewer.Controls[0].Text);
				viewer.Close();
			}
		}
	}
}
