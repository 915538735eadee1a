/*
 * Exports a company item as XML with root element "Company" in the "Companies" folder, keeping the
 * base item body unchanged; only its Word export file-name setting is its own.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Transformations.Wml
{
    public class CompanyXmlGenerator : BasicXmlGenerator
    {
        private const string ROOT_ELEMENT_NAME = "Company";

        #region Constructors

        public CompanyXmlGenerator(IUserLicenseLocalItemStore itemStore, string transformation, OutlookItem companyItem) 
            : base(itemStore, transformation, 
                ROOT_ELEMENT_NAME, 
                companyItem, 
                "Companies")
        {
        }

        #endregion

        #region C'tor overrides

        /// <summary>
        /// Read from the global settings on each call.
        /// </summary>
        protected override string GetExportToWordFileNameSetting()
        {
            return GlobalSettingsManager.CompaniesExportToWordFileName;
        }

        #endregion
    }
}
