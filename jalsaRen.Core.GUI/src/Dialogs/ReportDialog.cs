/*
 * Shows one report in a maximised viewer, titled with the report's FileAs. The dialog creates its
 * own local item store for the base dialog and passes it to the viewer in the constructor. It
 * opens the report on load and disposes the store along with the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Reports;
using jalsaRen.Core.Interfaces;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Dialogs {
  public class ReportDialog : OutlookDialog {

    private readonly ReportItem reportItem;
    private readonly OutlookItem dataItem;
    private IContainer components;
    private jalsaRenReportViewer jalsaRenReportViewer;

    public ReportDialog() {
      InitializeComponent();
    }

    /// <summary>
    /// dataItem is not checked and is passed to the viewer as given; rememberLastParameters goes to
    /// the viewer's Initialize.
    /// </summary>
    public ReportDialog(ReportItem reportItem, OutlookItem dataItem, bool rememberLastParameters = false) : base(true, (IUserLicenseLocalItemStore) DataStorage.CreateLocalItemStore()) {

      if (reportItem == null) {
        throw new ArgumentNullException("reportItem");
      }

      this.reportItem = reportItem;
      this.dataItem = dataItem;

      this.InitializeComponent();
      this.jalsaRenReportViewer.Initialize(ItemStore, rememberLastParameters);
    }

    public override string GetWindowTitle() {
      return this.reportItem.FileAs;
    }

    public jalsaRenReportViewer ReportViewer => this.jalsaRenReportViewer;

    protected override Icon GetWindowIcon() {
      return ResourceManager.Instance.GetIcon("Reports");
    }

    protected override void OnLoad(System.EventArgs e) {
      base.OnLoad(e);
      // Opening waits for OnLoad, after Initialize in the constructor has given the viewer its
      // store.
      this.jalsaRenReportViewer.OpenReport(this.reportItem, this.dataItem, false);
    }

    protected override FormWindowState DefaultWindowState => FormWindowState.Maximized;

    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
        // This dialog created the store in its constructor, so it also disposes it.
        if (ItemStore != null) {
          ItemStore.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.jalsaRenReportViewer = new jalsaRenReportViewer();
      this.SuspendLayout();

      this.jalsaRenReportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.jalsaRenReportViewer.Location = new System.Drawing.Point(0, 0);
      this.jalsaRenReportViewer.Name = "jalsaRenReportViewer";
      this.jalsaRenReportViewer.Size = new System.Drawing.Size(745, 665);
      this.jalsaRenReportViewer.TabIndex = 0;

      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(745, 665);
      this.Controls.Add(this.jalsaRenReportViewer);
      this.Name = "ReportDialog";
      this.Text = "ReportDialog";

      this.ResumeLayout(false);
    }

  }
}
