/*
 * Abstract base for the wizard's pages, a UserControl that exposes the hooks Initialize, Load,
 * Save, Validate and NextPage to its host. Pages share state through the DataStore property, and
 * CurrentAction reads the action from it. The defaults do nothing, return null, or mark the page
 * initialized. A subclass therefore overrides only what it needs, and it must write Validate and
 * HelpUrl.
 */
using System.ComponentModel;
using System.Windows.Forms;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Wizard.Models;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Xml.Actions;

namespace jalsaRen.Core.Administration.Wizard
{
    [TypeDescriptionProvider(typeof(AbstractControlDescriptionProvider<WizardPage, UserControl>))]
    public abstract class WizardPage : UserControl, IWizardPage
    {
        private Container components;

        public abstract string HelpUrl { get; }

        /// <summary>
        /// Throws instead of returning null when the page's parent form is missing or is not a
        /// WizardForm.
        /// </summary>
        public WizardForm WizardForm => ParentForm as WizardForm ?? throw new System.InvalidOperationException("Parent should be WizardForm");
        public DataStore DataStore { get; set; }
        public IAdministrationInterface AdministrationInterface { get; set; }
        public jalsaRenWSManagementStore Connection { get; set; }

        /// <summary>
        /// Requires DataStore to be set first; with no store this throws.
        /// </summary>
        public Action CurrentAction => DataStore.Action;

        public virtual string PageName
        {
            get { return null; }
        }

        public virtual string HeaderText
        {
            get { return null; }
        }

        public virtual string WizardTitleText
        {
            get { return null; }
        }
        public bool AllowCancel { get; set; }


        public WizardPage()
        {
            AllowCancel = true;
            InitializeComponent();
        }

        public abstract bool Validate();
        public virtual bool ValidationHasOwnErrorMessage => false;

        public bool IsInitialized { get; protected set; }

        public virtual void Initialize()
        {
            // Overrides that skip the base call leave IsInitialized false unless they set it
            // themselves.
            IsInitialized = true;
        }

        public virtual void Load()
        {
            //Noop
        }

        public virtual void Save()
        {
            //Noop
        }

        public virtual string NextPage()
        {
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
