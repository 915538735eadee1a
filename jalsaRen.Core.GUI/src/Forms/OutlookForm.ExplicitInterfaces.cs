/*
 * Part of OutlookForm that routes drag-and-drop onto its relations control and maps its explicitly
 * implemented interface members straight onto the form's own events and properties. It also keeps
 * the layout undo, redo and reset buttons in step with the item detail container, and builds
 * ribbon buttons for adding relations. Three small bar items follow. One is a status-bar caption
 * that re-reads its descriptor. Another is a menu item that runs a descriptor's command. The last
 * is a private-item toggle that stays visible and keeps its own tooltip while pressed.
 */
#region Usings
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Bars;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.GUI.WPF.Forms;
using jalsaRen.Core.GUI.WPF.Forms.Models;
using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
using jalsaRen.Core.GUI.WPF.Forms.Models.StatusBarDescriptors;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Modules;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Resources;
using jalsaRen.Core.GUI.Managers;
using IProgressBarInterface = jalsaRen.Core.GUI.Interfaces.IProgressBarInterface;
using BarManager = jalsaRen.Core.GUI.Bars.BarManager;
using DragDropEffects = System.Windows.Forms.DragDropEffects;
#endregion

namespace jalsaRen.Core.GUI.Forms {
	public partial class OutlookForm : RibbonFormBase, IDataItemDetailForm, IResourcesProvider, ILinkableDataItemContainer, IDataItemContainer, IOutlookDialog,
		IIndexableDataItem, IItemIdentificator, ILinkWithItemContainer, ILinkWithNewDataProvider, IRelationGridParent, ILayoutCustomizableForm, IPrintableForm,
		IOutlookItemContainer, ISkipChildControls, IProgressBarInterface, IPersistStateWindowWithLayout, IPersistStateWindow {

		/// <summary>
		/// The effect is Copy only when the relations control accepts the wrapped data; otherwise
		/// None, which stops Windows Forms from raising DragDrop for that drop.
		/// </summary>
		private void OnDragOver(object sender, System.Windows.Forms.DragEventArgs e) {
			DataObjectWrapper data = new DataObjectWrapper(e.Data);
			e.Effect = RelationsControl.CanDropData(data) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		/// <summary>
		/// Acceptance is not rechecked here, because DragDrop only arrives after OnDragOver left a
		/// non-None effect.
		/// </summary>
		private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
			DataObjectWrapper data = new DataObjectWrapper(e.Data);
			RelationsControl.DropData(data);
		}
		/// <summary>
		/// Handlers subscribed through the interface go onto the form's own Load event, so they
		/// fire on the normal form load.
		/// </summary>
		event System.EventHandler IDataItemDetailForm.Load {
			add {
				this.Load += value;
			}
			remove {
				this.Load -= value;
			}
		}
		bool IDataItemDetailForm.IsDisposed => base.IsDisposed;
		void IDataItemDetailForm.Show() {
			Show();
		}

		void IDataItemDetailForm.Close() {
			Close();
		}
		/// <summary>
		/// Layout position and size read and write the real window bounds, so changing them moves
		/// or resizes the form itself.
		/// </summary>
		Point ILayoutCustomizableForm.Location {
			get {
				return base.Location;
			}

			set {
				base.Location = value;
			}
		}

		Size ILayoutCustomizableForm.Size {
			get {
				return base.Size;
			}

			set {
				base.Size = value;
			}
		}
		Control.ControlCollection IDataItemContainer.Controls => this.Controls;

		/// <summary>
		/// These members let a window-state persister listen for closing, resizing and moving, and
		/// read or restore bounds, border style and window state without knowing the concrete form
		/// type.
		/// </summary>
		event System.Windows.Forms.FormClosingEventHandler IPersistStateWindow.FormClosing {
			add {
				FormClosing += value;
			}

			remove {
				FormClosing -= value;
			}
		}

		event EventHandler IPersistStateWindow.Resize {
			add {
				this.Resize += value;
			}

			remove {
				this.Resize -= value;
			}
		}

		event EventHandler IPersistStateWindow.Move {
			add {
				this.Move += value;
			}

			remove {
				this.Move -= value;
			}
		}
		int IPersistStateWindow.Left {
			get {
				return base.Left;
			}

			set {
				base.Left = value;
			}
		}
		int IPersistStateWindow.Top {
			get {
				return base.Top;
			}

			set {
				base.Top = value;
			}
		}

		int IPersistStateWindow.Width {
			get {
				return base.Width;
			}

			set {
				base.Width = value;
			}
		}

		int IPersistStateWindow.Height {
			get {
				return base.Height;
			}

			set {
				base.Height = value;
			}
		}

		Point IPersistStateWindow.Location {
			get {
				return base.Location;
			}

			set {
				base.Location = value;
			}
		}

		Size IPersistStateWindow.Size {
			get {
				return base.Size;
			}

			set {
				base.Size = value;
			}
		}

		FormBorderStyle IPersistStateWindow.FormBorderStyle {
			get {
				return base.FormBorderStyle;
			}

			set {
				base.FormBorderStyle = value;
			}
		}

		FormWindowState IPersistStateWindow.WindowState {
			get {
				return base.WindowState;
			}

			set {
				base.WindowState = value;
			}
		}

		Control.ControlCollection IPersistStateWindow.Controls => this.Controls;

		/// <summary>
		/// The three button states are re-read from ItemDetailContainer on every undo-stack change,
		/// so they never lag behind the container's history.
		/// </summary>
		private void OnUndoRedoUpdated(object sender, System.EventArgs e)
		{
			((BarItem)this.barButtonLayoutResetToDefault).Enabled = this.ItemDetailContainer.IsResetLayoutToDefaultEnabled;
			((BarItem)this.barButtonLayoutUndo).Enabled = this.ItemDetailContainer.IsUndoLayoutChangeEnabled;
			((BarItem)this.barButtonLayoutRedo).Enabled = this.ItemDetailContainer.IsRedoLayoutChangeEnabled;
			// The null-conditional call skips the notification when no customization form is open.
			this.LayoutControl.CustomizationForm?.OnUndoStackChanged(this.LayoutControl);
		}

		/// <summary>
		/// The image and caption come from the tag's table name. Each call appends one image to
		/// ImageCollection and uses the returned index. Enabled is computed once here, so later
		/// changes in relation rules need a separate refresh.
		/// </summary>
		private BarButtonItem CreateRelationButton(RelationItemButtonTag buttonTag, ItemClickEventHandler clickEventHandler)
		{
			Bitmap relImage = ResourceManager.GetModuleRelationImage(buttonTag.TableName, buttonTag.IsAddNewRelationType);
			string buttonText = ModuleManager.GetModuleResourceString(buttonTag.TableName, "ITEM_OUTLOOK_CAPTION");
			BarButtonItem relationButton = new BarButtonItem((DevExpress.XtraBars.BarManager)this.Ribbon.Manager, buttonText)
			{
				ImageIndex = this.ImageCollection.Images.Add((Image)relImage),
				Tag = buttonTag,
				Enabled = this.CanAddRelationsWith(buttonTag.RelationItemInfo, buttonTag.IsAddNewRelationType, true)
			};
			((BarItem)relationButton).ItemClick += clickEventHandler;
			return relationButton;
		}
		/// <summary>
		/// The button's Tag must be a RelationItemButtonTag, as set by CreateRelationButton; any
		/// other type throws InvalidCastException. The result is just the helper's
		/// CanAddRelationsWith answer for that tag.
		/// </summary>
		internal static bool IsAddNewRelationButtonEnabled(LinkWithItemHelper linkWithItemHelper, BarButtonItem barButton)
		{
			RelationItemButtonTag buttonTag = (RelationItemButtonTag)((BarItem)barButton).Tag;
			if (!linkWithItemHelper.CanAddRelationsWith(buttonTag.RelationItemInfo, buttonTag.IsAddNewRelationType))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Leaves design mode by restoring the title, turning off customization and disabling all
		/// five layout buttons. The workflow view and grid tab control get back the enabled states
		/// the caller recorded before customization began.
		/// </summary>
		private void CancelCustomizationMode(bool previousWorkflowViewEnabledStatus, bool previousGridTabControlEnabledStatus)
		{
			this.SetWindowTitle();
			this.LayoutControl.AllowCustomization = false;
			((BarItem)this.barButtonLayoutSave).Enabled = false;
			((BarItem)this.barButtonQuitDesign).Enabled = false;
			((BarItem)this.barButtonLayoutResetToDefault).Enabled = false;
			((BarItem)this.barButtonLayoutUndo).Enabled = false;
			((BarItem)this.barButtonLayoutRedo).Enabled = false;
			// Each control is restored only if it exists; a missing one is skipped.
			if (this.WorkflowView != null)
				((System.Windows.Forms.Control)this.WorkflowView).Enabled = previousWorkflowViewEnabledStatus;
			if (this.GridTabControl != null)
				((System.Windows.Forms.Control)this.GridTabControl).Enabled = previousGridTabControlEnabledStatus;
		}
	}

	/// <summary>
	/// A status-bar caption bound to a required descriptor; the text is refreshed at construction
	/// and on each UpdateCaption call.
	/// </summary>
	internal class StatusBarStaticItem : DevExpress.XtraBars.BarStaticItem
	{
		private StatusBarFieldDescriptor statusBarFieldDescriptor;

		internal StatusBarStaticItem(StatusBarFieldDescriptor statusBarFieldDescriptor)
		{
			if (statusBarFieldDescriptor == null)
			{
				throw new ArgumentNullException("statusBarFieldDescriptor");
			}
			this.statusBarFieldDescriptor = statusBarFieldDescriptor;
			UpdateCaption();
		}

		internal void UpdateCaption()
		{
			// The descriptor recomputes its caption first, so the value read next is current.
			statusBarFieldDescriptor.RefreshCaption();
			Caption = statusBarFieldDescriptor.Caption;
			// A 70-character caption gets a fixed width of 256, while a 20-character one gets 0.
			Width = statusBarFieldDescriptor.Caption.Length > 64 ? 256 : 0;
		}
	}
	/// <summary>
	/// The caption is fixed at construction. Enabled is copied then and again only when
	/// UpdateEnabledStatus is called.
	/// </summary>
	internal class StatusBarItemMenuItem : BarButtonItem
	{
		private readonly MenuItemDescriptor menuItem;

		internal StatusBarItemMenuItem(DevExpress.XtraBars.BarManager manager, MenuItemDescriptor menuItem)
			: base(manager, menuItem.Caption)
		{
			this.menuItem = menuItem;
			UpdateEnabledStatus();
		}

		internal void UpdateEnabledStatus()
		{
			Enabled = menuItem.Enabled;
		}

		/// <summary>
		/// A click runs the descriptor's command with a null parameter instead of calling base
		/// OnClick.
		/// </summary>
		protected override void OnClick(BarItemLink link)
		{
			menuItem.Command.Execute(null);
		}
	}

	/// <summary>
	/// A pressed-state toggle for private items, gated by a licensed functionality, with its
	/// caption taken from the MI_Private translation key.
	/// </summary>
	internal class PrivateItemBarButtonItem : FunctionalityRestrictingBarButtonItem
	{
		private DevExpress.Utils.SuperToolTip superTip;

		public PrivateItemBarButtonItem()
			: base(Functionality.AllowCreatingUpdatingDeletingPrivateNotHistoryHistory)
		{
			Translate = "MI_Private";
			MoreInfoTypeHint = Licence.Restrictions.LicenseRestriction.MoreInfoTypeHint.None;
		}

		/// <summary>
		/// While pressed, the getter returns the last value assigned through this setter rather
		/// than whatever base.SuperTip currently holds.
		/// </summary>
		public override DevExpress.Utils.SuperToolTip SuperTip
		{
			get
			{
				if (Down)
				{
					return this.superTip;
				}

				return base.SuperTip;
			}

			set
			{
				superTip = base.SuperTip = value;
			}
		}

		/// <summary>
		/// A pressed button is always visible whatever Visibility was assigned; the assigned value
		/// applies again once it is released.
		/// </summary>
		public override DevExpress.XtraBars.BarItemVisibility Visibility
		{
			get
			{
				if (Down)
				{
					return DevExpress.XtraBars.BarItemVisibility.Always;
				}

				return base.Visibility;
			}

			set
			{
				base.Visibility = value;
			}
		}

		/// <summary>
		/// When pressed, a click only toggles it off and skips the base click handling; otherwise
		/// the base handles it.
		/// </summary>
		protected override void OnClick(BarItemLink link)
		{
			if (Down)
			{
				Toggle(link);
			}
			else
			{
				base.OnClick(link);
			}
		}
	}
}
