using DevExpress.XtraEditors;

namespace AdministrationPage
{
    /// <summary>
    /// Provides simple text box perforfming data binding
    /// </summary>
    public class FieldTextBox : TextEdit
    {
        private string _ColumnName;

        /// <summary>
        /// ColumnName is only stored here, and no code in this class reads it.
        /// </summary>
        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }
    }
}
