using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace AdministrationPage
{
	/// <summary>
	/// Summary description for DividingLine.
	/// </summary>
	public class DividingLine : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Thin divider control; its only drawing is the two lines in the Paint handler.
		/// </summary>
		public DividingLine()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "DividingLine";
			this.Size = new System.Drawing.Size(336, 24);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.DividingLine_Paint);

		}

		private void DividingLine_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draws a dark line at y 0 and a white line at y 1 for an etched look; only the
			// clipped width is painted, and rows below 1 stay as background.
			e.Graphics.DrawLine(System.Drawing.Pens.DarkGray,e.ClipRectangle.Left,0,e.ClipRectangle.Right,0);
			e.Graphics.DrawLine(System.Drawing.Pens.White,e.ClipRectangle.Left,1,e.ClipRectangle.Right,1);		
		}
	}
}
