/*
 * Lets the user edit a query condition in a DevExpress ButtonEdit that fills the control. The
 * condition can be typed directly, or the button opens EnterConditionDialog with the current text
 * and writes back the condition the user confirms. Every change to the inner editor's value is
 * passed on as this control's EditValueChanged event. ReadOnly and Text read and write the inner
 * editor directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// Benutzersteuerung zum Bearbeiten einer Abfragebedingung.
    /// </summary>
    [ToolboxItem(true)]
    public partial class QueryEditorControl : XtraUserControl
    {
        #region public events

        /// <summary>
        /// Raised with the inner ButtonEdit as sender and its original event arguments.
        /// </summary>
        public event EventHandler EditValueChanged;

        #endregion

        #region constructors

        /// <summary>
        /// Standardkonstruktor des Steuerelementes.
        /// </summary>
        public QueryEditorControl()
        {
            InitializeComponent();
        }

        #endregion

        #region public properties

        public bool ReadOnly
        {
            get
            {
                return txtButtonEdit.Properties.ReadOnly;
            }
            set
            {
                txtButtonEdit.Properties.ReadOnly = value;
            }
        }

        public override string Text
        {
            get
            {
                return txtButtonEdit.Text;
            }
            set
            {
                txtButtonEdit.Text = value;
            }
        }

        #endregion

        #region private events

        /// <summary>
        /// Eventhandler für den Klick auf die Schaltfläche.
        /// Öffnet den Dialog zur Eingabe der Bedingung und übernimmt das Ergebnis.
        /// </summary>
        /// <param name="sender">source of the event.</param>
        /// <param name="e">information about the event.</param>
        private void txtButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The dialog starts from the current text, and the using block disposes it only after
            // its Condition has been read.
            using (EnterConditionDialog enterConditionDialog = new EnterConditionDialog(txtButtonEdit.Text))
            {
                // ShowDialog blocks until the dialog closes, so DialogResult holds the user's
                // choice afterwards.
                enterConditionDialog.ShowDialog();

                if (enterConditionDialog.DialogResult == DialogResult.OK)
                {
                    // Setting EditValue raises txtButtonEdit_EditValueChanged, so subscribers also
                    // see changes made through the dialog. On any result other than OK the text
                    // stays as it was.
                    txtButtonEdit.EditValue = enterConditionDialog.Condition;
                }
            }
        }

        private void txtButtonEdit_EditValueChanged(object sender, EventArgs e)
        {
            // The null check skips raising the event when no handler is attached.
            if (EditValueChanged != null)
            {
                EditValueChanged.Invoke(sender, e);
            }
        }

        #endregion
    }
}
