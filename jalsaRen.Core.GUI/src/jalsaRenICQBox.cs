/*
 * Shows and edits one ICQ number of an Outlook data item next to a status label whose icon can be
 * swapped for an image fetched in the background. The host form sets ParentOutlookForm, calls
 * InitUserPermissions to work out the permission for Field and lock or disable the text box, then
 * LoadItem to fill the box, and later SaveItem to write the text back into the same field. Edits
 * in the box mark the control as changed. Loading a value, leaving the box or clicking the status
 * calls GetStatus, and GetStatusCallback finishes an asynchronous icon request and passes the
 * image to the UI thread through SetIcon.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using DevExpress.Data.Filtering;
using DevExpress.Data.Access;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.OutlookAccess;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using jalsaRen.Core.GUI.Common.Lang;
using OutlookItem = jalsaRen.Core.Data.OutlookItem;

namespace jalsaRen.Core.GUI
{
    public partial class jalsaRenICQBox : XtraUserControl, IOutlookControl
    {
        #region Member variables

        /// <summary>
        /// Holds the enum's zero value until InitUserPermissions assigns it. LoadItem and SaveItem
        /// read it, so calling InitUserPermissions first decides whether they show placeholder text
        /// or skip writing.
        /// </summary>
        protected ControlPermissionType permission;

        private OutlookForm		parentOutlookForm;

        /// <summary>
        /// Set by any change in txtICQ and cleared when LoadItem fills the box or SaveItem runs;
        /// read through IsChanged.
        /// </summary>
        private bool			isChanged;

        private DevExpress.XtraEditors.TextEdit txtICQ;
        private LangLabel lblICQ;
        private ToolTipController toolTipController;
        private System.ComponentModel.IContainer components;
        private LabelControl lblStatus;
        /// <summary>
        /// Name of the data item field that is read and written. A null or empty name makes
        /// LoadItem, SaveItem and InitUserPermissions leave the item untouched.
        /// </summary>
        private string field = "ICQ";

        #endregion Member variables

        #region Constructor

        public jalsaRenICQBox()
        {
            InitializeComponent();
        }
        
        #endregion Constructor

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // The default status icon is loaded from the resource manager only at run time; in the
            // designer the label keeps no image.
            if (!DesignMode)
            {
                this.lblStatus.Appearance.Image = jalsaRen.Resources.ResourceManager.Instance.GetIcon("Icq");
            }
        }

        #region Properties

        [System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlPermissionType Permission
        {
            get
            {
                return permission;
            }
        }

        [Description("Data field name"), DefaultValue("ICQ"), Category("jalsaRen"), Browsable(true)]
        public string Field
        {
            get
            {
                return field;
            }
            set
            {
                field = value;
            }
        }

        public ILocalItemStore ItemStore
        {
            get { return null; }
            set {}
        }

        public string GetStringValue()
        {
            return null;
        }

        [System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OutlookForm ParentOutlookForm
        {
            get { return parentOutlookForm; }
            set { parentOutlookForm = value; }
        }

        #endregion Properties
        
        #region Member functions

        /// <summary>
        /// Always returns true. With Disabled or ReadOnly permission nothing is written and
        /// isChanged keeps its value; otherwise the box text, even when empty, is stored under
        /// Field.
        /// </summary>
        public bool SaveItem(OutlookItem diItem)
        {
            if(Permission == ControlPermissionType.Disabled || Permission == ControlPermissionType.ReadOnly)
            {
	            return true;
            }
            if(Field != null && Field.Length != 0 && diItem != null)
            {
                diItem[Field] = (object) this.txtICQ.Text;
            }

	        isChanged = false;
            return true;
        }

        public void OnParentOutlookFormChanged()
        {}

        public bool IsChanged
        {
            get { return isChanged; }
        }

        public string LabelResourceKey
        {
            get { return null; }
            set {}
        }

        /// <summary>
        /// ParentOutlookForm must be set whenever Field is non-empty and diItem is non-null,
        /// because its DataItemCreated is read for the lookup. When the lookup is skipped, the
        /// permission already held is applied again. ReadOnly keeps the box enabled but uneditable;
        /// Disabled greys it out.
        /// </summary>
        public virtual void InitUserPermissions(OutlookItem diItem)
        {
            if(Field != null && Field.Length != 0 && diItem != null)
            {
                permission = ControlPermissions.GetPermissionForControl(diItem, Field, ParentOutlookForm.DataItemCreated);
            }

            if(Permission == ControlPermissionType.ReadOnly)
            {
                this.txtICQ.Properties.ReadOnly = true;
                return;
            }

            if(Permission == ControlPermissionType.Disabled)
            {
                this.txtICQ.Enabled = false;
            }
        }

        /// <summary>
        /// Disabled permission shows the placeholder text. A non-empty field value is copied into
        /// the box and its status fetched, and isChanged is cleared afterwards because setting Text
        /// raises EditValueChanged. Every other case, Disabled included, resets the label to the
        /// default icon; when the value is empty the box keeps its old text.
        /// </summary>
        public void LoadItem(OutlookItem diItem)
        {
            if(permission == ControlPermissionType.Disabled)
            {
                this.txtICQ.Text = ControlPermissions.DISABLED_CONTROL_TEXT;
            }
            else if(Field != null && Field.Length > 0 && diItem != null && diItem[Field] != null && diItem[Field].ToString().Length > 0)
                {
                    this.txtICQ.Text = diItem[Field].ToString();
                    GetStatus();
                    isChanged = false;
                    return;
                }
            this.lblStatus.Appearance.Image = jalsaRen.Resources.ResourceManager.Instance.GetIcon("Icq");
        }


        private delegate System.IO.Stream GetStatusIconDelegate(string icqNumber);
        private delegate void SetStatusIconDelegate(System.Drawing.Image image);
        #endregion

        private void peStatus_Click(object sender, System.EventArgs e)
        {
            GetStatus();
        }

        /// <summary>
        /// Runs on a worker thread when a BeginInvoke of GetStatusIconDelegate completes. It
        /// returns at once if the handle is gone or the control is disposed, because Invoke needs a
        /// live handle.
        /// </summary>
        private void GetStatusCallback(IAsyncResult result)
        {
            if (!this.IsHandleCreated || this.IsDisposed)
                return;

            try
            {
                // A delegate's BeginInvoke hands back a remoting AsyncResult, which carries the
                // delegate that EndInvoke must be called on.
                System.Runtime.Remoting.Messaging.AsyncResult aResult = (System.Runtime.Remoting.Messaging.AsyncResult)result;
                GetStatusIconDelegate del = (GetStatusIconDelegate)aResult.AsyncDelegate;
                

                // EndInvoke rethrows whatever the request threw. Only WebException is caught
                // below, and a null stream leaves the icon unchanged.
                System.IO.Stream strm = del.EndInvoke(aResult);

                if (strm != null)
                {
                    // Invoke marshals SetIcon onto the UI thread, because the label must not be
                    // touched from this worker thread.
                    this.Invoke(new SetStatusIconDelegate(SetIcon), new object[] { new System.Drawing.Bitmap(strm) });
                }
            }
            catch (System.Net.WebException)
            {
                // A network failure puts the default ICQ icon back.
                this.Invoke(new SetStatusIconDelegate(SetIcon), new object[] { jalsaRen.Resources.ResourceManager.Instance.GetIcon("Icq") });
            }
        }

        private void SetIcon(Image image)
        {
            this.lblStatus.Appearance.Image = image;
        }

        private void txtICQ_EditValueChanged(object sender, System.EventArgs e)
        {
            isChanged = true;
        }

        #region Constructor

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the components container is disposed here, and it holds the tooltip controller.
            // The base class disposes the child controls.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblICQ = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.txtICQ = new DevExpress.XtraEditors.TextEdit();
            this.lblStatus = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.txtICQ.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblICQ
            // 
            this.lblICQ.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblICQ.Appearance.Options.UseBackColor = true;
            this.lblICQ.Appearance.Options.UseTextOptions = true;
            this.lblICQ.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblICQ.Location = new System.Drawing.Point(25, 4);
            this.lblICQ.Name = "lblICQ";
            this.lblICQ.Size = new System.Drawing.Size(19, 13);
            this.lblICQ.TabIndex = 1;
            this.lblICQ.Text = "ICQ";
            this.lblICQ.Translate = "ICQ";
            // 
            // txtICQ
            // 
            this.txtICQ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtICQ.Location = new System.Drawing.Point(120, 0);
            this.txtICQ.Name = "txtICQ";
            this.txtICQ.Properties.MaxLength = 256;
            this.txtICQ.Size = new System.Drawing.Size(200, 20);
            this.txtICQ.TabIndex = 2;
            this.txtICQ.EditValueChanged += new System.EventHandler(this.txtICQ_EditValueChanged);
            this.txtICQ.LostFocus += new System.EventHandler(this.txtICQ_LostFocus);
            // 
            // lblStatus
            // 
            this.lblStatus.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Appearance.Options.UseBackColor = true;
            this.lblStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblStatus.Location = new System.Drawing.Point(0, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(20, 20);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.ToolTipController = this.toolTipController;
            // 
            // jalsaRenICQBox
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblICQ);
            this.Controls.Add(this.txtICQ);
            this.Name = "jalsaRenICQBox";
            this.Size = new System.Drawing.Size(320, 20);
            this.toolTipController.SetSuperTip(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.txtICQ.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Component Designer generated code

        #endregion Constructor

        /// <summary>
        /// Refreshes the status icon every time the box loses focus, so an edited number is checked
        /// before anything is saved.
        /// </summary>
        private void txtICQ_LostFocus(object sender, System.EventArgs e)
        {
            GetStatus();
        }
    }
}
