/*
 * Hosts the field controls of one item detail form: it loads the data item into them, applies
 * initial values handed over by the parent form, reads and writes field values by name, and runs
 * DevExpress layout customization with saved layouts and undo/redo. Initialize takes the parent
 * IDataItemDetailForm, either from the constructor's parent-change hook or from an explicit call.
 * It then creates the layouts manager and helper, initializes every IOutlookControl in the tree,
 * and subscribes to the form's load, save and validation events. The AfterLoaded handlers restore
 * the active layout and start following item-type changes. Layout state flags raise
 * PropertyChanged for WPF bindings, and the designer menu items are cached until the current
 * layout changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Copying;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
using jalsaRen.Core.GUI.WPF.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Xml.TableDefinition;
using DevExpress.Utils.Menu;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Localization;
using DevExpress.XtraLayout.Utils;
using CopyItemRelationInfo = jalsaRen.Core.Data.CopyItemRelationInfo;

namespace jalsaRen.Core.GUI.Base
{
  /// <summary>
  /// Derived containers supply the layout control and item type editor by overriding LayoutControl
  /// and ItemTypeControl, which are null here. InitializeFormLayout dereferences LayoutControl from
  /// the AfterLoaded handler outside design mode, so a container that gets initialized needs that
  /// override.
  /// </summary>
  public class ItemDetailContainerBase : UserControl, IOutlookItemContainer, IDataItemContainer, ISkipChildControls, IIsChanged, INotifyPropertyChanged
  {
    #region Constants

    /// <summary>
    /// Both field names bypass field controls: TrySetControlValue and GetControlValue read and
    /// write them directly on DataItem.
    /// </summary>
    public const string PRIVATE_FIELD_NAME = "Private";
    public const string GDPR_FIELD_NAME = "GDPR";

    /// <summary>
    /// Initial-value keys that PrepareInitialValues never copies into initialControlsValues,
    /// matched case-insensitively. Relation and Relations are consumed separately as copy-relation
    /// info.
    /// </summary>
    static readonly string[] _systemValues = new[]
    {
      // Aliases section
      "ParentDataItemContainer", "ItemId", "FolderName", "ItemIdentificators",
      "Relation", "Relations", "RelatedItemId", "RelatedItemRelationType", "RelatedFolderName",

      // Message box section
      "InfoMessage", "InfoMessageTitle", "WindowNotificationType",

      "LinkEventArguments"
    };

    #endregion


    #region Public Events

    /// <summary>
    /// Raised by the layout state properties only when their value actually changes, so bindings
    /// refresh.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Raised from ProcessCmdKey only for keys the base class did not handle; a subscriber sets
    /// Handled to claim the key.
    /// </summary>
    public event KeyEventHandler CommandKeyProcessing;
    #endregion


    #region Private classes

    /// <summary>
    /// Designer menu entry for one saved layout, carrying its guid alongside the click action.
    /// </summary>
    private class LayoutMenuItemDescriptor : MenuItemDescriptor
    {
      /// <summary>
      /// Caption is assigned after the base constructor runs, taken from the layout's FileAs text.
      /// </summary>
      public LayoutMenuItemDescriptor(
        string caption, Guid layoutItemGuid,
        Action onClickAction, string imageResourceName = null)
        : base(null, imageResourceName, onClickAction)
      {
        Caption = caption;
        LayoutItemGuid = layoutItemGuid;
      }


      #region Public Properties

      public Guid LayoutItemGuid { get; }

      #endregion
    }

    #endregion


    #region Private Fields

    /// <summary>
    /// RestoreFormLayout handles Guid.Empty by restoring the stored default layout instead of
    /// loading a saved one.
    /// </summary>
    Guid currentLayoutGuid = Guid.Empty;

    /// <summary>
    /// Field name to pending value, filled by PrepareInitialValues and drained and cleared by
    /// SetInitialControlsValues.
    /// </summary>
    protected readonly Dictionary<string, object> initialControlsValues = new Dictionary<string, object>();
    /// <summary>
    /// Relations passed as initial values. Entries matched to a relation control are loaded and
    /// removed in SetInitialControlsValues, and the remainder is copied onto the data item by
    /// SaveAddedCopyRelationsInfo.
    /// </summary>
    readonly List<CopyItemRelationInfo> copyRelationsInfoToSave = new List<CopyItemRelationInfo>();
    bool isLayoutCustomizing;
    /// <summary>
    /// Set once SetDefaultLayout has captured the designed layout, so it is captured only once and
    /// RestoreDefaultLayout has something to return to.
    /// </summary>
    bool isDefaultLayoutStored;
    /// <summary>
    /// Also guards the one-time LayoutControl subscriptions at the end of CustomizeLayout, so undo
    /// and hide handlers are not attached twice.
    /// </summary>
    bool isLayoutDesignerInitialized; //We cannot use LayoutControl.CustomizationForm directly, it is reset after closing layout customization UI form
    /// <summary>
    /// Both are created in Initialize, so every layout method that uses them requires Initialize to
    /// have run first.
    /// </summary>
    LayoutsManager layoutsManager;
    LayoutControlItemsHelper layoutControlItemsHelper;

    bool isResetLayoutToDefaultEnabled;
    bool isUndoLayoutChangeEnabled;
    bool isRedoLayoutChangeEnabled;
    /// <summary>
    /// Cleared whenever CurrentLayoutGuid is assigned or the layout list is edited, so the Checked
    /// marks and the entries are rebuilt on next read.
    /// </summary>
    MenuItemDescriptor[] layoutDesignMenuItemsSource; //Do not access this member directly, use LayoutDesignMenuItemsSource property. It uses lazy initialization for this member
    #endregion


    #region Public Properties

    /// <summary>
    /// Set from the ShowCustomization and HideCustomization handlers and by CustomizeLayout;
    /// OnLayoutChanged does nothing while it is false.
    /// </summary>
    public bool IsLayoutCustomizing
    {
      get => isLayoutCustomizing;
      private set
      {
        if (isLayoutCustomizing == value)
          return;

        isLayoutCustomizing = value;

        if (PropertyChanged != null)
        {
          PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsLayoutCustomizing)));
        }
      }
    }

    /// <summary>
    /// Turned on by BeforeLoadLayout or by a non-empty undo stack, and turned off by
    /// DefaultLayoutLoaded.
    /// </summary>
    public bool IsResetLayoutToDefaultEnabled
    {
      get => isResetLayoutToDefaultEnabled;
      private set
      {
        if (isResetLayoutToDefaultEnabled == value)
          return;

        isResetLayoutToDefaultEnabled = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsResetLayoutToDefaultEnabled)));
      }
    }

    public bool IsUndoLayoutChangeEnabled
    {
      get => isUndoLayoutChangeEnabled;
      private set
      {
        if (isUndoLayoutChangeEnabled == value)
          return;

        isUndoLayoutChangeEnabled = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsUndoLayoutChangeEnabled)));
      }
    }

    public bool IsRedoLayoutChangeEnabled
    {
      get => isRedoLayoutChangeEnabled;
      private set
      {
        if (isRedoLayoutChangeEnabled == value)
          return;

        isRedoLayoutChangeEnabled = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsRedoLayoutChangeEnabled)));
      }
    }

    /// <summary>
    /// The iterator runs once and is stored as an array, so repeated reads return the same instance
    /// until the cache is reset.
    /// </summary>
    public IEnumerable<MenuItemDescriptor> LayoutDesignMenuItemsSource
    {
      //The caching for menu items source is necessary, because WPF binding engine uses Equals method on the source
      get => layoutDesignMenuItemsSource ?? (layoutDesignMenuItemsSource = CreateLayoutDesignMenuItemsSource().ToArray());
    }

    public Guid CurrentLayoutGuid
    {
      get => currentLayoutGuid;
      // The cache is reset on every assignment, even an unchanged one, so the Checked mark always
      // follows the current layout.
      private set
      {
        currentLayoutGuid = value;
        ResetCachedLayoutDesignMenuItemsSource();
      }
    }

    #endregion


    #region Private Properties

    /// <summary>
    /// When this is false, RestoreFormLayout returns before updating layout flags or raising
    /// LayoutRestored.
    /// </summary>
    internal bool IsLayoutCustomizationEnabled => PermissionsManager.IsInAdminGroup;

    /// <summary>
    /// False when no customization form has been created.
    /// </summary>
    internal bool IsLayoutCustomizationActive => LayoutControl.CustomizationForm?.Visible ?? false;

    /// <summary>
    /// Counts as unsaved changes only while the designer is visible and has something to undo; this
    /// drives the discard prompt.
    /// </summary>
    bool IsLayoutChanged => IsLayoutCustomizationActive && LayoutControl.UndoManager.IsUndoAllowed;

    #endregion


    #region Layout management

    /// <summary>
    /// Called from the AfterLoaded handler that Initialize attaches. It keeps IsLayoutCustomizing
    /// in step with the designer, then restores the active layout only when it differs from the
    /// current one. LayoutRestored is raised even when nothing was restored.
    /// </summary>
    private void InitializeFormLayout()
    {
      LayoutControl.Initialize(this);

      LayoutControl.ShowCustomization += (sender, e) =>
      {
        IsLayoutCustomizing = true;
      };

      LayoutControl.HideCustomization += (sender, e) =>
      {
        IsLayoutCustomizing = false;
      };

      // Example: the current guid starts empty; if the active layout for the selected type is a
      // saved layout G, G is restored. If the active guid is empty, the designed layout stays as
      // it is.
      var currentLayoutItemGuid = GetLayoutItemGuid();

      if (currentLayoutItemGuid != CurrentLayoutGuid)
        RestoreFormLayout(currentLayoutItemGuid);

      LayoutRestored?.Invoke(this, System.EventArgs.Empty);
      LayoutControl.IsFormLayoutInitialized = true;
    }

    internal event EventHandler LayoutRestored;
    internal event EventHandler LayoutChanged;
    internal event EventHandler LayoutCustomizationEnded;

    /// <summary>
    /// Opens the layout designer. A call while it is already open only turns undo recording back
    /// on. Handlers on the dialog are attached each time a new customization form is created, and
    /// handlers on LayoutControl are attached only on the first session.
    /// </summary>
    public void CustomizeLayout()
    {
      IsLayoutCustomizing = true;

      //Handle multiple activation of LayoutControl.CustomizationForm
      if (LayoutControl.CustomizationForm?.Visible == true)
      {
        LayoutControl.UndoManager.Enabled = true;
        return;
      }

      if (!isLayoutDesignerInitialized)
      {
        LayoutControl.RegisterUserCustomizationForm(typeof(LayoutCustomizationDialog));
        LayoutControl.PopupMenuShowing += OnLayoutCustomizationContextMenuShowing;
      }

      // True when no customization form exists yet, so the ShowCustomizationForm call below
      // creates one that still needs its own handlers.
      var isFormCreated = LayoutControl.CustomizationForm == null;

      // The designed layout is captured before the first designer session unless RestoreFormLayout
      // already stored it, so Reset and the empty guid can return to it.
      if (!isDefaultLayoutStored)
      {
        LayoutControl.SetDefaultLayout();
        isDefaultLayoutStored = true;
      }

      LayoutControl.ShowCustomizationForm();

      if (LayoutControl.CustomizationForm == null)
        throw new NullReferenceException("CustomizationForm cannot be null");

      LayoutControl.AllowCustomization = true;

      if (!isFormCreated)
        return;

      var dialog = LayoutControl.CustomizationForm;

      // Only closes started by the user or by the owner form are handled. If the user declines to
      // discard unsaved changes, the close is cancelled; otherwise a user close reapplies the
      // active layout through OnQuitLayoutCustomization.
      dialog.LayoutCustomizationDialogClosing += (sender, e) =>
      {
        if (e.CloseReason != CloseReason.UserClosing && e.CloseReason != CloseReason.FormOwnerClosing)
          return;

        if (!PromptUserForCancelLayoutChanges())
        {
          e.Cancel = true;
        }
        else
        {
          // When the owner form is closing, the layout is not restored and focus is not moved.
          if (e.CloseReason == CloseReason.FormOwnerClosing)
            return;

          OnQuitLayoutCustomization();
        }

        // Reached after a cancelled close or a user close; focus goes back to the container.
        if (!Focused)
        {
          Focus();
        }
      };

      // Removal from the designer dialog runs the same mandatory-control check, which can cancel
      // it.
      dialog.LayoutItemRemoving += OnLayoutItemRemoving;

      if (isLayoutDesignerInitialized)
        return;

      isLayoutDesignerInitialized = true;

      // Leaving the designer switches customization off on the layout control and forwards the
      // event as LayoutCustomizationEnded.
      LayoutControl.HideCustomization += (hideCustomizationSender, hideCustomizationArgs) =>
      {
        LayoutControl.AllowCustomization = false;
        LayoutCustomizationEnded?.Invoke(hideCustomizationSender, hideCustomizationArgs);
      };

      LayoutControl.LayoutItemRemoving += OnLayoutItemRemoving;
      // Every undo stack change refreshes the undo, redo and reset flags.
      LayoutControl.UndoManager.UndoStackChanged += (sender, e) => { OnLayoutChanged(); };
      LayoutControl.BeforeLoadLayout += (sender, e) => { IsResetLayoutToDefaultEnabled = true; };

      //Reset to default should not be enabled right after default was stored
      LayoutControl.DefaultLayoutLoaded += (sender, e) => { IsResetLayoutToDefaultEnabled = false; };
    }

    /// <summary>
    /// The dialog performs the save itself. Customization ends only on OK, and
    /// OnQuitLayoutCustomization runs before the form is hidden because IsLayoutChanged reads the
    /// form's visibility.
    /// </summary>
    internal void SaveLayout()
    {
      using (var dialog = new SaveFormLayoutAsDialog(parentForm, layoutsManager, CurrentLayoutGuid))
      {
        if (dialog.ShowDialog() != DialogResult.OK)
          return;

        OnQuitLayoutCustomization();
        LayoutControl.HideCustomizationForm();
      }
    }

    /// <summary>
    /// Returns false and keeps the designer open when the user refuses to discard changes. The
    /// order matches SaveLayout, so changes are detected while the form is still visible.
    /// </summary>
    internal bool QuitLayoutCustomization()
    {
      if (!PromptUserForCancelLayoutChanges())
        return false;

      OnQuitLayoutCustomization();
      LayoutControl.HideCustomizationForm();
      return true;
    }

    /// <summary>
    /// Reapplies the current layout, for example to discard designer changes.
    /// </summary>
    internal void RestoreFormLayout(bool checkForUnsavedChanges = false)
    {
      RestoreFormLayout(CurrentLayoutGuid, checkForUnsavedChanges);
    }

    /// <summary>
    /// The optional prompt runs before anything changes. CurrentLayoutGuid is assigned first, which
    /// also resets the menu cache. The empty guid restores the stored default if one exists; any
    /// other guid is loaded through the layouts manager.
    /// </summary>
    internal void RestoreFormLayout(Guid layoutGuid, bool checkForUnsavedChanges = false)
    {
      if (checkForUnsavedChanges)
      {
        if (!PromptUserForCancelLayoutChanges())
          return;
      }

      Logger.LogDebug($"Changing form layout from '{CurrentLayoutGuid}' to '{layoutGuid}'");
      CurrentLayoutGuid = layoutGuid;

      if (layoutGuid == Guid.Empty)
      {
        if (isDefaultLayoutStored)
        {
          LayoutControl.RestoreDefaultLayout();
        }
      }
      else
      {
        // The designed layout is captured before a saved layout replaces it, so a later switch
        // back to the empty guid can restore it.
        if (IsDefaultLayoutNeedsToBeStored())
        {
          LayoutControl.SetDefaultLayout();
          isDefaultLayoutStored = true;
        }

        layoutsManager.RestoreLayout(LayoutControl, layoutGuid);
      }

      // For users outside the admin group the restore is silent: no flag refresh and no
      // LayoutRestored.
      if (!IsLayoutCustomizationEnabled)
        return;

      OnLayoutChanged();
      LayoutRestored?.Invoke(this, System.EventArgs.Empty);
    }

    /// <summary>
    /// Undo and redo both refresh the flags afterwards so the bound commands follow the stack.
    /// </summary>
    internal void UndoLastLayoutChange()
    {
      LayoutControl.UndoManager.Undo();
      OnLayoutChanged();
    }

    internal void RedoLastLayoutChange()
    {
      LayoutControl.UndoManager.Redo();
      OnLayoutChanged();
    }

    /// <summary>
    /// Undo recording is switched off before the stack is reset and the default is restored.
    /// CustomizeLayout switches it back on when it is called on an open designer.
    /// </summary>
    internal void ResetLayoutChanges()
    {
      LayoutControl.UndoManager.Enabled = false;
      LayoutControl.UndoManager.Reset();
      LayoutControl.RestoreDefaultLayout();
      OnLayoutChanged();
    }

    /// <summary>
    /// The selected item type is passed only for folders that support types, otherwise null. The
    /// manager maps it to the active layout guid.
    /// </summary>
    internal Guid GetLayoutItemGuid()
    {
      Guid? type = jalsaRen.Core.Constants.EnumTypes.IsTypesSupportedByFolder(FolderName)
                     ? ItemTypeControl?.SelectedKey as Guid?
                     : null;

      return layoutsManager.GetActiveLayoutGuid(type);
    }

    internal string GetCurrentLayoutFileAs()
    {
      return layoutsManager.GetLayout(CurrentLayoutGuid).FileAs;
    }

    internal IEnumerable<LayoutItem> GetAvailableLayouts()
    {
      return layoutsManager.GetAvailableLayouts();
    }

    internal void SetCurrentLayoutAsActive()
    {
      layoutsManager.SetActiveLayout(CurrentLayoutGuid);
    }

    /// <summary>
    /// Yields the Modify list entry, then every available layout in sorted order; a null entry is a
    /// separator. Example with sorted [S1, S2, U1] where S1 and S2 are system layouts:
    /// ModifyLayoutList, null, S1, S2, null, U1. The first layout always gets a separator, and a
    /// non-system layout gets one when it follows a system layout.
    /// </summary>
    private IEnumerable<MenuItemDescriptor> CreateLayoutDesignMenuItemsSource()
    {
      yield return new MenuItemDescriptor("ModifyLayoutList", onClickAction: OnModifyLayoutListMenuItemClick);

      var isCurrentLayoutSelectedAsActive = true;
      var shouldPutSeparatorBeforeLayout = true;

      // ToList takes a snapshot of the layouts before any item is yielded.
      foreach (var layout in GetAvailableLayouts().OrderBy(x => x).ToList())
      {
        if (isCurrentLayoutSelectedAsActive || !layout.IsSystem && shouldPutSeparatorBeforeLayout)
          yield return null;

        // Each foreach iteration has its own layout variable, so every click lambda keeps its own
        // guid.
        yield return new LayoutMenuItemDescriptor(layout.FileAs, layout.ItemGuid, () =>
          {
            OnLayoutMenuItemClick(layout.ItemGuid);
          })
        {
          Checked = layout.ItemGuid == CurrentLayoutGuid
        };

        shouldPutSeparatorBeforeLayout = layout.IsSystem;
        isCurrentLayoutSelectedAsActive = false;
      }
    }

    /// <summary>
    /// Returns true when there is nothing unsaved or the user answers Yes; false tells the caller
    /// to keep the changes.
    /// </summary>
    private bool PromptUserForCancelLayoutChanges()
    {
      if (!IsLayoutChanged)
        return true;

      var result = MessageBoxHelper.Ask(
        this,
        ResourceManager.GetResourceString("LayoutChangesNotSavedNotification"),
        MessageBoxIcon.Question);

      return result == DialogResult.Yes;
    }

    /// <summary>
    /// A null argument checks the current layout.
    /// </summary>
    internal bool IsLayoutActive(Guid? layoutGuid = default(Guid?)) => layoutsManager.IsLayoutActive(layoutGuid ?? CurrentLayoutGuid);

    private bool IsDefaultLayoutNeedsToBeStored()
    {
      //It can be true only in case when layout was not stored before
      if (isDefaultLayoutStored)
        return false;

      //In layout designer it is necessary to save default layout even it will not be used.
      //It is required to handle situation when after end of designer session user decides to return to default form layout
      //The decision about using this layout as default one should be stored in layouts manager
      if (IsLayoutCustomizationEnabled)
        return true;

      //We should store current layout as default in case when type editor does not have empty value or it is possible that some of items do not have given layout.
      //In both cases default layout should be used
      if (!jalsaRen.Core.Constants.EnumTypes.IsTypesSupportedByFolder(FolderName) || !ItemTypeControl.IsEditable)
        return false;

      // The default is stored only when the manager reports the empty guid, meaning the default
      // layout, as active.
      if (!layoutsManager.IsLayoutActive(Guid.Empty))
        return false;

      // An empty type selection has no custom layout, so the default is needed.
      if (ItemTypeControl.EmptyValueAllowed)
        return true;

      // True when some type option has no custom layout bound to its guid. Example: types A and B
      // with a custom layout only for A gives true, because B falls back to the default.
      var customLayouts = layoutsManager.GetLayoutsModels(ObjectTypeItem.ObjectTypeId(ItemStore, FolderName));
      return ItemTypeControl.Items.Any(x => customLayouts.All(y => y.ItemTypeGuid != x.ItemGuid));
    }

    /// <summary>
    /// Recognizes the size constraints submenu by one of its child captions, compared with the
    /// localized string so it matches in the active UI language.
    /// </summary>
    private bool IsSizeConstraintsMenuItem(DXMenuItem menuItem)
    {
      if (!(menuItem is DXSubMenuItem subMenu))
        return false;

      return subMenu.Items.Cast<DXMenuItem>()
        .Any(x => x.Caption == LayoutLocalizer.Active.GetLocalizedString(LayoutStringId.SizeConstraintsSetupMenuItem));
    }

    /// <summary>
    /// For a tabbed group hit, the tab page under the cursor is checked instead; index -1 means no
    /// page was hit. Returns true when the item implements ITranslatable with a non-empty Translate
    /// value.
    /// </summary>
    private bool IsLayoutItemTranslated(BaseLayoutItemHitInfo hitInfo)
    {
      var layoutItem = hitInfo.Item;

      if (hitInfo.IsTabbedGroup)
      {
        if (hitInfo.TabPageIndex == -1)
          return false;

        layoutItem = ((TabbedControlGroup)hitInfo.Item).TabPages[hitInfo.TabPageIndex];
      }

      if (!(layoutItem is ITranslatable control))
        return false;

      return !String.IsNullOrEmpty(control.Translate);
    }

    /// <summary>
    /// Returns true when the item hosts an IFieldControl whose field is an additional-field column.
    /// </summary>
    private bool IsAdditionalFieldItem(BaseLayoutItem baseItem)
    {
      if (!(baseItem is LayoutControlItem layoutItem))
        return false;

      if (!(layoutItem.Control is IFieldControl control))
        return false;

      return AdditionalFieldsManager.IsAdditionalFieldColumn(control.Field);
    }

    /// <summary>
    /// The layout is switched only when the active layout for the new type differs from the current
    /// one. Overrides should call base to keep this behaviour.
    /// </summary>
    protected virtual void OnItemTypeChanged(Guid? newValue)
    {
      var newLayoutGuid = layoutsManager.GetActiveLayoutGuid(newValue);

      if (CurrentLayoutGuid == newLayoutGuid)
        return;

      jalsaRen.Core.GUI.Common.Design.DisplayWaitCursor(() =>
      {
        RestoreFormLayout(newLayoutGuid);
      });
    }

    /// <summary>
    /// IsLayoutChanged is read before undo is disabled. The layout is restored when there were
    /// designer changes, which discards them, or when the active layout differs from the current
    /// one. Permission and additional-field visibility are then reapplied.
    /// </summary>
    private void OnQuitLayoutCustomization()
    {
      var formLayoutChanged = IsLayoutChanged;
      LayoutControl.UndoManager.Enabled = false;

      var layoutItemGuidToRestore = GetLayoutItemGuid();

      if (formLayoutChanged || layoutItemGuidToRestore != CurrentLayoutGuid)
      {
        jalsaRen.Core.GUI.Common.Design.DisplayWaitCursor(() =>
        {
          RestoreFormLayout(layoutItemGuidToRestore);
        });
      }

      ResetControlsVisibility();
    }

    /// <summary>
    /// After the list dialog returns OK, the form switches to the new active layout if it changed.
    /// Otherwise only the menu cache is cleared, because the restore path already clears it through
    /// CurrentLayoutGuid.
    /// </summary>
    private void OnModifyLayoutListMenuItemClick()
    {
      using (var dialog = new ModifyListOfFormLayouts(ItemStore, FolderName))
      {
        dialog.ShowDialog();

        if (dialog.DialogResult != DialogResult.OK)
          return;
      }

      var layoutItemGuidToRestore = GetLayoutItemGuid();
      if (layoutItemGuidToRestore != CurrentLayoutGuid)
      {
        jalsaRen.Core.GUI.Common.Design.DisplayWaitCursor(() =>
        {
          RestoreFormLayout(layoutItemGuidToRestore);
        });
      }
      else
      {
        ResetCachedLayoutDesignMenuItemsSource();
      }
    }

    /// <summary>
    /// Picking a layout in the designer menu loads it and keeps the designer open; CustomizeLayout
    /// on a visible form only re-enables undo.
    /// </summary>
    private void OnLayoutMenuItemClick(Guid newLayoutGuid)
    {
      jalsaRen.Core.GUI.Common.Design.DisplayWaitCursor(() =>
      {
        RestoreFormLayout(newLayoutGuid);
        CustomizeLayout();
      });
    }

    /// <summary>
    /// Trims the designer context menu, and only while the designer is visible. It removes tab,
    /// tile-appearance, expand/collapse, maximize and size-constraint entries, plus the clear entry
    /// for translated or additional-field items. It also recases Best fit and swaps Hide for a
    /// clone that runs the mandatory-control check first.
    /// </summary>
    private void OnLayoutCustomizationContextMenuShowing(object sender, PopupMenuShowingEventArgs e)
    {
      if (LayoutControl.CustomizationForm == null || !LayoutControl.CustomizationForm.Visible)
        return;

      var unsupportedMenuItemsCaptions = new List<string>
      {
        LayoutLocalizer.Active.GetLocalizedString(LayoutStringId.TabbedGroupContextMenuItem),
        LayoutLocalizer.Active.GetLocalizedString(LayoutStringId.TabbedGroupSelectActiveTabPage),
        LayoutLocalizer.Active.GetLocalizedString(LayoutStringId.TabbedGroupSelectNextTabPage),
        LayoutLocalizer.Active.GetLocalizedString(LayoutStringId.TabbedGroupSelectPreviousTabPage),
        LayoutLocalizer.Active.GetLocalizedString(LayoutStringId.TileGroupAppearenceContextMenuItem),
        LayoutLocalizer.Active.GetLocalizedString(LayoutStringId.ItemExpandMenuItem),
        LayoutLocalizer.Active.GetLocalizedString(LayoutStringId.ItemCollapseMenuItem),
        LayoutLocalizer.Active.GetLocalizedString(LayoutStringId.MaximizeElementMenuItem)
      };

      if (IsLayoutItemTranslated(e.HitInfo) || IsAdditionalFieldItem(e.HitInfo.Item))
        unsupportedMenuItemsCaptions.Add(LayoutLocalizer.Active.GetLocalizedString(LayoutStringId.CalendarClear));

      // The matches are collected into an array first, so the menu collection is not modified
      // while it is being enumerated.
      var itemsToDelete = ((DXSubMenuItem)e.Menu).Items.Cast<DXMenuItem>()
          .Where(x => unsupportedMenuItemsCaptions.Contains(x.Caption) || IsSizeConstraintsMenuItem(x))
          .ToArray();

      foreach (var menuItem in itemsToDelete)
        ((DXSubMenuItem)e.Menu).Items.Remove(menuItem);

      for (var i = 0; i < ((DXSubMenuItem)e.Menu).Items.Count; i++)
      {
        // This compares against the literal English caption, so in other UI languages the caption
        // is left as it is.
        if (((DXSubMenuItem)e.Menu).Items[i].Caption.Equals("Best fit", StringComparison.InvariantCulture))
          ((DXSubMenuItem)e.Menu).Items[i].Caption = "Best Fit";

        if (((DXSubMenuItem)e.Menu).Items[i].Caption != LayoutLocalizer.Active.GetLocalizedString(LayoutStringId.HideItem))
          continue;

        var hideItem = ((DXSubMenuItem)e.Menu).Items[i];

        // The clone copies only the caption and images, so its own Click handler below is the only
        // action it runs.
        var hideItemClone = new DXMenuItem(hideItem.Caption) { Image = hideItem.Image, ImageDisabled = hideItem.ImageDisabled, LargeImage = hideItem.LargeImage, LargeImageDisabled = hideItem.LargeImageDisabled };

        hideItemClone.Click += (clickSender, clickArguments) =>
        {
          var layoutRemovingArgs = new LayoutItemRemovingArgs(LayoutControl.GetSelectedItems());
          OnLayoutItemRemoving(hideItemClone, layoutRemovingArgs);

          if (layoutRemovingArgs.Cancel)
            return;
          LayoutControl.HideSelectedItems();
        };

        ((DXSubMenuItem)e.Menu).Items.Remove(hideItem);
        ((DXSubMenuItem)e.Menu).Items.Insert(i, hideItemClone);
        // Only the first Hide entry is replaced, and the loop stops right after the list has been
        // changed.
        break;
      }
    }

    /// <summary>
    /// Shared by the designer dialog, the layout control and the Hide clone. When the helper finds
    /// no mandatory control among the items, removal proceeds. Otherwise a warning is shown and
    /// e.Cancel is set. Mandatory controls without a layout item get a general message; otherwise a
    /// singular or plural message is chosen by the count of parent controls and followed by the
    /// affected captions.
    /// </summary>
    private void OnLayoutItemRemoving(object sender, LayoutItemRemovingArgs e)
    {
      var hasMandatoryControlWithoutLayoutItem = false;
      var parentControlNamesContainingMandatoryControl = new List<string>();
      var layoutItemCaptionsContainingMandatoryControl = new List<string>();

      if (!layoutControlItemsHelper.IsLayoutItemContainingMandatoryControl(
        e.Items, ref hasMandatoryControlWithoutLayoutItem, ref parentControlNamesContainingMandatoryControl,
        ref layoutItemCaptionsContainingMandatoryControl))
      {
        return;
      }

      var warningMessage = "";
      var newLine = Environment.NewLine;

      if (hasMandatoryControlWithoutLayoutItem)
      {
        warningMessage = ResourceManager.GetResourceString("MandatoryFieldsControlsCannotBeHidden");
      }
      else
      {
        warningMessage = ResourceManager.GetResourceString(
          parentControlNamesContainingMandatoryControl.Count == 1
            ? "FieldIsMandatoryForSomeGroupsAndCannotBeHidden"
            : "FieldsAreMandatoryForSomeGroupsAndCannotBeHidden");

        // Distinct lists a caption once even when several mandatory controls sit under it.
        warningMessage += newLine + newLine + String.Join(newLine, layoutItemCaptionsContainingMandatoryControl.Distinct());
      }

      MessageBoxHelper.Warn(this, warningMessage);
      e.Cancel = true;
    }

    /// <summary>
    /// Nothing happens outside customization. The reset flag is only OR-ed in here, so once on it
    /// stays on until DefaultLayoutLoaded clears it.
    /// </summary>
    private void OnLayoutChanged()
    {
      if (!IsLayoutCustomizing)
        return;

      IsResetLayoutToDefaultEnabled |= LayoutControl.UndoManager.IsUndoAllowed;
      IsUndoLayoutChangeEnabled = LayoutControl.UndoManager.IsUndoAllowed;
      IsRedoLayoutChangeEnabled = LayoutControl.UndoManager.IsRedoAllowed;

      LayoutControl.CustomizationForm?.OnUndoStackChanged(LayoutControl);
      LayoutChanged?.Invoke(this, System.EventArgs.Empty);
    }

    #endregion Layout management

    /// <summary>
    /// Visible only when the object type allows private items and field permissions show the
    /// Private field.
    /// </summary>
    internal bool IsPrivateButtonVisible()
    {
      var objectType = ObjectTypeItem.GetObjectTypeItem(ItemStore, FolderName);
      var controlPermissions = new ControlPermissions(ItemStore);

      return objectType.PrivateItemsEnabled && controlPermissions.IsFieldVisible(FolderName, PRIVATE_FIELD_NAME);
    }

    #region Public events

    protected event EventHandler BeforeLoaded;
    /// <summary>
    /// The argument is the new Private value set through TrySetControlValue.
    /// </summary>
    protected event EventHandler<bool> ItemPrivateChanged;
    protected event EventHandler ControlsVisibilityChanged;
    /// <summary>
    /// Raised before each pending initial value and each pending relation is applied.
    /// </summary>
    public event EventHandler<SetControlInitialValueEventArgs> SetControlInitialValue;

    #endregion
    #region Constructors

    /// <summary>
    /// InitializeOnParentFormAssignment is a virtual call from this constructor, so an override
    /// runs before the derived constructor body and cannot rely on its fields.
    /// </summary>
    public ItemDetailContainerBase()
    {
      SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
      AdditionalFieldsValueSynchronizator = new AdditionalFieldsValueSynchronizator(this);
      if (!InitializeOnParentFormAssignment)
        return;

      // Initialize is deferred until the container sits under a form that implements
      // IDataItemDetailForm.
      OnParentFormAssignment(parentForm => Initialize(parentForm));
    }

    #endregion


    #region Public Properties

    /// <summary>
    /// True only during LoadControls and reset in its finally block, even when a control throws.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsLoadingControls { get; private set; }

    public virtual bool CreateRelationWithCurrentUserOnNewItemCreated => true;

    /// <summary>
    /// Read from the initial values in Initialize and cleared at the end of LoadControls, so it
    /// affects one load only.
    /// </summary>
    public bool ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty { get; private set; } //We cannot initialize it here, because in that case it will be always false

    /// <summary>
    /// When true, Initialize does not call LoadData; when false, Initialize loads the data itself.
    /// </summary>
    protected virtual bool InitializeOnParentFormAssignment => true;

    public virtual jalsaRenOutlookFormLayoutControl LayoutControl => null;

    public virtual jalsaRenTypeComboBox ItemTypeControl => null;

    /// <summary>
    /// Throws until Initialize has run, and so do all properties built on it.
    /// </summary>
    public IDataItemDetailForm ParentItemDetailForm =>
       parentForm ?? throw new InvalidOperationException("Item detail container is not initialized yet");

    public IUserLicenseLocalItemStore ItemStore => ParentItemDetailForm.ItemStore;
    public OutlookItem DataItem => ParentItemDetailForm.DataItem;

    public Guid ItemGuid => DataItem.ItemGuid;
    public string FolderName => ParentItemDetailForm.FolderName;
    protected PermissionsManager PermissionsManager => ParentItemDetailForm.PermissionsManager;
    public IFormManager FormManager => ParentItemDetailForm.FormManager;
    public AdditionalFieldsValueSynchronizator AdditionalFieldsValueSynchronizator { get; }

    public bool IsNewItem => ParentItemDetailForm.IsNewItem;
    public bool DataItemCreated => ParentItemDetailForm.DataItemCreated;
    public bool IsFormLocked => ParentItemDetailForm.IsFormLocked;
    public IRelationsControl RelationsControl => ParentItemDetailForm.RelationsControl;
    /// <summary>
    /// Lets recursive control walks descend into this container.
    /// </summary>
    public bool SkipChildControls => false;

    Control.ControlCollection IDataItemContainer.Controls => Controls;

    #endregion


    #region Private Fields

    /// <summary>
    /// Set at the very start of Initialize, even in design mode, and checked by OnCreateControl.
    /// </summary>
    bool initialized;
    private IDataItemDetailForm parentForm;
    #endregion

    #region Components

    private DevExpress.Utils.ToolTipController toolTipController;
    private System.ComponentModel.IContainer components;
    #endregion
    #region Public Properties

    /// <summary>
    /// Set by direct writes of Private, GDPR and OwnerGUID and by SetChanged, and cleared by
    /// MakeNotChanged.
    /// </summary>
    public virtual bool IsChanged { get; private set; }
    #endregion


    #region Indexers

    /// <summary>
    /// Reading throws ArgumentException when the field has neither a control nor a data item field;
    /// writing throws when no control or special field handles it.
    /// </summary>
    public object this[string fieldName]
    {
      get => GetControlValue(fieldName);
      set => SetControlValue(fieldName, value);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// The parent form is stored before the design-mode return. The return inside try skips
    /// LoadData for auto-initialized containers, but the finally block still subscribes to every
    /// form event. AfterLoaded handlers run in subscription order: workflow check, layout setup,
    /// then OnAfterLoaded.
    /// </summary>
    protected internal virtual void Initialize(IDataItemDetailForm parentForm)
    {
      initialized = true;
      this.parentForm = parentForm;

      if (DesignMode)
        return;

      // Applied only when the key is present; Convert.ToBoolean turns the stored value into a
      // bool.
      if (parentForm.InitialValuesParameters?.ContainsKey("ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty") == true)
      {
        ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty = Convert.ToBoolean(parentForm.InitialValuesParameters["ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty"]);
      }

      layoutsManager = new LayoutsManager(parentForm.ItemStore, parentForm.FolderName);
      layoutControlItemsHelper = new LayoutControlItemsHelper(parentForm.ItemStore, parentForm.FolderName);

      try
      {
        InitializeAdditionalFields(parentForm);
        InitializeControls(this, parentForm);

        if (InitializeOnParentFormAssignment)
          return;

        LoadData();
      }
      finally
      {
        parentForm.AfterLoaded += (sender, e) =>
        {
          if (ObjectTypeItem.GetObjectTypeItem(ItemStore, FolderName).IsWorkflowSupported)
          {
            parentForm.WorkflowView.CheckLicenseRestrictions();
          }
        };
        parentForm.AfterLoaded += (sender, e) =>
        {
          InitializeFormLayout();

          if (jalsaRen.Core.Constants.EnumTypes.IsTypesSupportedByFolder(FolderName))
            SubscribeItemTypeChangeEvent();

          LayoutControl.OnFormLayoutChanged();
        };

        parentForm.AfterLoaded += (sender, e) => OnAfterLoaded(parentForm, e);
        parentForm.BeforeSaved += (sender, e) => OnBeforeSave(parentForm, e);
        parentForm.AfterSaved += (sender, e) => OnAfterSaved(parentForm, e);
        parentForm.NewRelatedItemCreated += (sender, e) => OnNewRelatedItemCreated(parentForm, e);
        parentForm.ValidateControls += (sender, e) => OnValidateControls(parentForm, e);
      }
    }

    /// <summary>
    /// Initial values are applied after the controls are loaded, so they override the loaded
    /// values.
    /// </summary>
    internal void LoadData()
    {
      BeforeLoaded?.Invoke(this, System.EventArgs.Empty);
      LoadControls();
      ControlsVisibilityChanged?.Invoke(this, System.EventArgs.Empty);
      PrepareInitialValues(ParentItemDetailForm.InitialValuesParameters);
      SetInitialControlsValues();
    }

    /// <summary>
    /// Reloads the controls without events or initial values.
    /// </summary>
    internal void RefreshData()
    {
      LoadControls();
    }

    /// <summary>
    /// Copies only the relations no relation control took. It needs the data item to exist, and the
    /// list is emptied afterwards.
    /// </summary>
    internal void SaveAddedCopyRelationsInfo()
    {
      if (copyRelationsInfoToSave.Count == 0)
        return;

      var copyRelationManager = new CopyRelationManager<IUserLicenseLocalItemStore>(ItemStore, PermissionsManager);
      copyRelationManager.CopyRelations(DataItem, copyRelationsInfoToSave);
      copyRelationsInfoToSave.Clear();
    }

    /// <summary>
    /// Additional-field controls are added to this container and their layout items start in
    /// HiddenItems until placed through the designer.
    /// </summary>
    private void InitializeAdditionalFields(IDataItemDetailForm parentForm)
    {
      var additionalFieldsLayoutControlItems = AdditionalFieldsHelper.GetAdditionalFieldsLayoutControlItems(parentForm);

      if (additionalFieldsLayoutControlItems.IsEmpty())
        return;

      var controlsToAdd = additionalFieldsLayoutControlItems.Keys.ToArray();
      Controls.AddRange(controlsToAdd);

      var layoutItemsToAdd = additionalFieldsLayoutControlItems.Values.ToArray();
      LayoutControl.HiddenItems.AddRange(layoutItemsToAdd);
    }

    /// <summary>
    /// Every IOutlookControl is initialized, including one whose children are skipped;
    /// SkipChildControls only stops the descent.
    /// </summary>
    private void InitializeControls(Control control, IResourcesProvider resourcesProvider)
    {
      foreach (Control childControl in control.Controls)
      {
        if (childControl is IOutlookControl outlookControl)
          outlookControl.InitializeOutlookControl(ItemStore, this, parentForm);

        if (childControl is ISkipChildControls skipChildControls && skipChildControls.SkipChildControls)
          continue;

        if (childControl.Controls.Count > 0)
          InitializeControls(childControl, resourcesProvider);
      }
    }

    /// <summary>
    /// Same traversal as InitializeControls. The finally block clears both flags even when a
    /// control fails.
    /// </summary>
    private void LoadControls()
    {
      void LoadControls(Control.ControlCollection controls)
      {
        foreach (Control control in controls)
        {
          if (control is IOutlookControl outlookControl)
            outlookControl.LoadControl(ItemStore, DataItem, parentForm.IsNewItem, false);

          if (control is ISkipChildControls skipChildControls && skipChildControls.SkipChildControls)
            continue;

          if (control.Controls.Count > 0)
            LoadControls(control.Controls);
        }
      }

      try
      {
        IsLoadingControls = true;
        LoadControls(Controls);
      }
      finally
      {
        IsLoadingControls = false;
        ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty = false;
      }
    }

    /// <summary>
    /// Each pending value raises SetControlInitialValue and is written with value-changed
    /// notifications suppressed. A value with no control goes straight to the data item if its
    /// column belongs to the table.
    /// </summary>
    protected virtual void SetInitialControlsValues()
    {
      if (initialControlsValues.Count > 0)
      {
        var databaseColumnManager = new DatabaseColumnManager(ItemStore, FolderName);

        foreach (var initialValue in initialControlsValues)
        {
          var columnName = initialValue.Key;
          var valueToSet = initialValue.Value;

          var initialValueEventArgs = new SetControlInitialValueEventArgs(columnName, valueToSet);
          SetControlInitialValue?.Invoke(this, initialValueEventArgs);
          var success = TrySetControlValue(columnName, valueToSet, true);

          if (!success)
          {
            // A name that has neither a control nor a table column aborts with
            // InvalidOperationException.
            if (!databaseColumnManager.IsColumnPartOfTable(columnName))
              throw new InvalidOperationException($"Unable to set field with name '{columnName}'");

            // Try set value as additional column
            DataItem[columnName] = valueToSet;
          }
        }

        initialControlsValues.Clear();
      }

      if (copyRelationsInfoToSave.Count > 0)
      {
        // The loop runs backwards so RemoveAt does not shift entries not yet visited. Example:
        // [R0, R1, R2] with R0 and R2 matched leaves [R1].
        for (var i = copyRelationsInfoToSave.Count - 1; i >= 0; i--)
        {
          var relationInfo = copyRelationsInfoToSave[i];

          var initialValueEventArgs = new SetRelationControlInitialValueEventArgs(relationInfo);
          SetControlInitialValue?.Invoke(this, initialValueEventArgs);

          var relationControl = Controls.GetRelationControl(relationInfo);
          if (relationControl != null)
          {
            OutlookItemContainerHelper.LoadRelationInfo(relationControl, relationInfo);
            copyRelationsInfoToSave.RemoveAt(i);
          }
        }
      }
    }

    /// <summary>
    /// The first loop checks whether any key beyond ItemId, FolderName and the force flag exists.
    /// Example: {ItemId, FolderName} returns early, while {ItemId, Subject} goes on. Relations are
    /// queued next, and then every non-system key with a non-null value is made pending.
    /// </summary>
    private void PrepareInitialValues(Hashtable initialValuesParameters)
    {
      if (initialValuesParameters.IsEmpty())
        return;

      var initialValuesAreAssigned = false;

      foreach (DictionaryEntry entry in initialValuesParameters)
      {
        var key = entry.Key as string;

        if (key == "ItemId" || key == "FolderName")
          continue;

        if (key == "ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty")
          continue;

        initialValuesAreAssigned = true;
      }

      if (!initialValuesAreAssigned)
        return;

      if (initialValuesParameters.ContainsKey("Relation"))
        copyRelationsInfoToSave.Add((CopyItemRelationInfo)initialValuesParameters["Relation"]);

      if (initialValuesParameters.ContainsKey("Relations"))
        copyRelationsInfoToSave.AddRange((IList<CopyItemRelationInfo>)initialValuesParameters["Relations"]);

      // The foreach casts each key to string, so a non-string key throws InvalidCastException
      // here.
      foreach (string key in initialValuesParameters.Keys)
      {
        if (key == "ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty")
          continue;

        if (_systemValues.Contains(key, StringComparer.CurrentCultureIgnoreCase))
          continue;

        if (initialValuesParameters[key] == null)
          continue;

        // Dictionary.Add throws if the key is still pending from an earlier batch.
        initialControlsValues.Add(key, initialValuesParameters[key]);
      }
    }

    /// <summary>
    /// Null by default; overrides return extra header commands.
    /// </summary>
    protected internal virtual IEnumerable<IHeaderObjectDescriptor> GetAdditionalHeaderCommands()
    {
      return null;
    }

    /// <summary>
    /// Throws ArgumentException when no control or special field accepts the name.
    /// </summary>
    public void SetControlValue(string fieldName, object value)
    {
      var success = TrySetControlValue(fieldName, value);

      if (!success) // Cannot get control
        throw new ArgumentException($"Cannot find control with {nameof(IFieldControl.Field)} = '{fieldName}'",
          nameof(fieldName));
    }

    /// <summary>
    /// Private and GDPR are unboxed as bool and OwnerGUID as Guid, so values of other types throw
    /// InvalidCastException. StateEn goes to the workflow view without marking IsChanged. Other
    /// fields are resolved by the helper against this container.
    /// </summary>
    public bool TrySetControlValue(string fieldName, object value)
    {
      switch (fieldName)
      {
        case PRIVATE_FIELD_NAME:
          DataItem[fieldName] = (bool)value;
          IsChanged = true;
          ItemPrivateChanged?.Invoke(this, (bool)value);
          return true;
        case GDPR_FIELD_NAME:
          DataItem[fieldName] = (bool)value;
          IsChanged = true;
          return true;
        case "OwnerGUID":
          DataItem.SetGuid(fieldName, (Guid)value);
          IsChanged = true;
          return true;
        case "StateEn":
          ParentItemDetailForm.WorkflowView.SetControlValue(value);
          return true;
      }

      if (OutlookItemContainerHelper.TrySetControlValue(this, fieldName, value))
        return true;

      return false;
    }

    /// <summary>
    /// The tooltip controller is created on first use and reused.
    /// </summary>
    public void ShowHint(string toolTipText, Control control)
    {
      toolTipController ??= new DevExpress.Utils.ToolTipController();
      toolTipController.ShowHint(toolTipText, control, DevExpress.Utils.ToolTipLocation.BottomCenter);
    }

    public void MakeNotChanged() => IsChanged = false;

    protected internal void SetChanged()
    {
      IsChanged = true;
    }

    /// <summary>
    /// Private and GDPR read the data item, giving false when it is null, and StateEn reads the
    /// workflow view. Without a field control, the FileAs name is resolved through its alias
    /// column, then any data item field is returned, otherwise ArgumentException.
    /// </summary>
    public object GetControlValue(string fieldNameOrPermissionKey)
    {
      switch (fieldNameOrPermissionKey)
      {
        case PRIVATE_FIELD_NAME:
        case GDPR_FIELD_NAME:
          return DataItem?.GetBoolean(fieldNameOrPermissionKey) ?? default(bool);
        case "StateEn":
          return ParentItemDetailForm.WorkflowView.EditValue;
      }

      var fieldControls = Controls.GetFieldControls(fieldNameOrPermissionKey);

      if (fieldControls.IsEmpty())
      {
        if (fieldNameOrPermissionKey == FileAsColumnAliases.FILE_AS_COLUMN_NAME && FileAsColumnAliases.TryGetFileAsAlias(FolderName, out var fileAsAliases))
        {
          var tableColumn = ParentItemDetailForm.TableDefinition.DefaultView.GetColumn(fileAsAliases);

          if (tableColumn != null)
            return GetControlValue(tableColumn.ColumnName);
        }

        if (DataItem.ContainsField(fieldNameOrPermissionKey))
          return DataItem[fieldNameOrPermissionKey];

        throw new ArgumentException($"The control for field '{fieldNameOrPermissionKey}' does not exist", nameof(fieldNameOrPermissionKey));
      }

      // Controls with ControlPermissionType.Disabled are left out, since they carry no readable value.
      // Duplicated controls for one field must agree. Two distinct values throw, and zero
      // remaining values yield null.
      var valuesByFields = fieldControls
        .Where(x => x.Permission != jalsaRen.Core.Data.Permissions.ControlPermissionType.Disabled)
        .Select(x => OutlookItemContainerHelper.GetControlValue(x))
        .Distinct();

      // Count evaluates the distinct query. Example: two controls holding "a" and "a" return "a",
      // while "a" and "b" throw.
      if (valuesByFields.Count() > 1)
        throw new InvalidOperationException($"There is more than one control with {nameof(IFieldControl.Field)} = {fieldNameOrPermissionKey} on dialog having different values");

      return valuesByFields.FirstOrDefault();
    }

    //Returns true if control exist
    private bool TrySetControlValue(string fieldName, object newValue, bool preventValueChanged = false)
    {
      if (fieldName == PRIVATE_FIELD_NAME)
      {
        ParentItemDetailForm[PRIVATE_FIELD_NAME] = newValue;
        return true;
      }

      var fieldControls = ParentItemDetailForm.Controls.GetFieldControls(fieldName);

      if (fieldControls.IsEmpty())
        return false;

      foreach (var control in fieldControls)
      {
        OutlookItemContainerHelper.SetControlValue(control, newValue, preventValueChanged);
      }

      return true;
    }

    /// <summary>
    /// A folder with item types must have a type editor. A null EditValue reaches OnItemTypeChanged
    /// as a null type.
    /// </summary>
    private void SubscribeItemTypeChangeEvent()
    {
      if (ItemTypeControl == null)
        throw new InvalidOperationException($"Folder '{FolderName}' is supporting item types, {nameof(ItemTypeControl)} has to be specified");

      ItemTypeControl.EditValueChanged += (seder, e) => OnItemTypeChanged((Guid?)ItemTypeControl.EditValue);
    }

    private void ResetCachedLayoutDesignMenuItemsSource()
    {
      layoutDesignMenuItemsSource = null;
    }

    /// <summary>
    /// Walks the control tree. Initialized additional-field controls refresh their parent's
    /// visibility and the splitter item's, and permission-aware controls reapply visibility from
    /// the data item. ControlsVisibilityChanged is raised once the walk ends.
    /// </summary>
    private void ResetControlsVisibility()
    {
      void ResetControlsVisibility(Control control)
      {
        foreach (Control childControl in control.Controls)
        {
          if (childControl is jalsaRenGeneralAdditionalFieldsControl additionalFieldsControl && additionalFieldsControl.IsInitialized)
          {
            additionalFieldsControl.UpdateParentControlVisibility();

            (LayoutControl.Items.FirstOrDefault(x => x is NoteAndCustomFieldsSplitterItem)
                as NoteAndCustomFieldsSplitterItem)?.UpdateSplitterVisibility();
          }

          if (childControl is IPermissionEnabledControl permissionEnabledControl)
            permissionEnabledControl.SetControlVisibility(ItemStore, DataItem);

          if (childControl is ISkipChildControls skipChildControls && skipChildControls.SkipChildControls)
            continue;

          if (childControl.Controls.Count > 0)
            ResetControlsVisibility(childControl);
        }
      }

      ResetControlsVisibility(this);
      ControlsVisibilityChanged?.Invoke(this, System.EventArgs.Empty);
    }

    #endregion

    #region Events Processing

    /// <summary>
    /// While the container has a parent but no form yet, the handler moves from this control to the
    /// topmost ancestor's ParentChanged. It therefore fires again when the whole tree is attached,
    /// and the action runs once a detail form is found.
    /// </summary>
    private void OnParentFormAssignment(Action<IDataItemDetailForm> action)
    {
      EventHandler onParentChanged = null;

      onParentChanged = (sender, e) =>
      {
        if (Parent == null)
          return;

        // try to find in all parents
        if (ParentForm == null)
        {
          ParentChanged -= onParentChanged;
          // The sender is the control whose parent just changed; climbing from there reaches the
          // top of the current tree.
          var rootControl = ((Control)sender).Parent;

          while (rootControl.Parent != null)
          {
            rootControl = rootControl.Parent;
          }

          rootControl.ParentChanged += onParentChanged;
          return;
        }

        if (ParentForm is IDataItemDetailForm newParentForm)
          action(newParentForm);
      };

      ParentChanged += onParentChanged;
    }

    /// <summary>
    /// Outside design mode, creating the control without a prior Initialize call throws.
    /// </summary>
    protected override void OnCreateControl()
    {
      base.OnCreateControl();

      if (!DesignMode && !initialized)
        throw new InvalidOperationException("Item detail container control was not initialized");
    }

    /// <summary>
    /// With no subscribers, arguments stays null and the key is reported unhandled.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (base.ProcessCmdKey(ref msg, keyData))
        return true;

      KeyEventArgs arguments = null;
      CommandKeyProcessing?.Invoke(this, arguments = new KeyEventArgs(keyData));

      return arguments?.Handled ?? false;
    }

    /// <summary>
    /// Empty hooks invoked from the parent form events that Initialize subscribes; overrides add
    /// behaviour.
    /// </summary>
    protected virtual void OnBeforeSave(IDataItemDetailForm detailForm, CancelEventArgs e)
    {
    }

    protected virtual void OnNewRelatedItemCreated(IDataItemDetailForm detailForm, LinkEventArgs args)
    {
    }

    /// <summary>
    /// Runs after the layout setup handler, because it was subscribed later.
    /// </summary>
    protected virtual void OnAfterLoaded(IDataItemDetailForm detailForm, FormEventArgs e)
    {
    }

    protected virtual void OnAfterSaved(IDataItemDetailForm detailForm, SaveItemEventArgs e)
    {
    }

    protected virtual void OnValidateControls(IDataItemDetailForm detailForm, ControlsValidationEventArgs e)
    {
    }

    #endregion

    /// <summary>
    /// Requires an editable container and a Private field that is not read-only on the data item.
    /// </summary>
    protected internal virtual bool IsPrivateButtonEnabled()
    {
      if (!this.IsEditable())
        return false;

      return !DataItem.IsFieldReadOnly(PRIVATE_FIELD_NAME);
    }

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    }

    #endregion

    #endregion
  }
}
