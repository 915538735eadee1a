/*
 * Exports stock items of types 1, 2, 3, 5 and 6 that have a non-empty IDS. The SQL adds a
 * slash-joined storage path, a goods-set flag, a sale price in the default currency and a list of
 * internet categories. After loading, two columns are filled with zero where null, then the base
 * post-processing runs.
 */
using System;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    public class StockExportProcessor : ExportProcessorBase
    {
        /// <summary>
        /// Struktura appends only the branch levels that exist, because '/' + NULL is NULL and
        /// ISNULL turns it into ''. For example, warehouse HL with branches A and B gives "HL/A/B".
        /// The categories subquery joins the IDS values with "; ", and STUFF removes the leading
        /// two characters. Both SELECTs carry structure markers, so a structure request limits each
        /// to one row.
        /// </summary>
        private const string QUERY = @"DECLARE @DefaultCurrencyCode NVARCHAR(10)
	SET @DefaultCurrencyCode = (SELECT CASE WHEN UPPER(LC) = 'CZ' THEN 'CZK' ELSE 'EUR' END FROM [Verze])

;WITH InternetCategories
AS
(
	SELECT SkRefKat.RefAg, SkKat.*
	FROM [SkRefKat]
		INNER JOIN [SkKat] ON SkKat.ID = SkRefKat.RefKat
)
SELECT /*StructureOnly TOP 1 StructureOnly*/
	SKz.*,
	sSklad.IDS + 
	ISNULL('/' + SkSt.Vetev1, '') + ISNULL('/' + SkSt.Vetev2, '') + ISNULL('/' + SkSt.Vetev3, '') + 
	ISNULL('/' + SkSt.Vetev4, '') + ISNULL('/' + SkSt.Vetev5, '') + ISNULL('/' + SkSt.Vetev6, '') + 
	ISNULL('/' + SkSt.Vetev7, '') AS Struktura,
	CAST(CASE WHEN SKz.RelSkTyp IN (5, 6) THEN 1 ELSE 0 END AS BIT) AS SouborZbozi,
    CASE WHEN CMKodPC = @DefaultCurrencyCode THEN ProdejKc ELSE ProdejCM END AS ProdejniCena,
    Categories.InternetoveKategorie
FROM
	[SKz]
	INNER JOIN [SkSt] ON SKz.RefStruct = SkSt.ID 
	INNER JOIN [sSklad] ON SkSt.RefSklad = sSklad.ID
	LEFT OUTER JOIN 
	(
		SELECT /*StructureOnly TOP 1 StructureOnly*/
		    InternetCategories.RefAg,
		    STUFF(
			    (
				    SELECT '; ' + InnerTable.IDS
				    FROM InternetCategories InnerTable
				    WHERE InternetCategories.RefAg = InnerTable.RefAg
				    ORDER BY InnerTable.ID
				    FOR XML PATH(''), TYPE
			    ).value('.', 'VARCHAR(MAX)'), 1, 2, ''
		    ) AS InternetoveKategorie
		FROM InternetCategories
		GROUP BY InternetCategories.RefAg
	) Categories ON SKz.ID = Categories.RefAg
WHERE SKz.[IDS] IS NOT NULL AND SKz.[IDS] <> ''
    AND SKz.RelSkTyp IN (1, 2, 3, 5, 6)
";

        public StockExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
        {
        }

        protected override string SqlQuery => QUERY;

        protected override string PohodaBaseTableName => "SKz";

        protected override void ProcessDataAfterLoad(DataTable dataTable)
		{
			// non nullable fields in Parameter
			foreach (DataRow row in dataTable.Rows)
			{
				// A null StavZ becomes 0.0 through the GetDouble default, and a null RelDPHp
				// becomes 0.
				row["StavZ"] = row.GetDouble("StavZ", 0D);
				if (row["RelDPHp"] == DBNull.Value)
					row["RelDPHp"] = 0;
			}

			base.ProcessDataAfterLoad(dataTable);
		}
    }
}
