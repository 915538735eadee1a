/*
 * Defines the shared contract for pages hosted in the import dialog. Each page supplies its button
 * descriptors, header text and title, and reports a one-way initialization through an event. It
 * reaches its hosting dialog through the parent form and can apply one font across DevExpress
 * appearances.
 */
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.DataImport.Interfaces;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.DataImport.Pages
{
    public abstract class DataImportDialogPageBase : XtraUserControl, IDataImportDialogPage
    {
        public abstract ImportDialogButtonDescriptor ProcessButton { get; }
        public abstract ImportDialogButtonDescriptor CancelButton { get; }
        public abstract string HeaderText { get; }

        public abstract string GetTitle();

        private bool isInitialized;
        public event EventHandler InitializationCompleted;

        public virtual bool IsInitialized
        {
            get => isInitialized;
            // Only true is accepted and false throws. Every true assignment raises
            // InitializationCompleted, including a repeated one.
            protected set
            {
                if (value == false) throw new InvalidOperationException($"'{value}' is not valid value");

                isInitialized = true;
                InitializationCompleted?.Invoke(this, System.EventArgs.Empty);
            }
        }
        public virtual ImportDialogButtonDescriptor BackButton { get; }
        public virtual ImportDialogButtonDescriptor SpecialButton { get; }

        public virtual Color PageInfoTextColor => Color.Empty;

        /// <summary>
        /// Throws whenever the page is not sitting on a DataImportDialog form, for example before
        /// it has been added to one.
        /// </summary>
        protected DataImportDialog DataImportDialog => ParentForm as DataImportDialog
            ?? throw new InvalidOperationException($"{nameof(DataImportDialog)} is expected as page ParentForm");

        protected void SetAppearancesFont(BaseAppearanceCollection baseAppearance, Font newFont)
        {
            foreach (AppearanceObject appearance in baseAppearance)
                SetAppearanceFont(appearance, newFont);
        }

        /// <summary>
        /// Setting UseFont is what makes the assigned font take effect over the inherited
        /// appearance.
        /// </summary>
        protected void SetAppearanceFont(AppearanceObject appearance, Font newFont)
        {
            appearance.Font = newFont;
            appearance.Options.UseFont = true;
        }
    }
}
