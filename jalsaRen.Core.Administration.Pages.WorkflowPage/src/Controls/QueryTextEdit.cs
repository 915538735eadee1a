/*
 * A text box that keeps the full query assigned through Text, readable from QueryText, while
 * displaying the one-line form produced by ActionHandler.ConvertQueryIntoOneLine.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI;
using jalsaRen.Core.Workflow;
using System.Windows.Forms;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage.Controls
{
    internal class QueryTextEdit : TextEdit
    {
        private string query;

        public override string Text
        {
            get { return base.Text; }
            set { query = value; base.Text = ActionHandler.ConvertQueryIntoOneLine(value); }
        }

        public string QueryText
        {
            get { return query; }
        }
    }
}
