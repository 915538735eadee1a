using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    partial class DividingLine
    {
        private Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.Name = "DividingLine";
            this.Size = new System.Drawing.Size(336, 24);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DividingLine_Paint);
        }
        
        #endregion
    }
}
