/*
 * Exposes a FolderGridBase through a MarshalByRefObject that implements IOutlookGridContract, so
 * the grid can be called across application domain boundaries. Each method passes straight through
 * to Grid, so Grid must be assigned before any call or a NullReferenceException follows.
 */
using DevExpress.XtraPrinting;
using jalsaRen.Core.GUI.Grid;
using System;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.GUI.ActiveX
{
	// ReSharper disable UnusedMember.Global
	public class OutlookGridContract : MarshalByRefObject, IOutlookGridContract
	{
		public FolderGridBase Grid { get; set; }

		public void BulkPrint(bool waitOnData = true)
		{
			Grid.BulkPrint(waitOnData);
		}

		public void Dispose()
		{
			Grid.Dispose();
		}

		public void Focus()
		{
			Grid.Focus();
		}

		public void LoadData()
		{
			Grid.LoadData();
		}

		public void LoadDataAsync()
		{
			Grid.LoadDataAsync();
		}

		public void Validate()
		{
			Grid.Validate();
		}

		public void XlsExport()
		{
			Grid.XlsExport();
		}

		public void XlsTemplateExport()
		{
			Grid.XlsTemplateExport();
		}

		public void XmlExport()
		{
			Grid.XmlExport();
		}
	}
	// ReSharper restore UnusedMember.Global
}
