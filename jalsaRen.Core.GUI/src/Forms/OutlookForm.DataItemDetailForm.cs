/*
 * Handles the item-detail side of the Outlook-style form: reloading the item from the database,
 * walking child controls once to record the layout controls, rich edit, relations control,
 * workflow view and grid-tab splitter, showing the notification panel, locking controls and ribbon
 * buttons, saving, collecting printable controls, and moving focus to the first invalid field.
 * InitializeControl fills the WorkflowView, GridTabControl, GridTabControlSplitter and
 * RelationsControl members, and the lock, focus, print and tab methods use them later, so it must
 * run first. SaveItem hands off to RefreshForm with the on-save flag, and the ribbon refresh reads
 * IsNewItem and IsFormLocked. When a form closes on an item that was never created, OnClosed
 * removes that item's relations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Helpers;
using DevExpress.XtraLayout;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Forms;
using DevExpress.XtraPrinting.Preview;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;
using DevExpress.XtraGrid.Columns;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Printing.PrintItems;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.WPF.Forms.Enums;
using System.Runtime.InteropServices;
using System.Text;
using System.ComponentModel;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Dialogs;
using static jalsaRen.Core.GUI.Common.Design;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Modules;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using jalsaRen.Core.Resources;
using IProgressBarInterface = jalsaRen.Core.GUI.Interfaces.IProgressBarInterface;
using RelationItem = jalsaRen.Core.Xml.Base.RelationItem;

namespace jalsaRen.Core.GUI.Forms
{
  public partial class OutlookForm
    : RibbonFormBase, IDataItemDetailForm, IResourcesProvider, ILinkableDataItemContainer, IDataItemContainer, IOutlookDialog,
      IWin32Window, IIndexableDataItem, IItemIdentificator, ILinkWithItemContainer, ILinkWithNewDataProvider, IRelationGridParent,
      ILayoutCustomizableForm, IPrintableForm, IOutlookItemContainer, ISkipChildControls, IDisposable, IProgressBarInterface, IPersistStateWindowWithLayout, IPersistStateWindow
  {
    #region IDataItemDetailForm implementation

    /// <summary>
    /// Refreshes the form.
    /// </summary>
    /// <param name="forceRefreshWithoutSave">If true, forces the refresh without the standard questions - about saving the item.</param>
    /// <param name="isOnSaveRefresh">If true, refresh is being called from the SaveItem - we don't need to ask user then.</param>
    /// <param name="isOnShowOpenedFormRefresh">If true, refresh is not displaying confirm save questions.</param>
    /// <returns>True if the refresh was done.</returns>
    public bool RefreshForm(bool forceRefreshWithoutSave = false, bool isOnSaveRefresh = false, bool isOnShowOpenedFormRefresh = false)
    {
      // Returns false without touching anything while the form is being torn down or before it has
      // a window handle, because the reload below works on live controls.
      if (IsDisposed || Disposing || !IsHandleCreated)
      {
        return false;
      }

      // Only the force and on-save flags reach CanRefreshForm, and a false result stops the
      // refresh before any data is reloaded. The show-opened flag is only passed on to
      // AfterRefreshed.
      var runRefresh = this.CanRefreshForm(forceRefreshWithoutSave, isOnSaveRefresh);
      if (!runRefresh)
      {
        return false;
      }

      // The steps run in order under a wait cursor: clear the new-item flag, reload data, set the
      // title, reload controls, update the ribbon, then notify the item and any listeners.
      GUI.Common.Design.DisplayWaitCursor(delegate
      {
        // Cleared first, so the ribbon refresh below builds its LinkWithItemHelper with the item
        // treated as saved (!IsNewItem is true).
        IsNewItem = false;

        // If loading throws, the delegate ends here with IsNewItem already false, and the title,
        // controls and ribbon are not updated.
        diItem.LoadFromDatabase(); //can throw

        // refresh the title
        SetWindowTitle();

        // suspend layout
        SuspendLayout();
        // The try/finally makes ResumeLayout run even when reloading a control throws, so layout
        // is never left suspended.
        try
        {
          this.ReloadFormControls();
        }
        finally
        {
          //show the view
          ResumeLayout();
        }

        // Runs after the controls are reloaded, so the button and status-bar states reflect the
        // freshly loaded item.
        RefreshRibbonControlsAndStatusBar();

        // DataItem refresh is complete.
        diItem.OnAfterRefresh();

        // Perform custom logic after form refresh is complete
        if (AfterRefreshed != null)
        {
          // The event args carry all three flags, so handlers can tell a forced, on-save or
          // show-opened refresh apart.
          AfterRefreshed(this, new RefreshFormEventArgs(diItem, forceRefreshWithoutSave, isOnSaveRefresh, isOnShowOpenedFormRefresh));
        }
      });
      return true;
    }

    #endregion

    /// <summary>
    /// Applies the current licence state again: clears an upgrade notification, unlocks the form
    /// when nothing else holds it locked, and refreshes relation visibility, restricted editors,
    /// workflow statuses and the special-field count check.
    /// </summary>
    public void RefreshLicenseRestrictions()
    {
      // This caption is compared with the captions of the links that ShowWindowNotification stored
      // in infoPanel.Tag.
      string upgradePlanCaption = ResourceManager.GetResourceString("UpgradePlan");
      if(infoPanel.Visible)
      {
        // Tag holds the links array passed to ShowWindowNotification. The as-cast gives null when
        // Tag holds anything else.
        NotificationHyperlink[] links = infoPanel.Tag as NotificationHyperlink[];
        if(links != null && links != null && links.Any(link => link.Caption == upgradePlanCaption))
        {
          HideWindowNotification();
        }
      }
      // This path can only unlock. The form stays locked while a workflow action holds it or while
      // the licence is expired and the system locked.
      if(!WorkflowView.IsFormLockedByAction && !((LicenseKeyManager)((IUserLicenseItemStore)ItemStore).UserLicenseHelper.Manager).IsLicenseKeyExpiredAndSystemLocked)
      {
        ChangeFormLockStatus(false);
      }
      // Every IRelationControl found is cast to IPermissionEnabledControl, so each one must
      // implement that interface too.
      foreach (Control control in Controls.All(x => x is IRelationControl))
      {
        ((IPermissionEnabledControl)control).SetControlVisibility(ItemStore, (OutlookItem)DataItem);
      }
      Ribbon.Refresh();
      RelationsControl?.RefreshLicenseRestrictions();
      // Only editors whose Properties object implements IFunctionalityRestrictingElement are asked
      // to reapply their restriction.
      foreach (Control editor in Controls.All(x => x is BaseEdit && ((BaseEdit)x).Properties is IFunctionalityRestrictingElement, true, false))
      {
        ((IFunctionalityRestrictingElement)((BaseEdit)editor).Properties).RefreshLicenceFunctionalityRestriction();
      }
      // Workflow items read their statuses again, and the view is invalidated so it repaints with
      // them.
      if (DataItem is WorkflowBusinessObject bo)
      {
        bo.RefreshWorkflowStatuses();
        WorkflowView.Invalidate();
      }
      this.CheckSpecialFieldsCountRestriction();
    }

    public void ActivateFormattingRibbonPage()
    {
      // Skips reselecting when the formatting page is already showing.
      if (Ribbon.SelectedPage == richEditRibbonPage)
      {
        return;
      }

      RibbonControl.SelectPage(richEditRibbonPage);
    }

    /// <summary>
    /// Wires a rich edit's focus events so the formatting ribbon category and zoom bar appear while
    /// an editor has focus and hide when focus goes elsewhere.
    /// </summary>
    protected void InitializeRichEdit(jalsaRenRichEdit richEdit)
    {
      richEdit.ZoomChanged += richEditControl_ZoomChanged;
      richEdit.GotFocus += (sender, args) =>
        {
          // The bar controller is shared, so it is pointed at whichever rich edit gains focus. The
          // ribbon formatting commands then act on that editor.
          if (richEditBarController.RichEditControl != sender)
          {
            richEditBarController.RichEditControl = (jalsaRenRichEdit)sender;
          }
          UpdateZoomBar();
          // If the category is already visible, the page and zoom bar were shown on an earlier
          // focus, so nothing more is needed.
          if (ribbonPageCategoryEdit.Visible)
          {
            return;
          }
          barEditItemZoom.Visibility = BarItemVisibility.Always;
          richEditRibbonPage.Visible = ribbonPageCategoryEdit.Visible = true;
        };

     
      richEdit.LostFocus += (sender, args) =>
        {
          // GetFocusedControl asks the system for the focused window, so it can find a control in
          // another form, such as a formatting dialog.
          Control focusedControl = this.GetFocusedControl();
          var parentForm = focusedControl?.FindForm();
          // When focus moves to a formatting dialog, print preview, the ribbon, the status bar or
          // another rich edit, the formatting UI stays visible, because these are used together
          // with the editor.
          if (parentForm is HyperlinkDialog || parentForm is SymbolForm || parentForm is SearchTextForm ||
            parentForm is PrintPreviewRibbonFormEx || parentForm is PrintEditorForm ||
            focusedControl is RibbonStatusBar || focusedControl is jalsaRenRichEdit ||
            focusedControl is RibbonControl || focusedControl is RibbonMinimizedGroupPopupForm)
          {
            return;
          }
          // Only the category and zoom bar are hidden. richEditRibbonPage.Visible is left as it
          // is.
          barEditItemZoom.Visibility = BarItemVisibility.Never;
          ribbonPageCategoryEdit.Visible = false;
        };
    }

    /// <summary>
    /// Walks the control tree recursively. It initializes IOutlookControls and records the special
    /// controls into form members; when a type appears more than once, the last assignment wins.
    /// </summary>
    private void InitializeControl(Control control, bool initializeOutlookControl = true)
    {
      foreach (Control childControl in control.Controls)
      {
        // For a nested container, only its descendants are walked, with outlook initialization
        // off. The container itself is not initialized or checked for the other types.
        if (childControl is ItemDetailContainerBase)
        {
          // in situations when are we using nested DiContainers, we won't need to initialize this control manually again
          this.InitializeControl(childControl, false);
          continue;
        }

        if (initializeOutlookControl)
        {
          var outlookControl = childControl as IOutlookControl;
          // The form is passed twice, once for each of the two roles InitializeOutlookControl
          // expects.
          outlookControl?.InitializeOutlookControl(itemStore, this, this);
        }

        // Only the inner child named "layoutControl" is registered, and Single throws unless
        // exactly one exists. The children of this control are not walked further.
        if (childControl is jalsaRenAdditionalFieldsControl)
        {
          LayoutControls.Add((LayoutControl)childControl.Controls.Find("layoutControl", false).Single());
          continue;
        }

        var layoutControlTyped = childControl as LayoutControl;
        if (layoutControlTyped != null)
        {
          // register the LayoutControl for autocompletion initialization after the form is loaded
          LayoutControls.Add(layoutControlTyped);
        }

        var langControl = childControl as ILangControl;
        langControl?.SetCultureText();

        // only supports one RichEdit!
        var jalsaRenRichEdit = childControl as jalsaRenRichEdit;
        // Each rich edit found is wired. The bar controller ends up pointing at the last one in
        // traversal order until focus changes.
        if (jalsaRenRichEdit != null)
        {
          richEditBarController.RichEditControl = jalsaRenRichEdit;
          InitializeRichEdit(jalsaRenRichEdit);
        }

        var relationsControl = childControl as IRelationsControl;
        if (relationsControl != null)
        {
          RelationsControl = relationsControl;
        }

        var jalsaRenWorkflowView = childControl as jalsaRenWorkflowView;
        if (jalsaRenWorkflowView != null)
        {
          // The custom fields and history panels are handed to the workflow view as the controls
          // that block its visibility.
          jalsaRenWorkflowView.SetVisibilityBlockingControls(new[]{
            pnlCustomFields, pnlHistory
          });
          WorkflowView = jalsaRenWorkflowView;
        }

        var tabControl = childControl as jalsaRenGridTabControl;
        if (tabControl != null)
        {
          GridTabControl = tabControl;
          // When the tab control sits in a split group panel, the splitter is that panel's parent.
          // The cast throws if the parent is not a SplitContainerControl.
          SplitGroupPanel splitPanel = tabControl.Parent as SplitGroupPanel;
          if (splitPanel != null)
          {
            GridTabControlSplitter = (SplitContainerControl)splitPanel.Parent;
          }
        }

        // This fallback takes the first jalsaRenSplitContainerControl only while no splitter is
        // set. A tab control found later still overwrites it at the assignment above.
        if (GridTabControlSplitter == null)
        {
          var splitter = childControl as jalsaRenSplitContainerControl;
          if (splitter != null)
          {
            GridTabControlSplitter = splitter;
          }
        }
        var skipChildControls = childControl as ISkipChildControls;
        // Controls that report SkipChildControls are not descended into. Other children are walked
        // with outlook initialization on, even inside a nested-container pass.
        if (skipChildControls == null || !skipChildControls.SkipChildControls)
        {
          if (childControl.Controls.Count > 0)
          {
            InitializeControl(childControl, true);
          }
        }
      }
    }

    /// <summary>
    /// Shows the window notification.
    /// </summary>
    /// <param name="title">The title.</param>
    /// <param name="message">The message.</param>
    /// <param name="notificationType">Type of the notification.</param>
    /// <param name="resetWithItemSave">If set to <c>true</c> the notification reset with first item save.</param>
    /// <param name="checkDuplicity">if set to <c>true</c> the notification will not be shown if already visible.</param>
    /// <param name="notificationCloseCallback">Callback will be executed when the notification will be closed.</param>
    /// <param name="links">The links.</param>
    public void ShowWindowNotification(string title, string message, NotificationType notificationType = NotificationType.Info, bool resetWithItemSave = true, bool checkDuplicity = true, Action notificationCloseCallback = null, params NotificationHyperlink[] links)
    {
      // A null or empty message throws ArgumentNullException, even though an empty string is not
      // null.
      if (string.IsNullOrEmpty(message))
      {
        throw new ArgumentNullException("message");
      }

      // The title is bolded and prefixed. For example, title "Saved" and message "Done" give
      // "<b>Saved</b>: Done". With no title, the message is shown alone.
      lblInfo.Text = !string.IsNullOrEmpty(title) ? string.Format("<b>{0}</b>: {1}", title, message) : message;
      infoPanel.Visible = true;
      // RefreshLicenseRestrictions reads these links back from Tag.
      infoPanel.Tag = links;
      if (notificationCloseCallback != null)
      {
        // The callback runs when the panel's close button is clicked.
        btnCloseInfo.Click += (sender, e) =>
          {
            notificationCloseCallback();
          };
      }
    }

    /// <summary>
    /// Shows the feedback request.
    /// </summary>
    public void ShowFeedbackRequest()
    {
    }

    /// <summary>
    /// Hides the window notification.
    /// </summary>
    public void HideWindowNotification()
    {
      if (!infoPanel.Visible)
        return;
      infoPanel.Visible = false;
    }


    /// <summary>
    /// Hides the window notification.
    /// </summary>
    /// <param name="notificationTitle">The notification title.</param>
    /// <param name="suppressAnimation">if set to <c>true</c> turns the animations off.</param>
    public void HideWindowNotification(string notificationTitle, bool suppressAnimation = false)
    {
      if (string.IsNullOrEmpty(notificationTitle))
      {
        throw new ArgumentException("'notificationTitle' cannot be null or empty.", nameof(notificationTitle));
      }
    }

    /// <summary>
    /// Hides the feedback request.
    /// </summary>
    public void HideFeedbackRequest()
    {
    }

    /// <summary>
    /// Locks the form.
    /// </summary>
    public void LockForm()
    {
      ChangeFormLockStatus(true);
    }

    /// <summary>
    /// Changes the item lock status.
    /// </summary>
    /// <param name="locked">if set to <c>true</c> the item is locking.</param>
    private void ChangeFormLockStatus(bool locked)
    {
      // IsFormLocked is also passed to every LinkWithItemHelper built in this form, so relation
      // menu states follow the lock.
      IsFormLocked = locked;
      foreach (Control control in Controls.All(x => x is IOutlookControl))
      {
        ((IOutlookControl)control).LockItem(locked);
      }
      // WorkflowView is set in InitializeControl, so this needs that walk to have found a workflow
      // view.
      WorkflowView.WorkflowItem.RefreshWorkflowStatuses();
      // A chained assignment: all seven buttons are set to the same value, !locked.
      barButtonDelete.Enabled = 
        barButtonItemSaveAndClose.Enabled = 
        barButtonSave.Enabled = 
        barButtonPrivateItem.Enabled = 
        barButtonItemAddNewRelation.Enabled = 
        barButtonItemAddExistRelation.Enabled =
        barButtonItemGdpr.Enabled = !locked;
      // Save-and-new is checked for null before it is set.
      if (barButtonItemSaveAndNew != null)
      {
        barButtonItemSaveAndNew.Enabled = !locked;
      }
    }

    public virtual object GetControlValue(string fieldNameOrPermissionKey)
    {
      // The "Private" key is answered from the ribbon toggle's Down state instead of an item
      // control.
      if (fieldNameOrPermissionKey == "Private")
        return barButtonPrivateItem.Down;
      return ItemDetailContainer.GetControlValue(fieldNameOrPermissionKey);
    }

    public bool CanAddRelationsWith(RelationItem relationItemInfo, bool targetIsNewItem = false, bool checkParentItemIsSaved = true)
    {
      // A new helper is built on every call from the current item, store, saved state and lock
      // state.
      return new LinkWithItemHelper((OutlookItem)DataItem, ItemStore, !IsNewItem, IsFormLocked).CanAddRelationsWith(relationItemInfo, targetIsNewItem);
    }

    public virtual bool SaveItem(bool closing = false, bool refreshAfterSave = true, bool displayOptionalMessages = true)
    {
      bool dataItemSaved;
      // Passes the form's before/after-save events, both validators and a callback that marks the
      // item as created and no longer new. dataItemSaved reports whether the item was actually
      // written.
      if (!this.SaveItem(BeforeSaved, AfterSaved, ValidateItem, ValidateControls, () =>
        {
          DataItemCreated = true;
          IsNewItem = false;
        }, out dataItemSaved, closing, displayOptionalMessages))
      {
        return false;
      }

      // When closing, or when no refresh is wanted, a successful save returns true without
      // reloading.
      if (closing || (!refreshAfterSave))
      {
        return true;
      }

      // dataItemSaved becomes forceRefreshWithoutSave, and the on-save flag is set. The save
      // reports whatever the refresh returns, so a refused refresh gives false even after a save.
      return RefreshForm(dataItemSaved, true);

    }

    public void RefreshHeaderInformation()
    {
    }

    public void RefreshRibbonControlsAndStatusBar()
    {
      // Only links whose item is a StatusBarStaticItem have their captions updated. Other links
      // are skipped by the as-casts.
      foreach (var link in (IEnumerable)StatusBar.ItemLinks)
      {
        var barButtonLink = link as BarStaticItemLink;
        var statusBarStaticItem = barButtonLink?.Item as StatusBarStaticItem;
        statusBarStaticItem?.UpdateCaption();
      }

      SetRibbonButtonsState(false);

      // One helper, built from the current saved and lock state, is shared by both relation menus.
      LinkWithItemHelper linkHelper = new LinkWithItemHelper((OutlookItem)DataItem, ItemStore, !IsNewItem, IsFormLocked);
      foreach (BarButtonItemLink link in popupMenuAddNewRelation.ItemLinks)
      {
        link.Item.Enabled = IsAddNewRelationButtonEnabled(linkHelper, link.Item);
      }

      foreach (BarButtonItemLink link in popupMenuAddExistRelation.ItemLinks)
      {
        // Items in the add-existing menu are checked with the same IsAddNewRelationButtonEnabled
        // rule as the add-new menu.
        link.Item.Enabled = IsAddNewRelationButtonEnabled(linkHelper, link.Item);
      }
    }

    public void HideRelationsControlContainer()
    {
      // Shows only the first panel, hiding the relation grids. GridTabControlSplitter must already
      // be set by InitializeControl.
      GridTabControlSplitter.PanelVisibility = SplitPanelVisibility.Panel1;
    }

    public void ActivateTab(string folderName, Dictionary<string, ColumnFilterInfo> columnsFilters = null)
    {
      GridTabControl.ActivateTab(folderName);

      // With no filters, only the tab switch happens.
      if (columnsFilters.IsEmpty())
        return;

      foreach (var item in columnsFilters)
      {
        GridTabControl.SetTabGridFilter(folderName, item.Key, item.Value, false);
      }
    }

    /// <summary>
    /// This is an iterator, so the custom-fields initialization runs on first enumeration, not when
    /// the method is called.
    /// </summary>
    public IEnumerable<IPrintableControl> GetPrintableControls()
    {
      if (!customFieldsControl.IsInitialized)
      {
        customFieldsControl.InitializeControls();
      }

      // Layout controls directly inside an additional-fields control are left out of this pass.
      foreach (var layoutControl in Controls.FindLayoutControls().Where(x => !(x.Parent is jalsaRenAdditionalFieldsControl)))
      {
        foreach (var item in layoutControl.GetPrintableControls())
        {
          yield return item;
        }
      }
      foreach (var control in Controls.All(x => x is jalsaRenGridTabControl, true))
      {
        jalsaRenGridTabControl controlTyped = (jalsaRenGridTabControl)control;
        // Tab data is loaded first, so RecordsCount reflects real rows.
        controlTyped.ForceTabPagesLoadData();

        foreach (IPrintableTabPage tabPage in controlTyped.PrintableTabPages)
        {
          // Empty tabs are skipped. Each non-empty tab yields a heading item followed by its grid.
          if (tabPage.RecordsCount > 0)
          {
            yield return new PrintableTabPageItem(tabPage);
            yield return new PrintableGridItem(tabPage.PrintableGrid);
          }
        }
      }
    }

    public void ProcessKey(KeyEventArgs e)
    {
      // Keys forwarded from other controls go through the same Ctrl+Y/Ctrl+Z handling as keys the
      // form receives directly.
      OnKeyDown(e);
    }

    #region Utility methods

    private Control GetFocusedControl()
    {
      IntPtr handle;
      try
      {
        // Native GetFocus returns the window with keyboard focus, which may belong to another form
        // of this application.
        handle = APIWrapper.GetFocus();
      }
      catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
      {
        // No user32 here (as under Mono): the innermost active control of the form has the focus.
        Control active = this.ActiveControl;
        // Follows the ActiveControl chain down through nested containers to the innermost active
        // control.
        while (active is ContainerControl container && container.ActiveControl != null)
          active = container.ActiveControl;
        return active;
      }

      // A zero handle means no window has focus.
      if (handle == IntPtr.Zero)
      {
        return null;
      }
      // Control.FromHandle returns null for a handle that does not belong to a .NET control.
      return Control.FromHandle(handle);
    }

    public IOutlookControl GetFocusedOutlookControl()
    {
      var ctrl = GetFocusedControl();
      if (ctrl == null)
      {
        return null;
      }

      // Walks up the parents to the nearest IOutlookControl. For example, focus in an editor's
      // inner text box resolves to the editor that contains it.
      while (ctrl != null)
      {
        IOutlookControl outlookDataControl = ctrl as IOutlookControl;
        if (outlookDataControl != null)
        {
          return outlookDataControl;
        }
        ctrl = ctrl.Parent;
      }
      return null;
    }
    #endregion

    public void FocusInvalidValueControl(Dictionary<Control, jalsaRen.Core.Enums.ValidationResult> validationFailedControls)
    {
      // Picks the most severe result among the failures. Only controls with that result are
      // considered below.
      var highestMandatoryType = ControlValidationHelper.GetValidationResult(validationFailedControls.Values);

      //generally Custom Fields tab is the last tab so if current tab contains the mandatory field control, form should stay, on the other hand General tab mandatory fields can get the focus
      var formViewsOrder = new[] {currentView == ViewType.History ? ViewType.General : currentView, currentView == ViewType.CustomFields ? ViewType.General : ViewType.CustomFields};

      // Worked example of the view order: currentView History gives [General, CustomFields],
      // CustomFields gives [General, General], General gives [General, CustomFields].
      foreach (ViewType viewType in formViewsOrder)
      {
        foreach (Control control in validationFailedControls.Where(x => x.Value == highestMandatoryType).Select(x => x.Key))
        {
          // Each failed control is cast to IFieldControl, so every key in the dictionary must
          // implement it.
          var controlBelongsToAdditionalFieldsTabView = AdditionalFieldsManager.IsAdditionalFieldColumn(((IFieldControl)control).Field);
          if (controlBelongsToAdditionalFieldsTabView && viewType == ViewType.CustomFields && !customFieldsControl.IsInitialized)
          {
            // Opening the custom fields view creates its controls, so the additional-field
            // controls can be found.
            barButtonCustomFields.PerformClick();
          }

          // For additional fields, the candidates come from GetAdditionalFieldsControls. Other
          // controls are their own only candidate.
          var foundControls = (controlBelongsToAdditionalFieldsTabView ? GetAdditionalFieldsControls(control).ToArray() : new[] { control });
          foreach (var foundControl in foundControls)
          {
            // The first candidate that is not hidden in its layout and belongs to the view being
            // tried gets focus, and the search ends. If nothing matches in either pass, focus is
            // not moved.
            if (!foundControl.GetLayoutControlItem().IsHidden && GetFormViewTypeToWhichControlBelongs(foundControl) == viewType)
            {
              MakeControlVisibleAndGiveItFocus(foundControl);
              return;
            }
          }
        }
      }
    }

    private void MakeControlVisibleAndGiveItFocus(Control control)
    {
      ViewType formViewContainingTheControl = GetFormViewTypeToWhichControlBelongs(control);
      // Changes view by clicking the ribbon button, so the normal view-switch handling runs.
      if (formViewContainingTheControl != this.currentView)
      {
        switch (formViewContainingTheControl)
        {
          case ViewType.General:
            barButtonGeneral.PerformClick();
            break;
          case ViewType.CustomFields:
            barButtonCustomFields.PerformClick();
            break;
          default:
            // Only the General and CustomFields views are expected here. Any other view throws.
            throw new InvalidOperationException("Mandatory fields are expected only on General and CustomFields form view types");
        }
      }

      if (formViewContainingTheControl == ViewType.General)
      {
        SplitContainerControl gridTabsContainer = GridTabControlSplitter;
        if (gridTabsContainer.Collapsed)
        {
          // Expands the grid-tab splitter on the General view if it is collapsed.
          gridTabsContainer.Collapsed = false;
        }
      }
      if (!control.Visible)
      {
        LayoutControlItem owningLayoutItem = control.GetLayoutControlItem();
        ILayoutControl owningLayoutControl = owningLayoutItem.Owner;

        // A control inside the general additional-fields control is located through that control's
        // own item in the outer layout.
        jalsaRenGeneralAdditionalFieldsControl generalAdditionalFieldsControl = owningLayoutControl.Parent as jalsaRenGeneralAdditionalFieldsControl;
        if (generalAdditionalFieldsControl != null)
        {
          owningLayoutItem = generalAdditionalFieldsControl.GetLayoutControlItem();
          owningLayoutControl = owningLayoutItem.Owner;
        }

        // The two halves, before and after the item's index, together cover every SplitterItem in
        // the layout. Union removes duplicates.
        var splitters =
          owningLayoutControl.Items.Take(owningLayoutControl.Items.IndexOf(owningLayoutItem)).OfType<SplitterItem>().
            Union(owningLayoutControl.Items.Skip(owningLayoutControl.Items.IndexOf(owningLayoutItem)).OfType<SplitterItem>()).ToArray();
        var count = splitters.Length;
        // Goes from the last splitter back to the first and expands each one only while the
        // control is still hidden. Splitters earlier in the list stay as they were once it shows.
        while (--count >= 0)
        {
          //uncollapse all splitters in hope of finding the control
          if (!control.Visible)
          {
            splitters[count].IsCollapsed = false;
          }
        }
      }
      control.Focus();
    }
    /// <summary>
    /// WndProc
    /// </summary>
    /// <param name="m"></param>
    protected sealed override void WndProc(ref Message m)
    {
      // WM_COPYDATA is handled here and never passed to the base class. All other messages go to
      // base.WndProc.
      if (m.Msg == APIWrapper.WM_COPYDATA)
      {
        try
        {
          APIWrapper.COPYDATASTRUCT cds = new APIWrapper.COPYDATASTRUCT();
          // LParam points to the COPYDATASTRUCT built by the sending process.
          cds = (APIWrapper.COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(APIWrapper.COPYDATASTRUCT));
          if (cds.cbData > 0)
          {
            // cbData bytes are copied out and decoded as UTF-16 text.
            byte[] data = new byte[cds.cbData];
            Marshal.Copy(cds.lpData, data, 0, cds.cbData);
            string IDs = Encoding.Unicode.GetString(data);

            // Returning 1 tells the sender the data was accepted. An empty payload leaves Result
            // unchanged.
            m.Result = new IntPtr(1); //mark that we have accepted the request for the second instance
          }
        }
        catch (Exception ex)
        {
          // Failures are only logged, and the message is still not passed to the base class.
          Logger.LogError("Cannot process incoming WM_COPYDATA request", ex);
        }
      }
      else
      {
        base.WndProc(ref m);
      }
    }

    protected sealed override void OnKeyDown(KeyEventArgs e)
    {
      // Base handling runs first. After it, only Ctrl+Y (redo) and Ctrl+Z (undo) are handled, each
      // only when the layout undo manager allows it.
      base.OnKeyDown(e);
      if (e.Control) //catch CTRL key combinations
      {
        switch (e.KeyCode) //process only specific outlook form combinations, rest is processed by the base method
        {
          case Keys.Y:
            {
              if (LayoutControl.UndoManager.IsRedoAllowed)
              {
                barButtonLayoutRedo.PerformClick();
              }
              break;
            }
          case Keys.Z:
            {
              if (LayoutControl.UndoManager.IsUndoAllowed)
              {
                barButtonLayoutUndo.PerformClick();
              }
              break;
            }
        }
      }
    }
    #region Overriden Methods


    protected sealed override void OnClosing(CancelEventArgs e)
    {
      // OnFormClosing uses FormWithChangesClosing to decide. If it cancels, base.OnClosing is
      // skipped, so the Closing event is not raised.
      this.OnFormClosing(e, FormWithChangesClosing);
      if (e.Cancel)
      {
        return;
      }

      base.OnClosing(e);
    }

    protected sealed override void OnClosed(System.EventArgs e)
    {
      try
      {
        // For an item that was never created, each related module is asked to remove its related
        // items, and then this item's relations are removed.
        if (!DataItemCreated)
        {
          // The assembly returned for the folder is cast to AssemblyBase<IFormModule>, so it must
          // be of that type.
          var relatedModules = ((AssemblyBase<IFormModule>)this.FormManager.GetAssembly(FolderName)).Module.ModuleInformation.RelatedModules;
          if (relatedModules != null)
          {
            Hashtable hashParametersForFunctionality = new Hashtable {
              {"ParentOutlookForm", this},
              {"ItemStore", itemStore},
              {"ItemId", ItemGuid},
              {"FolderName", FolderName}
            };
            foreach (string relatedModuleName in relatedModules)
            {
              ((AssemblyBase<IFormModule>)FormManager.GetAssembly(relatedModuleName)).Module.GetSupportForFunctionality("RemoveRelatedItems", hashParametersForFunctionality);
            }
          }
          jalsaRen.Core.Data.RelationsManager relationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);
          relationsManager.RemoveRelations(relationsManager.GetRelationItems(ItemGuid, true));
        }

        // base.OnClosed sits inside the try, so if the cleanup throws it is skipped and the error
        // goes to ErrorForm.
        base.OnClosed(e);
      }
      catch (Exception ex)
      {
        ErrorForm.DumpException(this, "Form method OnClosed failed", ex);
      }
    }
    #endregion
    #region Event handling

    private void OnDataItemCreatedChanged()
    {
      barButtonDelete.Enabled = this.CanDeleteItem();

      // Export, send as PDF, refresh, reports and both relation buttons are enabled only when
      // DataItemCreated is true.
      barButtonItemExportToWord.Enabled = barButtonItemSendAsPdf.Enabled = barButtonItemRefresh.Enabled = barButtonItemReports.Enabled = barButtonItemAddNewRelation.Enabled = barButtonItemAddExistRelation.Enabled = DataItemCreated;
    }
    #endregion
  }
}
