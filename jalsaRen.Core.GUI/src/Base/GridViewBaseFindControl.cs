using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Text;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Controls;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Bars;
using jalsaRen.Core.GUI.Bars.Menu;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.GUI.WPF.Helpers;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Modules;
using jalsaRen.Resources;
using BarManager = jalsaRen.Core.GUI.Bars.BarManager;
using PopupMenu = jalsaRen.Core.GUI.Bars.PopupMenu;
using Padding = System.Windows.Forms.Padding;

namespace jalsaRen.Core.GUI.Base
{
    /// <summary>
    /// Grid view base find control.
    /// </summary>
    public class GridViewBaseFindControl : FindControl
    {
        #region Private Properties

        #region Fields

        /// <summary>
        /// The grid view this find control belongs to.
        /// </summary>
        private readonly GridViewBase view;

        /// <summary>
        /// Find edit button.
        /// </summary>
        private EditorButton findEditorButton;

        /// <summary>
        /// Clear find edit button.
        /// </summary>
        private EditorButton clearEditorButton;

        /// <summary>
        /// Layout control item for drop down button.
        /// </summary>
        private LayoutControlItem lciDropDownButton;

        /// <summary>
        /// Layout control item for create new item button.
        /// </summary>
        private LayoutControlItem lciCreateNewItemButton;

        /// <summary>
        /// Container for components created by this control.
        /// </summary>
        private Container components;

        /// <summary>
        /// The bar manager associated with this control.
        /// </summary>
        private BarManager barManager;

        /// <summary>
        /// Indicates whether to provoke barmanager disposal for this control.
        /// </summary>
        private bool disposeBarManager;

        /// <summary>
        /// Popup menu for views.
        /// </summary>
        private PopupMenu viewsPopupMenu;

        /// <summary>
        /// "Default view" bar button item.
        /// </summary>
        private BarCheckItem defaultViewBarButtonItem;

        /// <summary>
        /// Edit view bar button item. Contains some bar buttons as sublinks.
        /// </summary>
        private BarSubItem editViewBarButtonItem;

        /// <summary>
        /// "Toggle group box visibility bar button item.
        /// </summary>
        private BarButtonItem groupBoxVisibilityToggleBarButtonItem;

        #endregion

        #region Properties

        /// <summary>
        /// Indicates whether user views supported by grid view.
        /// For this, the grid view should have user views path specified for current settings.
        /// </summary>
        private bool IsUserViewsSupported => this.view.GridControl.UseEmbeddedNavigator && this.view.GridControl.EmbeddedNavigator is jalsaRenGridControlNavigator && !string.IsNullOrEmpty(
                                                 this.view
                                                     .CurrentSettingsBasePath);

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GridViewBaseFindControl"/> class.
        /// </summary>
        /// <param name="view">
        /// The grid view.
        /// </param>
        /// <param name="properties">
        /// The find panel properties.
        /// </param>
        internal GridViewBaseFindControl(GridViewBase view, object properties)
            : base(view, properties)
        {
            // The null check has to stay, because the view is dereferenced throughout
            // InitializeComponent.
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            this.view = view;
            // Components are created right after the view is stored, since every creation step
            // reads it.
            this.InitializeComponent();

            // The built-in clear button is hidden and replaced by the editor's Delete button,
            // which is toggled below.
            this.ShowClearButton = false;

            this.FindEdit.TextChanged += (sender, e) =>
                {
                    // Exactly one of the two buttons is shown at a time: the search glyph for
                    // empty text, and clear otherwise.
                    this.findEditorButton.Visible = string.IsNullOrEmpty(this.FindEdit.Text);
                    this.clearEditorButton.Visible = !this.findEditorButton.Visible;
                };
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Releases the unmanaged resources used by the System.Windows.Forms.Control
        /// and its child controls andoptionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// True to release both managed and unmanaged resources; false to
        /// release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The base control is disposed first, then the components and bar manager this control
            // created itself.
            base.Dispose(disposing);

            if (disposing && this.view?.GridControl is jalsaRenDataGrid dataControl)
            {
                dataControl.ViewSelectionChanged -= this.OnViewSelectionChanged;
                dataControl.UserViewsChanged -= this.OnUserViewsChanged;
            }

            if (this.components != null)
            {
                this.components.Dispose();
                this.components = null;
            }

            // A borrowed manager (disposeBarManager false) belongs to the view and is left alone.
            if (this.disposeBarManager && this.barManager != null)
            {
                this.barManager.Dispose();
                this.barManager = null;
            }
        }

        /// <summary>
        /// Initializes the additional find panel components.
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                this.findLayoutControl.BeginInit();

                this.FindEdit.Properties.NullValuePrompt = this.view.GetSearchPanelPrompt();

                if (this.EmbeddedMode == false)
                {
                    LayoutControlItem emptySpaceItem = new EmptySpaceItem
                    {
                        Location = new Point(0, 0), Name = "emptySpaceItem",
                        Size = new Size(100, this.lciFind.Height), TextSize = new Size(0, 0)
                    };

                    this.lcGroupMain.Items.AddRange(new BaseLayoutItem[]
                    {
                        emptySpaceItem
                    });

                    this.lciFind.Location = new Point(emptySpaceItem.Size.Width, this.lciFind.Location.Y);
                }

                jalsaRenOutlookGrid outlookGrid = this.view.GridControl.Parent as jalsaRenOutlookGrid;

                if (outlookGrid?.IsNewItemAllowed == true)
                {
                    this.CreateAddNewItemButton(outlookGrid.TableName);
                }

                if (this.IsUserViewsSupported)
                {
                    this.CreateViewsDropDownButton();
                }

                this.clearEditorButton = this.FindEdit.Properties.Buttons.Single(x => x.Kind == ButtonPredefines.Delete);
                this.findEditorButton = new EditorButton(ButtonPredefines.Glyph)
                {
                    Visible = true,
                    ToolTip = this.GetResourceString("Search"),
                    Width = 18
                };
                this.findEditorButton.Click += (sender, e) => { this.FindEdit.ShowPopup(); };
                this.FindEdit.Properties.Buttons.Insert(0, this.findEditorButton);

                EditorButton button = this.FindEdit.Properties.Buttons.FirstOrDefault(x => x.Kind == ButtonPredefines.Redo);

                if (button != null)
                {
                    this.FindEdit.Properties.Buttons.Remove(button);
                }

                this.UpdateAppearanceByCurrentVisualStyle();
            }
            finally
            {
                this.findLayoutControl.EndInit();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates add new item button.
        /// </summary>
        /// <param name="folderName">
        /// The layout item name folder.
        /// </param>
        private void CreateAddNewItemButton(string folderName)
        {
            // The WPF tint color is turned into a GDI color; its alpha is dropped, so the result
            // is always opaque.
            Color GetCreateNewItemBackColor(string n)
            {
                System.Windows.Media.Color color = ModernStyleColorsHelper.GetColorTint(n, true);
                return Color.FromArgb(color.R, color.G, color.B);
            }

            this.lciCreateNewItemButton = new LayoutControlItem();
            this.lciCreateNewItemButton.BeginInit();

            try
            {
                SimpleButton button = new SimpleButton();
                this.findLayoutControl.Controls.Add(button);
                // Child index 0 places the new control at the front of the z-order in the layout
                // control.
                this.findLayoutControl.Controls.SetChildIndex(button, 0);

                this.lcGroupMain.Items.AddRange(new BaseLayoutItem[] { this.lciCreateNewItemButton });

                button.Name = "createNewItemButton";
                button.StyleController = this.findLayoutControl;
                button.Text = ModuleManager.GetModuleResourceString(folderName, "NewItemInitialTitle");
                // The font size falls back to 10.5 when no application default is set.
                button.Appearance.Font = new Font("Segoe UI Semibold", ApplicationSettings.DefaultFontSize ?? 10.5f);
                button.Appearance.BackColor = GetCreateNewItemBackColor(folderName);
                button.Appearance.Options.UseBackColor = true;
                button.ShowFocusRectangle = DefaultBoolean.False;
                button.Location = new Point(button.Location.X, this.lciFind.Control.Top);
                button.Click += this.OnCreateNewItemButtonClick;

                this.lciCreateNewItemButton.ContentVertAlignment = VertAlignment.Center;
                this.lciCreateNewItemButton.Control = button;
                // The item sits at the left edge, x = 0, on the same row as the search box.
                this.lciCreateNewItemButton.Location = new Point(0, this.lciFind.Location.Y);
                this.lciCreateNewItemButton.Padding = this.lciFind.Padding;
                this.lciCreateNewItemButton.Name = "lciCreateNewItemButton";
                this.lciCreateNewItemButton.TextSize = new Size(0, 0);
                this.lciCreateNewItemButton.TextVisible = false;
            }
            finally
            {
                this.lciCreateNewItemButton.EndInit();
            }
        }

        /// <summary>
        /// Creates views drop down button.
        /// </summary>
        private void CreateViewsDropDownButton()
        {
            this.lciDropDownButton = new LayoutControlItem();
            this.lciDropDownButton.BeginInit();

            try
            {
                DropDownButton dropDownButton = new DropDownButton();
                this.findLayoutControl.Controls.Add(dropDownButton);
                this.findLayoutControl.Controls.SetChildIndex(dropDownButton, 0);

                this.lcGroupMain.Items.AddRange(new BaseLayoutItem[] { this.lciDropDownButton });

                dropDownButton.DropDownArrowStyle = DropDownArrowStyle.Show;
                // The popup menu is built before the button is finished, and building it also
                // creates the bar manager that Dispose may release.
                dropDownButton.DropDownControl = this.CreateViewsPopupMenu();
                dropDownButton.Name = "viewsButton";
                dropDownButton.StyleController = this.findLayoutControl;
                dropDownButton.Text = this.GetResourceString("Views");
                dropDownButton.ImageOptions.SvgImage = ResourceManager.Instance.GetFluentUIScalableBitmap("Views").SvgImage;
                dropDownButton.ImageOptions.SvgImageSize = new Size(16, 16);
                dropDownButton.Location = new Point(dropDownButton.Location.X, this.lciFind.Control.Top);

                this.lciDropDownButton.ContentVertAlignment = VertAlignment.Center;
                this.lciDropDownButton.Control = dropDownButton;
                // The views button is placed directly right of the search box. With a 100-wide
                // spacer and a 200-wide box, it lands at x = 300.
                this.lciDropDownButton.Location = new Point(this.lciFind.Location.X + this.lciFind.Width, this.lciFind.Location.Y);
                this.lciDropDownButton.Padding = this.lciFind.Padding;
                this.lciDropDownButton.Name = "lciDropDownButton";
                this.lciDropDownButton.TextSize = new Size(0, 0);
                this.lciDropDownButton.TextVisible = false;
            }
            finally
            {
                this.lciDropDownButton.EndInit();
            }

            // Events are subscribed only for a jalsaRenDataGrid. Otherwise the menu is never
            // refreshed after view changes.
            jalsaRenDataGrid dataControl = this.view.GridControl as jalsaRenDataGrid;

            if (dataControl != null)
            {
                dataControl.ViewSelectionChanged += this.OnViewSelectionChanged;
                dataControl.UserViewsChanged += this.OnUserViewsChanged;
            }
        }

        /// <summary>
        /// Creates popup control for views drop down button.
        /// </summary>
        /// <returns>
        /// The popup contol.
        /// </returns>
        private IDXDropDownControl CreateViewsPopupMenu()
        {
            // Items are added between BeginInit and EndInit so the manager registers them in one
            // batch.
            this.barManager = this.GetBarManager();

            this.barManager.BeginInit();
            this.viewsPopupMenu = new FunctionalityRestrictingPopupMenu(this.barManager);
            this.viewsPopupMenu.Name = "viewsPopupMenu";
            this.viewsPopupMenu.Manager = this.barManager;

            this.defaultViewBarButtonItem = new BarCheckItem();
            this.defaultViewBarButtonItem.Name = "defaultViewBarButtonItem";
            this.defaultViewBarButtonItem.Caption = this.GetResourceString("ContextMenu_DefaultView");
            this.defaultViewBarButtonItem.ItemClick += this.OnDefaultViewBarCheckItemClick;

            this.barManager.Items.Add(this.defaultViewBarButtonItem);
            this.viewsPopupMenu.LinksPersistInfo.Add(new LinkPersistInfo(this.defaultViewBarButtonItem));

            // This must come after the item is created. It is checked only when no registry layout
            // exists.
            this.UpdateDefaultViewCheckedStatus();

            // User views are appended here, between "Default view" and "Edit view", while the menu
            // is still empty below them.
            this.CreateUserViews();

            this.editViewBarButtonItem = new FunctionalityRestrictingBarSubItem();
            this.editViewBarButtonItem.Name = "editViewBarButtonItem";
            this.editViewBarButtonItem.Caption = this.GetResourceString("ContextMenu_EditView");

            this.barManager.Items.Add(this.editViewBarButtonItem);
            this.viewsPopupMenu.LinksPersistInfo.Add(new LinkPersistInfo(this.editViewBarButtonItem) { BeginGroup = true });

            BarButtonItem saveViewBarButtonItem = new BarButtonItem();
            saveViewBarButtonItem.Name = "saveViewBarButtonItem";
            saveViewBarButtonItem.Caption = this.GetResourceString("ContextMenu_SaveView");
            saveViewBarButtonItem.ItemClick += this.OnSaveViewBarButtonItemItemClick;

            this.barManager.Items.Add(saveViewBarButtonItem);
            this.viewsPopupMenu.LinksPersistInfo.Add(new LinkPersistInfo(saveViewBarButtonItem));

            BarButtonItem manageViewsBarButtonItem = new BarButtonItem();
            manageViewsBarButtonItem.Name = "manageViewsBarButtonItem";
            manageViewsBarButtonItem.Caption = this.GetResourceString("ContextMenu_ManageViews");
            manageViewsBarButtonItem.ItemClick += this.OnManageViewsBarButtonItemItemClick;

            this.barManager.Items.Add(manageViewsBarButtonItem);
            this.viewsPopupMenu.LinksPersistInfo.Add(new LinkPersistInfo(manageViewsBarButtonItem));

            BarButtonItem columnChooserBarButtonItem = new BarButtonItem();
            columnChooserBarButtonItem.Name = "columnChooserBarButtonItem";
            columnChooserBarButtonItem.Caption = GridLocalizer.Active.GetLocalizedString(GridStringId.CustomizationCaption);
            columnChooserBarButtonItem.ItemClick += this.OnColumnChooserBarButtonItemItemClick;
            this.editViewBarButtonItem.LinksPersistInfo.Add(new LinkPersistInfo(columnChooserBarButtonItem));

            BarButtonItem filterEditorBarButtonItem = new BarButtonItem();
            filterEditorBarButtonItem.Name = "filterEditorBarButtonItem";
            filterEditorBarButtonItem.Caption = GridLocalizer.Active.GetLocalizedString(GridStringId.FilterEditorCaption);
            filterEditorBarButtonItem.ItemClick += this.OnFilterEditorBarButtonItemItemClick;
            this.editViewBarButtonItem.LinksPersistInfo.Add(new LinkPersistInfo(filterEditorBarButtonItem));

            this.groupBoxVisibilityToggleBarButtonItem = new BarButtonItem();

            this.groupBoxVisibilityToggleBarButtonItem.Name = "filterEditorBarButtonItem";
            this.UpdateToggleGroupBoxVisibilityMenuItemCaption();
            this.groupBoxVisibilityToggleBarButtonItem.ItemClick += this.OnGroupBoxVisibilityToggleBarButtonItemItemClick;
            this.editViewBarButtonItem.LinksPersistInfo.Add(new LinkPersistInfo(this.groupBoxVisibilityToggleBarButtonItem));

            FunctionalityRestrictingBarButtonItem conditionalFormatingBarButtonItem = new FunctionalityRestrictingBarButtonItem(Functionality.GridConditionalFormating);
            conditionalFormatingBarButtonItem.Name = "conditionalFormatingBarButtonItem";
            conditionalFormatingBarButtonItem.Caption = GridLocalizer.Active.GetLocalizedString(GridStringId.FormatConditionCaption);
            conditionalFormatingBarButtonItem.ItemClick += this.OnConditionalFormatingBarButtonItemItemClick;
            this.editViewBarButtonItem.LinksPersistInfo.Add(new LinkPersistInfo(conditionalFormatingBarButtonItem));

            // The column chooser is disabled while its form is already open, and this is
            // re-checked each time the menu opens.
            this.viewsPopupMenu.BeforePopup += (sender, e) =>
                {
                    columnChooserBarButtonItem.Enabled = this.view.CustomizationForm?.Visible != true;
                };

            this.barManager.EndInit();

            return this.viewsPopupMenu;
        }

        private void RecreateUserViews()
        {
            this.barManager.BeginUpdate();
            this.viewsPopupMenu.BeginUpdate();

            try
            {
                // The array snapshot is needed because links are removed from the same collection
                // while iterating. Only check items other than "Default view" are user views, so
                // the default item and the edit/save/manage buttons survive a rebuild.
                foreach (BarItemLink itemLink in this.viewsPopupMenu.ItemLinks.OfType<BarItemLink>()
                                                                .Where(x => x.Item is BarCheckItem && x.Item != this.defaultViewBarButtonItem).ToArray())
                {
                    this.viewsPopupMenu.ItemLinks.Remove(itemLink);
                    this.barManager.Items.Remove(itemLink.Item);
                }

                // New user view items go in front of the "Edit view" link so they keep their place
                // above the editing commands. Single throws if that link is missing or appears
                // more than once.
                this.CreateUserViews(this.viewsPopupMenu.ItemLinks.Single(x => x.Item == this.editViewBarButtonItem));
                // The default item is re-evaluated after a rebuild because the saved layout may
                // have changed together with the view list.
                this.UpdateDefaultViewCheckedStatus();
            }
            finally
            {
                this.viewsPopupMenu.EndUpdate();
                this.barManager.EndUpdate();
            }
        }

        private void UpdateDefaultViewCheckedStatus()
        {
            this.defaultViewBarButtonItem.Checked = !this.view.IsRegistryLayoutExists();
        }

        /// <summary>
        /// Creates views bar button items.
        /// In case of inserting location insertInFrontOfBarItemLink should be set.
        /// </summary>
        /// <param name="insertInFrontOfBarItemLink">
        /// Optional parameter. Link that allows to define inserting location in popup menu.
        /// </param>
        private void CreateUserViews(BarItemLink insertInFrontOfBarItemLink = null)
        {
            // Only the name and type of the latest view are used; they decide which rebuilt item
            // starts checked.
            view.TryGetLatestViewName(out string currentViewName, out GridViewType currentViewType, out _);

            // This throws InvalidOperationException when the grid control is not a
            // jalsaRenDataGrid, so it may run only after views support has been confirmed.
            UserSettings userSettings = this.GetDataControl().UserSettingsProvider;

            // Groups are added in enum order, so the order of GridViewType members sets the order
            // of the groups in the menu.
            foreach (GridViewType viewType in Enum.GetValues(typeof(GridViewType)))
            {
                GridUserViewDescriptor[] userViews = userSettings.GetUserViews(LayoutPathProvider.GetUserViewNamesPath(this.view.CurrentSettingsBasePath, viewType));

                // Types with no saved views add nothing, not even a separator.
                if (!userViews.IsEmpty())
                {
                    Functionality? functionalityRestriction;

                    // System views carry no licence restriction. Personal and shared views each
                    // need their own functionality, and any new GridViewType member throws here
                    // until it is mapped.
                    switch (viewType)
                    {
                        case GridViewType.SystemViews:
                            functionalityRestriction = null;
                            break;
                        case GridViewType.UserViews:
                            functionalityRestriction = Functionality.UserViews;
                            break;
                        case GridViewType.SharedUserViews:
                            functionalityRestriction = Functionality.SharedUserViews;
                            break;
                        default:
                            throw new NotImplementedException();
                    }

                    // The count is read once per type and captured by every item of that type. A
                    // null count is reported as 0 to the restriction check.
                    int? viewsCount = this.view.GetUserViewsCount(viewType);
                    // Personal and shared groups start with a separator; system views follow
                    // "Default view" without one. Only the first item of a group gets it, because
                    // the flag is cleared after each item.
                    bool beginGroup = viewType != GridViewType.SystemViews;

                    foreach (GridUserViewDescriptor userView in userViews)
                    {
                        // The check needs both the type and the name to match, so a personal view
                        // and a shared view with the same name are told apart.
                        bool viewChecked = viewType == currentViewType && userView.Name.Equals(currentViewName);

                        FunctionalityRestrictingBarCheckItem item = new FunctionalityRestrictingBarCheckItem(this.barManager)
                        {
                            RestrictedByFunctionality = functionalityRestriction, Name = userView.Name, Caption = userView.ToString(), Checked = viewChecked, Tag = userView
                        };

                        item.CountRestrictionLimitedItems += (sender, e) => { e.Argument = viewsCount ?? 0; };

                        // userView and viewType are per-iteration variables, so each click handler
                        // keeps its own item's values.
                        item.ItemClick += (sender, e) => this.OnUserViewBarCheckItemClick(userView.Name, viewType);

                        // With no anchor the items are appended, which is only correct during the
                        // first build, before "Edit view" is added.
                        if (insertInFrontOfBarItemLink == null)
                        {
                            this.viewsPopupMenu.LinksPersistInfo.Add(new LinkPersistInfo(item) { BeginGroup = beginGroup });
                        }
                        else
                        {
                            this.viewsPopupMenu.ItemLinks.Insert(insertInFrontOfBarItemLink, item).BeginGroup = beginGroup;
                        }

                        beginGroup = false;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the bar manager to be able to add items.
        /// </summary>
        /// <returns>
        /// Bar manager.
        /// </returns>
        private BarManager GetBarManager()
        {
            // A menu manager that the view already owns is reused and never disposed here, because
            // disposeBarManager stays false.
            if (this.view.MenuManager is BarManager manager)
            {
                return manager;
            }

            // Otherwise this control creates and owns a manager, and Dispose releases it. The
            // Container is stored in components so it is disposed as well.
            this.disposeBarManager = true;
            this.barManager = new BarManager(this.components = new Container());

            // A BarManager needs dock controls on all four sides of its form. They are
            // non-validating so that opening the menu does not trigger focus validation.
            this.barManager.DockControls.Add(new BarDockControl
            {
                CausesValidation = false, Dock = DockStyle.Top, Manager = this.barManager
            });

            this.barManager.DockControls.Add(new BarDockControl
            {
                CausesValidation = false, Dock = DockStyle.Bottom, Manager = this.barManager
            });

            this.barManager.DockControls.Add(new BarDockControl
            {
                CausesValidation = false, Dock = DockStyle.Left, Manager = this.barManager
            });

            this.barManager.DockControls.Add(new BarDockControl
            {
                CausesValidation = false, Dock = DockStyle.Right, Manager = this.barManager
            });

            // The popup is hosted by this find control itself.
            this.barManager.Form = this;

            return this.barManager;
        }

        /// <summary>
        /// Gets the relate data control.
        /// </summary>
        /// <returns>
        /// The data control.
        /// </returns>
        private jalsaRenDataGrid GetDataControl()
        {
            jalsaRenDataGrid dataControl = this.view.GridControl as jalsaRenDataGrid;

            if (dataControl == null)
            {
                throw new InvalidOperationException();
            }

            return dataControl;
        }

        private void UpdateToggleGroupBoxVisibilityMenuItemCaption()
        {
            // The caption names the opposite of the current state. A visible group panel shows
            // HideGroupBoxCaption and a hidden one shows ShowGroupBoxCaption.
            this.groupBoxVisibilityToggleBarButtonItem.Caption = GridLocalizer.Active.GetLocalizedString(this.view.OptionsView.ShowGroupPanel
                                                                                                              ? GridStringId.HideGroupBoxCaption
                                                                                                              : GridStringId.ShowGroupBoxCaption);
        }

        private void UncheckAllBarCheckItems()
        {
            // Captions are reset as well, which removes the " *" marker that
            // OnViewSelectionChanged appends to a modified view.
            foreach (BarCheckItemLink link in this.viewsPopupMenu.ItemLinks.OfType<BarCheckItemLink>())
            {
                if (link.Item is BarCheckItem item)
                {
                    item.Checked = false;

                    if (item.Tag is GridUserViewDescriptor userView)
                    {
                        item.Caption = userView.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Updates component appearance based on <see cref="ApplicationSettings.ApplicationVisualStyle"/> and effective value of
        /// <see cref="BaseEditView.ControlVisualStyle"/>.
        /// </summary>
        private void UpdateAppearanceByCurrentVisualStyle()
        {
            LayoutVisibility layoutVisibility;

            // Classic style makes the search text one point larger, and Modern leaves it as it is.
            // Any other style throws.
            this.FindEdit.Properties.Appearance.FontSizeDelta = ApplicationSettings.ApplicationVisualStyle switch
            {
                ApplicationVisualStyle.Modern => 0,
                ApplicationVisualStyle.Classic => 1,
                _ => throw new NotImplementedException(),
            };

            // Without a views button there is nothing more to adjust. This also skips the new-item
            // button, even when that button exists.
            if (this.lciDropDownButton == null)
            {
                return;
            }

            // The views button and the new-item button are both visible only when the view's own
            // style is Modern. Classic hides them.
            layoutVisibility = this.view.ControlVisualStyle switch
            {
                ApplicationVisualStyle.Modern => LayoutVisibility.Always,
                ApplicationVisualStyle.Classic => LayoutVisibility.Never,
                _ => throw new NotImplementedException(),
            };

            this.lciDropDownButton.Visibility = layoutVisibility;

            if (this.lciDropDownButton.Control != null)
            {
                DropDownButton dropDownButton = (DropDownButton)this.lciDropDownButton.Control;
                dropDownButton.Padding = new Padding(8, 0, 8, 0);

                // We need to temporarily set MinimumSize and MaximumSize to Empty because
                // otherwise we cannot know whether specified sizes are less then these "Size.Empty" passed to MaximumSize
                // "Empty" in this case means "not set".
                dropDownButton.MinimumSize = dropDownButton.MaximumSize = Size.Empty;

                // Min and max are pinned to the same size: the best width plus 12 DPI-scaled
                // pixels, and the height of the search box.
                dropDownButton.MinimumSize = dropDownButton.MaximumSize = new Size(
                    dropDownButton.CalcBestSize().Width + DevExpressGuiHelper.GetDpiScaledSize(12), this.FindEdit.Height);
            }

            if (this.lciCreateNewItemButton == null)
            {
                return;
            }

            this.lciCreateNewItemButton.Visibility = layoutVisibility;

            if (this.lciCreateNewItemButton.Control != null)
            {
                SimpleButton createNewItemButton = (SimpleButton)this.lciCreateNewItemButton.Control;
                createNewItemButton.Padding = new Padding(16, 0, 16, 0);

                // We need to temporarily set MinimumSize and MaximumSize to Empty because
                // otherwise we cannot know whether specified sizes are less then these "Size.Empty" passed to MaximumSize
                // "Empty" in this case means "not set".
                createNewItemButton.MinimumSize = createNewItemButton.MaximumSize = Size.Empty;

                // This button gets no extra width beyond its best size, because its 16-pixel side
                // padding is already included.
                createNewItemButton.MinimumSize = createNewItemButton.MaximumSize = new Size(
                    createNewItemButton.CalcBestSize().Width, this.FindEdit.Height);
            }
        }

        /// <summary>
        /// Handles <see cref="SimpleButton.Click"/> event on "add new item" button.
        /// </summary>
        /// <param name="sender">
        /// The event sender.
        /// </param>
        /// <param name="e">
        /// The event parameter.
        /// </param>
        private void OnCreateNewItemButtonClick(object sender, System.EventArgs e)
        {
            // The button is created only when the parent is an outlook grid, so a different parent
            // here means the grid was re-parented.
            jalsaRenOutlookGrid outlookGrid = this.view.GridControl.Parent as jalsaRenOutlookGrid;

            if (outlookGrid == null)
            {
                throw new InvalidOperationException("Grid control parent has to be jalsaRenOutlookGrid when new item button is showing");
            }

            outlookGrid.OnNewItemClicked();
        }

        /// <summary>
        /// Handles <see cref="BarItem.ItemClick"/> event when clicking on default view menu item.
        /// </summary>
        /// <param name="sender">
        /// The event sender.
        /// </param>
        /// <param name="e">
        /// The event parameter.
        /// </param>
        private void OnDefaultViewBarCheckItemClick(object sender, ItemClickEventArgs e)
        {
            this.UncheckAllBarCheckItems();

            // Unchecking happens first, and the grid resets to its XML layout. The default item's
            // checked state is not set here.
            this.GetDataControl().ResetViewToXml();
        }

        /// <summary>
        /// Handles <see cref="BarItem.ItemClick"/> event when clicking on default user view menu item.
        /// </summary>
        /// <param name="viewName">
        /// The view name.
        /// </param>
        /// <param name="viewType">
        /// The view type.
        /// </param>
        private void OnUserViewBarCheckItemClick(string viewName, GridViewType viewType)
        {
            this.UncheckAllBarCheckItems();

            this.GetDataControl().ApplyUserView(viewName, viewType);
        }

        /// <summary>
        /// Handles <see cref="BarItem.ItemClick"/> event when clicking on "Save view" menu item.
        /// </summary>
        /// <param name="sender">
        /// The event sender.
        /// </param>
        /// <param name="e">
        /// The event parameter.
        /// </param>
        private void OnSaveViewBarButtonItemItemClick(object sender, ItemClickEventArgs e)
        {
            this.GetDataControl().SaveCurrentView();
        }

        /// <summary>
        /// Handles <see cref="BarItem.ItemClick"/> event when clicking on "Manage views" menu item.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event parameter.
        /// </param>
        private void OnManageViewsBarButtonItemItemClick(object sender, ItemClickEventArgs e)
        {
            this.GetDataControl().ShowSavedViewsDialog();
        }

        /// <summary>
        /// Handles <see cref="BarItem.ItemClick"/> event when clicking on "Column chooser" menu item.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event parameter.
        /// </param>
        private void OnColumnChooserBarButtonItemItemClick(object sender, ItemClickEventArgs e)
        {
            this.view.ShowCustomization();
        }

        /// <summary>
        /// Handles <see cref="BarItem.ItemClick"/> event when clicking on "Filter editor" menu item.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event parameter.
        /// </param>
        private void OnFilterEditorBarButtonItemItemClick(object sender, ItemClickEventArgs e)
        {
            this.view.ShowFilterEditor(null);
        }

        /// <summary>
        /// Handles <see cref="BarItem.ItemClick"/> event when clicking on "Toggle group box visibility" menu item.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event parameter.
        /// </param>
        private void OnGroupBoxVisibilityToggleBarButtonItemItemClick(object sender, ItemClickEventArgs e)
        {
            this.view.OptionsView.ShowGroupPanel = !this.view.OptionsView.ShowGroupPanel;

            this.UpdateToggleGroupBoxVisibilityMenuItemCaption();
        }

        /// <summary>
        /// Handles <see cref="BarItem.ItemClick"/> event when clicking on "Table condition formating" menu item.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event parameter.
        /// </param>
        private void OnConditionalFormatingBarButtonItemItemClick(object sender, ItemClickEventArgs e)
        {
            // The format rules manager is opened from the first column and covers the whole view.
            // This throws if the view has no columns.
            this.view.Columns[0].ShowFormatRulesManager();
        }

        /// <summary>
        /// Handles <see cref="jalsaRenDataGrid.ViewSelectionChanged"/> event.
        /// </summary>
        /// <param name="sender">
        /// The event sender.
        /// </param>
        /// <param name="e">
        /// The event parameter.
        /// jalsaRenDataGrid object is reference with sender object.
        /// </param>
        private void OnViewSelectionChanged(object sender, GenericEventArgs<Tuple<string, GridViewType, bool>> e)
        {
            this.UncheckAllBarCheckItems();

            if (string.IsNullOrEmpty(e.Argument.Item1))
            {
                // With no view selected, "Default view" is checked only when no registry layout
                // exists and some columns are hidden.
                this.defaultViewBarButtonItem.Checked = !this.view.IsRegistryLayoutExists() && this.view.Columns.Count != this.view.VisibleColumns.Count;
            }
            else
            {
                foreach (BarCheckItemLink link in this.viewsPopupMenu.ItemLinks.OfType<BarCheckItemLink>())
                {
                    if (link.Item is BarCheckItem item && item.Tag != null)
                    {
                        // Every tagged check item in this menu is a user view. Any other tag is
                        // treated as a broken menu.
                        if (!(item.Tag is GridUserViewDescriptor userView))
                        {
                            throw new InvalidOperationException("User view menu item tag should contain GridUserViewDescriptor object");
                        }

                        // Matching uses name and shared flag, so the personal and system types are
                        // not distinguished from each other.
                        if (userView.Name != e.Argument.Item1 || userView.IsShared != (e.Argument.Item2 == GridViewType.SharedUserViews))
                        {
                            item.Caption = userView.ToString();
                        }
                        else
                        {
                            item.Checked = true;
                            // Item3 marks unsaved changes to the active view, shown as a trailing
                            // " *". The return leaves the remaining captions as
                            // UncheckAllBarCheckItems restored them.
                            item.Caption = userView + (e.Argument.Item3 ? " *" : string.Empty);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles <see cref="jalsaRenDataGrid.UserViewsChanged"/> event.
        /// </summary>
        /// <param name="sender">
        /// The event sender.
        /// </param>
        /// <param name="e">
        /// Тhe event parameter.
        /// </param>
        private void OnUserViewsChanged(object sender, System.EventArgs e)
        {
            this.RecreateUserViews();
        }

        #endregion
    }
}
