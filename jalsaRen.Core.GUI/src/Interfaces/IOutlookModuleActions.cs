namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Provides access to actions which can be performed on outlook modules.
    /// </summary>
    public interface IOutlookModuleActions
    {
        #region Methods

        /// <summary>
        /// Together with the export members, these are the module-level actions that the grid menu
        /// triggers.
        /// </summary>
        void BulkPrint(bool waitOnData = true);

        /// <summary>
        /// Export to XML.
        /// </summary>
        void XmlExport();

        /// <summary>
        /// Export to an Excel workbook.
        /// </summary>
        void XlsExport();

        /// <summary>
        /// Exports an empty Excel template that is used for import.
        /// </summary>
        void XlsTemplateExport();

        #endregion
    }
}
