/*
 * Builds a call detail panel for a user that adds no details of its own. Both constructors only
 * build the layout, and the second also passes the item store and mouse handler to CallDetailBase.
 */
using jalsaRen.Core.Interfaces;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Telephony
{
    public class UserCallDetail : CallDetailBase
    {
        private System.ComponentModel.IContainer components;

        public UserCallDetail()
        {
            this.InitializeComponent();
        }

        public UserCallDetail(ILocalItemStore itemStore, MouseEventHandler mouseEventHandler)
            : base(itemStore, mouseEventHandler)
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so the null check keeps Dispose from
            // throwing.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UserInboundCallDetail";
            this.ResumeLayout(false);
        }
    }
}
