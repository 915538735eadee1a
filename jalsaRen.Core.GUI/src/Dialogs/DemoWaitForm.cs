using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Small borderless window with a progress panel (caption and description) shown while the
	/// user is being signed in.
	/// </summary>
	public class DemoWaitForm : WaitForm
	{
		private readonly ProgressPanel progressPanel;

		public DemoWaitForm()
		{
			progressPanel = new ProgressPanel { Dock = DockStyle.Fill };
			Controls.Add(progressPanel);
		}

		public override void SetCaption(string caption)
		{
			base.SetCaption(caption);
			progressPanel.Caption = caption;
		}

		public override void SetDescription(string description)
		{
			base.SetDescription(description);
			progressPanel.Description = description;
		}
	}
}
