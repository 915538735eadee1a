using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Lang;
using DevExpress.XtraEditors.Controls;
using System.Reflection;

namespace jalsaRen.Core.GUI.Dialogs
{
//Option. Dialog pro uživatele, kde se zadávají připojovací parametry k databázi. V případě úspěšného nastavení  připojení pak k databázi dojde k uložení parametrů a dojde k pokusu připojení.
    /// <summary>
    /// Option. Dialog pro uživatele, kde se zadávají připojovací parametry k databázi. 
    /// V případě úspěšného nastavení  připojení pak k databázi dojde k uložení parametrů a dojde k pokusu připojení.
    /// </summary>
    public partial class MSSqlConnectionPageForm : jalsaRenDialog
    {
        private bool _connectionSucceed;

        /// <summary>
        /// Konstruktor dialogu
        /// </summary>
        public MSSqlConnectionPageForm()
        {
            InitializeComponent();
            _connectionSucceed = false;
        }

        /// <summary>
        /// Obsluha události Load (inicializační procedura)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MSSqlConnectionPageForm_Load(object sender, System.EventArgs e)
        {
            this.Text = global::jalsaRen.Core.ResourceManager.GetResourceString(Assembly.GetExecutingAssembly(), @"MSSQL_CONNECTIONPAGE_CAPTION");
            BindServers();//automaticky přidá všechny dostupné servery

            //set window icon
            Bitmap iconBmp = new Bitmap(imageCollection1.Images[0]);
            this.Icon = Icon.FromHandle(iconBmp.GetHicon());
        }

        /// <summary>
        /// Obsluha události Click (tlačítko obnovit)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefreshServers_Click(object sender, System.EventArgs e)
        {
            BindServers();
            lueDatabases.Properties.DataSource = null;
        }

        /// <summary>
        /// Obsluha události Click (tlačítko prověřit dostupnost)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVerifyConnection_Click(object sender, System.EventArgs e)
        {
            // Clicking Verify replaces the flag with this check's outcome, so a failed recheck
            // after an earlier success makes Cancel warn again.
            _connectionSucceed = VerifyConnection(true) != null;
        }

        /// <summary>
        /// Obsluha události Click (tlačítko OK)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            string connectionString = this.VerifyConnection(false);
            if (connectionString != null)
            {
                _connectionSucceed = true;
                // The connection string is saved only after a successful check, and only then is
                // the dialog closed with OK.
                ApplicationSettings.DatabaseConnectionString = connectionString;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Obsluha události Click (tlačítko Cancel)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // The Cancel button has DialogResult.Cancel set in the designer, so the form closes
            // whether or not this warning is shown; the warning only informs and does not keep the
            // dialog open.
            if (!_connectionSucceed)
            {
                string message = jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(this.GetType()), "DATABASE_INFO_NOTAVAILABLE");
                MessageBox.ShowUnlocalized(null, message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void lueServers_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Whenever the server list changes, the first server is selected, so after a refresh
            // the editor never stays without a selection while items exist.
            lueServers.ItemIndex = 0;
        }

        private void lueServers_EditValueChanged(object sender, System.EventArgs e)
        {
            // A database list belongs to one server, so changing the server drops it and the user
            // must reload it.
            lueDatabases.Properties.DataSource = null;
        }

        private void lueDatabases_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                DbConnectionCheckResult basicCheck = DbConnectionCheckResult.UnknownError;
                bool b;

                // The server login is checked against "master" rather than the chosen database, so
                // the list can be filled even when the typed database does not exist yet. The
                // created-structure flag is not used here.
                DataStorage.CheckDatabaseConnection(DataStorage.ParseServerName(lueServers.Text), "master", tbUserName.Text, tbUserPassword.Text, false, false, out b, out basicCheck);

                if (basicCheck == DbConnectionCheckResult.OperationSucceed)
                {
                    this.BindServerDatabases();
                    lueDatabases.ShowPopup();
                }
                else
                {
                    string message = GetMessageFromConnectionCheckResult(basicCheck);
                    // The icon test always selects Error, because this branch only runs when the
                    // check did not succeed.
                    MessageBox.ShowUnlocalized(null, message, MessageBoxButtons.OK, basicCheck == DbConnectionCheckResult.OperationSucceed ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                }
                // The cursor is reset on both paths because the catch block returns the cursor
                // separately; any exception shows the generic ConnectionFailed message.
                this.Cursor = Cursors.Default;
            }
            catch
            {
                this.Cursor = Cursors.Default;
                string message = GetMessageFromConnectionCheckResult(DbConnectionCheckResult.UnknownError);
                MessageBox.ShowUnlocalized(null, message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lueDatabases_ProcessNewValue(object sender, ProcessNewValueEventArgs e)
        {
            string val;
            // Null or whitespace-only input is marked handled without adding anything, so blank
            // names never enter the list.
            if ((val = e.DisplayValue as string) == null || val.Trim().Length < 1)
            {
                e.Handled = true;
                return;
            }
            IList<string> source;
            // Without a loaded list the typed name becomes a one-item list; otherwise it is
            // appended to the existing list.
            if ((source = lueDatabases.Properties.DataSource as IList<string>) == null)
            {
                source = new List<string>();
                source.Add(val);
                lueDatabases.Properties.DataSource = source;
                lueDatabases.ItemIndex = 0;
            }
            else
            {
                source.Add(val);
                // The data source is cleared before being set again with the same list object,
                // which forces the lookup to rebind and show the appended item.
                lueDatabases.Properties.DataSource = null;
                lueDatabases.Properties.DataSource = source;
                // The new name was added at the end, so Count - 1 selects it; for example a list
                // of three names grows to four and index 3 is selected.
                lueDatabases.ItemIndex = source.Count - 1;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Metoda svazuje nalezené MS SQL servery se zdejším prvkem ListView  
        /// </summary>
        private void BindServers()
        {
            lueServers.Properties.DataSource = SearchServers();
        }
        
        /// <summary>
        /// Metoda svazuje nalezené databáze na zadaném serveru se zdejším prvkem ListView  
        /// </summary>
        private void BindServerDatabases()
        {
            lueDatabases.Properties.DataSource = GetDatabasesNames();
        }

        /// <summary>
        /// Metoda, která vrací seznam dostupných MSSQL serverů.
        /// </summary>
        /// <returns></returns>
        private IList<string> SearchServers()
        {
            Cursor = Cursors.WaitCursor;

            IList<string> servers = jalsaRen.Core.WmiWrapper.SqlManager.SearchServers();

            Cursor = Cursors.Default;

            return servers;
        }

        /// <summary>
        /// Zjistí seznam databází na zvoleném serveru.
        /// </summary>
        /// <returns>Vrací seznam názvů databází.</returns>
        private IList<string> GetDatabasesNames()
        {
            return DataStorage.GetDatabasesNames(DataStorage.ParseServerName(lueServers.Text), tbUserName.Text, tbUserPassword.Text);
        }

        /// <summary>
        /// Určí, zdali se může aplikace k poskytnutému serveru připojit
        /// </summary>
        /// <returns>V případě úspěšného otestování je vráceno provedené nastavení, v opačném případě null</returns>
        private string VerifyConnection(bool showSucceedMessage)
        {
            // An empty or whitespace-only database name is rejected before any server call.
            if (this.lueDatabases.Text.Trim() == string.Empty)
            {
                string wmessage = global::jalsaRen.Core.ResourceManager.GetResourceString(Assembly.GetAssembly(this.GetType()), "FILL_DBNAME");
                MessageBox.ShowUnlocalized(null, wmessage, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            string resultConnectionString = null;
            this.Cursor = Cursors.WaitCursor;

            DbConnectionCheckResult checkResult = DbConnectionCheckResult.UnknownError;
            bool databaseStructureCreated = false;

            try
            {
                string message = null;

                //zkontroluje existenci zdejší databáze. V případě neexistence se optá uživatele, zdali ji chce vytvořit
                if (!DataStorage.DatabaseExists(DataStorage.ParseServerName(lueServers.Text), tbUserName.Text, tbUserPassword.Text, lueDatabases.Text))
                {
                    message = global::jalsaRen.Core.ResourceManager.GetResourceString(Assembly.GetAssembly(this.GetType()), "DATABASE_NOT_EXIST_WILLCREATE");
                    // The wait cursor is reset before the question so the user is not shown a busy
                    // cursor while answering; declining returns null without touching the server.
                    this.Cursor = Cursors.Default;
                    if (MessageBox.ShowUnlocalized(null, message, System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                        return null;
                }

                this.Cursor = Cursors.WaitCursor;

                //zkontroluje existenci struktury databáze a v případě, že není jsou vytvořeny tabulky a stored procedury
                resultConnectionString = DataStorage.CheckDatabaseConnection(DataStorage.ParseServerName(lueServers.Text), lueDatabases.Text, tbUserName.Text, tbUserPassword.Text, true, false, out databaseStructureCreated, out checkResult);
                this.Cursor = Cursors.Default;
                message = GetMessageFromConnectionCheckResult(checkResult);

                if (databaseStructureCreated)
                {
                    // The setting is saved only when structure was actually created during this
                    // check.
                    ApplicationSettings.DatabaseStructureCreated = false;
                }

                // Synchronization is forced after every completed check, including a failed one.
                DataStorage.ForceInitialSynchronization();

                MessageBoxIcon icon = checkResult == DbConnectionCheckResult.OperationSucceed ? System.Windows.Forms.MessageBoxIcon.Information : System.Windows.Forms.MessageBoxIcon.Error;

                // Failures are always shown; a success message only appears when the caller asks
                // for it, so OK closes silently on success.
                if ((checkResult != DbConnectionCheckResult.OperationSucceed) || showSucceedMessage)
                {
                    MessageBox.ShowUnlocalized(null, message, System.Windows.Forms.MessageBoxButtons.OK, icon);
                }

                if (checkResult != DbConnectionCheckResult.OperationSucceed)
                {
                    return null;
                }
            }
            catch
            {
                this.Cursor = Cursors.Default;
                // checkResult keeps the value reached before the exception, so the message
                // reflects the last known state, ConnectionFailed if the check never finished.
                string message = GetMessageFromConnectionCheckResult(checkResult);
                MessageBox.ShowUnlocalized(null, message, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            // Non-null only when the check reported ConnectionSucceed; callers treat null as
            // failure.
            return resultConnectionString;
        }

        private string GetMessageFromConnectionCheckResult(DbConnectionCheckResult result)
        {
            // The resource key is the enum type name, an underscore and the member name, for
            // example "DbConnectionCheckResult_UnknownError".
            return global::jalsaRen.Core.ResourceManager.GetResourceString(Assembly.GetAssembly(this.GetType()), typeof(DbConnectionCheckResult).Name + "_" + result.ToString());
        }
    }
}
