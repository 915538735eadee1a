/*
 * Runs the tray agent's main window: a small skinned splash form whose tray icon, context menu and
 * balloon tips report connection and synchronization state. Remote callers reach the UI through
 * jalsaRenLibrary_NotifyCommand, which marshals most commands onto the UI thread before
 * FormManager runs them. On Load the menu captions are translated, global hotkeys are registered
 * and a timer is queued that hides the splash about three seconds later. Menu clicks change
 * ApplicationSettings flags, start synchronization or fire remote commands, and closing the form
 * shuts down logging, the web server and synchronization.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Threading;

using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;

using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Synchronization;
using jalsaRen.Core.Telephony;
using jalsaRen.Core.GUI.Common.Forms;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Office.Services;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Resources;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Enums;
using jalsaRen.Core.Resources;
using RemoteCommands = jalsaRen.Core.Enums.RemoteCommands;

namespace jalsaRen.Core.Office.Controls
{

  /// <summary>
  /// Public class MainForm.
  /// </summary>
  public class MainForm : XtraForm
  {
    #region Events

    /// <summary>
    /// Delegate for ChangeNotifyIcon action.
    /// </summary>
    /// <param name="iconName"></param>
    public delegate void ChangeNotifyIconDelegate(string iconName);

    /// <summary>
    /// Delegate for SetConnectionStatus action.
    /// </summary>
    /// <param name="status"></param>
    public delegate void SetConnectionStatusDelegate(ConnectionStatusEnum status);

    /// <summary>
    /// Delegate for SetState action.
    /// </summary>
    /// <param name="stateText"></param>
    public delegate void SetStateDelegate(string stateText);
    #endregion

    #region Private fields
    /// <summary>
    /// Built once in the constructor so each remote command can be passed to Invoke or
    /// DynamicInvoke without creating a new delegate.
    /// </summary>
    private readonly NotifyCommandDelegate _formCommand;
    private readonly NotificationEvent notificationDelegate;
    private readonly HotKeyManager hotKeyManager;
    /// <summary>
    /// Set only by the static constructor and shared by every instance; OnPaintBackground renders
    /// it at the current client size on each paint.
    /// </summary>
    private static readonly SvgBitmap _background;
    private static readonly bool _displayBorder;
    /// <summary>
    /// Commands listed here run on the caller's thread; every other command is marshalled to the UI
    /// thread. Only SynchronizeItem is listed.
    /// </summary>
    private static List<RemoteCommands> _threadSafeCommands = new List<RemoteCommands>()
                                                               {
                                                                 RemoteCommands.SynchronizeItem
                                                               };
    #endregion
    #region Designer fields
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.NotifyIcon notifyIcon;
    private System.Windows.Forms.ContextMenu cmTray;
    private System.Windows.Forms.MenuItem miSynchronize;
    private System.Windows.Forms.MenuItem miUpdate;
    private System.Windows.Forms.MenuItem miSeparator1;
    private System.Windows.Forms.MenuItem miWorkOffline;
    private System.Windows.Forms.MenuItem miConnectionNotification;
    private System.Windows.Forms.MenuItem miSeparator2;
    private System.Windows.Forms.MenuItem miOtherNotifications;
    private System.Windows.Forms.Timer loadTimer;
    private System.Windows.Forms.MenuItem miDiagnostics;
    private System.Windows.Forms.MenuItem miSendLogByEmail;
    private System.Windows.Forms.MenuItem miSeparator3;
    private System.Windows.Forms.MenuItem miViewLog;
    private System.Windows.Forms.MenuItem miStartRemoteSupport;
    private System.Windows.Forms.MenuItem miSeparator;
    private System.Windows.Forms.MenuItem miAdministerLocalDatabase;
    private System.Windows.Forms.MenuItem miEditRegistry;
    /// <summary>
    /// Balloon tip display time in milliseconds, passed to ShowBalloonTip.
    /// </summary>
    private const int NOTIFY_ICON_TIMEOUT = 30000;
    #endregion

    #region Init
    static MainForm()
    {
      // Chosen once per process from the business type; the default Basic (no licence downloaded yet)
      // gets the free splash.
      _background = GetBackgroundImage(out _displayBorder);
    }
    /// <summary>
    /// Runs the designer setup first so the controls exist before the skin, hotkey manager and
    /// delegates are set up.
    /// </summary>
    internal MainForm()
    {
      //
      // Required for Windows Form Designer support
      //
      this.InitializeComponent();

      // Turns off the shared default look and feel so this form can use its own skin.
      this.LookAndFeel.UseDefaultLookAndFeel = false;
      this.LookAndFeel.SetSkinStyle(Office2016.GetOfficeSkinName(Office2016Schemes.Colorful));

      // Reading Handle creates the window handle now, before Load. WndProc below handles the
      // WM_HOTKEY messages this window receives.
      this.hotKeyManager = new HotKeyManager(Handle);

      _formCommand = new NotifyCommandDelegate(OnFormCommand);
      notificationDelegate = OnShowNotification;
    }

    /// <summary>
    /// Maps the business type to a splash image: Basic and Free get SplashFree, Premium gets
    /// SplashTrial and Ultimate gets SplashPremium. Any other value throws, and since the static
    /// constructor calls this, the type cannot then be initialized.
    /// </summary>
    private static SvgBitmap GetBackgroundImage(out bool displayBorder)
    {
      string imageName;

      switch (ApplicationSettings.BusinessType)
      {
        case BusinessType.Basic:
        case BusinessType.Free:
          imageName = "SplashFree";
          break;
        case BusinessType.Premium:
          imageName = "SplashTrial";
          break;
        case BusinessType.Ultimate:
          imageName = "SplashPremium";
          break;
        default:
          throw new InvalidOperationException(string.Format("Unknown BusinessType '{0}'", ApplicationSettings.BusinessType));
      }

      // The border is drawn for every image except SplashPremium, so only Ultimate shows no
      // border.
      displayBorder = imageName != "SplashPremium";

      return jalsaRen.Resources.ResourceManager.Instance.GetScalableBitmap(imageName);
    }

    #endregion

    #region Private methods
    /// <summary>
    /// True means the command must go through Control.Invoke; only commands in _threadSafeCommands
    /// return false.
    /// </summary>
    private bool IsInvokeRequired(RemoteCommands command)
    {
      return !_threadSafeCommands.Contains(command);
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Public accesible for remote call.
    /// </summary>
    /// <param name="command"></param>
    /// <param name="parameters"></param>
    public object jalsaRenLibrary_NotifyCommand(RemoteCommands command, Hashtable parameters)
    {
      // Packed in the order OnFormCommand declares its parameters, as both invoke paths require.
      var args = new object[] { command, parameters };

      if (IsInvokeRequired(command))
      {
        // Invoke blocks until the UI thread has run the command and hands back its return value.
        return Invoke(_formCommand, args);
      }
      return _formCommand.DynamicInvoke(args);
    }

    private object OnFormCommand(RemoteCommands command, Hashtable parameters)
    {
      try
      {
        // Exceptions are logged and swallowed here, so a failing command gives the remote caller
        // null instead of an exception.
        return FormManager.Instance.ExecuteFormCommand(command, parameters);
      }
      //Log all exceptions e.g. when RecalculateTaskbarPosition
      catch (Exception exception)
      {
        ErrorForm.DumpException("Unhandled exception in the OnFormCommand method", exception);
      }

      return null;
    }

    /// <summary>
    /// The designer code never assigns a context menu to the tray icon, so right-clicking it shows
    /// nothing until this method runs.
    /// </summary>
    public void EnableContextMenu()
    {
      this.SafeInvoke((MethodInvoker)(() =>
      {
        notifyIcon.ContextMenu = cmTray;
      }));
    }

    #region Window events

    /// <summary>
    /// Form load event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MainForm_Load(object sender, EventArgs e)
    {
      //work with translations and others requered type of data from database
      miConnectionNotification.Checked = ApplicationSettings.ShowConnectionNotification;
      miOtherNotifications.Checked = ApplicationSettings.ShowOtherNotifications;

      // Captions set by the designer are resource keys such as SYNCHRONIZE; this replaces them
      // with the translated strings. Running it twice would look up the translated text as a key.
      this.TranslateMenuItems(cmTray.MenuItems);

      // Only the Shift+Win+J and Shift+Win+K hotkeys are registered here; the telephony ones wait
      // for RegisterTelephonyHotkeys.
      RegisterGlobalHotkeys();

      this.StartSplashScreenDisplaying();

    }

    /// <summary>
    /// Enables buttons of synchronization.
    /// </summary>
    public void EnableSynchronizationMenuItems()
    {
      miSynchronize.Enabled = true;
      miWorkOffline.Enabled = true;
    }

    /// <summary>
    /// BeginInvoke posts the start, so the timer begins only after Load has returned and the
    /// message loop runs again. The designer sets the interval to 3000 ms, so the splash stays
    /// about three seconds.
    /// </summary>
    private void StartSplashScreenDisplaying()
    {
      this.BeginInvoke((MethodInvoker)(() =>
        {
          loadTimer.Start();
        }));

    }

    /// <summary>
    /// Walks the menu tree depth first. A parent such as DIAGNOSTICS has its submenu translated
    /// before its own caption.
    /// </summary>
    private void TranslateMenuItems(Menu.MenuItemCollection menuItems)
    {
      foreach (MenuItem item in menuItems)
      {
        if (item.MenuItems.Count > 0)
        {
          this.TranslateMenuItems(item.MenuItems);
        }

        // Separators keep the "-" caption that WinForms draws as a dividing line.
        if (!item.Text.Equals("-"))
        {
          item.Text = GetResourceString(item.Text);
        }
      }
    }

    /// <summary>
    /// Passes notificationDelegate and its arguments to SafeInvoke, which calls OnShowNotification
    /// with them.
    /// </summary>
    public void SetBaloonNotification(string notification, NotifyInfoFlags flags, Action onBalloonClickCallBack)
    {
      this.SafeInvoke(
        this.notificationDelegate,
        notification, flags, onBalloonClickCallBack);
    }

    public void SetState(String stateText)
    {
      // The same text is published to the web server as the synchronization progress.
      WebServer.SynchronizationProgress = stateText;

      // The tooltip text is cropped by words with 63 as the limit.
      this.notifyIcon.Text = Utility.CropByWords(stateText, 63);
    }

    /// <summary>
    /// Example: csConnected while the licence is in its expire period but not its silent one gives
    /// the icon AgentOnlineExpirePeriod and the state "Connected". csConnecting changes only the
    /// icon and keeps the earlier tooltip text; an unknown status throws before anything changes.
    /// </summary>
    public void SetConnectionStatus(ConnectionStatusEnum status)
    {
      string iconName;
      switch (status)
      {
        case ConnectionStatusEnum.csConnected:
          iconName = "AgentOnline";
          this.SetState("Connected");
          break;

        case ConnectionStatusEnum.csConnecting:
          iconName = "AgentConnecting";
          break;

        case ConnectionStatusEnum.csOffline:
          iconName = "AgentOffline";
          this.SetState("Offline");
          break;

        case ConnectionStatusEnum.csError:
          iconName = "AgentError";
          this.SetState("Error");
          break;

        default:
          throw new Exception("Invalid connection status.");
      }

      var manager = LicenseKeyLocalStorage.Manager;

      // The suffix is added only when a licence manager exists, the key is in its expire period
      // and that period is not the silent one.
      if (manager != null && manager.IsLicenceKeyInExpireTimePeriod &&
          (manager.IsLicenceKeyInSilentExpireTimePeriod == false))
      {
        iconName += "ExpirePeriod";
      }

      this.ChangeNotifyIcon(iconName);

      // Re-syncs the check mark with the stored setting on every status change.
      this.miWorkOffline.Checked = ApplicationSettings.WorkOffline;
    }

    public void ChangeNotifyIcon(string iconName)
    {
      // Skips the update when the form is already disposed, since status changes can arrive during
      // shutdown.
      if (this.IsDisposed)
      {
        return;
      }
      this.notifyIcon.Icon = jalsaRen.Resources.ResourceManager.Instance.GetIcon(iconName);
    }

    /// <summary>
    /// Exactly one of the two items is visible: Synchronize when up to date, Update otherwise.
    /// </summary>
    public void SetClientIsUpToDate(bool isUpToDate)
    {
      this.miSynchronize.Visible = isUpToDate;
      this.miUpdate.Visible = !isUpToDate;
    }

    /// <summary>
    /// Synchronize now event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void miSynchronize_Click(object sender, EventArgs e)
    {
      // Does nothing until a synchronization instance exists. Going online is saved before the run
      // is requested.
      if (AgentLoader._threadSynchronizationInstance != null)
      {
        this.miWorkOffline.Checked = false;
        ApplicationSettings.WorkOffline = false;
        this.SafeInvoke((MethodInvoker)AgentLoader._threadSynchronizationInstance.SynchronizeNow);
      }
    }

    /// <summary>
    /// Update now event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void miUpdate_Click(object sender, EventArgs e)
    {
      RemoteObjectCaller.ExecuteCommand(RemoteCommands.DownloadUpdate, null);
    }

    /// <summary>
    /// Work offline event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void miWorkOffline_Click(object sender, EventArgs e)
    {
      // Toggles the check mark, saves the new value to ApplicationSettings.WorkOffline, then
      // requests a synchronization run.
      if (AgentLoader._threadSynchronizationInstance != null)
      {
        this.miWorkOffline.Checked = !this.miWorkOffline.Checked;
        ApplicationSettings.WorkOffline = this.miWorkOffline.Checked;
        this.SafeInvoke((MethodInvoker)AgentLoader._threadSynchronizationInstance.SynchronizeNow);
      }
    }

    protected override void WndProc(ref Message m)
    {
      // WM_HOTKEY
      if (m.Msg == 0x0312)
      {
        // Hotkey messages are forwarded as ProcessHotKey with the key parameters read from the
        // message, and they are not passed on to the base window procedure.
        RemoteObjectCaller.ExecuteCommand(
          RemoteCommands.ProcessHotKey,
          HotKeyManager.GetKeyParameters(m));
      }
      else
      {
        base.WndProc(ref m);
      }
    }

    protected override bool GetAllowSkin()
    {
      return true;
    }

    /// <summary>
    /// Uses _displayBorder from the static constructor, so every instance in a process gets the
    /// same painter.
    /// </summary>
    protected override FormPainter CreateFormBorderPainter()
    {
      return _displayBorder
        ? new OrangeBorderFormPainter(this, this.LookAndFeel)
        : new NoBorderFormPainter(this, this.LookAndFeel);
    }

    /// <summary>
    /// ConnectionNotification event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void miConnectionNotification_Click(object sender, EventArgs e)
    {
      miConnectionNotification.Checked = !miConnectionNotification.Checked;
      ApplicationSettings.ShowConnectionNotification = miConnectionNotification.Checked;
    }

    /// <summary>
    /// TooltipNotification event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void miOtherNotifications_Click(object sender, EventArgs e)
    {
      miOtherNotifications.Checked = !miOtherNotifications.Checked;
      ApplicationSettings.ShowOtherNotifications = miOtherNotifications.Checked;
    }

    private void notifyIcon_DoubleClick(object sender, EventArgs e)
    {
      ShowOutlook();
    }

    private void ShowOutlook()
    {
      OutlookApplicationManager.Instance.ActivateExplorer();
    }

    /// <summary>
    /// If the form is showing, it is minimized and hidden. The finally block stops the timer even
    /// when hiding throws, so this runs once.
    /// </summary>
    private void loadTimer_Tick(object sender, EventArgs e)
    {
      try
      {
        //If application started implicit, splash form should be hiden.
        if (this.Visible)
        {
          this.WindowState = FormWindowState.Minimized;
          this.Visible = false;
        }
      }
      //Make sure that timer will stop even if some exception occur.
      finally
      {
        loadTimer.Stop();
      }
    }

    private void miSendLogByEmail_Click(object sender, EventArgs e)
    {
      SendLogByEmailHelper.CreateAndDisplayMailWithErrorLog();
    }

    private void miViewLog_Click(object sender, EventArgs e)
    {
      RemoteObjectCaller.ExecuteCommand(RemoteCommands.ShowApplicationLog, null);
    }

    private void miStartRemoteSupport_Click(object sender, EventArgs e)
    {
      Process.Start(Path.Combine(ApplicationSettings.InstallPath,
        "TeamViewerQS.exe"));
    }

    private void RegisterGlobalHotkeys()
    {
      this.hotKeyManager.RegisterHotKey(APIWrapper.ModifierKeys.Shift | APIWrapper.ModifierKeys.Win, Keys.J);
      this.hotKeyManager.RegisterHotKey(APIWrapper.ModifierKeys.Shift | APIWrapper.ModifierKeys.Win, Keys.K);
    }

    public void RegisterTelephonyHotkeys()
    {
      this.hotKeyManager.RegisterHotKey(APIWrapper.ModifierKeys.Win, Keys.N);
      this.hotKeyManager.RegisterHotKey(APIWrapper.ModifierKeys.Shift | APIWrapper.ModifierKeys.Win, Keys.N);
    }

    /// <summary>
    /// Recomputed on each opening. ModifierKeys must equal Shift exactly, so Shift plus Ctrl does
    /// not reveal the hidden items.
    /// </summary>
    private void cmTray_Popup(object sender, EventArgs e)
    {
      var shiftPressed = ModifierKeys == Keys.Shift;

      // The database item needs both the held Shift key and permission from
      // IsAllowAdministerLocalDatabase.
      miAdministerLocalDatabase.Visible =
        this.IsAllowAdministerLocalDatabase() &&
        shiftPressed;

      miEditRegistry.Visible = shiftPressed;
      // View Log is disabled when the log file does not exist.
      miViewLog.Enabled = File.Exists(ApplicationSettings.LogPath);
      this.SetClientIsUpToDate(ApplicationSettings.IsCurrentVersionUpToDate());
    }

    /// <summary>
    /// When the database is not ready the answer is always true, because no global settings can be
    /// read yet.
    /// </summary>
    private bool IsAllowAdministerLocalDatabase()
    {
      if (!ApplicationSettings.IsDatabaseReady)
      {
        return true;
      }

      return new GlobalSettingsManager(FormManager.Instance.ItemStore, null).
        AllowAdministerLocalDatabase;
    }

    /// <summary>
    /// Shuts down log4net first, then stops the web server and the synchronization.
    /// </summary>
    private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      log4net.LogManager.Shutdown();

      AgentLoader.StopWebserver();
      AgentLoader.StopSynchronization();
    }

    /// <summary>
    /// Starts the database tool from the install folder with the connection taken from the stored
    /// connection string.
    /// </summary>
    private void miAdministerLocalDatabase_Click(object sender, EventArgs e)
    {
      var startInfo = new ProcessStartInfo(Path.Combine(
        ApplicationSettings.InstallPath,
        "QueryExPlus.exe"));

      var connection = new ConnectionStringParser(
        ApplicationSettings.DatabaseConnectionString);

      var server = QuoteArgument(connection.ServerName);
      var user = QuoteArgument(connection.UserName);
      var pass = QuoteArgument(connection.Password);
      var database = QuoteArgument(connection.DatabaseName);

      //kvuli integrated se pouziva editacni rezim a form s pripojenim
      if (connection.IntegratedSecurity)
      {
        // With integrated security no user name or password is passed, only server and database
        // plus the -e switch.
        startInfo.Arguments = string.Format(
          "-s {0} -e -d {1}",
          server,
          database);
      }
      else
      {
        startInfo.Arguments = string.Format(
          "-s {0} -u {1} -p {2} -d {3}",
          server,
          user,
          pass,
          database);
      }

      // The using block disposes the returned Process object at once and does not wait for the
      // tool to exit.
      using (Process.Start(startInfo))
      {
      }
    }

    /// <summary>
    /// Wraps the value in double quotes and escapes inner quotes with a backslash. Example: a"b
    /// becomes "a\"b" with the outer quotes, and null becomes "".
    /// </summary>
    private static string QuoteArgument(string value)
    {
      return "\"" + (value ?? string.Empty).Replace("\"", "\\\"") + "\"";
    }

    private string GetResourceString(String resourceName)
    {
      // Looks the string up in this assembly's resources by the key that TranslateMenuItems passes
      // in.
      return StaticCachedResourceStringManager.GetResourceString(typeof(MainForm).Assembly, resourceName);
    }

    private void miEditRegistry_Click(object sender, EventArgs e)
    {
      this.OpenRegistryEditor();
    }

    /// <summary>
    /// Paints the background image scaled to the client area.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
      // Takes the SVG palette from the current skin so the splash colours follow it.
      var svgPalette = SvgPaletteHelper.GetSvgPalette(this.LookAndFeel, ObjectState.Normal);

      // Renders the SVG at the full client size on each paint. The base background is not painted
      // first, so the image alone fills the form.
      e.Graphics.DrawImage(
        _background.Render
        (
          this.ClientRectangle.Size,
          svgPalette,
          DefaultBoolean.False,
          DefaultBoolean.Default
        ), ClientRectangle);
    }

    /// <summary>
    /// Opens a new registry editor window on each call and jumps it to the client's settings key.
    /// </summary>
    private void OpenRegistryEditor()
    {
      var registryForm = new RegExplore.MainForm();
      registryForm.Show();
      registryForm.JumpToKey("HKEY_CURRENT_USER\\Software\\Memos\\jalsaRen Outlook Client");
    }

    private void MainForm_KeyDown(object sender, KeyEventArgs e)
    {
      // Ctrl+Shift+R opens the same editor as the hidden Edit Registry item, but only while this
      // form has focus.
      if (e.Control && e.Shift && e.KeyCode == Keys.R)
      {
        this.OpenRegistryEditor();
      }
    }
    #endregion

    /// <summary>
    /// Uvolni vsechny zdroje vyuzivane objekty. This is automatically written by Visual Studio -> don't change.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        //Dispose all objects which implement IDisposable interface.
        if (components != null)
        {
          // The loadTimer and notifyIcon were created with this container, so disposing it also
          // disposes them and removes the tray icon.
          components.Dispose();
        }
      }
      this.hotKeyManager.Dispose();

      base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.cmTray = new System.Windows.Forms.ContextMenu();
      this.miSynchronize = new System.Windows.Forms.MenuItem();
      this.miUpdate = new System.Windows.Forms.MenuItem();
      this.miSeparator1 = new System.Windows.Forms.MenuItem();
      this.miConnectionNotification = new System.Windows.Forms.MenuItem();
      this.miOtherNotifications = new System.Windows.Forms.MenuItem();
      this.miSeparator2 = new System.Windows.Forms.MenuItem();
      this.miDiagnostics = new System.Windows.Forms.MenuItem();
      this.miStartRemoteSupport = new System.Windows.Forms.MenuItem();
      this.miSeparator = new System.Windows.Forms.MenuItem();
      this.miSendLogByEmail = new System.Windows.Forms.MenuItem();
      this.miViewLog = new System.Windows.Forms.MenuItem();
      this.miEditRegistry = new System.Windows.Forms.MenuItem();
      this.miAdministerLocalDatabase = new System.Windows.Forms.MenuItem();
      this.miSeparator3 = new System.Windows.Forms.MenuItem();
      this.miWorkOffline = new System.Windows.Forms.MenuItem();
      this.loadTimer = new System.Windows.Forms.Timer(this.components);
      this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
      this.SuspendLayout();
      // 
      // cmTray
      // 
      this.cmTray.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miSynchronize,
            this.miUpdate,
            this.miSeparator1,
            this.miConnectionNotification,
            this.miOtherNotifications,
            this.miSeparator2,
            this.miDiagnostics,
            this.miSeparator3,
            this.miWorkOffline});
      this.cmTray.Popup += new System.EventHandler(this.cmTray_Popup);
      // 
      // miSynchronize
      // 
      this.miSynchronize.Enabled = false;
      this.miSynchronize.Index = 0;
      this.miSynchronize.Text = "SYNCHRONIZE";
      this.miSynchronize.Click += new System.EventHandler(this.miSynchronize_Click);
      // 
      // miUpdate
      // 
      this.miUpdate.Index = 1;
      this.miUpdate.Text = "UPDATE";
      this.miUpdate.Visible = false;
      this.miUpdate.Click += new System.EventHandler(this.miUpdate_Click);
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
      // miSeparator2
      // 
      this.miSeparator2.Index = 5;
      this.miSeparator2.Text = "-";
      // 
      // miDiagnostics
      // 
      this.miDiagnostics.Index = 6;
      this.miDiagnostics.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miStartRemoteSupport,
            this.miSeparator,
            this.miSendLogByEmail,
            this.miViewLog,
            this.miEditRegistry,
            this.miAdministerLocalDatabase});
      this.miDiagnostics.Text = "DIAGNOSTICS";
      // 
      // miStartRemoteSupport
      // 
      this.miStartRemoteSupport.Index = 0;
      this.miStartRemoteSupport.Text = "START_REMOTE_SUPPORT";
      this.miStartRemoteSupport.Click += new System.EventHandler(this.miStartRemoteSupport_Click);
      // 
      // miSeparator
      // 
      this.miSeparator.Index = 1;
      this.miSeparator.Text = "-";
      // 
      // miSendLogByEmail
      // 
      this.miSendLogByEmail.Index = 2;
      this.miSendLogByEmail.Text = "SEND_LOG_BY_EMAIL";
      this.miSendLogByEmail.Click += new System.EventHandler(this.miSendLogByEmail_Click);
      // 
      // miViewLog
      // 
      this.miViewLog.Index = 3;
      this.miViewLog.Text = "VIEW_LOG";
      this.miViewLog.Click += new System.EventHandler(this.miViewLog_Click);
      // 
      // miEditRegistry
      // 
      this.miEditRegistry.Index = 4;
      this.miEditRegistry.Text = "EDIT_REGISTRY";
      this.miEditRegistry.Click += new System.EventHandler(this.miEditRegistry_Click);
      // 
      // miAdministerLocalDatabase
      // 
      this.miAdministerLocalDatabase.Index = 5;
      this.miAdministerLocalDatabase.Text = "ADMINISTER_LOCAL_DATABASE";
      this.miAdministerLocalDatabase.Click += new System.EventHandler(this.miAdministerLocalDatabase_Click);
      // 
      // miSeparator3
      // 
      this.miSeparator3.Index = 7;
      this.miSeparator3.Text = "-";
      // 
      // miWorkOffline
      // 
      this.miWorkOffline.Enabled = false;
      this.miWorkOffline.Index = 8;
      this.miWorkOffline.Text = "WORK_OFFLINE";
      this.miWorkOffline.Click += new System.EventHandler(this.miWorkOffline_Click);
      // 
      // loadTimer
      // 
      this.loadTimer.Interval = 3000;
      this.loadTimer.Tick += new System.EventHandler(this.loadTimer_Tick);
      // 
      // notifyIcon
      // 
      this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
      this.notifyIcon.Text = "jalsaRen-CRM";
      this.notifyIcon.Visible = true;
      this.notifyIcon.BalloonTipClicked += new System.EventHandler(this.notifyIcon_BalloonTipClicked);
      this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
      // 
      // MainForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(438, 247);
      this.ControlBox = false;
      this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Default;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.IconOptions.ShowIcon = false;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MainForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
      this.Load += new System.EventHandler(this.MainForm_Load);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
      this.ResumeLayout(false);

    }
    #endregion

    #region NotifyIcon

    /// <summary>
    /// Stores the click callback before showing the balloon. A later balloon replaces it, so a
    /// click runs the callback of the newest one.
    /// </summary>
    private void OnShowNotification(
      string notification, NotifyInfoFlags flags, Action onBalloonClickCallBack)
    {
      this.onBalloonClickCallback = onBalloonClickCallBack;
      this.notifyIcon.ShowBalloonTip(
        NOTIFY_ICON_TIMEOUT,
        ApplicationSettings.ApplicationName,
        notification,
        this.GetToolTipIcon(flags));
    }

    private Action onBalloonClickCallback;

    private void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
    {
      // A null callback means clicking the balloon does nothing.
      this.onBalloonClickCallback?.Invoke();
    }

    /// <summary>
    /// Maps each of the four NotifyInfoFlags values to the matching ToolTipIcon; any other value
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    private ToolTipIcon GetToolTipIcon(NotifyInfoFlags flag)
    {
      switch (flag)
      {
        case NotifyInfoFlags.Error:
          return ToolTipIcon.Error;
        case NotifyInfoFlags.Info:
          return ToolTipIcon.Info;
        case NotifyInfoFlags.None:
          return ToolTipIcon.None;
        case NotifyInfoFlags.Warning:
          return ToolTipIcon.Warning;
      }

      throw new ArgumentOutOfRangeException(nameof(flag));
    }
    #endregion
  }
}
