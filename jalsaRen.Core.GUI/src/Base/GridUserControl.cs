/*
 * Abstract base for a control that hosts a grid and can cover itself with a full-size placeholder
 * when there are no items. ShowNoItemsControl docks the placeholder over the control. It routes
 * the placeholder's link click to OnNewItemClicked, and its drag-over and drop to the same
 * DataObjectWrapper hooks the subclass's grid can use. HideNoItemsControl detaches the placeholder
 * and disposes it. Subclasses decide which dropped data is accepted and what a drop does.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Base
{
  [TypeDescriptionProvider(typeof (AbstractControlDescriptionProvider<GridUserControl, XtraUserControl>))]
  public abstract class GridUserControl : XtraUserControl
  {
    private NoItemsControl noItemsControl;
    private IContainer components;

    public abstract bool IsUserViewsSupported { get; }

    public abstract string LayoutStorageKey { get; }

    public abstract string LayoutStorageSubKey { get; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    protected internal abstract IUserLicenseLocalItemStore ItemStore { get; }

    public abstract bool IsNewItemAllowed { get; }

    protected internal abstract void OnNewItemClicked();

    [DefaultValue(null)]
    public string NoItemsInfoText { get; set; }

    [DefaultValue(true)]
    public bool ShowActions { get; set; }

    protected GridUserControl()
    {
      this.InitializeComponent();
      this.ShowActions = true;
    }

    public virtual bool IsDropDataSupported(DataObjectWrapper data) => false;

    public virtual void OnDropData(DataObjectWrapper data)
    {
    }

    /// <summary>
    /// Each call creates and adds a new placeholder and overwrites the field, so it pairs with
    /// HideNoItemsControl. NoItemsInfoText and the actions flag are read only at creation, so later
    /// property changes don't reach a placeholder that is already shown.
    /// </summary>
    public virtual void ShowNoItemsControl()
    {
      this.noItemsControl = new NoItemsControl()
      {
        Dock = DockStyle.Fill,
        NoItemsInfoText = this.NoItemsInfoText
      };
      this.noItemsControl.OpenLink += (s, e) => this.noItemsControl_OpenLink();
      this.noItemsControl.ShowActions = this.ShouldShowActions();
      this.noItemsControl.AllowDrop = true;
      this.noItemsControl.DragOver += (s, e) => this.noItemsControl_DragOver(s, e);
      this.noItemsControl.DragDrop += (s, e) => this.noItemsControl_DragDrop(s, e);
      ((Control) this).Controls.Add((Control) this.noItemsControl);
    }

    private void noItemsControl_OpenLink() => this.OnNewItemClicked();

    private void noItemsControl_DragOver(object sender, DragEventArgs e) => this.OnDataGridDragOverInternal(sender, e);

    private void noItemsControl_DragDrop(object sender, DragEventArgs e) => this.OnDataGridDragDropInternal(sender, e);

    /// <summary>
    /// Actions show only when ShowActions is true and the subclass also allows new items. For
    /// example, ShowActions true with IsNewItemAllowed false hides them.
    /// </summary>
    private bool ShouldShowActions() => !this.ShowActions ? false : this.IsNewItemAllowed;

    /// <summary>
    /// The field is cleared before removal, so a repeated call returns early at the null check.
    /// </summary>
    public void HideNoItemsControl()
    {
      if (this.noItemsControl == null)
        return;
      NoItemsControl control = this.noItemsControl;
      this.noItemsControl = null;
      this.RemoveControl((Control) control);
      if (((Control) control).IsDisposed || ((Control) control).Disposing)
        return;
      ((Control) control).Dispose();
    }

    /// <summary>
    /// Copy is the only effect offered. Answering None when IsDropDataSupported rejects the data
    /// keeps WinForms from raising DragDrop for that drag.
    /// </summary>
    protected void OnDataGridDragOverInternal(object sender, DragEventArgs e) => e.Effect = this.IsDropDataSupported(new DataObjectWrapper(e.Data)) ? DragDropEffects.Copy : DragDropEffects.None;

    /// <summary>
    /// Protected so a subclass's own grid can share the same accept and drop path as the
    /// placeholder.
    /// </summary>
    protected void OnDataGridDragDropInternal(object sender, DragEventArgs e) => this.OnDropData(new DataObjectWrapper(e.Data));

    private void RemoveControl(Control control)
    {
      if (control == null)
        return;
      control.Visible = false;
      this.Controls.Remove(control);
      control.Dispose();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = (IContainer) new Container();
      ((Control) this).SuspendLayout();
      this.Appearance.BackColor = Color.White;
      this.Appearance.Options.UseBackColor = true;
      ((ContainerControl) this).AutoScaleDimensions = new SizeF(6f, 13f);
      ((ContainerControl) this).AutoScaleMode = AutoScaleMode.Font;
      ((Control) this).Name = "ProgressUserControl";
      ((Control) this).Size = new Size(395, 218);
      ((Control) this).ResumeLayout(false);
    }
  }
}
