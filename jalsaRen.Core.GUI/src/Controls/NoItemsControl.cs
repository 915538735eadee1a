/*
 * Shows a panel for when there are no items: a bold title, an info line, a one-pixel separator,
 * and an action row of icon, hyperlink and info line. The constructor builds the child controls
 * through InitializeComponent and only then applies the look-and-feel colours and the icon. A
 * click on the hyperlink is passed on as this control's OpenLink event, so a host subscribes there
 * to react. NoItemsInfoText and ShowActions change only the info label and the action row's
 * visibility.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Lang;

namespace jalsaRen.Core.GUI.Controls
{
    public class NoItemsControl : UserControl
    {
        #region Fields

        private System.ComponentModel.IContainer components = null;
        private PictureBox pbxNewItem;
        private LangHyperLinkEdit lblNewItemTitle;
        private PrintableLangLabel lblTitle;
        private PrintableLangLabel lblInfo;
        private PrintableLangLabel lblNewItemInfo;
        private Panel pnlLine;

        #endregion

        #region Events

        /// <summary>
        /// Raised from lblNewItemTitle_OpenLink when the hyperlink is clicked; its event args carry
        /// no data.
        /// </summary>
        public event EventHandler OpenLink;

        #endregion

        #region Constructors

        public NoItemsControl()
        {
            this.InitializeComponent();
            // Set after InitializeComponent so these colours replace the white back colour the
            // designer code assigns.
            this.BackColor = LookAndFeel.GetPanelBackColor();
            this.ForeColor = LookAndFeel.GetFontColor();

            // A 32-pixel icon, matching the 32x32 picture box.
            this.pbxNewItem.Image = (Image)jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("EmptyGridNewRecord", jalsaRen.Resources.IconSizes.Size32);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only: with no getter, callers cannot read the info text back.
        /// </summary>
        public string NoItemsInfoText
        {
            set
            {
                // A null value is ignored and the current info text stays.
                if (value != null)
                {
                    // The translation key is cleared before the text is set, so this label's text
                    // no longer comes from that key.
                    this.lblInfo.Translate = null;
                    this.lblInfo.Text = value;
                }
            }
        }

        /// <summary>
        /// The icon, the link and its info line are shown or hidden together. This property can
        /// only be set.
        /// </summary>
        public bool ShowActions
        {
            set
            {
                this.pbxNewItem.Visible = value;
                this.lblNewItemTitle.Visible = value;
                this.lblNewItemInfo.Visible = value;
            }
        }

        #endregion

        #region Eventhandlers

        /// <summary>
        /// Wired to the hyperlink's OpenLink event in InitializeComponent.
        /// </summary>
        private void lblNewItemTitle_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // With no subscribers, a click on the link does nothing. The sender passed on is this
            // control, not the link editor.
            if (this.OpenLink != null)
            {
                this.OpenLink(this, new System.EventArgs());
            }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each label gets the same string for Text and Translate, and the hyperlink gets it as
        /// EditValue. The separator is anchored left and right, so it stretches with the control's
        /// width.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbxNewItem = new PictureBox();
            this.pnlLine = new Panel();
            this.lblNewItemInfo = new PrintableLangLabel();
            this.lblInfo = new PrintableLangLabel();
            this.lblTitle = new PrintableLangLabel();
            this.lblNewItemTitle = new LangHyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxNewItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblNewItemTitle.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pbxNewItem
            // 
            this.pbxNewItem.Location = new Point(16, 81);
            this.pbxNewItem.Name = "pbxNewItem";
            this.pbxNewItem.Size = new Size(32, 32);
            this.pbxNewItem.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pbxNewItem.TabIndex = 0;
            this.pbxNewItem.TabStop = false;
            // 
            // pnlLine
            // 
            this.pnlLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlLine.BackColor = SystemColors.WindowFrame;
            this.pnlLine.Location = new Point(16, 49);
            this.pnlLine.Name = "pnlLine";
            this.pnlLine.Size = new Size(314, 1);
            this.pnlLine.TabIndex = 5;
            // 
            // lblNewItemInfo
            // 
            this.lblNewItemInfo.AutoEllipsis = true;
            this.lblNewItemInfo.Location = new Point(56, 100);
            this.lblNewItemInfo.Name = "lblNewItemInfo";
            this.lblNewItemInfo.Size = new Size(136, 13);
            this.lblNewItemInfo.TabIndex = 4;
            this.lblNewItemInfo.Text = "MESSAGE_NEW_ITEM_INFO";
            this.lblNewItemInfo.Translate = "MESSAGE_NEW_ITEM_INFO";
            // 
            // lblInfo
            // 
            this.lblInfo.AutoEllipsis = true;
            this.lblInfo.Location = new Point(16, 30);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(175, 13);
            this.lblInfo.TabIndex = 3;
            this.lblInfo.Text = "MESSAGE_NO_ITEMS_FOUND_INFO";
            this.lblInfo.Translate = "MESSAGE_NO_ITEMS_FOUND_INFO";
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.FontSizeDelta = 2;
            this.lblTitle.Appearance.FontStyleDelta = FontStyle.Bold;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.Location = new Point(16, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(213, 17);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "MESSAGE_NO_ITEMS_FOUND";
            this.lblTitle.Translate = "MESSAGE_NO_ITEMS_FOUND";
            // 
            // lblNewItemTitle
            // 
            this.lblNewItemTitle.EditValue = "MESSAGE_NEW_ITEM";
            this.lblNewItemTitle.Location = new Point(56, 79);
            this.lblNewItemTitle.Name = "lblNewItemTitle";
            this.lblNewItemTitle.Properties.AllowFocused = false;
            this.lblNewItemTitle.Properties.Appearance.BackColor = Color.Transparent;
            this.lblNewItemTitle.Properties.Appearance.Options.UseBackColor = true;
            this.lblNewItemTitle.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblNewItemTitle.Size = new Size(105, 18);
            this.lblNewItemTitle.TabIndex = 1;
            this.lblNewItemTitle.Translate = "MESSAGE_NEW_ITEM";
            this.lblNewItemTitle.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.lblNewItemTitle_OpenLink);
            // 
            // NoItemsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.pnlLine);
            this.Controls.Add(this.lblNewItemInfo);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblNewItemTitle);
            this.Controls.Add(this.pbxNewItem);
            this.Name = "NoItemsControl";
            this.Size = new Size(346, 197);
            ((System.ComponentModel.ISupportInitialize)(this.pbxNewItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblNewItemTitle.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
