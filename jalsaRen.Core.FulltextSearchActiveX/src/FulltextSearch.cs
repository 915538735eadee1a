/*
 * Hosts a full-text search grid inside an ActiveX control that script can drive. The static
 * constructor runs once per AppDomain, before any instance exists: it attaches exception handlers
 * and sets up the domain. Each instance creates a grid contract. StartSearch decodes and escapes
 * the query, wraps that contract in a WPF element host, adds the host to the control, then loads
 * data into the grid. Failures are reported through ErrorForm instead of reaching the COM host.
 */
using jalsaRen.Core.GUI.ActiveX;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Forms;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace jalsaRen.Core.FulltextSearchActiveX
{
  [Guid("0794678d-bfde-4700-b3a8-77d8306339c5"),
  ClassInterface(ClassInterfaceType.None),
  ProgId("jalsaRen.Core.FulltextSearchActiveX.FulltextSearch")]
  public class FulltextSearch : ActiveXControl, IFulltextSearch, IObjSafe
  {
    static FulltextSearch()
    {
      // These handlers are registered in the static constructor, so they are attached once per
      // AppDomain rather than once per control instance.
      AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
      Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

      new DomainSetupHelper().SetUp(true, true);
    }

    public FulltextSearch()
    {
      try
      {
        InitializeComponent();
        // If InitializeComponent throws, this line is skipped and the field stays null, which
        // Dispose checks for.
        grdFulltextSearch = new OutlookGridContract();
      }
      catch (Exception ex)
      {
        // The exception is reported and swallowed, so the COM host still receives a constructed
        // object.
        ErrorForm.DumpException(null, "Failed .ctr of FulltextSearch", ex);
      }
    }

    #region IObjSafe

    private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
    private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
    private const int S_OK = 0;

    public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
    {
      // Both option bits are reported as supported and enabled for any riid, because riid is never
      // inspected.
      pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
      pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
      return S_OK;
    }

    public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
    {
      return S_OK;
    }

    #endregion

    #region IFulltextSearch

    public void StartSearch(string query)
    {
      try
      {
        // A null query becomes empty. Percent-decoding runs before SQL escaping, so decoded
        // characters are escaped too; for example, "a%27b" becomes "a'b" before escaping.
        query = Utility.EscapeStringForSQLQuery(Uri.UnescapeDataString(query ?? String.Empty));

        // The method name and the type array must match the factory's signature. The same contract
        // instance is passed in, so the later LoadData fills the grid that is displayed.
        ElementHost grid = CreateActiveXGridHost("CreateFullTextSearchGrid", new object[] { grdFulltextSearch, query }, new Type[] { typeof(OutlookGridContract), typeof(string) });
        Controls.Add(grid);

        // Data loads only after the host has been added to Controls.
        grdFulltextSearch.LoadData();
        grdFulltextSearch.Focus();
      }
      catch (Exception ex)
      {
        ErrorForm.DumpException(null, "Unable to start fulltext search", ex);
      }
    }
    #endregion

    #region Scripting Utility Functions

    static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
    {
      ErrorForm.DumpException("Unhandled exception", e.Exception);
    }

    static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      // ExceptionObject need not be an Exception; in that case null is passed on.
      ErrorForm.DumpException("Unhandled exception", e.ExceptionObject as Exception);
    }

    #endregion

    #region Private Functions

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // The interface type does not expose Dispose, hence the cast.
        if (grdFulltextSearch != null)
          ((IDisposable)grdFulltextSearch).Dispose();

        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // FulltextSearch
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "FulltextSearch";
      this.Size = new System.Drawing.Size(670, 502);
      this.ResumeLayout(false);

    }
    #endregion

    #region Private Fields

    private System.ComponentModel.IContainer components;
    private jalsaRen.Core.GUI.Interfaces.IOutlookGridContract grdFulltextSearch;

    #endregion
  }
}
