// Stand-in for DevExpress XtraWaitForm (not the real library): plain WinForms written from what this project calls.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraWaitForm
{
    /// <summary>A caption, a description and a running marquee bar.</summary>
    public class ProgressPanel : XtraEditors.PanelControl
    {
        readonly Label caption = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        readonly Label description = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 18 };
        readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee, Height = 8 };
        public ProgressPanel()
        {
            BorderStyle = XtraEditors.Controls.BorderStyles.NoBorder;
            Controls.Add(description); Controls.Add(caption); Controls.Add(bar);
            Caption = "Please Wait"; Description = "Loading ...";
            AppearanceCaption.Changed += (s, e) => { if (AppearanceCaption.Options.UseFont) caption.Font = AppearanceCaption.Font; if (AppearanceCaption.Options.UseForeColor) caption.ForeColor = AppearanceCaption.ForeColor; };
            AppearanceDescription.Changed += (s, e) => { if (AppearanceDescription.Options.UseFont) description.Font = AppearanceDescription.Font; if (AppearanceDescription.Options.UseForeColor) description.ForeColor = AppearanceDescription.ForeColor; };
        }
        public string Caption { get => caption.Text; set => caption.Text = value; }
        public string Description { get => description.Text; set => description.Text = value; }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
        public bool ShowDescription { get => description.Visible; set => description.Visible = value; }
        /// <summary>
        /// ContentAlignment, AnimationToTextDistance, WaitAnimationType, Image and
        /// UseParentBackground are only stored in this stub and change nothing on screen, unlike
        /// DevExpress, where they set the panel's layout, animation, picture and background.
        /// </summary>
        public ContentAlignment ContentAlignment { get; set; }
        public int BarAnimationElementThickness { get => bar.Height; set => bar.Height = Math.Max(2, value); }
        public int AnimationToTextDistance { get; set; }
        public Utils.Animation.WaitingAnimatorType WaitAnimationType { get; set; }
        public Image Image { get; set; }
        public bool UseParentBackground { get; set; }
    }

    /// <summary>A form holding a progress panel, shown while work runs.</summary>
    public class WaitForm : XtraEditors.XtraForm
    {
        public WaitForm() { FormBorderStyle = FormBorderStyle.None; StartPosition = FormStartPosition.CenterParent; ShowInTaskbar = false; Size = new Size(250, 70); TopMost = true; }
        public virtual void SetCaption(string caption) { foreach (var p in Controls.OfType<ProgressPanel>()) p.Caption = caption; }
        public virtual void SetDescription(string description) { foreach (var p in Controls.OfType<ProgressPanel>()) p.Description = description; }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }

    internal static class ControlCollectionExtensions
    {
        public static System.Collections.Generic.IEnumerable<T> OfType<T>(this Control.ControlCollection c) => System.Linq.Enumerable.OfType<T>(c);
    }
}

namespace DevExpress.Utils.Animation
{
    public enum WaitingAnimatorType { Default, Ring, Line, Bar }
}
