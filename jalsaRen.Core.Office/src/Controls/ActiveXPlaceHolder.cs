using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace jalsaRen.Core.Office.Controls
{
    /// <summary>
    /// Exposed to COM under a fixed ProgId and Guid, so that Outlook can create it as an ActiveX
    /// control. Changing either breaks every registration that uses them.
    /// </summary>
    [ComVisible(true)]
    [ProgId("jalsaRenAddin.ActiveXPlaceHolder")]
    [Guid("AB1EF33F-4949-4D11-BB76-FE0A63D641C1")]
    public class ActiveXPlaceHolder : UserControl
    {
        private System.ComponentModel.IContainer components;

        public ActiveXPlaceHolder()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Frees components only on an explicit dispose; the base class does its own cleanup.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
