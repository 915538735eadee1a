/*
 * Base user control for one administration page, with a load cycle driven by Select. Select checks
 * BeforeSelect, clears the shared content panel, shows the busy picture and calls
 * InitUserInterface. It then runs LoadPage on a background worker. On completion the page is
 * docked into the content panel, the toolbar panel is refilled from GetToolbar, the busy picture
 * is hidden and EndInitUserInterface runs. Initialize must run first because it creates the
 * worker. Subclasses can also log in to the management store through
 * CheckConnect_MemosManagementStore, which stores the resulting store on the shared interface.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using jalsaRen.Core;
using jalsaRen.Core.DataInterface;
using jalsaRen.Shared;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using System.ComponentModel;
using jalsaRen.Core.WSDataInterface;

namespace AdministrationPage
{
    public class AdministrationPage : XtraUserControl, IAdministrationPage, IAdministrationNode
    {
        /// <summary>
        /// Key path and value names passed to ApplicationSettings. The customer name defaults to
        /// empty; the support server defaults to DEFAULT_SUPPORTSERVER.
        /// </summary>
        protected const string REGISTRY_PATH = @"Software\Memos\jalsaRenAdministration";
        protected const string REGISTRY_CNSETTINGNAME = "CustomerName";
        protected const string REGISTRY_SSSETTINGNAME = "SupportServer";
        protected const string DEFAULT_SUPPORTSERVER = "http://support.example/jalsaRenWS_Dev";

        public static readonly string DOWNLOAD_PATH = @"\\files.example\wwwroot\support.example\jalsaRenWS_LiveData\bin\downloads";
        public static readonly string DOWNLOAD_PATH_HTTP = @"http://files.example/wwwroot/support.example/jalsaRenWS_LiveData/bin/downloads/";
        public static readonly string APPLICATION_TITLE = "jalsaRen Administration Application";

        #region Public properties

        /// <summary>
        /// Set after a successful login and tried before any prompt. While it is set, a rejected
        /// login returns false instead of asking again.
        /// </summary>
        private string _loginPassword = null;
        public string LoginPassword
        {
            set { _loginPassword = value; }
            get { return _loginPassword; }
        }

        #endregion

        #region IAdministrationPage member
        /// <summary>
        /// Null until Initialize creates it.
        /// </summary>
        private BackgroundWorker _backgroungWorker = null;
        private IAdministrationInterface _AdministrationInterface;
        private System.Windows.Forms.TreeNode _Node;
        private NavBarItem _BarItem;
        private NavBarGroup _BarGroup;

        public virtual AdminPageEditVisibilyEnum EditAbility
        {
            get { return AdminPageEditVisibilyEnum.Nothing; }
        }

        /// <summary>
        /// Pages returning false get no tree node or nav bar item in AdministrationModule.Load, but
        /// are still initialized.
        /// </summary>
        public virtual bool Visible
        {
            get { return true; }
        }
        public virtual void Edit()
        {
        }

        public virtual void Delete()
        {
        }

        public virtual void New()
        {
        }

        public virtual void Copy()
        {
        }

        public virtual void EditClientLicense()
        {
        }

        public virtual void EditServerLicense()
        {
        }

        public virtual void InstallToMyComputer()
        {
        }

        public virtual void InstallToAllComputers()
        {
        }

        public virtual void DisableVersion()
        {
        }

        public virtual void SaveWorkflow()
        {
        }

        public virtual void ModifyWorkflow()
        {
        }

        /// <summary>
        /// Removes the handlers Select attached, so a load that finishes later no longer adds the
        /// page or toolbar. CancelAsync only sets CancellationPending; LoadPage keeps running
        /// unless it checks that flag.
        /// </summary>
        public void StopLoading()
        {
            _backgroungWorker.DoWork -= new DoWorkEventHandler(_backgroungWorker_DoWork);
            _backgroungWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(_backgroungWorker_RunWorkerCompleted);
            _backgroungWorker.WorkerSupportsCancellation = true;
            _backgroungWorker.CancelAsync();
        }

        public IAdministrationInterface AdministrationInterface
        {
            set { _AdministrationInterface = value; }
            get { return _AdministrationInterface; }
        }

        public virtual AdministrationToolbar GetToolbar()
        {
            return null;
        }
        public virtual String Name
        {
            get { return null; }
        }
        public virtual String GroupName
        {
            get { return null; }
        }
        public virtual Icon Icon
        {
            get { return null; }
        }
        public virtual System.Windows.Forms.TreeNode Node
        {
            set { _Node = value; }
            get { return _Node; }
        }
        public virtual NavBarItem BarItem
        {
            set { _BarItem = value; }
            get { return _BarItem; }
        }
        public virtual NavBarGroup BarGroup
        {
            set { _BarGroup = value; }
            get { return _BarGroup; }
        }
        public virtual void Initialize()
        {
            // Must run before Select or StopLoading, which both use the worker.
            _backgroungWorker = new BackgroundWorker();
            _backgroungWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Runs after LoadPage ends. On error the busy picture is hidden and the message shown, and
        /// the page is not added, so the content panel stays empty from Select's clear.
        /// </summary>
        void _backgroungWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                AdministrationInterface.ShowBusyPicture = false;
                jalsaRen.Core.GUI.MessageBox.ShowUnlocalized(e.Error.Message,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            this.Dock = DockStyle.Fill;
            ((Control)AdministrationInterface.ContentPanel).Controls.Add(this);
            // The toolbar panel is cleared even when GetToolbar returns null, so a page without a
            // toolbar leaves it empty.
            AdministrationInterface.ToolbarPanel.Controls.Clear();
            AdministrationToolbar toolbar = GetToolbar();
            if (toolbar != null)
            {
                toolbar.Dock = DockStyle.Fill;
                AdministrationInterface.ToolbarPanel.Controls.Add(toolbar);
            }
            AdministrationInterface.ShowBusyPicture = false;
            EndInitUserInterface();
        }
        /// <summary>
        /// Runs on a worker thread, so LoadPage should not touch controls. Its exceptions reach
        /// RunWorkerCompleted as e.Error.
        /// </summary>
        void _backgroungWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            LoadPage();
        }

        /// <summary>
        /// Override to fetch data. UI work belongs in InitUserInterface (before loading) or
        /// EndInitUserInterface (after loading).
        /// </summary>
        public virtual void LoadPage()
        {
        }

        public virtual void InitUserInterface()
        {
        }

        public virtual void EndInitUserInterface()
        {
        }

        public virtual void Select()
        {
            // A false return stops the selection before the content panel is cleared or the busy
            // picture shown.
            if (!BeforeSelect())
                return;

            // The handlers are attached on each Select call; StopLoading removes one pair.
            _backgroungWorker.DoWork += new DoWorkEventHandler(_backgroungWorker_DoWork);
            _backgroungWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroungWorker_RunWorkerCompleted);

            ((Control)AdministrationInterface.ContentPanel).Controls.Clear();
            AdministrationInterface.ShowBusyPicture = true;
            InitUserInterface();

            // If a load is still running, no new load starts. The running worker is asked to
            // cancel and is replaced by a new one, so a later Select finds an idle worker.
            if (!_backgroungWorker.IsBusy)
                _backgroungWorker.RunWorkerAsync();
            else
            {
                _backgroungWorker.CancelAsync();
                _backgroungWorker = new BackgroundWorker();
            }
        }

        /// <summary>
        /// Hook for subclasses; false cancels the selection.
        /// </summary>
        protected virtual bool BeforeSelect()
        {
            return true;
        }
        public virtual void SelectNode(string nodeName)
        {
        }

        #endregion

        /// <summary>
        /// Check if connection to the management store is open.
        /// if not, we can try to connect using known password.
        /// </summary>
        /// <returns>true if open</returns>
        protected bool CheckConnect_MemosManagementStore()
        {
            // Without an explicit customer name, the overload below reads it from the stored
            // settings.
            return CheckConnect_MemosManagementStore(null);
        }


        /// <summary>
        /// Checks run in order: a missing interface returns false, and an existing store returns
        /// true without logging in. The customer name comes from the argument, or else from
        /// settings. If neither gives one, the method returns false.
        /// </summary>
        protected bool CheckConnect_MemosManagementStore(string customerName)
        {
                if (AdministrationInterface == null)
                    return false; // cannot check connection

                if (AdministrationInterface.MemosManagementStore != null)
                    return true;  // conntection is OK

                if (String.IsNullOrEmpty(customerName))
                    customerName =
                        ApplicationSettings.GetUserSetting(REGISTRY_PATH, REGISTRY_CNSETTINGNAME, "",false) as string;

                if (String.IsNullOrEmpty(customerName))
                    return false; // no registration found


                // prepare end estabilish ws connection

                String password = String.Empty;
                jalsaRenWSConnection connection;
                bool check = false;

                // Repeats only after a prompted password is rejected. Cancelling the dialog, an
                // empty password, a rejected cached password or any connection error ends the loop
                // with false.
                do
                {
                    // before estabilishing the connection, we must ask for
                    // password. If we have password stored in LoginPassword
                    // property, we try it first
                    if (String.IsNullOrEmpty(_loginPassword))
                    {
                        // ask for password
                        EnterPasswordDialog dialog = new EnterPasswordDialog();
                        if (dialog.ShowDialog() == DialogResult.OK)
                            password = dialog.Password;
                        else
                            return false;

                    }
                    else
                        password = _loginPassword;

                    // if we cannot get password, we cannot connect
                    if (String.IsNullOrEmpty(password))
                        return false;

                    // Read on every attempt, falling back to DEFAULT_SUPPORTSERVER when no value
                    // is stored.
                    String SupportServer =
                        ApplicationSettings.GetUserSetting(REGISTRY_PATH, REGISTRY_SSSETTINGNAME, DEFAULT_SUPPORTSERVER, false) as string;

                    try
                    {
                        // Only the hash from GetMD5 is passed on, both to the connection and to
                        // CheckLogin.
                        String m_hashpassword = JalsaRenSettings.GetMD5(password);
                        
                        connection = new jalsaRenWSConnection(SupportServer, 
                            customerName, m_hashpassword);

                        jalsaRen.Core.WSDataInterface.jalsaRenWS.GeneralResponse status = connection.WebService.CheckStatus();

                        // A non-success status is turned into an exception so the catch below
                        // returns false, as it does for any other connection failure.
                        if (status.ReturnCode != jalsaRen.Core.WSDataInterface.jalsaRenWS.enReturnCode.rcSuccess)
                            throw new Exception();

                        // ok, check log-in
                        if (connection.WebService.CheckLogin(customerName, m_hashpassword, String.Empty) == true)
                        {
                            // logged in and its done.
                            check = true;
                        }
                        else
                        {
                            // validation error
                            if (!String.IsNullOrEmpty(_loginPassword))
                                return false;

                            // After this message the loop prompts again with a fresh dialog.
                            jalsaRen.Core.GUI.MessageBox.ShowUnlocalized("Password is not correct.",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Hand);
                        }
                    }
                    catch
                    {
                        // error
                        return false;
                    }

                } while (!check); // repeat while login failed

                // Because the store is kept on the shared interface, later checks from any page
                // return true at the second test without logging in.
                AdministrationInterface.MemosManagementStore =
                    new jalsaRenWSMemosManagementStore(connection);

                // Saved so the next login attempt uses this password without prompting.
                _loginPassword = password;
                return true;
        }

        /// <summary>
        /// Returns true if there is some registration info in registry
        /// </summary>
        /// <returns></returns>
        protected bool IsRegistered()
        {
            // Reads the same customer name setting that the login uses.
            return !String.IsNullOrEmpty(
                    ApplicationSettings.GetUserSetting(REGISTRY_PATH, REGISTRY_CNSETTINGNAME, "",false) as string);
        }
    }
}
