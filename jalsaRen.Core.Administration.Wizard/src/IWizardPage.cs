using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Wizard.Models;

namespace jalsaRen.Core.Administration.Wizard
{
    /// <summary>
    /// Interface for all wizard pages
    /// </summary>
    public interface IWizardPage
    {
        /// <summary>
        /// Provide access to data store containing edited data.
        /// </summary>
        DataStore DataStore { get; set; }

        /// <summary>
        /// Provide access to administration interface.
        /// </summary>
        IAdministrationInterface AdministrationInterface { get; set; }

        /// <summary>
        /// Gets name of actual page. The name is used for logging purposes and in
        /// case of some testing.
        /// </summary>
        String PageName { get; }

        /// <summary>
        /// Gets actual page header text.
        /// </summary>
        String HeaderText { get; }

        /// <summary>
        /// Gets actual page Wizard Title Text.
        /// </summary>
        String WizardTitleText { get; }

        /// <summary>
        /// Gets if wizard page allows user to cancel wizard, or not.
        /// </summary>
        Boolean AllowCancel { get; set; }

        /// <summary>
        /// Executed after actual page is loaded. Used to translate texts.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Load data from data store into designer components.
        /// </summary>
        void Load();

        /// <summary>
        /// Save data from display components to the data store.
        /// </summary>
        void Save();

        /// <summary>
        /// Gets name of next wizard page. If empty or null is returned, 
        /// algorithm is ended.
        /// </summary>
        /// <returns>Next wizard page name;</returns>
        String NextPage();

        /// <summary>
        /// Returns whether the page's input is acceptable.
        /// </summary>
        Boolean Validate();
    }
}
