/*
 * Insert-symbol dialog built on the DevExpress SymbolForm that hides the font selector and its
 * label after the base form is constructed.
 */
using DevExpress.Office.Forms;
using DevExpress.XtraRichEdit.Forms;

namespace jalsaRen.Core.GUI.Forms
{
    /// <summary>
    /// Formulář pro výběr znaků ASCII
    /// </summary>
    public class EWSymbolForm : SymbolForm
    {
        public EWSymbolForm(InsertSymbolViewModel viewModel) : base(viewModel)
        {
            edtFont.Visible = false;
            lblFont.Visible = false;
        }
    }
}
