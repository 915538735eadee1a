/*
 * Hosts a local report in a ReportViewer, with a collapsible bar of parameter editors above it,
 * and fills the report's data sources by running its dataset queries through the item store.
 * OpenReport resets all state, loads the report definition and starts the load worker. That worker
 * runs LoadData, which loads parameterless datasets, fills parameter defaults and restored values,
 * and loads datasets whose parameters are now entered. Its completion builds the editor controls
 * and calls ShowReport. Each edit then flows through Parameter_EditValueChanged and
 * ParameterChanged to the reload worker, and changes made during a running reload are queued in
 * waitingReloads. Both workers and the UI thread share the parameters, waitingDatasets and
 * dynamicParameters collections, and Initialize must supply the item store before any report is
 * opened, because every query runs through it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraWaitForm;
using Microsoft.Reporting.WinForms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Enums;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.ProfessionalColorTables;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Reports.ParameterControls;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Threading;
using jalsaRen.Core.Xml.Reports;
using BackgroundWorker = jalsaRen.Core.Threading.BackgroundWorker;
using DataSet = jalsaRen.Core.Xml.Reports.DataSet;
using Report = Microsoft.Reporting.WinForms.Report;
using ReportParameter = Microsoft.Reporting.WinForms.ReportParameter;

namespace jalsaRen.Core.GUI.Reports
{
	public partial class jalsaRenReportViewer : UserControl
	{
		/// <summary>
		/// Extra height in unscaled pixels added under the layout's minimum height;
		/// UpdateGroupClientHeight multiplies it by the DPI scale, so at a factor of 1.5 the group
		/// gets 12 extra pixels.
		/// </summary>
		private const int ADDITIONAL_PARAMETERS_GROUP_SPACE = 8;

		/// <summary>
		/// Runs TryToFillDataSets for one changed parameter name off the UI thread; while it is
		/// busy, further changes wait in waitingReloads instead of starting a second run.
		/// </summary>
		private BackgroundWorker reloadBackgroundWorker;

		/// <summary>
		/// Runs LoadData after OpenReport; when a new report is opened while it is busy, it is
		/// aborted and replaced by a fresh instance rather than reused.
		/// </summary>
		private BackgroundWorker loadBackgroundWorker;

		/// <summary>
		/// Combo editors whose valid-values dataset was not loaded when the editor was built, keyed
		/// by dataset name; OnDataSetUpdated hands them the table once LoadWaitingDataSet has
		/// fetched it.
		/// </summary>
		private Dictionary<string, IComboParameterControl> dynamicParameters = new Dictionary<string, IComboParameterControl>();

		/// <summary>
		/// Working value, label and flags for every report parameter, hidden ones included, keyed
		/// by name; queries, the summary parameter and ReportViewer parameters are all built from
		/// it.
		/// </summary>
		private Dictionary<string, jalsaRenReportParameter> parameters = new Dictionary<string, jalsaRenReportParameter>();

		/// <summary>
		/// Names of datasets whose queries take parameters and are not yet in
		/// LocalReport.DataSources; ShowReport does nothing while this list is non-empty.
		/// </summary>
		private List<string> waitingDatasets = new List<string>();

		/// <summary>
		/// Parameter names changed while the reload worker was busy, each name at most once,
		/// handled in arrival order by the reload completion handler.
		/// </summary>
		private Queue<string> waitingReloads = new Queue<string>();

		/// <summary>
		/// Item whose fields can supply defaults written as Folder_Field; a later OpenReport
		/// without an item keeps the previous one.
		/// </summary>
		private OutlookItem item;

		private IUserLicenseLocalItemStore itemStore;

		/// <summary>
		/// When true, each parameter change is written to the registry and the stored values are
		/// read back on every load.
		/// </summary>
		private bool rememberLastParameters;

		/// <summary>
		/// Shared by all viewers, so the sandbox adjustment succeeds at most once per process.
		/// </summary>
		private static bool _sandboxDomainUpdated;

		private IContainer components;

		private DevExpress.XtraEditors.PanelControl panReports;

		private Microsoft.Reporting.WinForms.ReportViewer rvReports;

		private jalsaRen.Core.GUI.Bars.NavBarControl nbcParameters;

		private NavBarGroup nbgParameters;

		private NavBarGroupControlContainer nbgParametersContainer;

		private jalsaRenLayoutControl lacParameters;

		private DevExpress.XtraLayout.LayoutControlGroup lagParameters;

		private jalsaRen.Core.GUI.Common.Lang.LangProgressPanel progressPanel;

		static jalsaRenReportViewer()
		{
			// Loads the SQL Server types native assemblies from the folder that holds this
			// assembly, with CodeBase turned into a local path, before any viewer instance exists.
			SqlServerTypes.Utilities.LoadNativeAssemblies(Path.GetDirectoryName(new Uri(typeof(jalsaRenReportViewer).Assembly.CodeBase).LocalPath));
		}

		public jalsaRenReportViewer()
		{
			InitializeComponent();
			// Must follow InitializeComponent, as must SetTheme, which searches rvReports for its
			// tool strip and throws if the strip is not found.
			FixSandboxDomainApplicationBase();
			InitializeWorkers();
			SetTheme();
		}

		/// <summary>
		/// It is a dirty hack to prevent ReportViewer from using the application base path when the application runs outside the install path.
		/// </summary>
		private void FixSandboxDomainApplicationBase()
		{
			// Nothing to do when the adjustment was already made or when the current domain's base
			// directory already lies under the install path.
			if (_sandboxDomainUpdated || AppDomain.CurrentDomain.BaseDirectory.StartsWith(ApplicationSettings.InstallPath))
			{
				return;
			}
			
			// Reads a private static field of the report runtime's setup handler by reflection;
			// when the type or field cannot be found, only a warning is logged and the viewer
			// keeps working unchanged.
			if (!ReflectionHelper.GetNonPublicFieldValue(typeof(Microsoft.ReportingServices.DataProcessing.CommandType).Assembly.GetType("Microsoft.Reporting.ReportRuntimeSetupHandler"),
				"m_appDomainPool", out object m_appDomainPool) || m_appDomainPool == null)
			{
				Logger.LogWarning("Unable to find m_appDomainPool");
				return;
			}
			// The pool object holds the AppDomainSetup used to create the report sandbox domains.
			if (!ReflectionHelper.GetNonPublicFieldValue(m_appDomainPool, m_appDomainPool.GetType(),
				"m_setupInfo", out AppDomainSetup m_setupInfo))
			{
				Logger.LogWarning("Unable to find m_setupInfo");
				return;
			}
			// Points sandbox domains at the install folder; the flag is set only after this
			// succeeds, so a failed attempt is tried again by the next viewer.
			m_setupInfo.ApplicationBase = ApplicationSettings.InstallPath;
			_sandboxDomainUpdated = true;
		}

		/// <summary>
		/// Wrapper around the opened report that caches its definition; replaced on every
		/// OpenReport.
		/// </summary>
		public ReportItemWithCachedDefinition ReportItem { get; private set; }

		/// <summary>
		/// Set only at the end of the load completion handler; ParameterChanged ignores edits until
		/// then, so values set while editors are built never start a reload.
		/// </summary>
		public bool IsReportLoaded { get; private set; }
		
		/// <summary>
		/// Only ever set to true, by rvReports_RenderingComplete.
		/// </summary>
		public bool IsReportRendered { get; private set; }

		/// <summary>
		/// The order matters: parameterless datasets must be loaded before defaults, so defaults
		/// taken from a dataset can read it; stored values overlay those defaults; only then can
		/// waiting datasets whose parameters are entered be queried; hidden values come last
		/// because they read those tables.
		/// </summary>
		public void LoadData(bool loadParametersFromRegistry)
		{
			AddDataSetsWithoutParameters();

			if (ReportItem.GetReportData().ReportParameters != null)
			{
				FillDefaultParametersValues();

				if (rememberLastParameters || loadParametersFromRegistry)
				{
					LoadParameterFromRegistry();
				}

				AddDataSetsWithDefaultParameters();

				FillHiddenParametersValues();
			}
		}

		private void loadBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// The argument is the loadParametersFromRegistry flag that OpenReport passes to
			// RunWorkerAsync.
			LoadData(Convert.ToBoolean(e.Argument));
		}
		
		private void loadBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// A failure caused by Abort is logged as a warning and dropped; any other load error
			// is logged and rethrown on the UI thread wrapped in InvalidOperationException.
			if ((e.Error != null))
			{
				bool isAborted = (sender as PlainBackgroundWorker).IsAborted;
				Logger.LogEntry("Unable to load report", e.Error, isAborted ? LogEntryType.leWarning : LogEntryType.leError);
				if (isAborted)
				{
					return;
				}
				throw new InvalidOperationException("Unable to load report", e.Error);
			}
			if (e.Cancelled)
			{
				progressPanel.Visible = false;
				return;
			}
			// Set when at least one visible editor was created; otherwise the group is collapsed
			// and the bar shrinks to its header height.
			bool any = false;
			if ((ReportItem.GetReportData().ReportParameters != null))
			{
				any = CreateParametersControls();
			}
			if (!any)
			{
				nbgParameters.Expanded = false;
				nbcParameters.Height = GetNavBarGroupHeight();
			}
			// ShowReport may still return early while datasets wait or parameters are missing; the
			// report counts as loaded regardless, so later edits can trigger reloads.
			ShowReport();
			IsReportLoaded = true;
		}

		private void InitializeLoadBackgroundWorker()
		{
			// Uses the project's own worker type, whose Abort is used when a newer report replaces
			// a running load.
			loadBackgroundWorker = new BackgroundWorker
			{
				WorkerReportsProgress = false,
				WorkerSupportsCancellation = true
			};

			loadBackgroundWorker.DoWork += loadBackgroundWorker_DoWork;
			loadBackgroundWorker.RunWorkerCompleted += loadBackgroundWorker_RunWorkerCompleted;
		}

		private void reloadBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			TryToFillDataSets((string)e.Argument);
		}

		private void reloadBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Reload errors are rethrown on the UI thread as their innermost exception.
			if ((e.Error != null))
			{
				throw e.Error.GetBaseException();
			}
			if (e.Cancelled)
			{
				progressPanel.Visible = false;
				return;
			}

			// Queued changes run one per completed reload, and the report is shown only once the
			// queue is empty; if A is reloading when B and C change, runs for B and then C follow
			// before ShowReport.
			if (!waitingReloads.IsEmpty())
			{
				ReloadReport(waitingReloads.Dequeue());
				return;
			}

			ShowReport();
		}

		private void InitializeReloadBackgroundWorker()
		{
			reloadBackgroundWorker = new BackgroundWorker
			{
				WorkerReportsProgress = false,
				WorkerSupportsCancellation = true
			};

			reloadBackgroundWorker.DoWork += reloadBackgroundWorker_DoWork;
			reloadBackgroundWorker.RunWorkerCompleted += reloadBackgroundWorker_RunWorkerCompleted;
		}

		private void InitializeWorkers()
		{
			InitializeLoadBackgroundWorker();
			InitializeReloadBackgroundWorker();
		}

		public void Initialize(IUserLicenseLocalItemStore itemStore, bool rememberLastParameters = false)
		{
			// The store can be set only once; a second call throws instead of swapping stores
			// under a loaded report.
			if (itemStore == null) throw new ArgumentNullException(nameof(itemStore));

			if (this.itemStore != null) throw new InvalidOperationException("ItemStore already initialized");

			this.itemStore = itemStore;
			this.rememberLastParameters = rememberLastParameters;
			// The group stays collapsed until CreateParametersControls finds a visible parameter.
			nbgParameters.Caption = Translate("Parameters");
			nbgParameters.Expanded = false;
		}

		/// <summary>
		/// Handlers are detached after Abort so a late completion of the old worker cannot touch
		/// the state of the next report.
		/// </summary>
		private void AbortLoadBackgroundWorker()
		{
			loadBackgroundWorker.Abort();

			loadBackgroundWorker.DoWork -= loadBackgroundWorker_DoWork;
			loadBackgroundWorker.RunWorkerCompleted -= loadBackgroundWorker_RunWorkerCompleted;
		}

		private void AbortReloadBackgroundWorker()
		{
			reloadBackgroundWorker.Abort();

			reloadBackgroundWorker.DoWork -= reloadBackgroundWorker_DoWork;
			reloadBackgroundWorker.RunWorkerCompleted -= reloadBackgroundWorker_RunWorkerCompleted;
		}
		
		/// <summary>
		/// Public entry point; can be called again while a previous report is still loading or
		/// reloading.
		/// </summary>
		public void OpenReport(ReportItem reportItem, OutlookItem item = null, bool loadParametersFromRegistry = false)
		{
			if (reportItem == null) throw new ArgumentNullException("reportItem");

			if (loadBackgroundWorker.IsBusy)
			{
				AbortLoadBackgroundWorker();
				InitializeLoadBackgroundWorker();
			}

			if (reloadBackgroundWorker.IsBusy)
			{
				AbortReloadBackgroundWorker();
				InitializeReloadBackgroundWorker();
			}

			// Pending reload names and all parameter state belong to the previous report, so they
			// are cleared before ReportItem is replaced.
			waitingReloads.Clear();

			ClearParameters();

			IsReportLoaded = false;

			// A null item keeps the item from the previous call, for Folder_Field defaults.
			if (item != null)
			{
				this.item = item;
			}

			ReportItem = new ReportItemWithCachedDefinition(reportItem, itemStore);

			// The cached definition string is encoded as UTF-8 into a memory stream, which
			// LoadReportDefinition reads.
			using (Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(ReportItem.GetDefinition())))
			{
				rvReports.LocalReport.LoadReportDefinition(stream);
			}

			rvReports.LocalReport.EnableHyperlinks = true;
			rvReports.LocalReport.EnableExternalImages = true;
			progressPanel.Visible = true;
			// The progress panel stays visible until ShowReport's finally block or a cancelled
			// load hides it.
			loadBackgroundWorker.RunWorkerAsync(loadParametersFromRegistry);
		}

		/// <summary>
		/// Returns whatever ReportViewer.Find returns for the search from startPage.
		/// </summary>
		public int Find(string searchString, int startPage)
		{
			return rvReports.Find(searchString, startPage);
		}

		public void ShowReport()
		{
			try
			{
				// Nothing is shown while any dataset still waits or any parameter, hidden ones
				// included, has not been entered.
				if (waitingDatasets.Count != 0)
				{
					return;
				}
				if (!IsAllParametersEntered())
				{
					return;
				}
				// The summary parameter is refreshed first so its text goes out with the other
				// values.
				if (parameters != null && parameters.Count > 0)
				{
					UpdateReportParametersParameter();

					ReportParameter[] reportParams = new ReportParameter[parameters.Count];
					int index = 0;
					foreach (jalsaRenReportParameter parameter in parameters.Values)
					{
						// Null or the "null" marker written by Parameter_EditValueChanged sends
						// the parameter with no value.
						if (parameter.Value == null || parameter.Value.ToString() == "null")
						{
							reportParams[index] = new ReportParameter(parameter.Name);
						}
						else if (!parameter.MultiValue)
						{
							reportParams[index] = new ReportParameter(parameter.Name, parameter.Value.ToString());
						}
						else
						{
							// Multi-value parameters must hold a string array; any other type
							// reaches the report as null values through the as cast.
							reportParams[index] = new ReportParameter(parameter.Name, parameter.Value as string[]);
						}

						index++;
					}

					rvReports.LocalReport.SetParameters(reportParams);
				}
				// Export and print buttons share one permission check, made again on every show.
				bool isReportExportAllowed = new ControlPermissions(itemStore).IsExportEnabled("Reports");
				rvReports.ShowExportButton = rvReports.ShowPrintButton = isReportExportAllowed;
				rvReports.RefreshReport();
			}
			finally
			{
				// Runs even on the early returns above, so the panel never stays up after a
				// blocked show.
				progressPanel.Visible = false;
			}
		}

		private void ClearParameters()
		{
			// Reset drops the loaded definition and data sources, so OpenReport must load the new
			// definition after this.
			rvReports.Reset();
			waitingDatasets.Clear();
			parameters.Clear();
			dynamicParameters.Clear();
			lacParameters.ClearControls();
		}

		private bool CreateParametersControls()
		{
			// Only visible parameters get editors; hidden ones remain in the parameters dictionary
			// and are still sent to the report.
			var reportParameters = new List<jalsaRen.Core.Xml.Reports.ReportParameter>();

			foreach (var reportParameter in ReportItem.GetReportData().ReportParameters)
			{
				if (reportParameter.Hidden) continue;

				reportParameters.Add(reportParameter);
			}

			var count = reportParameters.Count;
			if (count == 0)
			{
				return false;
			}

			nbgParameters.Expanded = true;
			bool isAnyOfDefaultParameterValuesMissing = false;

			// The layout calls the factory once per position; the flag collects missing defaults
			// from all editors so that one warning is shown at the end.
			lacParameters.CreateControls(count,
				position =>
				{
					var control = CreateParameterControl(reportParameters[position], out bool isDefaultParameterValueMissing);
					isAnyOfDefaultParameterValuesMissing |= isDefaultParameterValueMissing;
					return new LayoutControlItemInfo(control, control.Text);
				}
			);

			if (DevExpressGuiHelper.IsHigherDpiScaledUsed())
			{
				lacParameters.RescaleControls();
			}
			
			// Resizes the group to fit the laid-out editors before the warning dialog can block.
			UpdateGroupClientHeight();

			if (isAnyOfDefaultParameterValuesMissing)
			{
				MessageBoxHelper.Warn(this.GetResourceString("ParameterDefaultValueIsMissing"));
			}

			return true;
		}

		private Control CreateParameterControl(jalsaRen.Core.Xml.Reports.ReportParameter parameter, out bool isDefaultParameterValueMissing)
		{
			IParameterControl result;
			// Never missing, because FillDefaultParametersValues adds every report parameter
			// before editors are built.
			object value = parameters[parameter.Name].Value;
			isDefaultParameterValueMissing = false;

			// A valid-values dataset gives a combo editor; if that dataset is still waiting, the
			// combo starts with no data and is registered in dynamicParameters so
			// LoadWaitingDataSet can fill it later.
			if (parameter.ValidValues != null && parameter.ValidValues.DataSetReference != null)
			{
				if (string.IsNullOrEmpty(parameter.ValidValues.DataSetReference.DataSetName))
				{
					throw new InvalidOperationException("DataSetName not defined");
				}
				DataTable data = null;

				if (rvReports.LocalReport.DataSources.Any(x => x.Name == parameter.ValidValues.DataSetReference.DataSetName))
				{
					data = (DataTable)rvReports.LocalReport.DataSources[parameter.ValidValues.DataSetReference.DataSetName].Value;
				}

				if (parameter.MultiValue)
				{
					result = new ParameterCheckedComboBoxEdit(parameter.Prompt, data, parameter.ValidValues.DataSetReference.ValueField, parameter.ValidValues.DataSetReference.LabelField, value, out isDefaultParameterValueMissing);
				}
				else
				{
					result = new ParameterLookUpEdit(parameter.Prompt, data, parameter.ValidValues.DataSetReference.ValueField, parameter.ValidValues.DataSetReference.LabelField, value, out isDefaultParameterValueMissing);
				}
				if (data == null)
				{
					dynamicParameters[parameter.ValidValues.DataSetReference.DataSetName] = (IComboParameterControl)result;
				}
			}
			else
			{
				// Other parameters are mapped by DataType; unknown types fall back on the name, so
				// "FromDate" declared as String still gets a date editor.
				switch (parameter.DataType)
				{
					case "DateTime":
						// A null value gives an empty date editor instead of a converted date.
						result = new ParameterDate(parameter.Prompt, (value != null ? new DateTime?(Convert.ToDateTime(value)) : null));
						break;
					case "Boolean":
						// Convert.ToBoolean(null) yields false, so a parameter without a default
						// starts unchecked.
						result = new ParameterCheckBox(parameter.Prompt, Convert.ToBoolean(value));
						break;
					case "Integer":
						result = new ParameterNumericBox(parameter.Prompt, Convert.ToString(value), ValidatorTypes.Integer);
						break;
					case "Float":
						result = new ParameterNumericBox(parameter.Prompt, Convert.ToString(value), ValidatorTypes.Float);
						break;
					default:
						if (parameter.Name.EndsWith("Date"))
						{
							result = new ParameterDate(parameter.Prompt, (value != null ? new DateTime?(Convert.ToDateTime(value)) : null));
						}
						else
						{
							result = new ParameterTextEdit(parameter.Prompt, Convert.ToString(value));
						}
						break;
				}
			}

			// The editor's display text becomes the label used in the ReportParameters summary.
			parameters[parameter.Name].Label = result.EditText;
			result.Nullable = parameters[parameter.Name].Nullable;
			// The prefix is 10 characters long; Parameter_EditValueChanged strips it with
			// Substring(10) to find the parameter again.
			result.Name = "Parameter_" + parameter.Name;
			// Attached after construction, and ParameterChanged ignores events anyway until
			// IsReportLoaded is set.
			result.EditValueChanged += Parameter_EditValueChanged;
			((Control)result).Visible = !parameter.Hidden;

			return (Control)result;
		}

		private void FillDefaultParametersValues()
		{
			foreach (jalsaRen.Core.Xml.Reports.ReportParameter reportParameter in ReportItem.GetReportData().ReportParameters)
			{
				// One working parameter is created per definition, hidden ones included, so
				// lookups by name elsewhere can use the indexer.
				var parameter = new jalsaRenReportParameter(reportParameter.Name, reportParameter.Prompt, reportParameter.DataType)
												{
													MultiValue = reportParameter.MultiValue,
													Nullable = reportParameter.Nullable,
													Hidden = reportParameter.Hidden
												};
				// Static defaults: a multi-value parameter takes the text of every value, a
				// single-value parameter takes only the first, resolved by
				// GetParameterDefaultValueFromNonQueriedValue.
				if (reportParameter.DefaultValue != null && reportParameter.DefaultValue.Values != null)
				{
					if (reportParameter.MultiValue)
					{
						parameter.Value = reportParameter.DefaultValue.Values.Select(x => x.Text).ToArray();
					}
					else
					{
						parameter.Value = GetParameterDefaultValueFromNonQueriedValue(reportParameter.DefaultValue.Values[0]);
					}
				}

				// A dataset default replaces the static one only when the dataset is already
				// loaded and has rows; if it is still waiting, the value stays as set above or
				// null.
				if (reportParameter.DefaultValue != null && reportParameter.DefaultValue.DataSetReference != null)
				{
					string dataSetName = reportParameter.DefaultValue.DataSetReference.DataSetName;
					if (string.IsNullOrEmpty(dataSetName))
					{
						throw new InvalidOperationException("DataSetName not defined");
					}
					string valueField = reportParameter.DefaultValue.DataSetReference.ValueField;
					if (string.IsNullOrEmpty(valueField))
					{
						throw new InvalidOperationException("ValueField not defined");
					}

					if (!waitingDatasets.Contains(reportParameter.DefaultValue.DataSetReference.DataSetName))
					{
						// A missing source or a source without a table stops loading with
						// InvalidOperationException.
						var dataSet = (DataTable)rvReports.LocalReport.DataSources[reportParameter.DefaultValue.DataSetReference.DataSetName]?.Value;
						if (dataSet == null)
						{
							throw new InvalidOperationException($"DataSource '{dataSetName}' not found");
						}

						if (dataSet.Rows.Count > 0)
						{
							if (reportParameter.MultiValue)
							{
								// Multi-value takes the value field of every row as strings;
								// single-value takes only the first row.
								parameter.Value = dataSet.AsEnumerable()
										.Select(x => x.GetColumnValueNormalized(valueField).ToString())
										.ToArray();
							}
							else
							{
								DataRow dataRow = dataSet.Rows[0];
								parameter.Value = dataRow.GetColumnValueNormalized(valueField);
							}
						}
					}
				}

				// Dictionary.Add throws if two parameters share a name.
				parameters.Add(parameter.Name, parameter);

				// Parameters are processed in definition order, so a dataset depending on a later
				// parameter keeps waiting until that parameter is added.
				if (parameter.Value != null)
				{
					//Ak som zaplnil hodnotu do parametra, pozriem sa, ci dany parameter nepotrebuju pre DataSets, ktore som este nenacital.
					TryToFillDependingWaitingDataSets(parameter.Name);
				}
			}
		}

		/// <summary>
		/// Text with no underscore, or whose first underscore is its last character, is returned
		/// with every "=" removed, so "=5" becomes "5"; otherwise "Orders_Id" means field "Id" of
		/// the current item, returned only when the item's folder is "Orders" and it has that
		/// field, else null.
		/// </summary>
		private object GetParameterDefaultValueFromNonQueriedValue(Value nonQueriedValue)
		{
			if (nonQueriedValue == null || nonQueriedValue.Text == null) return null;

			var nonQueriedValueText = nonQueriedValue.Text;
			if (nonQueriedValueText.IndexOf("_") < 0 || nonQueriedValueText.IndexOf("_") == nonQueriedValueText.Length - 1)
			{
				return nonQueriedValueText.Replace("=", string.Empty);
			}

			if (item == null) return null;

			string folderName = nonQueriedValueText.Substring(0, nonQueriedValueText.IndexOf("_"));
			string fieldName = nonQueriedValueText.Substring(nonQueriedValueText.IndexOf("_") + 1);

			if (item.FolderName != folderName) return null;

			if (item.ContainsField(fieldName))
			{
				return item[fieldName];
			}
			return null;
		}

		/// <summary>
		/// Hidden parameters without static defaults take the value field of their valid-values
		/// dataset, but only when that dataset returns exactly one row; any other row count leaves
		/// them unchanged.
		/// </summary>
		private void FillHiddenParametersValues()
		{
			ReportData reportData = ReportItem.GetReportData();
			for (int index = 0; index < reportData.ReportParameters.Length; index++)
			{
				jalsaRen.Core.Xml.Reports.ReportParameter reportParameter = reportData.ReportParameters[index];

				if (reportParameter.DefaultValue == null || reportParameter.DefaultValue.Values == null)
				{
					if (!reportParameter.Hidden || reportParameter.ValidValues == null
						|| reportParameter.ValidValues.DataSetReference == null
						|| reportParameter.ValidValues.DataSetReference.DataSetName == string.Empty
						|| ((DataTable)rvReports.LocalReport.DataSources[reportParameter.ValidValues.DataSetReference.DataSetName].Value).Rows.Count != 1)
					{
						continue;
					}

					parameters[reportParameter.Name].Value = ((DataTable)rvReports.LocalReport.DataSources[reportParameter.ValidValues.DataSetReference.DataSetName].Value).Rows[0][reportParameter.ValidValues.DataSetReference.ValueField];
				}
			}
		}

		/// <summary>
		/// Only acts when the report defines a parameter named "ReportParameters", which then
		/// receives a summary such as "Region: North  •  Active: Yes" built from every visible
		/// parameter's prompt and label.
		/// </summary>
		private void UpdateReportParametersParameter()
		{
			if (!parameters.TryGetValue("ReportParameters", out jalsaRenReportParameter parameter))
			{
				return;
			}

			var sb = new StringBuilder();
			foreach (jalsaRenReportParameter item in parameters.Values)
			{
				if (item.Hidden) continue;
				if (sb.Length > 0)
				{
					sb.Append("  •  ");
				}
				sb.Append(string.Format("{0}: {1}", item.Prompt, item.Label));
			}

			parameter.Value = sb.ToString();
		}

		/// <summary>
		/// Empty command text means a parameter is not entered yet, and null is returned so the
		/// dataset keeps waiting; otherwise the query runs through the item store, only its first
		/// table is used, and its columns are renamed by TranslateFields.
		/// </summary>
		private ReportDataSource GetReportDataSource(DataSet dataSetDefinition)
		{
			string commandText;
			DbQueryParameter[] sqlParameters;
			if (dataSetDefinition.Query.CommandType == CommandType.Text)
			{
				commandText = CreateCommandTextAndParemeters(dataSetDefinition.Query, out sqlParameters);
			}
			else if (dataSetDefinition.Query.CommandType == CommandType.StoredProcedure)
			{
				commandText = CreateStoredProcedureCommandTextAndParameters(dataSetDefinition.Query, out sqlParameters);
			}
			else
			{
				throw new NotImplementedException($"Unknown CommandType '{dataSetDefinition.Query.CommandType}'");
			}

			if (string.IsNullOrEmpty(commandText))
			{
				return null;
			}

			System.Data.DataSet data = itemStore.SearchItemsIntoDataSet(commandText, sqlParameters);
			if (!data.DataSetHasTables())
			{
				throw new InvalidOperationException("DataSet cannot be empty");
			}

			var reportDataSource = new ReportDataSource
			{
				Name = dataSetDefinition.Name
			};

			DataTable data1 = data.Tables[0];
			TranslateFields(data1, dataSetDefinition.Fields);
			reportDataSource.Value = data1;
			return reportDataSource;
		}

		/// <summary>
		/// Iterates a copy because LoadWaitingDataSet removes names from waitingDatasets; a waiting
		/// dataset that uses the parameter is loaded only when every one of its query parameters
		/// has a non-null value.
		/// </summary>
		private void TryToFillDependingWaitingDataSets(string parameterName)
		{
			var waitingDataSets = waitingDatasets.ToArray();
			for (int i = 0; i < waitingDataSets.Length; i++)
			{
				string waitingDataSetName = waitingDataSets[i];
				var waitingDataSetDefinition = ReportItem.GetReportData().DataSets.FirstOrDefault(x => x.Name == waitingDataSetName);
				if (waitingDataSetDefinition.Query.QueryParameters.Any(x => GetReportParameterName(x) == parameterName))
				{
					bool allVariablesFound = true;
					foreach (QueryParameter queryParametersDefinition in waitingDataSetDefinition.Query.QueryParameters)
					{
						string qpName = GetReportParameterName(queryParametersDefinition);
						if (!parameters.ContainsKey(qpName) || parameters[qpName].Value == null)
						{
							allVariablesFound = false;
							break;
						}
					}

					if (allVariablesFound)
					{
						LoadWaitingDataSet(waitingDataSetDefinition);
					}
				}
			}
		}

		/// <summary>
		/// Called with a name by the reload worker and by registry loading, and with null by the
		/// refresh button, which reloads every dataset that has query parameters.
		/// </summary>
		private void TryToFillDataSets(string changedParameterName = null)
		{
			ReportData reportData = ReportItem.GetReportData();
			for (int i = 0; i < reportData.DataSets.Length; i++)
			{
				var dataSetDefinition = reportData.DataSets[i];
				if (dataSetDefinition.Query != null)
				{
					Query dataSetQueryDefinition = dataSetDefinition.Query;
					if (dataSetQueryDefinition.QueryParameters != null)
					{
						foreach (var queryParametersDefinition in dataSetQueryDefinition.QueryParameters)
						{
							if (changedParameterName == null || GetReportParameterName(queryParametersDefinition) == changedParameterName)
							{
								if (GetReportDataSource(dataSetDefinition) != null)
								{
									LoadWaitingDataSet(dataSetDefinition);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs on the UI thread through BeginInvoke; datasets without a registered combo are
		/// ignored.
		/// </summary>
		private void OnDataSetUpdated(string dataSetName, DataTable data)
		{
			if (!dynamicParameters.TryGetValue(dataSetName, out IComboParameterControl control))
			{
				return;
			}

			control.DataSource = data;
		}

		/// <summary>
		/// A null source means parameters are still missing, so the dataset stays waiting;
		/// otherwise an existing source of the same name gets the new table, or the source is
		/// added.
		/// </summary>
		private void LoadWaitingDataSet(DataSet dataSet)
		{
			ReportDataSource dataSource = GetReportDataSource(dataSet);
			if (dataSource == null)
			{
				return;
			}

			bool any = false;
			if (rvReports.LocalReport.DataSources != null)
			{
				foreach (var item in rvReports.LocalReport.DataSources)
				{
					if (item.Name == dataSource.Name)
					{
						item.Value = dataSource.Value;
						any = true;
					}
				}
			}
			if (!any)
			{
				rvReports.LocalReport.DataSources.Add(dataSource);
			}
			
			// Callers may be worker threads, so the combo update is posted to the UI thread while
			// the name leaves the waiting list at once.
			BeginInvoke(new Action(() => OnDataSetUpdated(dataSet.Name, (DataTable)dataSource.Value)));
			waitingDatasets.Remove(dataSet.Name);
		}

		/// <summary>
		/// Skips datasets already present by name; parameterless queries are loaded now, all others
		/// are queued as waiting.
		/// </summary>
		private void AddDataSetsWithoutParameters()
		{
			foreach (var dataSet in ReportItem.GetReportData().DataSets)
			{
				if (dataSet.Query != null && rvReports.LocalReport.DataSources[dataSet.Name] == null)
				{
					if (dataSet.Query.QueryParameters.IsEmpty())
					{
						ReportDataSource dataSource = GetReportDataSource(dataSet);
						if (dataSource != null)
						{
							rvReports.LocalReport.DataSources.Add(dataSource);
						}
					}
					else
					{
						waitingDatasets.Add(dataSet.Name);
					}
				}
			}
		}

		/// <summary>
		/// Loads waiting datasets whose query parameters are all entered; a null source keeps the
		/// name waiting.
		/// </summary>
		private void AddDataSetsWithDefaultParameters()
		{
			foreach (var dataSet in ReportItem.GetReportData().DataSets)
			{
				if (dataSet.Query != null
					 && waitingDatasets.Contains(dataSet.Name)
					 && AllParametersEntered(dataSet.Query))
				{
					ReportDataSource dataSource = GetReportDataSource(dataSet);
					if (dataSource != null)
					{
						rvReports.LocalReport.DataSources.Add(dataSource);
						waitingDatasets.Remove(dataSet.Name);
					}
				}
			}
		}

		/// <summary>
		/// "Parameter_Region" yields "Region"; a cleared editor sends the string "null" as its
		/// value, a checked combo sends its edit value object, and a date is reparsed and sent as
		/// text.
		/// </summary>
		private void Parameter_EditValueChanged(object sender, System.EventArgs e)
		{
			var control = (IParameterControl)sender;
			string name = control.Name.Substring(10);
			object editValue = string.Empty;
			bool enter = false;
			if (!IsParameterControlValueNull(control))
			{
				if (sender is ParameterCheckedComboBoxEdit)
				{
					editValue = (sender as ParameterCheckedComboBoxEdit).EditValue;
				}
				else if (sender is ParameterDate)
				{
					editValue = DateTime.Parse(control.EditValue.ToString()).ToString();
				}
				else
				{
					editValue = control.EditValue.ToString();
				}
			}
			else
			{
				editValue = "null";
			}
			if (name != string.Empty && !enter)
			{
				ParameterChanged(name, editValue, ((IParameterControl)sender).EditText);
			}
		}

		/// <summary>
		/// Null, DBNull and the literal "null" all count as an empty editor.
		/// </summary>
		private bool IsParameterControlValueNull(IParameterControl parameterControl)
		{
			if (parameterControl.EditValue == null ||
				 parameterControl.EditValue == DBNull.Value ||
				 parameterControl.EditValue.ToString() == "null")
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs on the load worker; each stored value falls back to the current default, and each
		/// non-null result reloads the datasets that use that parameter.
		/// </summary>
		private void LoadParameterFromRegistry()
		{
			var registrySettings = new SettingsProviders.RegistrySettings();
			string path = LayoutPathProvider.BuildReportSettingsPath(ReportItem.Name);

			foreach (jalsaRenReportParameter parameter in parameters.Values)
			{
				object value = registrySettings.GetSetting(parameter.Name, path, parameter.Value);

				parameter.SetParameterValue(value);
				if (parameter.Value != null)
				{
					TryToFillDataSets(parameter.Name);
				}
			}
		}

		/// <summary>
		/// The view path is cleared first so values no longer set do not linger; visible non-null
		/// values are stored as strings and the view name is recorded under the report's base path.
		/// Null or empty viewName throws.
		/// </summary>
		public void SaveParametersToUserSettings(UserSettings userSettingsProvider, string viewName, bool isShared)
		{
			if (string.IsNullOrEmpty(viewName)) throw new ArgumentNullException("viewName");

			string path = LayoutPathProvider.BuildReportSettingsPath(ReportItem.Name, viewName, isShared);

			userSettingsProvider.RemovePath(path);
			foreach (jalsaRenReportParameter parameter in parameters.Values)
			{
				if (!parameter.Hidden && parameter.Value != null)
				{
					userSettingsProvider.SetSetting(parameter.Name, path, parameter.GetParameterValueAsString(), isShared);
				}
			}
			string keyPath = LayoutPathProvider.BuildReportSettingsPath(ReportItem.Name);
			userSettingsProvider.SaveUserViewNameRecord(keyPath, viewName, isShared);
		}

		/// <summary>
		/// The path is cleared on every change; when remembering is off, nothing is written
		/// afterwards, and otherwise the raw Value of each visible non-null parameter is stored.
		/// </summary>
		private void SaveParametersToRegistry()
		{
			string userKeyPath = LayoutPathProvider.BuildReportSettingsPath(ReportItem.Name);
			var registrySettings = new SettingsProviders.RegistrySettings();

			if (!rememberLastParameters)
			{
				registrySettings.RemovePath(userKeyPath);
				return;
			}

			registrySettings.RemovePath(userKeyPath);
			foreach (jalsaRenReportParameter parameter in parameters.Values)
			{
				if (!parameter.Hidden && parameter.Value != null)
				{
					registrySettings.SetSetting(parameter.Name, userKeyPath, parameter.Value);
				}
			}
		}

		/// <summary>
		/// Edits before the load completes are ignored; the value and label are stored and saved
		/// before any reload reads them.
		/// </summary>
		private void ParameterChanged(string changedParameterName, object value, string label)
		{
			if (!IsReportLoaded)
			{
				return;
			}

			jalsaRenReportParameter parameter = parameters[changedParameterName];
			parameter.Value = value;
			parameter.Label = label;
			SaveParametersToRegistry();

			// A name already queued is not added again, since the queued run reads the latest
			// value from parameters when it executes.
			if (reloadBackgroundWorker.IsBusy)
			{
				//Ak som tam jeste nebol, dam tam waitingReport
				if (!waitingReloads.Contains(changedParameterName))
				{
					waitingReloads.Enqueue(changedParameterName);
				}
				return;
			}

			ReloadReport(changedParameterName);
		}

		/// <summary>
		/// Clears the rendered report and shows progress; the completion handler either continues
		/// the queue or shows the report.
		/// </summary>
		private void ReloadReport(string changedParameterName)
		{
			rvReports.Clear();
			progressPanel.Visible = true;
			reloadBackgroundWorker.RunWorkerAsync(changedParameterName);
		}

		/// <summary>
		/// Height of the parameters bar showing only the group header: the control's borders, the
		/// outer indents of the group and one header line.
		/// </summary>
		private int GetNavBarGroupHeight()
		{
			// For example, with no border, zero outer indent and a 13-pixel font, this gives 0 + 0
			// + 13 + 10 = 23 pixels.
			return nbcParameters.Height - nbcParameters.ClientSize.Height + 2 * nbcParameters.ExplorerBarGroupOuterIndent + nbcParameters.Font.Height + 10;
		}

		private void nbgParameters_ItemChanged(object sender, System.EventArgs e)
		{
			// Expanded, the bar is the group's client height plus the header; collapsed, the
			// header alone.
			nbcParameters.Height = nbgParameters.Expanded
										? nbgParameters.GroupClientHeight + GetNavBarGroupHeight()
										: GetNavBarGroupHeight();
		}

		private void rvReports_ReportRefresh(object sender, CancelEventArgs e)
		{
			// The viewer's refresh runs every dataset query synchronously on the UI thread, under
			// a wait cursor.
			GUI.Common.Design.DisplayWaitCursor(() => TryToFillDataSets());
		}

		private void rvReports_Hyperlink(object sender, HyperlinkEventArgs e)
		{
			// Only links using the jalsaren scheme are handed to the shell; all other hyperlinks
			// are left to ReportViewer.
			if (e.Hyperlink.StartsWith("jalsaren://", StringComparison.InvariantCultureIgnoreCase))
			{
				// Cancelling stops the viewer's own navigation; the shell opens the link and any
				// returned Process is disposed at once.
				e.Cancel = true;
				using (Process.Start(e.Hyperlink)) { }
			}
		}

		private void rvReports_ReportExport(object sender, ReportExportEventArgs e)
		{
			// The built-in export is replaced: the user first picks a file path, then ExportDialog
			// renders to it; formats other than the three below throw.
			e.Cancel = true;
			string extension;
			switch (e.Extension.Name)
			{
				case "EXCELOPENXML":
					extension = "Excel|*.xlsx";
					break;

				case "PDF":
					extension = "PDF|*.pdf";
					break;

				case "WORDOPENXML":
					extension = "Word|*.docx";
					break;

				default:
					throw new InvalidOperationException("Unknown extension '" + e.Extension.Name + "'");
			}

			using (SaveFileDialog dialog = new SaveFileDialog { Filter = extension })
			{
				if (dialog.ShowDialog() != DialogResult.OK) return;
				// The offer to open the file is made only when both dialogs end with OK.
				if (rvReports.ExportDialog(e.Extension, e.DeviceInfo, dialog.FileName) != DialogResult.OK) return;

				ExportFileHelper.AskAndOpenExportedFile(dialog.FileName);
			}
		}

		private void lacParameters_LayoutChanged(object sender, System.EventArgs e)
		{
			UpdateGroupClientHeight();
		}

		private void SetTheme()
		{
			// Looks up the viewer's inner tool strip by name; [0] throws if it is absent, and
			// schemes other than Blue and Black keep the default renderer.
			var toolBar = (ToolStrip)this.rvReports.Controls.Find("toolStrip1", true)[0];

			switch (LookAndFeel.CurrentOfficeScheme)
			{
				case OfficeSchemes.Blue:
					toolBar.Renderer = new ToolStripProfessionalRenderer(new Blue());
					break;

				case OfficeSchemes.Black:
					toolBar.Renderer = new ToolStripProfessionalRenderer(new Black());
					break;
			}
		}

		private void UpdateGroupClientHeight()
		{
			// Keeps the group tall enough for the layout's minimum size plus scaled spacing;
			// called after editors are built and on every layout change.
			nbgParameters.GroupClientHeight = lacParameters.Root.MinSize.Height + Convert.ToInt32(ADDITIONAL_PARAMETERS_GROUP_SPACE * DpiProvider.Default.DpiScaleFactor);
		}

		private string Translate(string translateText)
		{
			// Resource strings are looked up in the executing assembly.
			return StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), translateText);
		}

		/// <summary>
		/// A column named like a field's DataField is renamed to the field's Name, so "cust_id"
		/// becomes "CustomerId" when the field maps it; the first matching field with a non-empty
		/// name wins.
		/// </summary>
		private void TranslateFields(DataTable table, Field[] fields)
		{
			if (table == null || fields == null) return;

			foreach (DataColumn column in table.Columns)
			{
				foreach (Field field in fields)
				{
					if (column.ColumnName == field.DataField)
					{
						if (!string.IsNullOrEmpty(field.Name))
						{
							column.ColumnName = field.Name;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns false when any referenced parameter is not entered, though the list still holds
		/// the others; null or "null" becomes a null value, Boolean accepts "true" in any case or
		/// "1", and multi-value text is inlined into the command instead of passed.
		/// </summary>
		private bool TryGetValidCommandTextAndParameters(Query query, out string commandText, out DbQueryParameter[] queryParameters)
		{
			bool anyParametersNotEntered = false;
			commandText = query.CommandText;
			if (query.QueryParameters != null)
			{
				var list = new List<DbQueryParameter>(query.QueryParameters.Length);
				foreach (QueryParameter reportSqlParameter in query.QueryParameters)
				{
					// The indexer throws if a query refers to a parameter the report does not
					// define.
					jalsaRenReportParameter reportParameter = parameters[GetReportParameterName(reportSqlParameter)];
					string sqlParameterName = GetQueryParameterName(query, reportSqlParameter);
					if (reportParameter.Entered)
					{
						object value;
						if (reportParameter.Value == null || reportParameter.Value.ToString().ToLowerInvariant() == "null")
						{
							value = null;
						}
						else
						{
							switch (reportParameter.DataType)
							{
								case "DateTime":
									value = Convert.ToDateTime(reportParameter.Value);
									break;
								case "Boolean":
									value = (reportParameter.Value.ToString().ToLowerInvariant() == "true"
												 || reportParameter.Value.ToString() == "1");
									break;
								default:

									if (reportParameter.MultiValue)
									{
										var reportParameterMultiValue = reportParameter.Value as string[];
										if (reportParameterMultiValue == null || reportParameterMultiValue.Length == 0)
										{
											reportParameterMultiValue = new string[1];
										}
										// Values become N'...' literals with single quotes
										// doubled, and nulls become NULL; ["a", "O'b"] gives
										// N'a',N'O''b', and an empty array gives NULL.
										var reportParameterMultiValueString = string.Join(",", reportParameterMultiValue.Select(x => x == null ? "NULL" : "N'" + x.Replace("'", "''") + "'")
											.ToArray());

										commandText = commandText.Replace("@" + reportParameter.Name, reportParameterMultiValueString);
										continue;
									}

									value = reportParameter.Value.ToString();
									break;
							}
						}
						list.Add(new DbQueryParameter(sqlParameterName, value));
					}
					else
					{
						anyParametersNotEntered = true;
					}
				}
				queryParameters = list.ToArray();
			}
			else
			{
				queryParameters = new DbQueryParameter[0];
			}
			if (anyParametersNotEntered)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// An empty string signals missing parameters, which GetReportDataSource turns into a null
		/// source.
		/// </summary>
		private string CreateCommandTextAndParemeters(Query query, out DbQueryParameter[] querySqlParameters)
		{
			string commandText;
			if (TryGetValidCommandTextAndParameters(query, out commandText, out querySqlParameters))
			{
				return commandText;
			}
			return string.Empty;
		}

		private string CreateStoredProcedureCommandTextAndParameters(Query query, out DbQueryParameter[] querySqlParameters)
		{
			string commandText = "EXEC " + query.CommandText;
			string exec = null;
			if (!query.QueryParameters.IsEmpty())
			{
				foreach (QueryParameter sqlParameter in query.QueryParameters)
				{
					if (!string.IsNullOrEmpty(exec)) exec += ",";
					exec += " " + GetQueryParameterName(query, sqlParameter);
				}

				commandText += exec;
			}
			if (TryGetValidCommandTextAndParameters(query, out string commandTextWithParameters, out querySqlParameters))
			{
				return commandText;
			}
			return string.Empty;
		}

		/// <summary>
		/// A query without parameters counts as fully entered.
		/// </summary>
		private bool AllParametersEntered(Query query)
		{
			bool enterParameters = true;
			if (query.QueryParameters != null)
			{
				foreach (QueryParameter sqlParameter in query.QueryParameters)
				{
					if (!parameters[GetReportParameterName(sqlParameter)].Entered)
					{
						enterParameters = false;
						break;
					}
				}
			}
			return enterParameters;
		}

		/// <summary>
		/// Checks every parameter, hidden ones included; an empty dictionary counts as complete.
		/// </summary>
		private bool IsAllParametersEntered()
		{
			if (parameters.Count == 0)
			{
				return true;
			}

			foreach (jalsaRenReportParameter parameter in parameters.Values)
			{
				if (!parameter.Entered)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Strips a leading "@", but an "=Parameters!Region.Value" expression takes precedence and
		/// yields "Region".
		/// </summary>
		private string GetReportParameterName(QueryParameter queryParameter)
		{
			string name = queryParameter.Name;
			if (name.StartsWith("@"))
			{
				name = name.Substring(1);
			}
			if (queryParameter.Value != null && queryParameter.Value.StartsWith("=Parameters!"))
			{
				name = queryParameter.Value.Replace("=Parameters!", string.Empty);
				name = name.Substring(0, name.IndexOf('.'));
			}
			return name;
		}

		/// <summary>
		/// Stored procedure parameters get an "@" prefix; text query parameter names are left as
		/// written.
		/// </summary>
		private string GetQueryParameterName(Query query, QueryParameter queryParameter)
		{
			string name = queryParameter.Name;
			if (query.CommandType == CommandType.StoredProcedure && !name.StartsWith("@"))
			{
				name = "@" + name;
			}
			return name;
		}

		private void rvReports_RenderingComplete(object sender, RenderingCompleteEventArgs e)
		{
			IsReportRendered = true;
		}

		/// <summary>
		/// Busy workers are aborted with their handlers detached before disposal, so no completion
		/// handler can run against the disposed viewer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (loadBackgroundWorker.IsBusy)
				{
					AbortLoadBackgroundWorker();
				}
				if (reloadBackgroundWorker.IsBusy)
				{
					AbortReloadBackgroundWorker();
				}
				loadBackgroundWorker.Dispose();
				reloadBackgroundWorker.Dispose();
				ClearParameters();
				rvReports.Dispose();
				GC.SuppressFinalize(rvReports);
				GC.Collect();
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Docks the parameter bar at the top above a filling panel that holds the ReportViewer and
		/// a hidden progress panel, and wires the viewer, group and layout events.
		/// </summary>
		private void InitializeComponent()
		{
			this.panReports = new DevExpress.XtraEditors.PanelControl();
			this.progressPanel = new jalsaRen.Core.GUI.Common.Lang.LangProgressPanel();
			this.rvReports = new Microsoft.Reporting.WinForms.ReportViewer();
			this.nbcParameters = new jalsaRen.Core.GUI.Bars.NavBarControl();
			this.nbgParameters = new DevExpress.XtraNavBar.NavBarGroup();
			this.nbgParametersContainer = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
			this.lacParameters = new jalsaRenLayoutControl();
			this.lagParameters = new DevExpress.XtraLayout.LayoutControlGroup();
			((System.ComponentModel.ISupportInitialize)(this.panReports)).BeginInit();
			this.panReports.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nbcParameters)).BeginInit();
			this.nbcParameters.SuspendLayout();
			this.nbgParametersContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.lacParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lagParameters)).BeginInit();
			this.SuspendLayout();
			// 
			// panReports
			// 
			this.panReports.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panReports.Controls.Add(this.progressPanel);
			this.panReports.Controls.Add(this.rvReports);
			this.panReports.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panReports.Location = new System.Drawing.Point(0, 70);
			this.panReports.Name = "panReports";
			this.panReports.Size = new System.Drawing.Size(282, 373);
			this.panReports.TabIndex = 4;
			// 
			// progressPanel
			// 
			this.progressPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.progressPanel.Appearance.BackColor = System.Drawing.Color.White;
			this.progressPanel.Appearance.Options.UseBackColor = true;
			this.progressPanel.Caption = "PleaseWait";
			this.progressPanel.Description = "Loading";
			this.progressPanel.Location = new System.Drawing.Point(18, 153);
			this.progressPanel.Name = "progressPanel";
			this.progressPanel.Size = new System.Drawing.Size(246, 66);
			this.progressPanel.TabIndex = 1;
			this.progressPanel.Visible = false;
			// 
			// rvReports
			// 
			this.rvReports.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rvReports.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rvReports.Location = new System.Drawing.Point(0, 0);
			this.rvReports.Name = "rvReports";
			this.rvReports.ServerReport.BearerToken = null;
			this.rvReports.ShowProgress = false;
			this.rvReports.Size = new System.Drawing.Size(282, 373);
			this.rvReports.TabIndex = 0;
			this.rvReports.ReportExport += new Microsoft.Reporting.WinForms.ExportEventHandler(this.rvReports_ReportExport);
			this.rvReports.ReportRefresh += new System.ComponentModel.CancelEventHandler(this.rvReports_ReportRefresh);
			this.rvReports.Hyperlink += new Microsoft.Reporting.WinForms.HyperlinkEventHandler(this.rvReports_Hyperlink);
			this.rvReports.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(this.rvReports_RenderingComplete);
			// 
			// nbcParameters
			// 
			this.nbcParameters.ActiveGroup = this.nbgParameters;
			this.nbcParameters.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.nbcParameters.ContentButtonHint = null;
			this.nbcParameters.Controls.Add(this.nbgParametersContainer);
			this.nbcParameters.Dock = System.Windows.Forms.DockStyle.Top;
			this.nbcParameters.ExplorerBarGroupInterval = 0;
			this.nbcParameters.ExplorerBarGroupOuterIndent = 0;
			this.nbcParameters.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
			this.nbgParameters});
			this.nbcParameters.Location = new System.Drawing.Point(0, 0);
			this.nbcParameters.Name = "nbcParameters";
			this.nbcParameters.NavigationPaneMaxVisibleGroups = 1;
			this.nbcParameters.OptionsNavPane.ExpandedWidth = 282;
			this.nbcParameters.Size = new System.Drawing.Size(282, 70);
			this.nbcParameters.SkinExplorerBarViewScrollStyle = DevExpress.XtraNavBar.SkinExplorerBarViewScrollStyle.ScrollBar;
			this.nbcParameters.StoreDefaultPaintStyleName = true;
			this.nbcParameters.TabIndex = 1;
			this.nbcParameters.Text = "navBarControl1";
			// 
			// nbgParameters
			// 
			this.nbgParameters.Caption = "Parameters";
			this.nbgParameters.ControlContainer = this.nbgParametersContainer;
			this.nbgParameters.Expanded = true;
			this.nbgParameters.GroupClientHeight = 40;
			this.nbgParameters.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
			this.nbgParameters.Name = "nbgParameters";
			this.nbgParameters.ItemChanged += new System.EventHandler(this.nbgParameters_ItemChanged);
			// 
			// nbgParametersContainer
			// 
			this.nbgParametersContainer.Controls.Add(this.lacParameters);
			this.nbgParametersContainer.Margin = new System.Windows.Forms.Padding(0);
			this.nbgParametersContainer.Name = "nbgParametersContainer";
			this.nbgParametersContainer.Padding = new System.Windows.Forms.Padding(0, 0, 8, 0);
			this.nbgParametersContainer.Size = new System.Drawing.Size(265, 40);
			this.nbgParametersContainer.TabIndex = 0;
			// 
			// lacParameters
			// 
			this.lacParameters.AllowCustomization = false;
			this.lacParameters.AllowWheelScrollProcessing = false;
			this.lacParameters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lacParameters.Location = new System.Drawing.Point(0, 0);
			this.lacParameters.Name = "lacParameters";
			this.lacParameters.OptionsFocus.EnableAutoTabOrder = false;
			this.lacParameters.Root = this.lagParameters;
			this.lacParameters.Size = new System.Drawing.Size(257, 40);
			this.lacParameters.TabIndex = 0;
			this.lacParameters.Text = "lacParameters";
			this.lacParameters.LayoutChanged += this.lacParameters_LayoutChanged;
			// 
			// lagParameters
			// 
			this.lagParameters.CustomizationFormText = "lagParameters";
			this.lagParameters.DefaultLayoutType = DevExpress.XtraLayout.Utils.LayoutType.Horizontal;
			this.lagParameters.GroupBordersVisible = false;
			this.lagParameters.Name = "lagParameters";
			this.lagParameters.ShowInCustomizationForm = false;
			this.lagParameters.Size = new System.Drawing.Size(257, 40);
			this.lagParameters.Text = "Parameters";
			this.lagParameters.TextVisible = false;
			// 
			// jalsaRenReportViewer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.panReports);
			this.Controls.Add(this.nbcParameters);
			this.Name = "jalsaRenReportViewer";
			this.Size = new System.Drawing.Size(282, 443);
			((System.ComponentModel.ISupportInitialize)(this.panReports)).EndInit();
			this.panReports.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nbcParameters)).EndInit();
			this.nbcParameters.ResumeLayout(false);
			this.nbgParametersContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.lacParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lagParameters)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
