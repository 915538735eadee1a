/*
 * Puts an element host, built by the inherited CreateActiveXGridHost, inside a COM-visible Windows
 * Forms control with a fixed class id and ProgId. The static constructor attaches exception
 * handlers and runs domain setup before any instance exists. Each instance then lays itself out
 * and adds the host, and any failure is shown through ErrorForm.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Common.Helpers;

namespace jalsaRen.Core.ReportsActiveX
{
	/// <summary>
	/// PreserveSig keeps the int HRESULT as the return value, so a failure code is passed back
	/// instead of being turned into an exception.
	/// </summary>
	[ComImport, Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IObjSafe
	{
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions);
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions);
	}
	[Guid("7D42088D-2547-4e57-8D1E-382D0475BC45")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("jalsaRen.Core.ReportsActiveX.Reports")]
	public class Reports : jalsaRen.Core.GUI.Common.ActiveXControl, IObjSafe, IDisposable
	{
		private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
		private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
		private const int S_OK = 0;		
		/// <summary>
		/// Runs once per AppDomain, before the first instance, so the handlers are attached only
		/// once.
		/// </summary>
		static Reports()
		{
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

			DomainSetupHelper domainSetupHelper = new DomainSetupHelper();
			domainSetupHelper.SetUp(true, true);
		}

		public Reports()
		{
			try
			{
				InitializeComponent();

				// If this call or InitializeComponent throws, the error is shown and the control
				// stays without the host.
				ElementHost host = CreateActiveXGridHost("CreateReportsControl", new object[0], new Type[0]);
				Controls.Add(host);

			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("Unable to initialize Reports", ex);
			}
		}

		private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			ErrorForm.DumpException("Unhandled exception", e.Exception);
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// ExceptionObject need not be an Exception, and in that case the as cast passes null.
			ErrorForm.DumpException("Unhandled exception", e.ExceptionObject as Exception);
		}

		/// <summary>
		/// Reports both option flags as supported and enabled, whatever riid is asked about.
		/// </summary>
		public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
		{
			pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
			pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
			return S_OK;
		}

		/// <summary>
		/// Returns S_OK for any mask without storing it.
		/// </summary>
		public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
		{
			return S_OK;
		}

		void IDisposable.Dispose()
		{
			base.Dispose();
		}
 
		#region Component Designer generated code		
		
		/// <summary>
		/// The designer container is disposed only when disposing is true.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Reports
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "Reports";
			this.Size = new System.Drawing.Size(634, 474);
			this.ResumeLayout(false);
		}
		#endregion

		private System.ComponentModel.IContainer components;
	}
}
