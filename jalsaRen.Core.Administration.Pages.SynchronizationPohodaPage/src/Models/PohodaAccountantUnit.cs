/*
 * Reads one accounting unit from a DataRow into read-only strings: database name, company
 * identification number, company name and year. ToString joins them into one display line, and a
 * null row is rejected before any column is read.
 */
using System;
using System.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Models
{
    internal class PohodaAccountantUnit
    {
        public PohodaAccountantUnit(DataRow accountingUnitDataRow)
        {
            if (accountingUnitDataRow == null)
            {
                throw new ArgumentNullException(nameof(accountingUnitDataRow));
            }

            DatabaseName = accountingUnitDataRow.GetString("DatabaseName");
            CompanyIdentificationNumber = accountingUnitDataRow.GetString("AccountingUnitIdentity.Address.Ico");
            CompanyName = accountingUnitDataRow.GetString("AccountingUnitIdentity.Address.Company");
            // Only the year part of the date is kept, as text. If GetDateTime yields the
            // DateTime.MinValue default, the result is "1".
            Year = accountingUnitDataRow.GetDateTime("Year", DateTime.MinValue).Value.Year.ToString();
        }

        public string DatabaseName { get; private set; }

        public string CompanyIdentificationNumber { get; private set; }

        public string CompanyName { get; private set; }

        public string Year { get; private set; }

        public override string ToString() => $"{CompanyName}, {Year} | {DatabaseName}";
    }
}
