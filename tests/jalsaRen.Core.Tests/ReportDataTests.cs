/*
 * Loads a minimal report definition through ReportData.Load. It checks that the data set's query
 * type, its query parameter, its field mapping and the Hidden flag of a report parameter are read.
 */
using System.Data;
using System.Linq;
using jalsaRen.Core.Xml.Reports;
using Xunit;

namespace jalsaRen.Core.Tests
{
    public class ReportDataTests
    {
        [Fact]
        public void DefinitionIsReadInTheNamespaceOfItsSchemaVersion()
        {
            // Every element sits in the report definition default namespace declared on the root,
            // so the reader must look for names in that namespace.
            const string rdl =
                "<Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition\">" +
                "<DataSets><DataSet Name=\"Items\"><Query><CommandType>StoredProcedure</CommandType><CommandText>GetItems</CommandText>" +
                "<QueryParameters><QueryParameter Name=\"@From\"><Value>=Parameters!From.Value</Value></QueryParameter></QueryParameters></Query>" +
                "<Fields><Field Name=\"Name\"><DataField>FileAs</DataField></Field></Fields></DataSet></DataSets>" +
                "<ReportParameters><ReportParameter Name=\"From\"><DataType>DateTime</DataType><Hidden>true</Hidden></ReportParameter></ReportParameters>" +
                "</Report>";

            var report = ReportData.Load(rdl);

            var dataSet = report.DataSets.Single();
            // The text StoredProcedure must end up as System.Data.CommandType.StoredProcedure.
            Assert.Equal(CommandType.StoredProcedure, dataSet.Query.CommandType);
            // The query parameter keeps its @ prefix. Its Value is an expression naming the report
            // parameter From.
            Assert.Equal("@From", dataSet.Query.QueryParameters.Single().Name);
            // The field's name is Name, but the value checked is the source column FileAs from
            // DataField.
            Assert.Equal("FileAs", dataSet.Fields.Single().DataField);
            // The text true in Hidden must become a boolean true.
            Assert.True(report.ReportParameters.Single().Hidden);
        }
    }
}
