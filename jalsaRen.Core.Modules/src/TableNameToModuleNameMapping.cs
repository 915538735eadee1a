using System.Collections.Generic;

namespace jalsaRen.Core.Modules
{
	/// <summary>
	/// Maping: Table name -> Module name. Module name is capitalized, e.g. "Contacts" => "EFContact".
	/// </summary>
	public static class TableNameToModuleNameMapping
	{
        /// <summary>
        /// Single-toned collection, Key: Table name, Value: Module name.
        /// </summary>
        public static readonly Dictionary<string /*tableName*/, string /*moduleName*/> COLLECTION =
            new Dictionary<string, string>
            {
                { "Bonuses", "JalriVan" },
                { "Calendar", "EFCalendar" },
                { "Carts", "ZalteVel" },
                { "Children", "EFChild" },
                { "Companies", "EFCompany" },
                { "Contacts", "EFContact" },
                { "CurrencyExchangeRates", "EFCurrencyExchangeRate" },
                { "Documents", "EFDocument" },
                { "Emails", "EFEmail" },
                { "Goals", "EFGoals" },
                { "Goods", "EFGoods" },
                { "GoodsInCart", "EFGoodsInCart" },
                { "GoodsInSet", "EFGoodsInSet" },
                { "Groups", "EFGroup" },
                { "IndividualDiscounts", "SoldaTia" },
                { "Journal", "EFJournal" },
                { "Knowledge", "EFKnowledge" },
                { "Leads", "EFLead" },
                { "Marketing", "EFMarketing" },
                { "MarketingList", "VelreTra" },
                { "Prices", "EFPrices" },
                { "Projects", "ObmeRex" },
                { "ProjectAssignments", "ObmeRexAssignment" },
                { "RecurrencePatterns", "EFRecurrencePatterns" },
                { "RevisionsHistory", "EFRevisionsHistory" },
                { "Salaries", "EFSalary" },
                { "SalePrices", "EFSalePrice" },
                { "Tasks", "EFTask" },
                { "TeamRoles", "EFTeam" },
                { "Training", "ObvaDor" },
                { "Users", "DorveZa" },
                { "Vacation", "EFVacation" },
                { "WorkReports", "EFWorkReport" },
                { "WorkCommitments", "EFWorkCommitment" },
            };
	}
}
