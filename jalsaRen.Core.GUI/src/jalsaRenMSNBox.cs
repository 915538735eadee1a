/*
 * Edits an MSN contact name stored in one field of an item, with a status label that shows the
 * contact's presence icon and tooltip and a button that starts a chat. InitUserPermissions must
 * run first, after ParentOutlookForm is set. It decides whether LoadItem fills the text box from
 * the item and whether SaveItem writes the text back to Field. isChanged is set by any text change
 * and cleared by both LoadItem and SaveItem. Presence results come back on worker-thread
 * callbacks, so SetStatusIcon pushes the icon, the tooltip and the button state onto the UI thread
 * through Invoke.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using Microsoft.Win32;

using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;

using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.OutlookAccess;
using DevExpress.XtraEditors.Repository;

using DevExpress.XtraEditors;
using DevExpress.Utils;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Common.Lang;
using ILocalItemStore = jalsaRen.Core.Interfaces.ILocalItemStore;
using OutlookItem = jalsaRen.Core.Data.OutlookItem;

namespace jalsaRen.Core.GUI
{
    public partial class jalsaRenMSNBox : DevExpress.XtraEditors.XtraUserControl, IOutlookControl
    {
        /// <summary>
        /// Stays at the enum's default until InitUserPermissions runs; LoadItem and SaveItem read
        /// it.
        /// </summary>
        protected ControlPermissionType	permission;

        ILocalItemStore		itemStore;

        OutlookForm			parentOutlookForm;

        /// <summary>
        /// Set by every EditValueChanged, including text set from code, so LoadItem must clear it
        /// after filling the box.
        /// </summary>
        bool				isChanged;

        string				labelResourceKey;

        private DevExpress.XtraEditors.TextEdit txtMSN;
        private LangLabel lblMSN;
        private ToolTipController toolTipController;
        private LabelControl lblStatus;
        /// <summary>
        /// Starts disabled from the designer; only SetStatusIcon turns it on, for presence states
        /// that allow chatting.
        /// </summary>
        private SimpleButton btnMessage;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Matches the DefaultValue("MSN") attribute on Field, so the designer writes the property
        /// out only when it is changed.
        /// </summary>
        private string field = "MSN";

        public jalsaRenMSNBox()
        {
            InitializeComponent();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Skipped at design time; SetStatusIcon calls Invoke, which needs a window handle.
            if (!DesignMode)
            {
                SetStatusIcon(MessengerStatusEnum.Unknown);
                // Subscribed on each handle creation and never removed here, so the plugin keeps a
                // reference to this box.
                PluginManager.MSNWrapperInterface.RunRequest += new MsnRunRequestEventHandler(MsnWrapper_RunRequest);
            }

        }


        /// <summary>
        /// Answers every run request raised by the plugin wrapper with false.
        /// </summary>
        private bool MsnWrapper_RunRequest(object sender, System.EventArgs e)
        {
            return false;
        }

        /// <summary>
        /// Maps a presence to its icon and to whether chatting is allowed; a value not listed
        /// throws ArgumentException.
        /// </summary>
        private void SetStatusIcon(MessengerStatusEnum status)
        {
            Image img;
            bool enableBtnMessage;
            // For example, Online picks the "Msnonline" bitmap and enables the chat button, while
            // Offline picks "Msnoffline" and disables it.
            switch (status)
            {
                case MessengerStatusEnum.Online:
                    img = jalsaRen.Resources.ResourceManager.Instance.GetBitmap("Msnonline");
                    enableBtnMessage = true;
                    break;
                case MessengerStatusEnum.Offline:
                    img = jalsaRen.Resources.ResourceManager.Instance.GetBitmap("Msnoffline");
                    enableBtnMessage = false;
                    break;
                case MessengerStatusEnum.CompletelyOffline:
                case MessengerStatusEnum.InvisibleHidden:
                case MessengerStatusEnum.OutToLunchAway:
                    // Away, hidden and fully offline contacts still get the chat button; only
                    // Offline and unknown states disable it.
                    enableBtnMessage = true;
                    img = jalsaRen.Resources.ResourceManager.Instance.GetBitmap("Msnwait");
                    break;
                case MessengerStatusEnum.DoNotDisturb:
                case MessengerStatusEnum.BusyInACall:
                    img = jalsaRen.Resources.ResourceManager.Instance.GetBitmap("Msndnb");
                    enableBtnMessage = true;
                    break;
                case MessengerStatusEnum.NotInstalled:
                case MessengerStatusEnum.TryingToConnect:
                case MessengerStatusEnum.Unknown:
                    img = jalsaRen.Resources.ResourceManager.Instance.GetBitmap("Msnunknown");
                    enableBtnMessage = false;
                    break;
                default:
                    throw new ArgumentException(String.Format("Unknown MessengerStatusEnum {0}.", status));
            }

            //set invoke is needed
            this.Invoke(new SetStatusIconDelegate(SetIcon), new object[]{img});
            // The status name is used as the resource key for the tooltip text.
            this.Invoke(new SetTooltipDelegate(SetTooltip), new object[] {status.ToString()});
            // Every UI change goes through Invoke because this also runs from worker-thread
            // callbacks.
            this.Invoke(new EnableMessageButtonDelegate(EnableMessageButton), new object[] {enableBtnMessage});
        }
        /// <summary>
        /// Called only through Invoke from SetStatusIcon, so the button is always changed on the UI
        /// thread.
        /// </summary>
        private void EnableMessageButton(bool enabled)
        {
            this.btnMessage.Enabled = enabled;
        }

        private void SetTooltip(string resourceKey)
        {
            // The resource is looked up in this control's own assembly, so each status name, such
            // as "DoNotDisturb", needs a matching string there.
            this.lblStatus.ToolTip = LangResource.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(jalsaRenMSNBox)), resourceKey);
        }

        private void SetIcon(Image image)
        {
            this.lblStatus.Appearance.Image = image;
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

        /// <summary>
        /// Leaving the text box refreshes presence for the contact just typed.
        /// </summary>
        private void txtMSN_LostFocus(object sender, System.EventArgs e)
        {
            GetContactStatus();
        }

        [Category("jalsaRen"), Description("Data field name"), Browsable(true), DefaultValue("MSN")]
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
            get { return itemStore; }
            set { itemStore = value; }
        }

        public string GetStringValue()
        {
            // Always null; the contact name is written out only through SaveItem.
            return null;
        }

        public OutlookForm ParentOutlookForm
        {
            get { return parentOutlookForm; }
            set { parentOutlookForm = value; }
        }

        #endregion Properties
        
        #region Member functions

        /// <summary>
        /// ReadOnly and Disabled fields report success without writing, and isChanged keeps its
        /// value; an empty Field or a null item skips the write but still clears isChanged and
        /// returns true.
        /// </summary>
        public bool SaveItem(OutlookItem diItem)
        {
            if(Permission == ControlPermissionType.Disabled || Permission == ControlPermissionType.ReadOnly)
            {
	            return true;
            }
            if(Field != null && Field.Length != 0 && diItem != null)
            {
                diItem[Field] = (object) this.txtMSN.Text;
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

        /// <summary>
        /// The null default matches the field's initial value, so the designer writes the key out
        /// only when it is set.
        /// </summary>
        [DefaultValue((string) null)]
        public string LabelResourceKey
        {
            get { return labelResourceKey; }
            set { labelResourceKey = value; }
        }

        /// <summary>
        /// ParentOutlookForm must be set before this call when a field and item exist, or it
        /// throws.
        /// </summary>
        public virtual void InitUserPermissions(OutlookItem diItem)
        {
            // Without a field or an item the earlier permission is kept, which is the enum default
            // on the first call.
            if(Field != null && Field.Length != 0 && diItem != null)
            {
                permission = ControlPermissions.GetPermissionForControl(diItem, Field, ParentOutlookForm.DataItemCreated);
            }

            // ReadOnly returns early, so a read-only box is never also disabled.
            if(Permission == ControlPermissionType.ReadOnly)
            {
                this.txtMSN.Properties.ReadOnly = true;
                return;
            }

            if(Permission == ControlPermissionType.Disabled)
            {
                this.txtMSN.Enabled = false;
            }
        }

        public void LoadItem(OutlookItem diItem)
        {
            // A disabled field shows the placeholder and starts no presence lookup.
            if(permission == ControlPermissionType.Disabled)
            {
                // Writing the placeholder raises EditValueChanged, but isChanged is cleared again
                // at the end of LoadItem.
                this.txtMSN.Text = ControlPermissions.DISABLED_CONTROL_TEXT;
            }
            else if(Field != null && Field.Length > 0 && diItem != null && diItem[Field] != null && diItem[Field].ToString().Length > 0)
                {
                    this.txtMSN.Text = diItem[Field].ToString();
                    // The messenger is set up before the status query, which relies on it.
                    InitializeMsn();
                    this.GetContactStatus();
                }
            // Cleared in every branch, so filling the text on load does not count as a user edit.
            isChanged = false;
        }
        #endregion

        private void txtMSN_EditValueChanged(object sender, System.EventArgs e)
        {
            isChanged = true;
        }

        private void btnMessage_Click(object sender, System.EventArgs e)
        {
        	StartChat();
        }

        /// <summary>
        /// EndInvoke is needed to finish the async call; it rethrows any exception from the worker.
        /// </summary>
        private void InitializeMsnCallback(IAsyncResult result)
        {
            // The IAsyncResult from a delegate's BeginInvoke is a Remoting AsyncResult, and
            // AsyncDelegate gives back the delegate that was started, so EndInvoke can be called
            // on it.
            System.Runtime.Remoting.Messaging.AsyncResult asyncResult = (System.Runtime.Remoting.Messaging.AsyncResult)result;
            MethodInvoker del = (MethodInvoker)asyncResult.AsyncDelegate;
            del.EndInvoke(result);
        }

        private delegate MessengerStatusEnum GetContactStatusDelegate(string contact);
        private void GetContactStatusCallback(IAsyncResult result)
        {
            // The form may have closed while the query ran; Invoke would then fail.
            if (!this.IsHandleCreated || this.IsDisposed)
                return;

            System.Runtime.Remoting.Messaging.AsyncResult asyncResult = (System.Runtime.Remoting.Messaging.AsyncResult)result;
            GetContactStatusDelegate del = (GetContactStatusDelegate)asyncResult.AsyncDelegate;
  
            // EndInvoke returns the presence, and SetStatusIcon marshals the UI updates; a status
            // missing from its switch throws ArgumentException here, on the worker thread.
            SetStatusIcon(del.EndInvoke(result));
          
            // The button refresh is skipped while the parent form is being disposed.
            if (this.ParentForm != null && !this.ParentForm.Disposing)
                this.btnMessage.Invoke(new MethodInvoker(btnMessage.Refresh));
        }

        private delegate void StartChatDelegate(string contact);
        private void StartChatCallback(IAsyncResult result)
        {
            System.Runtime.Remoting.Messaging.AsyncResult asyncResult = (System.Runtime.Remoting.Messaging.AsyncResult)result;
            StartChatDelegate del = (StartChatDelegate)asyncResult.AsyncDelegate;

            // Completes the chat call; any exception thrown while starting the chat is rethrown
            // here, on the worker thread.
            del.EndInvoke(result);
        }

        /// <summary>
        /// Used with Invoke so that worker-thread callbacks can change the button, the icon and the
        /// tooltip on the UI thread.
        /// </summary>
        private delegate void EnableMessageButtonDelegate(bool enabled);
        private delegate void SetStatusIconDelegate(System.Drawing.Image image);
        private delegate void SetTooltipDelegate(string resourceKey);

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components holds the tooltip controller created in InitializeComponent, so
                // disposing it frees that controller too.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(jalsaRenMSNBox));
            this.txtMSN = new DevExpress.XtraEditors.TextEdit();
            this.lblMSN = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.lblStatus = new DevExpress.XtraEditors.LabelControl();
            this.btnMessage = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtMSN.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtMSN
            // 
            this.txtMSN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMSN.EditValue = "";
            this.txtMSN.Location = new System.Drawing.Point(120, 0);
            this.txtMSN.Name = "txtMSN";
            this.txtMSN.Properties.MaxLength = 256;
            this.txtMSN.Size = new System.Drawing.Size(174, 20);
            this.txtMSN.TabIndex = 2;
            this.txtMSN.EditValueChanged += new System.EventHandler(this.txtMSN_EditValueChanged);
            this.txtMSN.LostFocus += new System.EventHandler(this.txtMSN_LostFocus);
            // 
            // lblMSN
            // 
            this.lblMSN.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMSN.Appearance.Options.UseBackColor = true;
            this.lblMSN.Appearance.Options.UseTextOptions = true;
            this.lblMSN.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMSN.Location = new System.Drawing.Point(25, 4);
            this.lblMSN.Name = "lblMSN";
            this.lblMSN.Size = new System.Drawing.Size(21, 13);
            this.lblMSN.TabIndex = 1;
            this.lblMSN.Text = "MSN";
            this.lblMSN.Translate = "MSN";
            // 
            // toolTipController
            // 
            this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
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
            // btnMessage
            // 
            this.btnMessage.AllowFocus = false;
            this.btnMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMessage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnMessage.Appearance.Options.UseBackColor = true;
            this.btnMessage.Enabled = false;
            this.btnMessage.Image = ((System.Drawing.Image)(resources.GetObject("btnMessage.Image")));
            this.btnMessage.Location = new System.Drawing.Point(298, 0);
            this.btnMessage.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.btnMessage.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnMessage.Name = "btnMessage";
            this.btnMessage.Size = new System.Drawing.Size(22, 20);
            this.btnMessage.TabIndex = 3;
            this.btnMessage.Click += new System.EventHandler(this.btnMessage_Click);
            // 
            // jalsaRenMSNBox
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.Controls.Add(this.btnMessage);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblMSN);
            this.Controls.Add(this.txtMSN);
            this.Name = "jalsaRenMSNBox";
            this.Size = new System.Drawing.Size(320, 20);
            this.toolTipController.SetSuperTip(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.txtMSN.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
  }
}
