/*
 * A modal dialog for freely editing a condition or SQL query in a resizable multi-line box that
 * starts with the text passed to the constructor. Only OK sets Condition: it stores the text after
 * ActionHandler.ConvertQueryIntoOneLine and closes with DialogResult.OK. Cancel closes through its
 * button's DialogResult and leaves Condition null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.Administration.AdministrationPage.Controls;
using jalsaRen.Core.Administration.AdministrationPage.Dialogs;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Workflow;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// Dialog plnohodnotného libovolneho editace podminky ci SQL dotazu
    /// </summary>
    public class EnterConditionDialog : DialogBase
    {
        private Container components;
        private LangButton btnOK;
        private LangButton btnCancel;
        /// <summary>
        /// Accepts Tab, so pressing Tab inserts a tab in the box instead of moving focus.
        /// </summary>
        private FieldMemoBox txtCondition;

        public string Condition { get; private set; }

        /// <summary>
        /// Setup dialogu s prvotni hodnotou
        /// </summary>
        /// <param name="condition">Prva hodnota dos datove pole podminky</param>
        public EnterConditionDialog(string condition)
        {
            InitializeComponent();

            txtCondition.Text = condition;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            DialogPass();
        }

        private void DialogPass()
        {
            Condition = ActionHandler.ConvertQueryIntoOneLine(txtCondition.Text);

            // Setting DialogResult on a modal form closes it, so this is what ends ShowDialog when
            // OK is pressed.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EnterConditionDialog));

            btnOK = new LangButton();
            btnCancel = new LangButton();
            txtCondition = new FieldMemoBox();

            ((ISupportInitialize)txtCondition.Properties).BeginInit();

            SuspendLayout();

            // ok button
            btnOK.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            btnOK.Location = new System.Drawing.Point(451, 493);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "Ok";
            btnOK.Translate = "Ok";
            btnOK.Click += new System.EventHandler(btnOK_Click);

            // cancel button
            btnCancel.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(532, 493);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.Translate = "Cancel";
            // 
            // FieldMemoBox
            // 
            txtCondition.Anchor = (AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.txtCondition.EditValue="";
            this.txtCondition.Field = null;
            this.txtCondition.Location = new System.Drawing.Point(12, 14);
            this.txtCondition.Name = "txtCondition";
            this.txtCondition.Properties.AcceptsTab = true;
            this.txtCondition.Size = new System.Drawing.Size(595, 470);
            this.txtCondition.TabIndex = 0;

            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(619, 528);
            Controls.Add(this.txtCondition);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(342, 160);
            Name = "EnterConditionDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "EnterConditionDialog";
            Translate = "EnterConditionDialog";

            ((ISupportInitialize)(this.txtCondition.Properties)).EndInit();
            ResumeLayout(false);
        }
    }
}
