/*
 * Supplies default behaviour for welcome screen pages through the IWelcomeScreenPage members,
 * which derived pages override. At run time each page starts hidden, and the interface's Visible
 * maps directly onto the control's own Visible, so the host shows a page by setting that flag.
 */
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Interfaces;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    public partial class WelcomeScreenPageBase : XtraUserControl, IWelcomeScreenPage
    {
        public WelcomeScreenPageBase()
        {
            InitializeComponent();

            if (this.DesignMode)
            {
                return;
            }

            // Pages start hidden so only the one the host makes visible appears; in the designer
            // they stay visible.
            Visible = false;
        }

        #region IWelcomeScreenPage

        bool IWelcomeScreenPage.Visible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }

        public virtual bool ApplyHeaderTextToWindowTitle => false;

        public virtual bool IsHeaderVisible => true;

        public virtual bool IsFooterVisible => true;

        public virtual string HeaderTranslationKey
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public virtual string HeaderDescriptionTranslationKey
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The defaults are a fixed border and a 0x0 minimum size, which sets no minimum of its
        /// own.
        /// </summary>
        public virtual FormBorderStyle ParentFormBorder => FormBorderStyle.FixedSingle;

        public virtual Size ParentFormMinimumSize => new Size(0, 0);

        public virtual void OnLanguageChanged() { }

        public virtual void OnPageVisibleChanged(bool visible, bool nextButtonClicked) { }

        /// <summary>
        /// ValidatePage and AddParameters throw unless overridden, so a page must override each one
        /// its host calls.
        /// </summary>
        public virtual bool ValidatePage()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds parameters for the page.
        /// </summary>
        /// <param name="parameters"></param>
        public virtual void AddParameters(Hashtable parameters)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
