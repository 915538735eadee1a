/*
 * Provides the agent's borderless splash form and its tray icon, and routes remote commands to the
 * FormManager. The hosting code drives the form through public methods: SetProgressText updates
 * the loading label and bar, SetConnectionStatus swaps the tray icon and tooltip,
 * SetBaloonNotification shows balloon tips, and OnInitializationDone hides the splash. Commands
 * from other threads either run at once on the calling thread or are queued onto the UI thread
 * with BeginInvoke. The tray menu's notification checkmarks are read from user settings when the
 * form loads and are saved back on each click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

using jalsaRen.Core;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Applications.Agent
{
    public partial class MainForm : System.Windows.Forms.Form
    { 
        /// <summary>
        /// Built once in the constructor and reused for every queued command, so no new delegate is
        /// created per call.
        /// </summary>
        private NotifyCommandDelegate _formCommand;
        private NotificationEvent notificationDelegate;
        
        private FormManager _formManager;
        /// <summary>
        /// False by default, so the tray icon has no right-click menu until a caller sets
        /// EnableContextMenu to true.
        /// </summary>
        private bool _EnableContextMenu=false;
		
 		 
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private jalsaRen.Applications.Agent.NotifyIconEx notifyIcon;
        private System.Windows.Forms.ContextMenu cmTray;
        private System.Windows.Forms.MenuItem miSynchronize;
        private System.Windows.Forms.MenuItem miSeparator1;
        private System.Windows.Forms.MenuItem miWorkOffline;
        private System.Windows.Forms.MenuItem miSynchronizeAll;
        private System.Windows.Forms.MenuItem miConnectionNotification;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem miOtherNotifications;
        private System.Windows.Forms.Label lblLoad;
        private DevExpress.XtraEditors.ProgressBarControl prgLoad;

        // Delegates
        public delegate void SetConnectionStatusDelegate(ConnectionStatusEnum status);
        public delegate void SetProgressTextDelegate(int percent, string text);
        public delegate void SetStateDelegate(string stateText);

		internal MainForm( FormManager formManager)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
          
            _formCommand = new NotifyCommandDelegate(OnFormCommand);	
            _formManager = formManager;
			notificationDelegate = new NotificationEvent(OnShowNotification);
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.cmTray = new System.Windows.Forms.ContextMenu();
            this.miSynchronize = new System.Windows.Forms.MenuItem();
            this.miSynchronizeAll = new System.Windows.Forms.MenuItem();
            this.miSeparator1 = new System.Windows.Forms.MenuItem();
            this.miConnectionNotification = new System.Windows.Forms.MenuItem();
            this.miOtherNotifications = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miWorkOffline = new System.Windows.Forms.MenuItem();
            this.lblLoad = new System.Windows.Forms.Label();
            this.notifyIcon = new jalsaRen.Applications.Agent.NotifyIconEx();
            this.prgLoad = new DevExpress.XtraEditors.ProgressBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.prgLoad.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmTray
            // 
            this.cmTray.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.miSynchronize,
                this.miSynchronizeAll,
                this.miSeparator1,
                this.miConnectionNotification,
                this.miOtherNotifications,
                this.menuItem1,
                this.miWorkOffline});
            // 
            // miSynchronize
            // 
            this.miSynchronize.Index = 0;
            this.miSynchronize.Text = "SYNCHRONIZE";
            this.miSynchronize.Click += new System.EventHandler(this.miSynchronize_Click);
            // 
            // miSynchronizeAll
            // 
            this.miSynchronizeAll.Index = 1;
            this.miSynchronizeAll.Text = "SYNCHRONIZE_ALL";
            this.miSynchronizeAll.Click += new System.EventHandler(this.miSynchronizeAll_Click);
            // 
            // miSeparator1
            // 
            this.miSeparator1.Index = 2;
            this.miSeparator1.Text = "-";
            // 
            // miConnectionNotification
            // 
            this.miConnectionNotification.Index = 3;
            this.miConnectionNotification.Text = "CONNECTION_NOTIFICATION";
            this.miConnectionNotification.Click += new System.EventHandler(this.miConnectionNotification_Click);
            // 
            // miOtherNotifications
            // 
            this.miOtherNotifications.Index = 4;
            this.miOtherNotifications.Text = "OTHER_NOTIFICATIONS";
            this.miOtherNotifications.Click += new System.EventHandler(this.miOtherNotifications_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 5;
            this.menuItem1.Text = "-";
            // 
            // miWorkOffline
            // 
            this.miWorkOffline.Index = 6;
            this.miWorkOffline.Text = "WORK_OFFLINE";
            this.miWorkOffline.Click += new System.EventHandler(this.miWorkOffline_Click);
            // 
            // lblLoad
            // 
            this.lblLoad.BackColor = System.Drawing.Color.Transparent;
            this.lblLoad.Location = new System.Drawing.Point(111, 200);
            this.lblLoad.Name = "lblLoad";
            this.lblLoad.Size = new System.Drawing.Size(200, 13);
            this.lblLoad.TabIndex = 1;
            this.lblLoad.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenu = null;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "jalsaRen Agent";
            this.notifyIcon.Visible = true;
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // 
            // prgLoad
            // 
            this.prgLoad.Location = new System.Drawing.Point(1, 222);
            this.prgLoad.Name = "prgLoad";
            this.prgLoad.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.prgLoad.Properties.EndColor = System.Drawing.Color.Orange;
            this.prgLoad.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.prgLoad.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.prgLoad.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            this.prgLoad.Properties.StartColor = System.Drawing.Color.Gold;
            this.prgLoad.Size = new System.Drawing.Size(421, 2);
            this.prgLoad.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(423, 225);
            this.Controls.Add(this.prgLoad);
            this.Controls.Add(this.lblLoad);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MainForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "jalsaRen Agent splash";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.prgLoad.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// If the parameters contain the "__synchronously" key, whatever its value, the command
        /// runs on the calling thread and its result is returned, and any exception reaches the
        /// caller. Otherwise the command is queued to the UI thread, null is returned at once, and
        /// errors are handled in OnFormCommand.
        /// </summary>
        public object jalsaRenLibrary_NotifyCommand(
            RemoteCommands command, Hashtable parameters)
        {
            if (parameters != null && parameters.ContainsKey("__synchronously"))
            {
                // Nastavit kulturu v tomto threadu

                jalsaRen.Core.ApplicationSettings.SetCurrentCulture();
                // Nastavit styl v tomto threadu
                jalsaRen.Core.Design.SetCurrentStyle();

                return _formManager.ExecuteFormCommand(command, parameters);
            }
            else
            {
                BeginInvoke(_formCommand, new object[] { command, parameters });
                return null;
            }
        }

        /// <summary>
        /// Its return value is lost, because BeginInvoke's result is never read; an exception is
        /// shown through ErrorForm and null is returned.
        /// </summary>
        object OnFormCommand(RemoteCommands command, Hashtable parameters)
        {
            try
            {
                return _formManager.ExecuteFormCommand(command, parameters);
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException(null,ex);
            }
            return null;
        }
        
         

        /// <summary>
        /// Seskupeni s propojenim Tray na kontextove menu
        /// </summary>
        public bool EnableContextMenu
        {
            get { return _EnableContextMenu; }
            set
            {
                _EnableContextMenu = value;
                // Attaches cmTray when true and detaches it when false, so the change takes effect
                // at once.
                if (notifyIcon != null)
                    notifyIcon.ContextMenu = value ? cmTray : null;
            }
        }
        
        #region Window event handling
		
       

		private void MainForm_Load(object sender, System.EventArgs e)
		{
            // Shows the connecting icon until the host reports a real status.
            SetConnectionStatus(ConnectionStatusEnum.Connecting);

            notifyIcon.ContextMenu = EnableContextMenu ? cmTray : null;
            // Settings are stored as 0 or 1 and default to 1, so both notification items start
            // checked when nothing was saved.
            miConnectionNotification.Checked = 
                (int)ApplicationSettings.GetUserSetting("ShowConnectionNotification",1,false)==1;
            miOtherNotifications.Checked =
                (int)ApplicationSettings.GetUserSetting("ShowOtherNotifications", 1, false) == 1;
            TranslateMenuItems();
        }

        /// <summary>
        /// Menu texts set in InitializeComponent are resource keys. They are replaced by their
        /// translations here, and this runs only from Load. Items whose text is "-" are skipped so
        /// they stay separators.
        /// </summary>
        private void TranslateMenuItems()
        {
            foreach (MenuItem mi in cmTray.MenuItems)
            {
                if (!mi.Text.Equals("-"))
                    mi.Text = ResourceManager.GetResourceString(mi.Text);
            }
        }

        /// <summary>
        /// Invoke blocks the caller until the balloon is shown on the UI thread, so other threads
        /// can call this; the balloon timeout is 5000 ms.
        /// </summary>
        public void SetBaloonNotification(string notification, NotifyInfoFlags flags)
        {
            Invoke(notificationDelegate, new object[] { notification, flags });
        }

        private void OnShowNotification(string notification, NotifyInfoFlags flags)
        {
            notifyIcon.ShowBalloon("jalsaRen 3.0", notification, flags,5000);
        }

        /// <summary>
        /// The text is a resource key, not display text. There is no thread marshalling here, so
        /// callers on other threads must marshal it themselves, for example through
        /// SetProgressTextDelegate.
        /// </summary>
        public void SetProgressText(int percent, string text)
        {

            lblLoad.Text = ResourceManager.GetResourceString(text);
            prgLoad.EditValue = percent;
        }

        public void SetState(string stateText)
        {
            notifyIcon.Text = "jalsaRen Agent - " + stateText;
            
        }

        /// <summary>
        /// Each known status loads a matching embedded icon. Every status but Connecting also sets
        /// the tooltip, so while connecting the tooltip keeps its last text. An unknown status
        /// throws before the icon changes.
        /// </summary>
        public void SetConnectionStatus(ConnectionStatusEnum status)
        {
                        
            Stream iconStream;
            switch (status)
            {
                 case ConnectionStatusEnum.Connected:
                    iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                        "priteLix.icons.AgentOnline.ico");
                    SetState("Connected");

                    break;
                case ConnectionStatusEnum.Connecting:
                    iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                        "priteLix.icons.AgentConnecting.ico");
                    
                    break;
                case ConnectionStatusEnum.Offline:
                    iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                        "priteLix.icons.AgentOffline.ico");
                    SetState("Offline");
                    break;
                case ConnectionStatusEnum.Error:
                    iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                        "priteLix.icons.AgentError.ico");
                    SetState("Error");
                    break;
                default:
                    throw new Exception("Invalid connection status.");		
            }

            notifyIcon.Icon = new Icon(iconStream);

            // The Work offline checkmark is refreshed from ApplicationSettings on every status
            // change.
            miWorkOffline.Checked = ApplicationSettings.WorkOffline;
        }

        /// <summary>
        /// Called when start-up finishes. It runs MainClass initialization, resets the saved
        /// ToolbarLocked setting to "False", and then hides the splash.
        /// </summary>
        public  void OnInitializationDone()
        {
            //
            // Zavolat inicializaci Outlooku.
            //
            Applications.Agent.MainClass.InitializeOutlook();

            // hack - problemy s toolbarem
            ApplicationSettings.SaveUserSetting("ToolbarLocked", "False");

            //
            // ...a schnout.
            //
            if (this.Visible) this.Visible = false;
        }
        
        #endregion
        
        #region Events

        #region Tray icon

        private void miConnectionNotification_Click(object sender, System.EventArgs e)
        {
            // The item is toggled first and then saved as 0 or 1, the same values MainForm_Load
            // reads back.
            miConnectionNotification.Checked = !miConnectionNotification.Checked;
            ApplicationSettings.SaveUserSetting("ShowConnectionNotification",Convert.ToInt32( miConnectionNotification.Checked));
        }

        private void miOtherNotifications_Click(object sender, System.EventArgs e)
        {
            miOtherNotifications.Checked = !miOtherNotifications.Checked;
            ApplicationSettings.SaveUserSetting("ShowOtherNotifications",Convert.ToInt32( miOtherNotifications.Checked));
        }


        #endregion

        #region Tray icon events
        
        private void notifyIcon_DoubleClick(object sender, System.EventArgs e)
        {
            ShowOutlook();
        }

        /// <summary>
        /// Pokusi se okno outlooku outlooku dostat do popreddi
        /// </summary>
        private void ShowOutlook()
        {

            // The parent form's window is used when it has a handle. Otherwise a top-level window
            // is looked up by its class name, and that handle is passed on even when no window is
            // found.
            if (this.ParentForm != null)
            {
                IntPtr outlook = this.ParentForm.Handle;

                if (this.ParentForm.Handle != IntPtr.Zero)
                {
                    ShowWindowAtForeground(this.ParentForm.Handle);
                    return;
                }
            }
            IntPtr ptrOutlook = APIWrapper.FindWindowA(@"rctrl_renwnd32", null);
            
            ShowWindowAtForeground(ptrOutlook);
            
        }

        /// <summary>
        /// After asking for foreground, a minimised window is restored and any other window is
        /// simply shown.
        /// </summary>
        private void ShowWindowAtForeground(IntPtr hwnd)
        {
            APIWrapper.SetForegroundWindow(hwnd);
            if (APIWrapper.IsIconic(hwnd))
                APIWrapper.ShowWindow(hwnd, APIWrapper.ShowOptions.SW_RESTORE);
            else
                APIWrapper.ShowWindow(hwnd, APIWrapper.ShowOptions.SW_SHOW);
        }

        #endregion

        #endregion

        /// <summary>
        /// Undoes the initialization done in OnInitializationDone when the form closes.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Applications.Agent.MainClass.UnInitializeOutlook();
         }
    }
    

}
