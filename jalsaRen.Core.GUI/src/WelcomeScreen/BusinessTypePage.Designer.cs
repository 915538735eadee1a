namespace jalsaRen.Core.GUI.WelcomeScreen
{
	partial class BusinessTypePage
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
			this.btnGroupBusinessType = new jalsaRen.Core.GUI.Common.Lang.LangRadioGroup();
			this.lblProjectOrientedInfo = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.lblSalesOrientedInfo = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			((System.ComponentModel.ISupportInitialize)(this.btnGroupBusinessType.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnGroupBusinessType
			// 
			this.btnGroupBusinessType.Location = new System.Drawing.Point(26, 67);
			this.btnGroupBusinessType.Name = "btnGroupBusinessType";
			this.btnGroupBusinessType.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnGroupBusinessType.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
			this.btnGroupBusinessType.Properties.Appearance.Options.UseFont = true;
			this.btnGroupBusinessType.Properties.Appearance.Options.UseForeColor = true;
			this.btnGroupBusinessType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGroupBusinessType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
			new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "ProjectOriented", true, "ProjectOriented"),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "SalesOriented", true, "SalesOriented")});
			this.btnGroupBusinessType.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Columns;
			this.btnGroupBusinessType.Size = new System.Drawing.Size(549, 296);
			this.btnGroupBusinessType.TabIndex = 10;
			this.btnGroupBusinessType.SelectedIndexChanged += new System.EventHandler(this.btnGroupBusinessType_SelectedIndexChanged);
			// 
			// lblProjectOrientedInfo
			// 
			this.lblProjectOrientedInfo.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblProjectOrientedInfo.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.lblProjectOrientedInfo.Appearance.Options.UseFont = true;
			this.lblProjectOrientedInfo.Appearance.Options.UseForeColor = true;
			this.lblProjectOrientedInfo.Appearance.Options.UseTextOptions = true;
			this.lblProjectOrientedInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblProjectOrientedInfo.AutoEllipsis = true;
			this.lblProjectOrientedInfo.Location = new System.Drawing.Point(60, 156);
			this.lblProjectOrientedInfo.Name = "lblProjectOrientedInfo";
			this.lblProjectOrientedInfo.Size = new System.Drawing.Size(130, 20);
			this.lblProjectOrientedInfo.TabIndex = 11;
			this.lblProjectOrientedInfo.Text = "ProjectOrientedInfo";
			this.lblProjectOrientedInfo.Translate = "ProjectOrientedInfo";
			// 
			// lblSalesOrientedInfo
			// 
			this.lblSalesOrientedInfo.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblSalesOrientedInfo.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.lblSalesOrientedInfo.Appearance.Options.UseFont = true;
			this.lblSalesOrientedInfo.Appearance.Options.UseForeColor = true;
			this.lblSalesOrientedInfo.Appearance.Options.UseTextOptions = true;
			this.lblSalesOrientedInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblSalesOrientedInfo.AutoEllipsis = true;
			this.lblSalesOrientedInfo.Location = new System.Drawing.Point(60, 302);
			this.lblSalesOrientedInfo.Name = "lblSalesOrientedInfo";
			this.lblSalesOrientedInfo.Size = new System.Drawing.Size(118, 20);
			this.lblSalesOrientedInfo.TabIndex = 12;
			this.lblSalesOrientedInfo.Text = "SalesOrientedInfo";
			this.lblSalesOrientedInfo.Translate = "SalesOrientedInfo";
			// 
			// BusinessTypePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.lblSalesOrientedInfo);
			this.Controls.Add(this.lblProjectOrientedInfo);
			this.Controls.Add(this.btnGroupBusinessType);
			this.Name = "BusinessTypePage";
			((System.ComponentModel.ISupportInitialize)(this.btnGroupBusinessType.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Common.Lang.LangRadioGroup btnGroupBusinessType;
		private Common.Lang.LangLabel lblProjectOrientedInfo;
		private Common.Lang.LangLabel lblSalesOrientedInfo;
	}
}
