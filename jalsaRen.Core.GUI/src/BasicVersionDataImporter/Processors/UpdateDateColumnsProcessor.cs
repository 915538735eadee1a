/*
 * Moves the DateTime columns of all imported rows forward by a whole-day offset. The offset is the
 * number of days from a fixed reference date, chosen by the default language, to today. This keeps
 * the spacing between dates while bringing them up to the present. Process walks every table, row
 * and column. It stamps ItemCreated with the current time and copies that into ItemChanged. For
 * WorkReports it also fills Month and Year from the shifted FromTime. Shifted dates that land
 * after today are clamped to now, except in columns that IsDateInFutureEnabledField allows to stay
 * in the future.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    public class UpdateDateColumnsProcessor : BaseProcessor
    {
        #region Fields

        /// <summary>
        /// ItemChanged is skipped in the column loop because Process overwrites it from ItemCreated
        /// after the loop.
        /// </summary>
        private readonly string[] ignoredColumnNames = new string[] { "ItemChanged" };
        private readonly CurrencyExchangeRateHelper currencyExchangeRateHelper;
        private readonly int dateDifference;

        #endregion

        #region Constructor

        public UpdateDateColumnsProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables, string defaultLanguage)
            : base(itemStore, databaseTables)
        {
            DateTime expectedDate;
            switch (defaultLanguage)
            {
                case "en":
                    expectedDate = new DateTime(2015, 11, 10);
                    break;
                case "cs":
                    expectedDate = new DateTime(2015, 11, 10);
                    break;
                case "ru":
                    expectedDate = new DateTime(2016, 1, 22);
                    break;
                case "de":
                    expectedDate = new DateTime(2015, 9, 16);
                    break;
                case "sk":
                    expectedDate = new DateTime(2015, 9, 16);
                    break;
                case "no":
                    expectedDate = new DateTime(2016, 3, 10);
                    break;
                default:
                    // Only the six listed language codes are accepted; any other code throws
                    // ArgumentException.
                    throw new ArgumentException($"'{defaultLanguage}' is unsupported default language.", nameof(defaultLanguage));
            }

            // Taking Date drops the time of day, so Days counts whole calendar days. If today is
            // 100 days after the reference date, every stored date moves 100 days later.
            dateDifference = (DateTime.Now.Date - expectedDate).Days;
            currencyExchangeRateHelper = new CurrencyExchangeRateHelper(this.itemStore);
        }

        #endregion

        #region Public methods

        public override void Process()
        {
            foreach (string tableName in databaseTables.Keys)
            {
                foreach (OutlookItem item in databaseTables[tableName].Values)
                {
                    foreach (string columnName in item.ColumnNames)
                    {
                        if (ignoredColumnNames.Contains(columnName))
                            continue;

                        // ItemCreated is not shifted; it gets the current time, including the time
                        // of day.
                        if (columnName == "ItemCreated")
                        {
                            item["ItemCreated"] = DateTime.Now;
                            continue;
                        }

                        // Columns whose declared field type is not DateTime are left untouched.
                        if (item.GetField(columnName).Type != typeof(DateTime))
                            continue;

                        UpdateValue(item, columnName);
                    }

                    // This runs after the column loop, so ItemChanged receives the freshly set
                    // ItemCreated value.
                    item["ItemChanged"] = item["ItemCreated"];

                    if (tableName == "WorkReports")
                    {
                        // FromTime has already been shifted by the loop above, so Month and Year
                        // reflect the new date. Value throws if a work report has no FromTime.
                        DateTime fromTime = item.GetDateTime("FromTime").Value;
                        item["Month"] = fromTime.Month;
                        item["Year"] = fromTime.Year;
                    }
                }
            }
        }

        #endregion

        #region Private methods

        private void UpdateValue(OutlookItem item, string columnName)
        {
            DateTime? value = item.GetDateTime(columnName);
            if (!value.HasValue)
                return;

            // Example: a value 5 days before the reference date, with an offset of 100, becomes 95
            // days after that date. If that is past today and the column may not be in the future,
            // it becomes the current time.
            DateTime newDate = value.Value.AddDays(dateDifference);
            // No items should be created in future unless it's in the field, which is allowed to have future value. For example due date of offer.
            if (newDate.Date > DateTime.Now.Date && !IsDateInFutureEnabledField(item.FolderName, columnName))
                newDate = DateTime.Now;

            item[columnName] = newDate;
        }

        /// <summary>
        /// A column is allowed future values unless it is ItemCreated or one of the price-related
        /// columns the helper lists for the folder.
        /// </summary>
        private bool IsDateInFutureEnabledField(string folderName, string columnName)
        {
            if (columnName == "ItemCreated")
                return false;

            // A null column list from the helper is treated as "not a price column".
            if (currencyExchangeRateHelper.GetPriceColumnNames(folderName, PriceColumnInformationType.AllColumns)?.Contains(columnName) ?? false)
                return false;

            return true;
        }

        #endregion
    }
}
