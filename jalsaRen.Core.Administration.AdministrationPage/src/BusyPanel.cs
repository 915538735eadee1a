/*
 * A user control that hosts a single DevExpress ProgressPanel with a spinner, a caption and a
 * description. The panel is anchored to no edge, so it keeps its relative position as the control
 * resizes, and its texts default to "Please stand by" and "The page is being generated ...".
 * Caption and Description pass straight through to the inner panel. Reads go to it directly, while
 * writes are wrapped in a MethodInvoker and handed to the SafeInvoke extension. Their attributes
 * list both under "Display Options" in the designer property grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.AdministrationPage
{

    public class BusyPanel : DevExpress.XtraEditors.XtraUserControl
    {

        #region Properties

        [Category("Display Options")]
        [Description("Progress panel caption.")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string Caption { 
        get { return progressPanel.Caption; }
        set
        {
            this.SafeInvoke(new MethodInvoker(delegate { progressPanel.Caption = value; }));
        } 
        }

        [Category("Display Options")]
        [Description("Progress panel description.")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string Description { 
        get { return progressPanel.Description; }
        set
        {
            this.SafeInvoke(new MethodInvoker(delegate { progressPanel.Description = value; }));
        } 
        }

        #endregion

        public BusyPanel()
        {
            InitializeComponent();
    
        }
	
        private void BusyPanel_Load(object sender, EventArgs e)
        {
            progressPanel.Description = Description;
        }

        #region Private members

	    /// <summary>
	    /// Created in InitializeComponent, which the constructor runs first; both properties read
	    /// and write it, so it must exist before either is touched.
	    /// </summary>
	    private DevExpress.XtraWaitForm.ProgressPanel progressPanel;

        #endregion

	    private System.ComponentModel.IContainer components = null;

    	protected override void Dispose(bool disposing)
	    {
		    if (disposing && (components != null))
		    {
			    components.Dispose();
		    }
		    base.Dispose(disposing);
	    }

	    #region Component Designer generated code

	    /// <summary> 
	    /// Required method for Designer support - do not modify 
	    /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {
            this.progressPanel = new ProgressPanel();
            this.SuspendLayout();
            // 
            // progressPanel
            // 
            this.progressPanel.Anchor = AnchorStyles.None;
            this.progressPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanel.Appearance.Options.UseBackColor = true;
            this.progressPanel.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.progressPanel.AppearanceCaption.Options.UseFont = true;
            this.progressPanel.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.progressPanel.AppearanceDescription.Options.UseFont = true;
            this.progressPanel.BarAnimationElementThickness = 2;
            this.progressPanel.Caption = "Please stand by";
            this.progressPanel.Description = "The page is being generated ...";
            this.progressPanel.Location = new System.Drawing.Point(181, 90);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Padding = new System.Windows.Forms.Padding(20, 10, 20, 10);
            this.progressPanel.Size = new System.Drawing.Size(428, 70);
            this.progressPanel.TabIndex = 5;
            this.progressPanel.Text = "progressPanel1";
            // 
            // BusyPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.progressPanel);
            this.Name = "BusyPanel";
            this.Size = new System.Drawing.Size(612, 251);
            this.Load += new System.EventHandler(this.BusyPanel_Load);
            this.ResumeLayout(false);

	    }

	    #endregion

    }
}
