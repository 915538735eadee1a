/*
 * Wraps a rich-text editor in a user control and adds a formatting toolbar the first time the
 * editor gets focus. The editor is built in InitializeComponent and docked to fill; Field,
 * ReadOnly and PrintText pass straight through to it. On the first focus, CreateToolBar builds a
 * bar manager, its dock panels, one bar of command items and a controller that binds those items
 * to the editor. A 500 ms timer then hides the bar once focus leaves the control, and later focus
 * events show it again. The control paints its own one-pixel skin-colored border inside its
 * one-pixel padding, and NestedRichEdit pins the editor's fonts and skips its formatting-settings
 * step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.UI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// Composite control whose inner editor does all the text work; this class adds layout, the
    /// lazily built toolbar, the border and property pass-throughs.
    /// </summary>
    public class jalsaRenRichEditWithToolBar : UserControl, IPrintableFieldControl
    {
        /// <summary>
        /// Applied as the minimum height in the constructor; width is left unconstrained (0).
        /// </summary>
        private const int MINIMUM_HEIGHT = 80;
        /// <summary>
        /// Stays null until the editor first gets focus, and OnRichEditGotFocus treats null as
        /// "toolbar not built yet".
        /// </summary>
        private BarManager barManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        /// <summary>
        /// The single toolbar; its Visible flag is switched on by focus and off by the timer, and
        /// its changes start and stop that timer.
        /// </summary>
        private CommonBar commonBar;
        private RichEditBarController richEditBarController;
        private NestedRichEdit richEditControl;
        /// <summary>
        /// Null until CreateToolBar runs, so Dispose only has something to release after the
        /// toolbar has been shown at least once.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Cache for BorderColor; Color.Empty means the skin has not been asked yet.
        /// </summary>
        private Color borderColor = Color.Empty;
        
        public jalsaRenRichEditWithToolBar()
        {
            InitializeComponent();

            // Only the height is limited (at least 80 px); a width of 0 means no minimum width.
            MinimumSize = new Size(0, MINIMUM_HEIGHT);

            
            // Except in design mode we want to snap the toolbar in when the richedit gets focus
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            // At design time the constructor returns before this line, so the designer never
            // builds the toolbar or starts the timer.
            richEditControl.GotFocus += OnRichEditGotFocus;
        }

        [Category("jalsaRen")]
        [Description("Data field name")]
        [Browsable(true)]
        [DefaultValue("Note")]
        public string Field
        {
            // Reads and writes the inner editor's field name; InitializeComponent sets it to
            // "Note", matching the DefaultValue above.
            get { return richEditControl.Field; }
            set { richEditControl.Field = value; }
        }

        /// <summary>
        /// Printing uses the editor's Text, the content without formatting.
        /// </summary>
        public string PrintText => richEditControl.Text;

        /// <summary>
        /// The DefaultValue attribute only tells the designer when to write the value out; the real
        /// state lives on the inner editor.
        /// </summary>
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get => richEditControl.ReadOnly;

            set => richEditControl.ReadOnly = value;
        }

        /// <summary>
        /// The one-pixel padding keeps the fill-docked editor clear of the outermost pixel ring,
        /// which OnPaintBackground uses for the border.
        /// </summary>
        protected override Padding DefaultPadding => new Padding(1);

        /// <summary>
        /// Looks the color up from the default look-and-feel skin's text border element on first
        /// read and caches it for the life of the control. If the lookup itself yields Color.Empty,
        /// it is repeated on every paint.
        /// </summary>
        private Color BorderColor
        {
            get
            {
                // Normally this is the same as the richedit control with focus
                if (borderColor == Color.Empty)
                    borderColor = CommonSkins.GetSkin(UserLookAndFeel.Default)[CommonSkins.SkinTextBorder].Border.All;

                return borderColor;
            }
        }

        /// <summary>
        ///     Only create the toolbar once the control gets focus
        /// </summary>
        private void CreateToolBar()
        {
            #region #bars

            // The container owns the bar manager, the controller and the focus timer, so Dispose
            // releases them all through one call.
            components = new Container();

            // Built with the container so it is disposed with the other toolbar parts.
            barManager = new BarManager(components);

            commonBar = new CommonBar();
            UndoItem undoItem = new UndoItem();
            RedoItem redoItem = new RedoItem();
            QuickPrintItem quickPrintItem = new QuickPrintItem();
            PrintPreviewItem printPreviewItem = new PrintPreviewItem();
            PasteItem pasteItem = new PasteItem();
            CutItem cutItem = new CutItem();
            CopyItem copyItem = new CopyItem();
            ToggleFontBoldItem toggleFontBoldItem = new ToggleFontBoldItem();
            ToggleFontItalicItem toggleFontItalicItem = new ToggleFontItalicItem();
            ToggleFontStrikeoutItem toggleFontStrikeoutItem = new ToggleFontStrikeoutItem();
            ChangeTextCaseItem changeTextCaseItem = new ChangeTextCaseItem();
            MakeTextUpperCaseItem makeTextUpperCaseItem = new MakeTextUpperCaseItem();
            MakeTextLowerCaseItem makeTextLowerCaseItem = new MakeTextLowerCaseItem();
            CapitalizeEachWordCaseItem capitalizeEachWordCaseItem = new CapitalizeEachWordCaseItem();
            ToggleTextCaseItem toggleTextCaseItem = new ToggleTextCaseItem();
            ClearFormattingItem clearFormattingItem = new ClearFormattingItem();
            ToggleBulletedListItem toggleBulletedListItem = new ToggleBulletedListItem();
            ToggleNumberingListItem toggleNumberingListItem = new ToggleNumberingListItem();
            DecreaseIndentItem decreaseIndentItem = new DecreaseIndentItem();
            IncreaseIndentItem increaseIndentItem = new IncreaseIndentItem();
            ToggleShowWhitespaceItem toggleShowWhitespaceItem = new ToggleShowWhitespaceItem();
            ChangeStyleItem changeStyleItem = new ChangeStyleItem();
            // Repository item behind the style combo on the bar; it is bound to the editor further
            // down so it can list that editor's styles.
            DevExpress.XtraRichEdit.Design.RepositoryItemRichEditStyleEdit repositoryItemRichEditStyleEdit = new DevExpress.XtraRichEdit.Design.RepositoryItemRichEditStyleEdit();
            FindItem findItem = new FindItem();
            ReplaceItem replaceItem = new ReplaceItem();
            InsertHyperlinkItem insertHyperlinkItem = new InsertHyperlinkItem();
            InsertSymbolItem insertSymbolItem = new InsertSymbolItem();
            ZoomOutItem zoomOutItem = new ZoomOutItem();
            ZoomInItem zoomInItem = new ZoomInItem();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            // The controller links each command item to the editor and enables or updates them
            // from the editor's state.
            richEditBarController = new RichEditBarController(components);

            ((ISupportInitialize) barManager).BeginInit();
            ((ISupportInitialize) repositoryItemRichEditStyleEdit).BeginInit();
            ((ISupportInitialize) richEditBarController).BeginInit();

            //
            // barManager
            //
            barManager.AllowCustomization = false;
            barManager.AllowQuickCustomization = false;
            // Only one bar is registered, so the manager handles just this toolbar.
            barManager.Bars.AddRange(new Bar[] {
                                           commonBar});
            barManager.DockControls.Add(barDockControlTop);
            barManager.DockControls.Add(barDockControlBottom);
            barManager.DockControls.Add(barDockControlLeft);
            barManager.DockControls.Add(barDockControlRight);
            // The bar manager puts its dock controls and bars on this user control, not on the
            // hosting form.
            barManager.Form = this;
            barManager.Items.AddRange(new BarItem[] {
                                          undoItem,
                                          redoItem,
                                          quickPrintItem,
                                          printPreviewItem,
                                          pasteItem,
                                          cutItem,
                                          copyItem,
                                          toggleFontBoldItem,
                                          toggleFontItalicItem,
                                          toggleFontStrikeoutItem,
                                          changeTextCaseItem,
                                          makeTextUpperCaseItem,
                                          makeTextLowerCaseItem,
                                          capitalizeEachWordCaseItem,
                                          toggleTextCaseItem,
                                          clearFormattingItem,
                                          toggleBulletedListItem,
                                          toggleNumberingListItem,
                                          decreaseIndentItem,
                                          increaseIndentItem,
                                          toggleShowWhitespaceItem,
                                          changeStyleItem,
                                          findItem,
                                          replaceItem,
                                          insertHyperlinkItem,
                                          insertSymbolItem,
                                          zoomOutItem,
                                          zoomInItem});
            // Item ids 0 to 27 are given out below, one per item; MaxItemId is set one past the
            // highest id (27 + 1 = 28), so any item added later must use 28 or higher and raise
            // this value.
            barManager.MaxItemId = 28;
            barManager.RepositoryItems.AddRange(new RepositoryItem[] {
                                                    repositoryItemRichEditStyleEdit});

            #endregion

            #region #commonBar

            // 
            // commonBar
            // 
            commonBar.Control = richEditControl;
            // Column 0, row 0 of the top dock area makes this the first and only bar there.
            commonBar.DockCol = 0;
            commonBar.DockRow = 0;
            commonBar.DockStyle = BarDockStyle.Top;
            // Builds the visible layout of the bar. The bool after the item (the fourth argument
            // in the long form) starts a new group, so separators come before quick print, paste,
            // bold, bulleted list, style, find, hyperlink and zoom out. Paste, cut, copy,
            // hyperlink and symbol also get the key tips "V", "X", "C", "I" and "U".
            commonBar.LinksPersistInfo.AddRange(new[] {
                                                    new LinkPersistInfo(undoItem),
                                                    new LinkPersistInfo(redoItem),
                                                    new LinkPersistInfo(quickPrintItem, true),
                                                    new LinkPersistInfo(printPreviewItem),
                                                    new LinkPersistInfo(BarLinkUserDefines.KeyTip, pasteItem, "", true, true, true, 0, null, BarItemPaintStyle.Standard, "V", ""),
                                                    new LinkPersistInfo(BarLinkUserDefines.KeyTip, cutItem, "", false, true, true, 0, null, BarItemPaintStyle.Standard, "X", ""),
                                                    new LinkPersistInfo(BarLinkUserDefines.KeyTip, copyItem, "", false, true, true, 0, null, BarItemPaintStyle.Standard, "C", ""),
                                                    new LinkPersistInfo(toggleFontBoldItem, true),
                                                    new LinkPersistInfo(toggleFontItalicItem),
                                                    new LinkPersistInfo(toggleFontStrikeoutItem),
                                                    new LinkPersistInfo(changeTextCaseItem),
                                                    new LinkPersistInfo(BarLinkUserDefines.KeyTip, clearFormattingItem, "", false, true, true, 0, null, BarItemPaintStyle.Standard, "", ""),
                                                    new LinkPersistInfo(BarLinkUserDefines.KeyTip, toggleBulletedListItem, "", true, true, true, 0, null, BarItemPaintStyle.Standard, "", ""),
                                                    new LinkPersistInfo(BarLinkUserDefines.KeyTip, toggleNumberingListItem, "", false, true, true, 0, null, BarItemPaintStyle.Standard, "", ""),
                                                    new LinkPersistInfo(BarLinkUserDefines.KeyTip, decreaseIndentItem, "", false, true, true, 0, null, BarItemPaintStyle.Standard, "", ""),
                                                    new LinkPersistInfo(BarLinkUserDefines.KeyTip, increaseIndentItem, "", false, true, true, 0, null, BarItemPaintStyle.Standard, "", ""),
                                                    new LinkPersistInfo(toggleShowWhitespaceItem),
                                                    new LinkPersistInfo(BarLinkUserDefines.KeyTip, changeStyleItem, "", true, true, true, 0),
                                                    new LinkPersistInfo(BarLinkUserDefines.KeyTip, findItem, "", true, true, true, 0, null, BarItemPaintStyle.Standard, "", ""),
                                                    new LinkPersistInfo(BarLinkUserDefines.KeyTip, replaceItem, "", false, true, true, 0, null, BarItemPaintStyle.Standard, "", ""),
                                                    new LinkPersistInfo(BarLinkUserDefines.KeyTip, insertHyperlinkItem, "", true, true, true, 0, null, BarItemPaintStyle.Standard, "I", ""),
                                                    new LinkPersistInfo(BarLinkUserDefines.KeyTip, insertSymbolItem, "", false, true, true, 0, null, BarItemPaintStyle.Standard, "U", ""),
                                                    new LinkPersistInfo(zoomOutItem, true),
                                                    new LinkPersistInfo(zoomInItem)});

            // Users cannot customise, rename or drag the bar, and it spans the whole top row of
            // the control.
            commonBar.OptionsBar.AllowQuickCustomization = false;
            commonBar.OptionsBar.AllowRename = false;
            // Overflowing items are offered through a menu only.
            commonBar.OptionsBar.AutoPopupMode = BarAutoPopupMode.OnlyMenu;
            commonBar.OptionsBar.DisableCustomization = true;
            commonBar.OptionsBar.DrawDragBorder = false;
            commonBar.OptionsBar.UseWholeRow = true;
            // Each id must be unique within the bar manager and below MaxItemId.
            undoItem.Id = 0;
            undoItem.Name = "undoItem";
            redoItem.Id = 1;
            redoItem.Name = "redoItem";
            quickPrintItem.Id = 2;
            quickPrintItem.Name = "quickPrintItem";
            printPreviewItem.Id = 3;
            printPreviewItem.Name = "printPreviewItem";
            pasteItem.Id = 4;
            pasteItem.Name = "pasteItem";
            cutItem.Id = 5;
            cutItem.Name = "cutItem";
            copyItem.Id = 6;
            copyItem.Name = "copyItem";
            toggleFontBoldItem.Id = 7;
            toggleFontBoldItem.Name = "toggleFontBoldItem";
            toggleFontItalicItem.Id = 8;
            toggleFontItalicItem.Name = "toggleFontItalicItem";
            toggleFontStrikeoutItem.Id = 9;
            toggleFontStrikeoutItem.Name = "toggleFontStrikeoutItem";
            changeTextCaseItem.Id = 10;
            // The case command is a submenu; the four case items are linked here as its entries
            // and are also added to the controller on their own, so each works as a command.
            changeTextCaseItem.LinksPersistInfo.AddRange(new[] {
                                                 new LinkPersistInfo(makeTextUpperCaseItem),
                                                 new LinkPersistInfo(makeTextLowerCaseItem),
                                                 new LinkPersistInfo(capitalizeEachWordCaseItem),
                                                 new LinkPersistInfo(toggleTextCaseItem)});
            changeTextCaseItem.Name = "changeTextCaseItem";
            // The submenu shows its caption only when it appears inside a menu.
            changeTextCaseItem.PaintStyle = BarItemPaintStyle.CaptionInMenu;
            makeTextUpperCaseItem.Id = 11;
            makeTextUpperCaseItem.Name = "makeTextUpperCaseItem";
            makeTextLowerCaseItem.Id = 12;
            makeTextLowerCaseItem.Name = "makeTextLowerCaseItem";
            capitalizeEachWordCaseItem.Id = 13;
            capitalizeEachWordCaseItem.Name = "capitalizeEachWordCaseItem1";
            toggleTextCaseItem.Id = 14;
            toggleTextCaseItem.Name = "toggleTextCaseItem1";
            clearFormattingItem.Id = 15;
            clearFormattingItem.Name = "clearFormattingItem";
            toggleBulletedListItem.Id = 16;
            toggleBulletedListItem.Name = "toggleBulletedListItem";
            toggleNumberingListItem.Id = 17;
            toggleNumberingListItem.Name = "toggleNumberingListItem";
            decreaseIndentItem.Id = 18;
            decreaseIndentItem.Name = "decreaseIndentItem";
            increaseIndentItem.Id = 19;
            increaseIndentItem.Name = "increaseIndentItem";
            toggleShowWhitespaceItem.Id = 20;
            toggleShowWhitespaceItem.Name = "toggleShowWhitespaceItem";
            // The style item is an editor item, not a button, so it needs this repository item for
            // its drop-down.
            changeStyleItem.Edit = repositoryItemRichEditStyleEdit;
            changeStyleItem.Id = 21;
            changeStyleItem.Name = "changeStyleItem";
            repositoryItemRichEditStyleEdit.AutoHeight = false;
            repositoryItemRichEditStyleEdit.Buttons.Add(new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo));
            // Binds the style list to the same editor the bar controls.
            repositoryItemRichEditStyleEdit.Control = richEditControl;
            repositoryItemRichEditStyleEdit.Name = "repositoryItemRichEditStyleEdit1";
            // With the text box hidden, the style editor shows only the combo button, so styles
            // can be picked but not typed.
            repositoryItemRichEditStyleEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            findItem.Id = 22;
            findItem.Name = "findItem";
            replaceItem.Id = 23;
            replaceItem.Name = "replaceItem";
            insertHyperlinkItem.Id = 24;
            insertHyperlinkItem.Name = "insertHyperlinkItem";
            insertSymbolItem.Id = 25;
            insertSymbolItem.Name = "insertSymbolItem";
            zoomOutItem.Id = 26;
            zoomOutItem.Name = "zoomOutItem";
            zoomInItem.Id = 27;
            zoomInItem.Name = "zoomInItem";

            #endregion

            #region #barDockControlTop

            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            // Docked to the top, the panel's width follows the control; the location and 1067 x 24
            // size are only starting values.
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Manager = barManager;
            barDockControlTop.Size = new Size(1067, 24);

            #endregion

            #region #barDockControlBottom

            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            // The bottom, left and right panels start with zero height or width because the only
            // bar docks at the top.
            barDockControlBottom.Location = new Point(0, 451);
            barDockControlBottom.Manager = barManager;
            barDockControlBottom.Size = new Size(1067, 0);

            #endregion

            #region #barDockControlLeft

            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 24);
            barDockControlLeft.Manager = barManager;
            barDockControlLeft.Size = new Size(0, 427);

            #endregion

            #region #barDockControlRight

            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(1067, 24);
            barDockControlRight.Manager = barManager;
            barDockControlRight.Size = new Size(0, 427);

            #endregion

            #region #richEditBarController

            // 
            // richEditBarController
            // 
            richEditBarController.BarItems.Add(undoItem);
            richEditBarController.BarItems.Add(redoItem);
            richEditBarController.BarItems.Add(quickPrintItem);
            richEditBarController.BarItems.Add(printPreviewItem);
            richEditBarController.BarItems.Add(pasteItem);
            richEditBarController.BarItems.Add(cutItem);
            richEditBarController.BarItems.Add(copyItem);
            richEditBarController.BarItems.Add(toggleFontBoldItem);
            richEditBarController.BarItems.Add(toggleFontItalicItem);
            richEditBarController.BarItems.Add(toggleFontStrikeoutItem);
            richEditBarController.BarItems.Add(makeTextUpperCaseItem);
            richEditBarController.BarItems.Add(makeTextLowerCaseItem);
            richEditBarController.BarItems.Add(capitalizeEachWordCaseItem);
            richEditBarController.BarItems.Add(toggleTextCaseItem);
            richEditBarController.BarItems.Add(changeTextCaseItem);
            richEditBarController.BarItems.Add(clearFormattingItem);
            richEditBarController.BarItems.Add(toggleBulletedListItem);
            richEditBarController.BarItems.Add(toggleNumberingListItem);
            richEditBarController.BarItems.Add(decreaseIndentItem);
            richEditBarController.BarItems.Add(increaseIndentItem);
            richEditBarController.BarItems.Add(toggleShowWhitespaceItem);
            richEditBarController.BarItems.Add(changeStyleItem);
            richEditBarController.BarItems.Add(findItem);
            richEditBarController.BarItems.Add(replaceItem);
            richEditBarController.BarItems.Add(insertHyperlinkItem);
            richEditBarController.BarItems.Add(insertSymbolItem);
            richEditBarController.BarItems.Add(zoomOutItem);
            richEditBarController.BarItems.Add(zoomInItem);
            // Commands run against this editor only; this must point to the same editor as the bar
            // and the style item.
            richEditBarController.Control = richEditControl;
            // Lets the editor's own menus run through the same bar manager as the toolbar.
            richEditControl.MenuManager = barManager;

            #endregion

            // The fill-docked editor was added first in InitializeComponent; adding the dock
            // panels after it gives them higher indexes, so WinForms docks them first and the
            // editor fills only the space they leave.
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);

            ((ISupportInitialize) barManager).EndInit();
            ((ISupportInitialize) repositoryItemRichEditStyleEdit).EndInit();
            ((ISupportInitialize) richEditBarController).EndInit();
        }

        /// <summary>
        /// Draws the border over the background after the base paint, in the one-pixel ring kept
        /// free by DefaultPadding.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            // DrawRectangle includes the right and bottom edge pixels, so the size is reduced by
            // one: a 551 x 311 control gets a 0,0,550,310 rectangle whose outline lands on pixels
            // 0 to 550 and 0 to 310.
            e.Graphics.DrawRectangle(new Pen(new SolidBrush(BorderColor)), new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1));
        }

        /// <summary>
        /// The first focus builds the toolbar and its watcher timer; every later focus just sets
        /// the existing bar visible again, which also restarts the timer.
        /// </summary>
        private void OnRichEditGotFocus(object sender, System.EventArgs e)
        {
            // We need the control with focus in the toolbar to work
            if (barManager == null)
            {
                // Built here and not in the constructor, so a control that never gets focus never
                // creates the bar manager, items or timer.
                CreateToolBar();

                // Owned by the toolbar container so it is disposed with it; it checks focus every
                // 500 ms while enabled and starts enabled because the new bar is visible.
                Timer focusWatcher = new Timer(components)
                {
                    Enabled = true,
                    Interval = 500
                };

                // Hides the bar once focus is outside this control. The style-editor check keeps
                // the bar up while the style box on the bar is the active editor, even when
                // ContainsFocus is false.
                focusWatcher.Tick += (d, g) =>
                {
                    if (ContainsFocus || barManager.ActiveEditor is DevExpress.XtraRichEdit.Design.RichEditStyleEdit)
                        return;

                    commonBar.Visible = false;
                };

                // Ties the timer to the bar: hiding the bar stops polling, and showing it on the
                // next focus starts polling again.
                commonBar.VisibleChanged += (sedner, i) =>
                {
                    focusWatcher.Enabled = commonBar.Visible;
                };

            }
            else
                commonBar.Visible = true;
        }

        /// <summary>
        /// The components container exists only after CreateToolBar, so the null check covers a
        /// control whose toolbar was never shown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds only the editor: simple view, no border of its own (the control draws one), pixel
        /// layout units and the field name "Note". The toolbar is added later by CreateToolBar.
        /// </summary>
        private void InitializeComponent()
        {
            this.richEditControl = new NestedRichEdit();
            this.SuspendLayout();
            // 
            // richEditControl
            // 
            this.richEditControl.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.richEditControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.richEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditControl.Field = "Note";
            this.richEditControl.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.richEditControl.Location = new System.Drawing.Point(0, 0);
            this.richEditControl.Name = "richEditControl";
            this.richEditControl.Size = new System.Drawing.Size(551, 311);
            this.richEditControl.TabIndex = 0;
            this.richEditControl.UseDeferredDataBindingNotifications = false;
            // 
            // jalsaRenRichEditWithToolBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richEditControl);
            this.Name = "jalsaRenRichEditWithToolBar";
            this.Size = new System.Drawing.Size(551, 311);
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Editor variant used only inside this control; it sets its own fonts and skips the
    /// formatting-settings step of its base class.
    /// </summary>
    class NestedRichEdit : jalsaRenRichEdit
    {
        /// <summary>
        /// Replaces the settings step with a call that only makes sure the default styles exist, so
        /// the styles the style combo lists are still in place.
        /// </summary>
        protected override void ShowFormattingSettings()
        {
            // We don't want them to edit the formatting settings
            EnsureDefaultStylesCreated();
        }

        /// <summary>
        /// Body and header styles both use Segoe UI.
        /// </summary>
        protected override string DefaultStyleFontName => @"Segoe UI";
        protected override string HeaderStyleFontName => @"Segoe UI";
        /// <summary>
        /// Font size, in points, that the base class uses for its styles.
        /// </summary>
        protected override float FontSize => 10.5f;
    }
}
