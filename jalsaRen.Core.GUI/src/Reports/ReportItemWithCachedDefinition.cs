/*
 * Wraps a report item so that its definition text and parsed report data are loaded on first
 * request and then reused. The definition comes from a ReportsManager over the local item store.
 * GetReportData parses that definition, fetching it first if it has not been fetched yet.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Reports;

namespace jalsaRen.Core.GUI.Reports;

public class ReportItemWithCachedDefinition : ReportItem
{
    private readonly ILocalItemStore itemStore;
    private string definition;
    private ReportData reportData;

    public ReportItemWithCachedDefinition(ReportItem reportItem, ILocalItemStore itemStore)
        : base(reportItem.ReportGuid, reportItem.Name, reportItem.FileAs)
    {
        if (itemStore is null)
        {
            throw new ArgumentNullException(nameof(itemStore));
        }

        this.itemStore = itemStore;
    }

    public string GetDefinition()
    {
        // A null definition is not kept, so the next call asks the store again.
        return definition ?? (definition = new ReportsManager(itemStore).GetDefinition(ReportGuid, Name));
    }

    public ReportData GetReportData()
    {
        return reportData ?? (reportData = GetReportDataInternal());
    }

    private ReportData GetReportDataInternal()
    {
        ReportData reportData = ReportData.Load(GetDefinition());
        // Throwing instead of returning null keeps reportData unset, so a later call retries the
        // load.
        if (reportData == null)
        {
            throw new InvalidOperationException(string.Format("Unable to load definition of report with {0} = '{1}'", "ItemID", ReportGuid));
        }

        return reportData;
    }
}
