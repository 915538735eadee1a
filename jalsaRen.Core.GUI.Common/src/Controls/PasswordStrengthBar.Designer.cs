namespace jalsaRen.Core.GUI.Common.Controls
{
    partial class PasswordStrengthBar
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.scorePoint1 = new System.Windows.Forms.PictureBox();
            this.scorePoint2 = new System.Windows.Forms.PictureBox();
            this.scorePoint3 = new System.Windows.Forms.PictureBox();
            this.scorePoint4 = new System.Windows.Forms.PictureBox();
            this.scorePoint5 = new System.Windows.Forms.PictureBox();
            this.lblPasswordStrength = new DevExpress.XtraEditors.LabelControl();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scorePoint1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scorePoint2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scorePoint3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scorePoint4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scorePoint5)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Controls.Add(this.scorePoint1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.scorePoint2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.scorePoint3, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.scorePoint4, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.scorePoint5, 4, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(270, 21);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // scorePoint1
            // 
            this.scorePoint1.BackColor = System.Drawing.Color.Red;
            this.scorePoint1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scorePoint1.Location = new System.Drawing.Point(0, 16);
            this.scorePoint1.Margin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.scorePoint1.Name = "scorePoint1";
            this.scorePoint1.Size = new System.Drawing.Size(52, 4);
            this.scorePoint1.TabIndex = 2;
            this.scorePoint1.TabStop = false;
            this.scorePoint1.Visible = false;
            // 
            // scorePoint2
            // 
            this.scorePoint2.BackColor = System.Drawing.Color.Red;
            this.scorePoint2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scorePoint2.Location = new System.Drawing.Point(56, 16);
            this.scorePoint2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.scorePoint2.Name = "scorePoint2";
            this.scorePoint2.Size = new System.Drawing.Size(50, 4);
            this.scorePoint2.TabIndex = 3;
            this.scorePoint2.TabStop = false;
            this.scorePoint2.Visible = false;
            // 
            // scorePoint3
            // 
            this.scorePoint3.BackColor = System.Drawing.Color.Red;
            this.scorePoint3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scorePoint3.Location = new System.Drawing.Point(110, 16);
            this.scorePoint3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.scorePoint3.Name = "scorePoint3";
            this.scorePoint3.Size = new System.Drawing.Size(50, 4);
            this.scorePoint3.TabIndex = 4;
            this.scorePoint3.TabStop = false;
            this.scorePoint3.Visible = false;
            // 
            // scorePoint4
            // 
            this.scorePoint4.BackColor = System.Drawing.Color.Red;
            this.scorePoint4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scorePoint4.Location = new System.Drawing.Point(164, 16);
            this.scorePoint4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.scorePoint4.Name = "scorePoint4";
            this.scorePoint4.Size = new System.Drawing.Size(50, 4);
            this.scorePoint4.TabIndex = 5;
            this.scorePoint4.TabStop = false;
            this.scorePoint4.Visible = false;
            // 
            // scorePoint5
            // 
            this.scorePoint5.BackColor = System.Drawing.Color.Red;
            this.scorePoint5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scorePoint5.Location = new System.Drawing.Point(218, 16);
            this.scorePoint5.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.scorePoint5.Name = "scorePoint5";
            this.scorePoint5.Size = new System.Drawing.Size(52, 4);
            this.scorePoint5.TabIndex = 6;
            this.scorePoint5.TabStop = false;
            this.scorePoint5.Visible = false;
            // 
            // lblPasswordStrength
            // 
            this.lblPasswordStrength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPasswordStrength.Appearance.Options.UseTextOptions = true;
            this.lblPasswordStrength.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblPasswordStrength.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPasswordStrength.Location = new System.Drawing.Point(0, 1);
            this.lblPasswordStrength.Name = "lblPasswordStrength";
            this.lblPasswordStrength.Size = new System.Drawing.Size(270, 13);
            this.lblPasswordStrength.TabIndex = 7;
            this.lblPasswordStrength.Text = "Blank";
            // 
            // PasswordStrengthBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblPasswordStrength);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PasswordStrengthBar";
            this.Size = new System.Drawing.Size(270, 21);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scorePoint1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scorePoint2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scorePoint3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scorePoint4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scorePoint5)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox scorePoint2;
        private System.Windows.Forms.PictureBox scorePoint1;
        private System.Windows.Forms.PictureBox scorePoint3;
        private System.Windows.Forms.PictureBox scorePoint4;
        private System.Windows.Forms.PictureBox scorePoint5;
        private DevExpress.XtraEditors.LabelControl lblPasswordStrength;
    }
}
