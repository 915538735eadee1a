/*
 * Looks up the Projects module's import field definitions by internal name and caches each one
 * after its first successful lookup. It covers project name, HID, customer, contact person,
 * superior project, team, supervisor and four calculated columns. A lookup that returns null is
 * not cached and runs again on the next call. The calculated columns are gathered into one array,
 * and missing ones are left out.
 */
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using System.Collections.Generic;
using Interfaces = jalsaRen.Core.DataImporter.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportServices
{
    public class ProjectsFieldsProvider: ImportFieldsProvider, Interfaces.IHIDFieldsProvider, Interfaces.IContactPersonFieldsProvider
    {
        private IImportFieldDefinition projectNameColumnDefinition;
        private IImportFieldDefinition idColumnDefinition;
        private IImportFieldDefinition customerColumnDefinition;
        private IImportFieldDefinition contactPersonColumnDefinition;
        private IImportFieldDefinition superiorProjectColumnDefinition;
        private IImportFieldDefinition teamColumnDefinition;
        private IImportFieldDefinition supervisorColumnDefinition;

        /// <summary>
        /// Caches for the calculated columns; only GetCalculatedColumnsDefinitions fills them.
        /// </summary>
        private IImportFieldDefinition estimatedProfitColumnDefinition;
        private IImportFieldDefinition estimatedMarginColumnDefinition;
        private IImportFieldDefinition profitColumnDefinition;
        private IImportFieldDefinition marginColumnDefinition;

        public ProjectsFieldsProvider(IUserLicenseLocalItemStore itemStore)
            : base(itemStore, "Projects")
        {
        }

        public IImportFieldDefinition GetProjectNameField()
        {
            // Internal names are matched ordinally and case-sensitively.
            return projectNameColumnDefinition ?? (projectNameColumnDefinition = GetImportField(x => x.InternalName.Equals("ProjectName")));
        }

        public IImportFieldDefinition GetHidField()
        {
            return idColumnDefinition ?? (idColumnDefinition = GetImportField(x => x.InternalName.Equals("HID")));
        }

        public IImportFieldDefinition GetCustomerField()
        {
            return customerColumnDefinition ?? (customerColumnDefinition = GetImportField(x => x.InternalName.Equals("Customer")));
        }

        public IImportFieldDefinition GetContactPersonField()
        {
            return contactPersonColumnDefinition ?? (contactPersonColumnDefinition = GetImportField(x => x.InternalName.Equals("ContactPerson")));
        }

        public IImportFieldDefinition GetSuperiorProjectField()
        {
            return superiorProjectColumnDefinition ?? (superiorProjectColumnDefinition = GetImportField(x => x.InternalName.Equals("SuperiorProject")));
        }

        public IImportFieldDefinition GetTeamField()
        {
            // The team field is looked up under the internal name "Users", not "Team".
            return teamColumnDefinition ?? (teamColumnDefinition = GetImportField(x => x.InternalName.Equals("Users")));
        }

        public IImportFieldDefinition GetSupervisorField()
        {
            return supervisorColumnDefinition ?? (supervisorColumnDefinition = GetImportField(x => x.InternalName.Equals("Supervisor")));
        }

        /// <summary>
        /// Builds a new array on each call, in the fixed order EstimatedMargin, EstimatedProfit,
        /// Margin, Profit; e.g. when only Margin and Profit exist the array holds those two, and
        /// when none exist it is empty.
        /// </summary>
        public IImportFieldDefinition[] GetCalculatedColumnsDefinitions()
        {
            var result = new List<IImportFieldDefinition>();

            // The assignment inside the test fills the cache, so the field read by Add is the
            // definition just found.
            if ((estimatedMarginColumnDefinition ?? (estimatedMarginColumnDefinition = GetImportField(x => x.InternalName.Equals("EstimatedMargin")))) != null)
            {
                result.Add(estimatedMarginColumnDefinition);
            }

            if ((estimatedProfitColumnDefinition ?? (estimatedProfitColumnDefinition = GetImportField(x => x.InternalName.Equals("EstimatedProfit")))) != null)
            {
                result.Add(estimatedProfitColumnDefinition);
            }

            if ((marginColumnDefinition ?? (marginColumnDefinition = GetImportField(x => x.InternalName.Equals("Margin")))) != null)
            {
                result.Add(marginColumnDefinition);
            }

            if ((profitColumnDefinition ?? (profitColumnDefinition = GetImportField(x => x.InternalName.Equals("Profit")))) != null)
            {
                result.Add(profitColumnDefinition);
            }

            return result.ToArray();
        }        
    }
}
