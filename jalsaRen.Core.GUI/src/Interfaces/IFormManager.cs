using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Defines the interface for form manager
    /// </summary>
    public interface IFormManager : IModuleManager
    {
        #region Methods

        /// <summary>
        /// Creates new form
        /// </summary>
        /// <param name="folderName">Folder name.</param>
        /// <param name="isPrintOnly">True if the form is print only.</param>
        /// <param name="itemGuid">Guid for I.E. open project in new window</param>
        /// <param name="parameters">Pass additional parameters to new instance</param>
        /// <returns>Returnes created form</returns>
        IDataItemDetailForm NewDefaultFormByParent(string folderName, bool isPrintOnly, IWin32Window parentWindow = null, System.Collections.Hashtable parameters = null, Guid? itemGuid = null);

        /// <summary>
        /// Closes every form this manager opened.
        /// </summary>
        void CloseAll();

        /// <summary>
        /// Resolves the module assembly that provides forms for the folder.
        /// </summary>
        FormAssembly GetAssembly(string folderName);

        /// <summary>
        /// Returns assembly by module name of the data grid
        /// </summary>
        /// <param name="moduleName">Data grid's module name returned by </param>
        /// <returns>Return module of requesting module</returns>
        FormAssembly GetAssemblyByModuleName(string moduleName);

        /// <summary>
        /// With show=false the form is created but not displayed, for example for printing.
        /// </summary>
        IDataItemDetailForm OpenRecord(Guid itemGuid, string folderName, bool show = true);

        /// <summary>
        /// Gets opened form by item guid.
        /// </summary>
        /// <param name="itemGuid"></param>
        /// <returns></returns>
        IDataItemDetailForm GetOpenedFormByItemGuid(Guid itemGuid);

        /// <summary>
        /// The records may belong to different folders, because each ItemIdentificator carries its
        /// own identity.
        /// </summary>
        void PrintRecords(IWin32Window parentWindow, IList<ItemIdentificator> records);
        #endregion

        #region Properties

        /// <summary>
        /// These are shared by all forms that this manager opens.
        /// </summary>
        IUserLicenseLocalItemStore ItemStore { get; }
        PermissionsManager PermissionsManager { get; }
        GlobalSettingsManager GlobalSettingsManager { get; }

        #endregion

        /// <summary>
        /// Returns whether the style was applied.
        /// </summary>
        bool SetApplicationVisualStyle(jalsaRen.Core.Enums.ApplicationVisualStyle applicationVisualStyle);

        /// <summary>
        /// Processes bulk action (a lot of sqls) in a background thread showing progress.
        /// Doesn't use nested threads.
        /// </summary>
        /// <param name="progressText">Text of the progress dialog. Can contain arguments.</param>
        /// <param name="action">Bulk action to do.</param>
        /// <param name="workCompleted">The action to do after work is done e.g. close dialog.</param>
        /// <param name="reportsProgress">Does the bulk action report progress? By default yes but its not forced.</param>
        /// <param name="supportsCancellation">Does the action support cancellation? Its not forced.</param>
        /// <param name="raiseExceptionOnCallingThread">If an exception is thrown, should it be raise on calling thread - it will stuck the application.</param>
        void RunBackgroundActionWithProgressDialog(IWin32Window parentWindow, string progressText,
            BackgroundWorkerProgressDialog.ProgressDoWorkAction action, Action<RunWorkerCompletedEventArgs> workCompleted = null,
            bool reportsProgress = true, bool supportsCancellation = false, bool raiseExceptionOnCallingThread = false);


    }
}
