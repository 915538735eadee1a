/*
 * Shows the application log read-only when the log file exists, moves the caret to its end once
 * the dialog is shown, and closes on Escape.
 */
using System;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Dialogs;

namespace jalsaRen.Core.GUI.Forms
{
  public partial class LogViewer : jalsaRenDialog
  {
    public LogViewer()
      : base(true)
    {
      InitializeComponent();
    }

    private void LogViewer_Load(object sender, System.EventArgs e)
    {
      // A missing log file leaves the editor empty instead of failing.
      if (!System.IO.File.Exists(ApplicationSettings.LogPath))
        return;

      this.richEditControl.LoadDocument(ApplicationSettings.LogPath);
    }

    public override string GetWindowTitle()
    {
      return GetSystemResourceString("ApplicationLog");
    }

    private void LogViewer_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyData != Keys.Escape)
        return;

      e.Handled = true;

      this.Close();
    }

    private void LogViewer_Shown(object sender, System.EventArgs e)
    {
      // Moves the caret to the end and scrolls there, so the newest log lines are visible first.
      this.richEditControl.Document.CaretPosition = this.richEditControl.Document.Range.End;
      this.richEditControl.ScrollToCaret();
    }
  }
}
