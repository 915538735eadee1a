/*
 * Memo editor with a designer-visible Field property that names the data field it is bound to, and
 * which disposes its own component container along with the base control.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Windows.Forms;

namespace jalsaRen.Core.Administration.AdministrationPage.Controls
{
    public class FieldMemoBox : MemoEdit
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Gets or sets name of data field which is bound to textbox
        /// </summary>
        [Category("jalsaRen"), Description("Data field name")]
        [Browsable(true)]
        public string Field { get; set; }

        protected override void Dispose(bool disposing)
        {
            // components is only assigned in InitializeComponent, so it can still be null here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
