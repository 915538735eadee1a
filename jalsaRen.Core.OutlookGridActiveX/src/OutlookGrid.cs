/*
 * Hosts a grid as an ActiveX control. A script host sets Folder and ParameterString, then calls
 * DataBind. If the module for Folder is enabled, DataBind creates the grid contract, hosts its
 * view in an ElementHost, loads data and may run an action named in the parameter string. The
 * export and print methods forward to that contract, so they need DataBind to have created it.
 * Static setup sends unhandled exceptions to ErrorForm, and Dispose detaches those handlers.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using jalsaRen.Core.GUI.ActiveX;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Net;
using System.Runtime.InteropServices;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;

namespace jalsaRen.Core.OutlookGridActiveX
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("F01C8028-FFED-437d-825E-03A87D9FEC91")]
	[ProgId("jalsaRen.Core.OutlookGridActiveX.OutlookGrid")]
	public class OutlookGrid : ActiveXControl , IOutlookGrid, IOutlookModuleActions, IObjSafe
	{
		private System.ComponentModel.Container components;
		private IOutlookGridContract jalsaRenOutlookGrid;
        private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
        private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
        private const int S_OK = 0;

        /// <summary>
        /// The static constructor runs once per AppDomain before the first instance, so the
        /// handlers are attached once however many controls are created.
        /// </summary>
        static OutlookGrid()
		{
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Application.ThreadException += Application_ThreadException;
            new DomainSetupHelper().SetUp(true, true);
		}

		public OutlookGrid()
		{
			// Failures are reported instead of thrown, so the constructor still returns an
			// instance to the container.
			try
			{
				InitializeComponent();
			}
			catch(Exception except)
			{
				ErrorForm.DumpException("Unable to initialize OutlookGrid", except);
			}
		}

		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			ErrorForm.DumpException("Unhandled exception", e.Exception);
		}

		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			ErrorForm.DumpException("Unhandled exception", e.ExceptionObject as Exception);
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				// The field is null if DataBind never ran or the module was disabled. In that case
				// both Validate and Dispose are skipped.
				if (jalsaRenOutlookGrid != null)
				{
					jalsaRenOutlookGrid.Validate();
					jalsaRenOutlookGrid.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}

				Application.ThreadException -= Application_ThreadException;
                AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
			}

			base.Dispose( disposing );
		}
        
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Name = "OutlookGrid";
			this.Size = new System.Drawing.Size(640, 336);
			this.ResumeLayout(false);
		}

        public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            return S_OK;
        }

        public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            return S_OK;
        }

		public string Folder
		{
			get;
			set;
		}

		public string ParameterString
		{
			get;
			set;
		}

		public void DataBind()
		{
			try
			{
				var settings = ModulesSettings.Instance;
				// A disabled module returns before the contract exists, so the forwarding methods
				// must not be called afterwards.
				if (!settings.IsEnabled(Folder))
					return;

				CreateAndInitializeOutlookGrid();
			}
			catch(Exception except)
			{
				ErrorForm.DumpException("Unable to bind data", except);
			}
		}

		public void BulkPrint(bool waitOnData = true)
		{
			jalsaRenOutlookGrid.BulkPrint(waitOnData);
		}

		public void XmlExport()
		{
			jalsaRenOutlookGrid.XmlExport();
		}

		public void XlsExport()
		{
			jalsaRenOutlookGrid.XlsExport();
		}

		public void XlsTemplateExport()
		{
			jalsaRenOutlookGrid.XlsTemplateExport();
		}

		private void CreateAndInitializeOutlookGrid()
		{
			jalsaRenOutlookGrid = new OutlookGridContract();

			// The base class builds the view by the name "CreateOutlookGrid". The contract, folder
			// and parameter string are passed with their types listed in the same order.
			ElementHost outlookGridHost = CreateActiveXGridHost("CreateOutlookGrid",
				new object[] { jalsaRenOutlookGrid, Folder, ParameterString },
				new Type[] { typeof(OutlookGridContract), typeof(string), typeof(string) });

			// An "action" entry read from ParameterString, such as "XlsExport", selects a
			// follow-up step.
			ParameterCollection args = new ParameterCollection(ParameterString);
			var action = ((NameValueCollection)args)["action"];

			Controls.Add(outlookGridHost);

			// The action runs only after LoadData, so exports and printing work on loaded rows.
			jalsaRenOutlookGrid.LoadData();

			if (!string.IsNullOrEmpty(action))
				DoActionOnGrid(action);

			jalsaRenOutlookGrid.Focus();
		}

		private void DoActionOnGrid(string actionType)
		{
			// Matching ignores case because the value is lower-cased first. Unknown values match
			// no case and do nothing.
			switch (actionType.ToLower())
			{
				case "xmlexport":
					{
						XmlExport();
						break;
					}
				case "xlsexport":
					{
						XlsExport();
						break;
					}
				case "xlstemplateexport":
					{
						XlsTemplateExport();
						break;
					}
				case "print":
					{
						// The print action uses the default waitOnData of true.
						BulkPrint();
						break;
					}
			}
		}
	}
}
