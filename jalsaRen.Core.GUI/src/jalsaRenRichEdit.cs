/*
 * Hosts a rich text editor for one text field of an item and stores that field as Markdown. On
 * load, the Markdown becomes HTML, is imported through a custom HTML importer, and receives the
 * control's default paragraph and list styles. On save, a MarkdownVisitor walks the document back
 * into Markdown. The control disables most document features and replaces many editor commands
 * through a wrapping command factory. Selection handlers cache flags about hyperlinks, lists and
 * headings, and those command overrides read the flags to decide whether list, indent, formatting
 * and paste actions run.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Commands;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Commands.Internal;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit.Forms;
using DevExpress.XtraRichEdit.Import;
using DevExpress.XtraRichEdit.Import.Html;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.XtraRichEdit.Menu;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraRichEdit.Services.Implementation;
using DevExpress.XtraRichEdit.SyntaxEdit.Commands.Internal;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.RichEdit;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Threading;
using HyperlinkHelper = jalsaRen.Core.GUI.Helpers.HyperlinkHelper;

namespace jalsaRen.Core.GUI
{
  /// <summary>
  /// Besides editing, the class implements the host's field, permission, print and persisted-state
  /// contracts. The host must call InitializeOutlookControl before anything reads ItemStore or
  /// OutlookItemContainer, because SetMandatoryState, ShowFormattingSettings and the key and save
  /// paths use them without a null check.
  /// </summary>
  public class jalsaRenRichEdit : RichEditControl, IOutlookControl, IIsChanged, IFieldControl, ISimpleFieldControl, IPermissionEnabledControl, IPermissionEnabledControlBase, IPrintableFieldControl, IPrintableTextBox, IPrintableControl, IPersistStateControl, IInnerRichEditDocumentServerOwner
  {
    /// <summary>
    /// Filled once in the static constructor by reading the private urlRegex and emailRegex fields
    /// of UrlAutoCorrectProvider through reflection. CreateHyperLinks then finds links with the
    /// same patterns the editor's URL autocorrect uses.
    /// </summary>
    private static readonly Regex _urlRegex;
    private static readonly Regex _emailRegex;
    /// <summary>
    /// Set by the first PreInitializeAsync call, so later calls do nothing.
    /// </summary>
    private static bool _isFirstInitializationDone;
    private ColumnMandatoryType mandatoryType;
    /// <summary>
    /// These cached selection flags are refreshed by OnSelectionChanged and by the undo, redo,
    /// heading and list command overrides. Command UI checks and paste handling read them instead
    /// of scanning the document each time.
    /// </summary>
    private bool isHyperlinkSelected;
    private bool isAnyListSelected;
    private bool isNumberingListSelected;
    private bool isBulletListSelected;
    private bool isAnyHeadingSelected;
    /// <summary>
    /// Stays -1 unless exactly one paragraph is selected. In that case it takes that paragraph's
    /// ListIndex, which is itself -1 when the paragraph is not in a list. CanChangeListIndent and
    /// IsEnterAllowed depend on this.
    /// </summary>
    private int selectedNumberingListIndex;
    /// <summary>
    /// Field initializers run before the base constructor, so this is already set when anything
    /// reaches CreateDocumentServer. It carries EWDocumentImportersFactory, so HTML imports in the
    /// inner document server use EWHtmlImporter.
    /// </summary>
    private readonly DocumentFormatsDependencies documentFormatsDependencies = CreateDocumentFormatsDependecies();

    DocumentFormatsDependencies IInnerRichEditDocumentServerOwner.DocumentFormatsDependencies => documentFormatsDependencies;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public jalsaRen.Core.Data.Permissions.ControlPermissionType Permission { get; protected set; } = ControlPermissionType.Enabled;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsEditAreaVisible { get; set; } = true;

    public event EventHandler? MandatoryTypeChanged;

    public event EventHandler<bool>? ItemLocked;

    public event EventHandler? EditValueChanged;

    /// <summary>
    /// Runs once per type, before any instance exists, so both regexes are available to every
    /// CreateHyperLinks call. It also switches hyperlink loading away from field form, which fits
    /// the constructor's disabled Fields capability.
    /// </summary>
    static jalsaRenRichEdit()
    {
      ReflectionHelper.GetNonPublicFieldValue(typeof (UrlAutoCorrectProvider), "urlRegex", out _urlRegex);
      ReflectionHelper.GetNonPublicFieldValue(typeof (UrlAutoCorrectProvider), "emailRegex", out _emailRegex);
      RichEditControlCompatibility.LoadHyperlinkAsField = false;
    }

    /// <summary>
    /// Builds the control in a simple view, with dropping off and data binding notifications raised
    /// immediately. It then installs the hyperlink, popup-menu and selection handlers and narrows
    /// the editor's features to what Markdown storage supports.
    /// </summary>
    public jalsaRenRichEdit()
    {
      this.AllowDrop = false;
      this.ActiveViewType = RichEditViewType.Simple;
      this.UseDeferredDataBindingNotifications = false;
      this.HyperlinkClick += new HyperlinkClickEventHandler(this.OnHyperlinkClick);
      this.PopupMenuShowing += new PopupMenuShowingEventHandler(this.OnPopupMenuShowing);
      // The wrapper receives the service that is currently registered and passes it any command ID
      // it does not override. Replacing the service afterwards means every command the editor
      // creates goes through the wrapper first.
      jalsaRenRichEdit.EWRichEditCommandFactoryService commandService = new jalsaRenRichEdit.EWRichEditCommandFactoryService(this, this.GetService<IRichEditCommandFactoryService>());
      this.ReplaceService<IRichEditCommandFactoryService>((IRichEditCommandFactoryService) commandService);
      // These key bindings are removed so their built-in commands cannot be reached from the
      // keyboard in this control.
      this.RemoveShortcutKey(Keys.D, Keys.Control);
      this.RemoveShortcutKey(Keys.N, Keys.Control);
      this.RemoveShortcutKey(Keys.O, Keys.Control);
      this.RemoveShortcutKey(Keys.P, Keys.Control);
      this.RemoveShortcutKey(Keys.U, Keys.Control);
      this.RemoveShortcutKey(Keys.F12, Keys.None);
      this.RemoveShortcutKey(Keys.Return, Keys.Control);
      this.RemoveShortcutKey(Keys.F9, Keys.Alt);
      this.RemoveShortcutKey(Keys.V, Keys.Control | Keys.Alt);
      this.RemoveShortcutKey(Keys.D, Keys.Shift | Keys.Control);
      this.RemoveShortcutKey(Keys.H, Keys.Shift | Keys.Control);
      this.RemoveShortcutKey(Keys.Oemcomma, Keys.Shift | Keys.Control);
      this.RemoveShortcutKey(Keys.OemPeriod, Keys.Shift | Keys.Control);
      this.RemoveShortcutKey(Keys.Oemplus, Keys.Shift | Keys.Control);
      // Comments, bookmarks, fields, pictures, tables, sections and the other listed parts are
      // disabled because the Markdown round trip in GetMarkdownText and SetControlValueFromString
      // only keeps text, headings, lists and hyperlinks.
      this.Options.DocumentCapabilities.Comments = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.Bookmarks = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.CharacterStyle = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.EndNotes = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.Fields = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.FloatingObjects = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.FootNotes = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.HeadersFooters = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.InlinePictures = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.InlineShapes = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.ParagraphFrames = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.ParagraphTabs = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.Sections = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.Tables = DocumentCapability.Disabled;
      this.Options.DocumentCapabilities.TableStyle = DocumentCapability.Disabled;
      // URL detection stays on so typed links become hyperlinks. The other autocorrect
      // replacements are off so typed text is stored as typed.
      this.Options.AutoCorrect.DetectUrls = true;
      this.Options.AutoCorrect.CorrectTwoInitialCapitals = false;
      this.Options.AutoCorrect.ReplaceTextAsYouType = false;
      this.Options.AutoCorrect.UseSpellCheckerSuggestions = false;
      // Save and SaveAs stay disabled. Ctrl+S style saving instead reaches EWSaveDocumentCommand
      // through the command factory, which saves the whole item. Zoom is limited to the range 0.1
      // to 5.
      this.Options.Behavior.Save = DocumentCapability.Disabled;
      this.Options.Behavior.SaveAs = DocumentCapability.Disabled;
      this.Options.Behavior.MinZoomFactor = 0.1f;
      this.Options.Behavior.MaxZoomFactor = 5f;
      this.Options.Behavior.Drop = DocumentCapability.Hidden;
      this.SelectionChanged += new EventHandler(OnSelectionChanged);
    }

    /// <summary>
    /// Subclasses can override these fonts and size. AddDefaultStyles applies them to the Normal
    /// and heading styles each time EnsureDefaultStylesCreated runs.
    /// </summary>
    protected virtual string DefaultStyleFontName => "Calibri";

    protected virtual string HeaderStyleFontName => "Calibri Light";

    protected virtual float FontSize => 11f;

    /// <summary>
    /// Creates and disposes one throwaway editor on a background thread so that later instances
    /// start faster. The static flag makes only the first call do the work.
    /// </summary>
    public static void PreInitializeAsync()
    {
      if (_isFirstInitializationDone)
        return;
      _isFirstInitializationDone = true;
      Thread.RunInNewThread(() =>
      {
        using (jalsaRenRichEdit jalsaRenRichEdit = new jalsaRenRichEdit())
          jalsaRenRichEdit.ClearUndo();
      });
    }

    /// <summary>
    /// Combines the standard export manager, import manager and exporter factory with the custom
    /// importer factory. The result is stored once per control and passed to every inner document
    /// server.
    /// </summary>
    private static DocumentFormatsDependencies CreateDocumentFormatsDependecies()
    {
      DocumentExportManagerService exportManager = new DocumentExportManagerService();
      IDocumentImportManagerService importManager = new DocumentImportManagerService();
      DevExpress.XtraRichEdit.Model.IDocumentExportersFactory exporterFactory = new DocumentExportersFactory();
      DevExpress.XtraRichEdit.Model.IDocumentImportersFactory importFactory = new EWDocumentImportersFactory();
      return new DocumentFormatsDependencies((IDocumentExportManagerService) exportManager, importManager, exporterFactory, importFactory);
    }

    /// <summary>
    /// The hyperlink and paragraph flags are refreshed on every selection change, including a bare
    /// caret move. The formatting ribbon page is activated only when the selection is longer than
    /// zero.
    /// </summary>
    private void OnSelectionChanged(object? sender, System.EventArgs e)
    {
      this.isHyperlinkSelected = this.IsHyperlinkSelected();
      this.AnalyzeSelectedParagraphs();
      if (this.Document.Selection.Length <= 0)
        return;
      this.ShowFormattingSettings();
    }

    /// <summary>
    /// Creates the default styles before the ribbon shows them. The parent detail form must be an
    /// OutlookForm; any other form makes this throw NotImplementedException.
    /// </summary>
    protected virtual void ShowFormattingSettings()
    {
      this.EnsureDefaultStylesCreated();
      if (!(this.OutlookItemContainer.ParentItemDetailForm is OutlookForm parentItemDetailForm))
        throw new NotImplementedException();
      parentItemDetailForm.ActivateFormattingRibbonPage();
    }

    /// <summary>
    /// The bounds check returns false for an index past the end of NumberingLists instead of
    /// throwing.
    /// </summary>
    private bool IsBulletList(int numberingListIndex)
    {
      return numberingListIndex < this.Document.NumberingLists.Count && this.Document.NumberingLists[numberingListIndex].NumberingType == NumberingType.Bullet;
    }

    /// <summary>
    /// Indenting is free outside lists. Inside lists it is allowed only when exactly one paragraph
    /// is selected and its list is bulleted. A multi-paragraph selection leaves
    /// selectedNumberingListIndex at -1, so it returns false.
    /// </summary>
    private bool CanChangeListIndent()
    {
      if (!this.isAnyListSelected)
        return true;
      return this.selectedNumberingListIndex >= 0 && this.IsBulletList(this.selectedNumberingListIndex);
    }

    /// <summary>
    /// Copies the control's HTML import options and then turns off meta charset handling and
    /// encoding detection. The string is turned into bytes with the options' own Encoding, so the
    /// importer decodes them with that same encoding.
    /// </summary>
    private void SetHtml(string html)
    {
      HtmlDocumentImporterOptions html1 = new HtmlDocumentImporterOptions();
      html1.CopyFrom(this.Options.Import.Html);
      html1.IgnoreMetaCharset = true;
      html1.AutoDetectEncoding = false;
      using (MemoryStream input = new MemoryStream(html1.Encoding.GetBytes(html)))
      {
        try
        {
          new EWHtmlImporter(this.DocumentModel, html1).Import((Stream) input, true);
        }
        catch (Exception ex)
        {
          // Import failures go to the document model's invalid-format handler and are not rethrown
          // here.
          this.DocumentModel.RaiseInvalidFormatException(ex);
        }
      }
    }

    /// <summary>
    /// Sets the symbol and font of bullet levels 1 and 2 in the bulleted list template. Each level
    /// is written only when its symbol or font differs, so repeat calls change nothing.
    /// </summary>
    private void SetDefaultListStyles()
    {
      TemplateAbstractNumberingList bulletedListTemplate = this.Document.AbstractNumberingLists.BulletedListTemplate;
      ListLevel level1 = bulletedListTemplate.Levels[1];
      if (level1.DisplayFormatString != "o" || level1.CharacterProperties.FontName != "Courier New")
      {
        level1.CharacterProperties.FontName = "Courier New";
        level1.DisplayFormatString = "o";
      }
      ListLevel level2 = bulletedListTemplate.Levels[2];
      if (!(level2.DisplayFormatString != "§") && !(level2.CharacterProperties.FontName != "Wingdings"))
        return;
      level2.CharacterProperties.FontName = "Wingdings";
      level2.DisplayFormatString = "§";
    }

    /// <summary>
    /// Gives Normal the control's font and size, then creates or updates Heading 1 through Heading
    /// 6 with fixed sizes, colours and spacing. For example, Heading 1 gets size 16, colour RGB(47,
    /// 84, 150) and spacing 100 before. Every heading sets Normal as its next style, so pressing
    /// Enter after a heading returns to body text.
    /// </summary>
    private void AddDefaultStyles()
    {
      ParagraphStyle style1 = this.Document.ParagraphStyles["Normal"];
      style1.FontName = this.DefaultStyleFontName;
      style1.FontSize = new float?(this.FontSize);
      ParagraphStyle orCreateStyle1 = this.GetOrCreateStyle("Heading 1");
      orCreateStyle1.FontSize = new float?(16f);
      orCreateStyle1.Bold = new bool?(false);
      orCreateStyle1.FontName = this.HeaderStyleFontName;
      orCreateStyle1.ForeColor = new Color?(Color.FromArgb(47, 84, 150));
      orCreateStyle1.SpacingBefore = new float?(100f);
      orCreateStyle1.NextStyle = style1;
      ParagraphStyle orCreateStyle2 = this.GetOrCreateStyle("Heading 2");
      orCreateStyle2.Bold = new bool?(false);
      orCreateStyle2.FontName = this.HeaderStyleFontName;
      orCreateStyle2.ForeColor = new Color?(Color.FromArgb(47, 84, 150));
      orCreateStyle2.FontSize = new float?(13f);
      orCreateStyle2.SpacingBefore = new float?(41.666668f);
      orCreateStyle2.NextStyle = style1;
      ParagraphStyle orCreateStyle3 = this.GetOrCreateStyle("Heading 3");
      orCreateStyle3.Bold = new bool?(false);
      orCreateStyle3.FontName = this.HeaderStyleFontName;
      orCreateStyle3.ForeColor = new Color?(Color.FromArgb(31, 55, 99));
      orCreateStyle3.FontSize = new float?(12f);
      orCreateStyle3.SpacingBefore = new float?(41.666668f);
      orCreateStyle3.NextStyle = style1;
      ParagraphStyle orCreateStyle4 = this.GetOrCreateStyle("Heading 4");
      orCreateStyle4.Bold = new bool?(false);
      orCreateStyle4.Italic = new bool?(true);
      orCreateStyle4.FontName = this.HeaderStyleFontName;
      orCreateStyle4.ForeColor = new Color?(Color.FromArgb(47, 84, 150));
      orCreateStyle4.FontSize = new float?(11f);
      orCreateStyle4.SpacingBefore = new float?(41.666668f);
      orCreateStyle4.NextStyle = style1;
      ParagraphStyle orCreateStyle5 = this.GetOrCreateStyle("Heading 5");
      orCreateStyle5.FontName = this.HeaderStyleFontName;
      orCreateStyle5.ForeColor = new Color?(Color.FromArgb(47, 84, 150));
      orCreateStyle5.FontSize = new float?(11f);
      orCreateStyle5.SpacingBefore = new float?(41.666668f);
      orCreateStyle5.NextStyle = style1;
      ParagraphStyle orCreateStyle6 = this.GetOrCreateStyle("Heading 6");
      orCreateStyle6.Italic = new bool?(false);
      orCreateStyle6.FontName = this.HeaderStyleFontName;
      orCreateStyle6.ForeColor = new Color?(Color.FromArgb(31, 55, 99));
      orCreateStyle6.FontSize = new float?(11f);
      orCreateStyle6.SpacingBefore = new float?(41.666668f);
      orCreateStyle6.NextStyle = style1;
    }

    /// <summary>
    /// Returns the existing style when the collection finds one by name. Otherwise it adds a new
    /// style with that name, so repeated calls never create duplicates.
    /// </summary>
    private ParagraphStyle GetOrCreateStyle(string name)
    {
      ParagraphStyle orCreateStyle = this.Document.ParagraphStyles[name];
      if (orCreateStyle != null)
        return orCreateStyle;
      ParagraphStyle style = this.Document.ParagraphStyles.CreateNew();
      style.Name = name;
      this.Document.ParagraphStyles.Add(style);
      return style;
    }

    /// <summary>
    /// Maps each paragraph with outline level n to the style "Heading n". For example, outline
    /// level 2 becomes "Heading 2". It relies on EnsureDefaultStylesCreated having run first, as
    /// SetControlValueFromString does, so those heading styles exist.
    /// </summary>
    private void ApplyHeadingStyles()
    {
      using (IEnumerator<Paragraph> enumerator = this.Document.Paragraphs.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          Paragraph paragraph = enumerator.Current;
          if (paragraph.OutlineLevel > 0)
            paragraph.Style = this.Document.ParagraphStyles[string.Format("Heading {0}", paragraph.OutlineLevel)];
        }
      }
    }

    /// <summary>
    /// In text menus it removes bookmark, comment, indent and the font, paragraph and numbering
    /// dialogs, then appends a Find item. The Find item is created through the control's command
    /// factory service, so it goes through the wrapper.
    /// </summary>
    private void OnPopupMenuShowing(object? sender, PopupMenuShowingEventArgs e)
    {
      if ((e.MenuType & RichEditMenuType.Text) != 0)
      {
        e.Menu.RemoveMenuItem(RichEditCommandId.CreateBookmark);
        e.Menu.RemoveMenuItem(RichEditCommandId.NewCommentContentMenu);
        e.Menu.RemoveMenuItem(RichEditCommandId.DecreaseIndent);
        e.Menu.RemoveMenuItem(RichEditCommandId.IncreaseIndent);
        e.Menu.RemoveMenuItem(RichEditCommandId.ShowFontForm);
        e.Menu.RemoveMenuItem(RichEditCommandId.ShowParagraphForm);
        e.Menu.RemoveMenuItem(RichEditCommandId.ShowNumberingListForm);
        // BeginGroup puts a separator before the appended Find item.
        RichEditMenuItem richEditMenuItem = (RichEditMenuItem) ((DXMenuItemCommandAdapter<RichEditCommandId>) new RichEditMenuItemCommandWinAdapter(((IRichEditCommandFactoryService) this.GetService(typeof (IRichEditCommandFactoryService))).CreateCommand(RichEditCommandId.Find))).CreateMenuItem(DXMenuItemPriority.Normal);
        richEditMenuItem.BeginGroup = true;
        ((DXSubMenuItem) e.Menu).Items.Add((DXMenuItem) richEditMenuItem);
      }
      // In hyperlink menus, a localized "copy hyperlink" item is inserted at position 1, just
      // below the first item.
      if ((e.MenuType & RichEditMenuType.Hyperlink) != 0)
        ((DXSubMenuItem) e.Menu).Items.Insert(1, new DXMenuItem(ResourceManager.GetResourceString("CopyHyperlink"), new EventHandler(this.OnHyperlinkCopyClick)));
    }

    /// <summary>
    /// Copies the target URI of the hyperlink at the selection or caret. If no hyperlink is found,
    /// it does nothing.
    /// </summary>
    private void OnHyperlinkCopyClick(object? sender, System.EventArgs e)
    {
      Hyperlink? selectedHyperlink = this.GetSelectedHyperlink();
      if (selectedHyperlink == null)
        return;
      Clipboard.SetText(selectedHyperlink.NavigateUri);
    }

    /// <summary>
    /// Finds the model paragraph style whose ToString matches the gallery caption and records
    /// whether its name starts with "Heading". CanToggleList reads that flag, so choosing a heading
    /// from the gallery disables list toggling.
    /// </summary>
    protected internal void OnStyleClick(GalleryItem item)
    {
      DevExpress.XtraRichEdit.Model.ParagraphStyle doc = this.DocumentModel.ParagraphStyles.Where<DevExpress.XtraRichEdit.Model.ParagraphStyle>(x => x.ToString() == item.Caption).SingleOrDefault<DevExpress.XtraRichEdit.Model.ParagraphStyle>();
      this.isAnyHeadingSelected = doc.StyleName.StartsWith("Heading");
    }

    /// <summary>
    /// Resets all list and heading flags, then scans the selected paragraphs. A list paragraph sets
    /// isAnyListSelected plus the bullet or numbering flag for its list's type. A paragraph outside
    /// any list sets the heading flag when its style name starts with "Heading". Selections can
    /// mix, so both list kinds may be flagged at once.
    /// </summary>
    private void AnalyzeSelectedParagraphs()
    {
      this.selectedNumberingListIndex = -1;
      this.isAnyListSelected = this.isBulletListSelected = this.isNumberingListSelected = this.isAnyHeadingSelected = false;
      ReadOnlyParagraphCollection selectedParagraphs = this.GetSelectedParagraphs();
      foreach (Paragraph paragraph in (IEnumerable<Paragraph>) selectedParagraphs)
      {
        if (paragraph.ListIndex >= 0)
        {
          this.isAnyListSelected = true;
          if (this.Document.NumberingLists[paragraph.ListIndex].NumberingType == NumberingType.Bullet)
            this.isBulletListSelected = true;
          else
            this.isNumberingListSelected = true;
        }
        else if (paragraph.Style.Name.StartsWith("Heading"))
          this.isAnyHeadingSelected = true;
      }
      // Only a single-paragraph selection records a list index, which gives the rules in
      // CanChangeListIndent and IsEnterAllowed.
      if (selectedParagraphs.Count != 1)
        return;
      this.selectedNumberingListIndex = selectedParagraphs[0].ListIndex;
    }

    /// <summary>
    /// Returns null at once when the document has no hyperlinks. Otherwise it prefers a hyperlink
    /// inside the selection and then falls back to one that contains the selection's start or end.
    /// The fallback covers a bare caret resting inside a link.
    /// </summary>
    private Hyperlink? GetSelectedHyperlink()
    {
      if (this.Document.Hyperlinks.Count == 0)
        return null;
      // Takes the first hyperlink the collection returns for the selection range.
      ReadOnlyHyperlinkCollection hyperlinkCollection = this.Document.Hyperlinks.Get(this.Document.Selection);
      if (hyperlinkCollection.Count > 0)
        return hyperlinkCollection.First<Hyperlink>();
      foreach (Hyperlink hyperlink in this.Document.Hyperlinks)
      {
        if (hyperlink.Range.Contains(this.Document.Selection.Start) || hyperlink.Range.Contains(this.Document.Selection.End))
          return hyperlink;
      }
      return null;
    }

    private bool IsHyperlinkSelected() => this.GetSelectedHyperlink() != null;

    /// <summary>
    /// A plain click on a link does nothing. Only a click with Control held opens the link through
    /// HyperlinkHelper and marks the event handled.
    /// </summary>
    private void OnHyperlinkClick(object sender, HyperlinkClickEventArgs e)
    {
      if (!e.Control)
        return;
      HyperlinkHelper.Open(e.Hyperlink.NavigateUri);
      e.Handled = true;
    }

    /// <summary>
    /// Every document server the control creates gets the same format dependencies, including the
    /// custom HTML importer factory.
    /// </summary>
    public override IRichEditDocumentServer CreateDocumentServer() => (IRichEditDocumentServer) new InternalRichEditDocumentServer(this.documentFormatsDependencies);

    [Category("jalsaRen")]
    [Description("Data field name")]
    [Browsable(true)]
    public string? Field { get; set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string? PermissionKey => this.Field;

    /// <summary>
    /// The text counts as filled when at least one character remains after trimming.
    /// Whitespace-only text is therefore not filled.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsFilled
    {
      get
      {
        if (this.Text != null)
        {
          return this.Text.ToString().Trim().Length >= 1;
        }
        return false;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ColumnMandatoryType MandatoryType
    {
      get => this.mandatoryType;
      // The event is raised only when the value actually changes, so setting the same type again
      // triggers no listeners.
      protected set
      {
        if (this.mandatoryType == value)
          return;
        this.mandatoryType = value;
        EventHandler? mandatoryTypeChanged = this.MandatoryTypeChanged;
        if (mandatoryTypeChanged == null)
          return;
        mandatoryTypeChanged(this, System.EventArgs.Empty);
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IUserLicenseLocalItemStore ItemStore { get; private set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IResourcesProvider ResourcesProvider { get; private set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IOutlookItemContainer OutlookItemContainer { get; private set; }

    [Browsable(false)]
    public bool IsChanged { get; private set; }

    public bool IsEditable => this.Enabled && !this.ReadOnly;

    void IIsChanged.MakeNotChanged() => this.IsChanged = false;

    public void InitializeOutlookControl(
      IUserLicenseLocalItemStore itemStore,
      IOutlookItemContainer outlookItemContainer,
      IResourcesProvider resourcesProvider)
    {
      this.ItemStore = itemStore;
      this.OutlookItemContainer = outlookItemContainer;
      this.ResourcesProvider = resourcesProvider;
    }

    /// <summary>
    /// Without a field name or an item, the current permission stays as it is. Otherwise the
    /// permission from ControlPermissions decides the state: Disabled disables the control,
    /// ReadOnly makes it read-only, and Enabled applies the mandatory rule. Any other value only
    /// stores the permission.
    /// </summary>
    public virtual void InitUserPermissions(OutlookItem? diItem, bool isNew)
    {
      if (string.IsNullOrEmpty(this.Field) || diItem == null)
        return;
      this.Permission = new ControlPermissions(this.ItemStore).GetControlPermissionType((IPermissionItem) diItem, this.PermissionKey, isNew);
      switch (this.Permission)
      {
        case ControlPermissionType.Disabled:
          this.Enabled = false;
          break;
        case ControlPermissionType.Enabled:
          this.SetMandatoryState();
          break;
        case ControlPermissionType.ReadOnly:
          this.ReadOnly = true;
          break;
      }
    }

    /// <summary>
    /// Reads the field's Markdown, or null when there is no field or item. When updating, it loads
    /// that value into a scratch instance of the same runtime type and compares the HTML. If the
    /// HTML matches, this control is left untouched, so the caret, undo history and IsChanged stay
    /// as they are.
    /// </summary>
    public virtual void LoadItem(OutlookItem? item, bool isUpdating)
    {
      string? text = string.IsNullOrEmpty(this.Field) || item == null ? (string?) null : item.GetString(this.Field, null);
      if (isUpdating)
      {
        // The current HTML is captured before the scratch instance loads, so the comparison
        // measures this control's state.
        string htmlText = this.HtmlText;
        using (jalsaRenRichEdit jalsaRenRichEdit = (jalsaRenRichEdit) Activator.CreateInstance(this.GetType()))
        {
          SetControlValueFromString(jalsaRenRichEdit, text);
          if (htmlText == jalsaRenRichEdit.HtmlText)
            return;
        }
      }
      this.SetControlValueFromString(text);
      this.IsChanged = false;
    }

    /// <summary>
    /// Permission Disabled or ReadOnly returns true without writing, and IsChanged is left
    /// unchanged. Otherwise the Markdown from GetMarkdownText is stored under Field, when both
    /// Field and the item exist, and the change flag is cleared. It returns true in every path.
    /// </summary>
    public virtual bool SaveIntoItem(OutlookItem? item)
    {
      if (this.Permission == ControlPermissionType.Disabled || this.Permission == ControlPermissionType.ReadOnly)
        return true;
      if (!string.IsNullOrEmpty(this.Field) && item != null)
        item[this.Field] = this.GetMarkdownText();
      this.IsChanged = false;
      return true;
    }

    public bool SaveAdditionalData(OutlookItem item) => true;

    /// <summary>
    /// A forced type wins. Otherwise the mandatory state is looked up by folder name and field, and
    /// the back colour is updated to match.
    /// </summary>
    public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
    {
      ColumnMandatoryType? nullable = forcedMandatoryType;
      this.MandatoryType = nullable.HasValue ? nullable.GetValueOrDefault() : ControlValidationHelper.GetControlMandatoryState(this.ItemStore, this.OutlookItemContainer.FolderName, this.Field);
      ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, this.ItemStore);
    }

    /// <summary>
    /// A Disabled control shows the placeholder text from ControlPermissions in place of the value.
    /// Otherwise the value is converted to text, with null becoming an empty string, and loaded as
    /// Markdown.
    /// </summary>
    public void SetControlValue(object? value)
    {
      if (this.Permission == ControlPermissionType.Disabled)
        this.Text = ControlPermissions.DISABLED_CONTROL_TEXT;
      else
        this.SetControlValueFromString((value ?? (object) string.Empty).ToString());
    }

    /// <summary>
    /// Loading marks the control as changed. LoadItem clears the flag afterwards because it loads
    /// from the stored item.
    /// </summary>
    public void SetControlValueFromString(string? value)
    {
      SetControlValueFromString(this, value);
      this.IsChanged = true;
    }

    /// <summary>
    /// Converts Markdown to HTML, wraps it in html and body tags and imports it. Styles, heading
    /// mapping and right-indent reset follow inside one update block. The undo history is cleared
    /// last, so the load cannot be undone back to the previous content.
    /// </summary>
    private static void SetControlValueFromString(jalsaRenRichEdit richEdit, string? value)
    {
      // Returns without work when an already empty document gets an empty value, or when the value
      // is exactly Environment.NewLine. A non-empty document given an empty value still imports,
      // which clears it.
      if (richEdit.Document.IsEmpty && string.IsNullOrEmpty(value) || value == Environment.NewLine)
        return;
      richEdit.BeginUpdate();
      try
      {
        // The caret offset is kept only while the control has focus. An unfocused control reloads
        // with the caret at the start.
        int intCaretPosition = richEdit.Focused ? richEdit.Document.CaretPosition.ToInt() : 0;
        richEdit.SetHtml("<html><body>" + MarkdownHelper.ConvertMarkdownToHtml(value) + "</body></html>");
        richEdit.EnsureDefaultStylesCreated();
        richEdit.ApplyHeadingStyles();
        // Offset 0 is the default after import, so it is not restored. A saved offset beyond the
        // new text length is limited to the document end.
        if (intCaretPosition > 0)
          richEdit.Document.CaretPosition = richEdit.Document.CreatePosition(Math.Min(intCaretPosition, richEdit.Document.Range.End.ToInt()));
        // Any right indent brought in by the import is reset to zero on every paragraph.
        foreach (Paragraph paragraph in (IEnumerable<Paragraph>) richEdit.Document.Paragraphs)
        {
          if ((double) paragraph.RightIndent != 0.0)
            paragraph.RightIndent = 0.0f;
        }
        richEdit.ClearUndo();
      }
      finally
      {
        richEdit.EndUpdate();
      }
    }

    public void SetDefaultValue() => this.SetControlValue((object?) null);

    public void SetControlBackColor(Color color) => this.ActiveView.BackColor = color;

    public override void ResetBackColor()
    {
      base.ResetBackColor();
      this.ActiveView.BackColor = this.GetBackColor();
    }

    public virtual string GetStringValue() => this.GetMarkdownText();

    /// <summary>
    /// Read-only controls take the ReadOnly colour of the active skin. Editable ones use the system
    /// window colour.
    /// </summary>
    private Color GetBackColor()
    {
      return this.ReadOnly ? DevExpress.Skins.CommonSkins.GetSkin((DevExpress.Skins.ISkinProvider) UserLookAndFeel.Default.ActiveLookAndFeel).Colors[(object) "ReadOnly"] : SystemColors.Window;
    }

    /// <summary>
    /// The view background follows ReadOnly whenever that property changes.
    /// </summary>
    protected override void OnReadOnlyChanged(object? sender, System.EventArgs e)
    {
      base.OnReadOnlyChanged(sender, e);
      this.ActiveView.BackColor = this.GetBackColor();
    }

    /// <summary>
    /// Shows the custom hyperlink dialog, which inherits this control's look and feel, in place of
    /// the built-in form. Changes are applied only when the dialog returns OK.
    /// </summary>
    protected override void RaiseHyperlinkFormShowing(HyperlinkFormShowingEventArgs e)
    {
      e.Handled = true;
      HyperlinkFormController controller = new HyperlinkFormController(e.ControllerParameters);
      using (HyperlinkDialog hyperlinkDialog = new HyperlinkDialog(controller))
      {
        ((UserLookAndFeel) hyperlinkDialog.LookAndFeel).ParentLookAndFeel = this.LookAndFeel;
        e.DialogResult = hyperlinkDialog.ShowDialog((IWin32Window) this);
        if (e.DialogResult != DialogResult.OK)
          return;
        controller.ApplyChanges();
      }
    }

    /// <summary>
    /// Shows the custom symbol dialog in place of the built-in form and passes its result back
    /// through the event arguments.
    /// </summary>
    protected override void RaiseSymbolFormShowing(SymbolFormShowingEventArgs e)
    {
      e.Handled = true;
      using (EWSymbolForm ewSymbolForm = new EWSymbolForm(e.ViewModel))
      {
        ((UserLookAndFeel) ((DevExpress.XtraEditors.XtraForm) ewSymbolForm).LookAndFeel).ParentLookAndFeel = this.LookAndFeel;
        e.DialogResult = ((DevExpress.XtraEditors.XtraForm) ewSymbolForm).ShowDialog((IWin32Window) this);
      }
    }

    /// <summary>
    /// Marks the content changed on each text change except when the control is Disabled. It also
    /// refreshes the mandatory back colour and raises EditValueChanged.
    /// </summary>
    protected override void OnPlainTextChanged(object sender, System.EventArgs e)
    {
      base.OnPlainTextChanged(sender, e);
      if (this.Permission != ControlPermissionType.Disabled)
        this.IsChanged = true;
      ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, this.ItemStore);
      EventHandler? editValueChanged = this.EditValueChanged;
      if (editValueChanged == null)
        return;
      editValueChanged(this, System.EventArgs.Empty);
    }

    public string? PrintText => this.Text;

    public object? EditValue => this.Text;

    /// <summary>
    /// Locking and unlocking both go through ReadOnly, so the back colour also follows
    /// OnReadOnlyChanged. Listeners then get the lock state before the mandatory colour is applied.
    /// </summary>
    public void LockItem(bool performLockAction = true)
    {
      this.ReadOnly = performLockAction;
      EventHandler<bool>? itemLocked = this.ItemLocked;
      if (itemLocked != null)
        itemLocked(this, performLockAction);
      ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, this.ItemStore);
    }

    /// <summary>
    /// Focusing an empty editor brings up the formatting ribbon page at once.
    /// </summary>
    protected override void OnGotFocus(System.EventArgs e)
    {
      base.OnGotFocus(e);
      if (!string.IsNullOrEmpty(this.Document.Text))
        return;
      this.ShowFormattingSettings();
    }

    /// <summary>
    /// When ProcessKeyDown takes the key, the base handler and the field hint are both skipped.
    /// Otherwise the key goes to the editor first and the hint is shown afterwards.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      if (this.ProcessKeyDown(e))
      {
        e.Handled = true;
      }
      else
      {
        base.OnKeyDown(e);
        new FieldHintHelper(this.OutlookItemContainer, this).ShowHint(e);
      }
    }

    /// <summary>
    /// Returns true to swallow the key. It swallows Shift+Enter, blocked Deletes, a Space that
    /// turned the paragraph into a list, and blocked Backspaces.
    /// </summary>
    private bool ProcessKeyDown(KeyEventArgs args)
    {
      if (args.Shift && args.KeyCode == Keys.Return)
        return true;
      // Delete is blocked when it would break a list structure. It is also blocked when the caret
      // sits in an empty paragraph whose removal would place a less indented paragraph after a
      // more indented one.
      if (args.KeyCode == Keys.Delete)
      {
        if (!this.CanDeleteListLevel(true))
          return true;
        if (this.Document.Selection.Length == 0 && string.IsNullOrEmpty(this.GetParagraphText(this.GetSelectedParagraphs().First<Paragraph>())) && !this.CanDeleteParagraph())
          return true;
      }
      // SuppressKeyPress keeps the space out of the document once the list marker has been
      // replaced by a real list.
      if (args.KeyCode == Keys.Space && this.AutoCreateList())
      {
        args.SuppressKeyPress = true;
        return true;
      }
      // Backspace is blocked only with no selection, the caret at the start of its paragraph, and
      // CanDeleteParagraph returning false.
      if (args.KeyCode != Keys.Back || this.Document.Selection.Length != 0 || this.Document.Selection.Start != this.GetSelectedParagraphs().First<Paragraph>().Range.Start || this.CanDeleteParagraph())
        return false;
      return true;
    }

    /// <summary>
    /// Fires when a paragraph outside any list contains exactly "1.", "*" or "-". "1." toggles a
    /// numbered list, and the other two toggle a bulleted list. If the command can still run
    /// afterwards, the marker characters at the paragraph start are removed and the method returns
    /// true. Any other text returns false.
    /// </summary>
    private bool AutoCreateList()
    {
      Paragraph paragraph = this.Document.Paragraphs.Get(this.Document.CaretPosition);
      if (paragraph.IsInList)
        return false;
      string text = this.Document.GetText(paragraph.Range);
      RichEditCommand command;
      if (text.Equals("1."))
        command = this.CreateCommand(RichEditCommandId.ToggleNumberingListItem);
      else if (text.Equals("*") || text.Equals("-"))
      {
        command = this.CreateCommand(RichEditCommandId.ToggleBulletedListItem);
      }
      else
      {
        return false;
      }
      command.Execute();
      if (!command.CanExecute())
        return false;
      // The range covers the marker's length from the paragraph start. For "1." that is two
      // characters.
      DocumentRange documentRange = this.Document.CreateRange(paragraph.Range.Start, text.Length);
      this.Document.Replace(documentRange, string.Empty);
      return true;
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
      base.OnKeyPress(e);
      this.ShowFormattingSettings();
    }

    /// <summary>
    /// Runs the URL pattern and then the e-mail pattern inside one document update. Text already
    /// covered by a link from the first pass is skipped in the second.
    /// </summary>
    public void CreateHyperLinks()
    {
      this.Document.BeginUpdate();
      try
      {
        this.CreateHyperLinks(jalsaRenRichEdit._urlRegex);
        this.CreateHyperLinks(jalsaRenRichEdit._emailRegex);
      }
      finally
      {
        this.Document.EndUpdate();
      }
    }

    /// <summary>
    /// Creates a hyperlink for each regex match that touches no existing hyperlink. The link's
    /// target is the matched text, and the method reports whether any link was made.
    /// </summary>
    private bool CreateHyperLinks(Regex regex)
    {
      bool linkCreated = false;
      IRegexSearchResult searchResult = this.Document.StartSearch(regex);
      while (searchResult.FindNext())
      {
        // The test counts touching ends as overlap. For example, a match from 10 to 20 and a link
        // from 20 to 30 meet at 20, so no new link is created.
        if (!this.Document.Hyperlinks.Any<Hyperlink>(x =>
        {
          if (searchResult.CurrentResult.End >= x.Range.Start)
            return searchResult.CurrentResult.Start <= x.Range.End;
          return false;
        }))
        {
          Hyperlink hyperlink = this.Document.Hyperlinks.Create(searchResult.CurrentResult);
          hyperlink.NavigateUri = this.Document.GetText(hyperlink.Range);
          linkCreated = true;
        }
      }
      return linkCreated;
    }

    /// <summary>
    /// Turning a list off is allowed only at a list boundary. Either the first selected paragraph
    /// is in a list whose previous paragraph belongs to another list, or the last selected
    /// paragraph is in a list whose next paragraph does not. For example, if paragraphs 2 to 5 form
    /// one list, selecting 3 to 4 returns false.
    /// </summary>
    private bool CanUnToggleList()
    {
      ReadOnlyParagraphCollection selectedParagraphs = this.GetSelectedParagraphs();
      Paragraph first = selectedParagraphs.First<Paragraph>();
      Paragraph paragraph = selectedParagraphs.Last<Paragraph>();
      if (first.ListIndex >= 0 && (first.Index == 0 || this.Document.Paragraphs[first.Index - 1].ListIndex != first.ListIndex))
        return true;
      return paragraph.ListIndex >= 0 && (paragraph.Index == this.Document.Paragraphs.Count - 1 || this.Document.Paragraphs[paragraph.Index + 1].ListIndex != paragraph.ListIndex);
    }

    /// <summary>
    /// Lists cannot be toggled while a heading is selected or was last chosen from the style
    /// gallery.
    /// </summary>
    private bool CanToggleList() => !this.isAnyHeadingSelected;

    /// <summary>
    /// The first and last paragraphs can always be removed. A middle paragraph can go only if the
    /// paragraph before it is indented no more than the one after it, counting first-line plus left
    /// indent. For example, before 0 and after 360 allows it, while before 720 and after 0 does
    /// not.
    /// </summary>
    private bool CanDeleteParagraph()
    {
      Paragraph paragraph = this.Document.Paragraphs.Get(this.Document.CaretPosition);
      if (paragraph.Index == 0 || paragraph.Index == this.Document.Paragraphs.Count - 1)
        return true;
      Paragraph prev = this.Document.Paragraphs[paragraph.Index - 1];
      Paragraph next = this.Document.Paragraphs[paragraph.Index + 1];
      return (double) prev.FirstLineIndent + (double) prev.LeftIndent <= (double) next.FirstLineIndent + (double) next.LeftIndent;
    }

    /// <summary>
    /// Allowed at the first paragraph. It is refused when the next paragraph is indented deeper
    /// than the first selected one, because that deeper paragraph would be left below a shallower
    /// one. Otherwise it is allowed when the previous paragraph is shallower, when it is a list
    /// paragraph at equal depth, or, for a multi-paragraph selection, when the previous paragraph
    /// is outside a list and the first selected paragraph is empty.
    /// </summary>
    private bool CanDecrementIndent()
    {
      ReadOnlyParagraphCollection selectedParagraphs = this.GetSelectedParagraphs();
      Paragraph first = selectedParagraphs.First<Paragraph>();
      if (first.Index == 0)
        return true;
      if (first.Index != this.Document.Paragraphs.Count - 1 && (double) this.Document.Paragraphs[first.Index + 1].FirstLineIndent + (double) this.Document.Paragraphs[first.Index + 1].LeftIndent > (double) first.FirstLineIndent + (double) first.LeftIndent)
        return false;
      Paragraph paragraph = this.Document.Paragraphs[first.Index - 1];
      float previousIndent = paragraph.FirstLineIndent + paragraph.LeftIndent;
      float firstIndent = first.FirstLineIndent + first.LeftIndent;
      // For example, with previous 0 and first 720 the result is true. With both at 720 and the
      // previous paragraph outside any list, the result is false unless the empty-paragraph case
      // applies.
      return previousIndent < firstIndent || paragraph.IsInList && previousIndent == firstIndent || !paragraph.IsInList && selectedParagraphs.Count > 1 && string.IsNullOrEmpty(this.Document.GetText(first.Range));
    }

    /// <summary>
    /// Allowed when the selection starts or ends at the last paragraph. Otherwise the paragraph
    /// after the selection decides. It must be indented deeper than the first selected one, or be a
    /// list paragraph at equal depth, or be an empty paragraph outside any list. For example, first
    /// 0 and a non-empty next paragraph at 0 outside any list returns false.
    /// </summary>
    private bool CanIncrementIndent()
    {
      ReadOnlyParagraphCollection selectedParagraphs = this.GetSelectedParagraphs();
      Paragraph first = selectedParagraphs.First<Paragraph>();
      if (first.Index == this.Document.Paragraphs.Count - 1)
        return true;
      Paragraph paragraph1 = selectedParagraphs.Last<Paragraph>();
      if (paragraph1.Index == this.Document.Paragraphs.Count - 1)
        return true;
      Paragraph paragraph2 = this.Document.Paragraphs[paragraph1.Index + 1];
      float nextIndent = paragraph2.FirstLineIndent + paragraph2.LeftIndent;
      float firstIndent = first.FirstLineIndent + first.LeftIndent;
      return nextIndent > firstIndent || paragraph2.IsInList && nextIndent == firstIndent || !paragraph2.IsInList && string.IsNullOrEmpty(this.Document.GetText(paragraph2.Range));
    }

    /// <summary>
    /// Sets left indent to zero on each selected paragraph that has a positive indent. Wrapping
    /// this in one history transaction makes it a single undo step.
    /// </summary>
    private void RemoveIndentFromSelection()
    {
      this.DocumentModel.History.BeginTransaction();
      try
      {
        this.GetSelectedParagraphs().ForEach<Paragraph>(x =>
        {
          if ((double) x.LeftIndent <= 0.0)
            return;
          x.LeftIndent = 0.0f;
        });
      }
      finally
      {
        this.DocumentModel.History.EndTransaction();
      }
    }

    /// <summary>
    /// Walks the whole document, or only the selection when asked, and lets the Markdown visitor
    /// build the text from each element in order.
    /// </summary>
    public string GetMarkdownText(bool selectionOnly = false)
    {
      DocumentIterator documentIterator = !selectionOnly ? new DocumentIterator(this.Document, true) : new DocumentIterator(this.Document.Selection, true);
      MarkdownVisitor visitor = new MarkdownVisitor(documentIterator, this);
      while (documentIterator.MoveNext())
        documentIterator.Current.Accept((IDocumentVisitor) visitor);
      return visitor.Text;
    }

    public bool PersistStateInitialized { get; private set; }

    /// <summary>
    /// The key is RegistryName plus "ZoomFactor", or Field plus "ZoomFactor" when RegistryName is
    /// unset. It throws when Field is empty, even if RegistryName is set.
    /// </summary>
    private string ZoomFactorRegistryName
    {
      get
      {
        if (string.IsNullOrEmpty(this.Field))
          throw new InvalidOperationException("Field not specified");
        return (this.RegistryName ?? this.Field) + "ZoomFactor";
      }
    }

    [Category("Registry name of the control")]
    [Description("Registry name of the control")]
    [DefaultValue(null)]
    public string? RegistryName { get; set; }

    /// <summary>
    /// May be called only once per control, because a second call would subscribe the load and save
    /// handlers twice. Zoom is then restored and stored with the window state.
    /// </summary>
    public void InitPersistState(PersistWindowState state)
    {
      if (this.PersistStateInitialized)
        throw new InvalidOperationException("Persist state already initialized");
      state.WindowStateRestoring += new PersistWindowState.WindowStateDelegate(this.LoadWindowState);
      state.WindowStateStored += new PersistWindowState.WindowStateDelegate(this.SaveWindowState);
      this.PersistStateInitialized = true;
    }

    /// <summary>
    /// Reads the stored zoom with "1" as the default and parses it with the invariant culture,
    /// matching the format SaveWindowState writes.
    /// </summary>
    private void LoadWindowState(object? sender, string key)
    {
      if (string.IsNullOrEmpty(this.ZoomFactorRegistryName))
        throw new InvalidOperationException("RegistryName cannot be empty");
      this.ActiveView.ZoomFactor = float.Parse(RegistrySettings.GetStringUserSetting(this.ZoomFactorRegistryName, "1", key, false), (IFormatProvider) System.Globalization.CultureInfo.InvariantCulture);
    }

    private void SaveWindowState(object? sender, string key)
    {
      if (string.IsNullOrEmpty(this.ZoomFactorRegistryName))
        throw new InvalidOperationException("RegistryName cannot be empty");

      RegistrySettings.SaveUserSetting(this.ZoomFactorRegistryName, this.ActiveView.ZoomFactor.ToString((IFormatProvider) System.Globalization.CultureInfo.InvariantCulture), key, false);
    }

    /// <summary>
    /// When the selection spans the whole document, all paragraphs are returned. Any other
    /// selection returns the paragraphs it touches, and a bare caret gives its own paragraph.
    /// </summary>
    private ReadOnlyParagraphCollection GetSelectedParagraphs()
    {
      DocumentRange selection = this.Document.Selection;
      return selection.Start == this.Document.Range.Start && selection.End == this.Document.Range.End ? this.Document.Paragraphs : this.Document.Paragraphs.Get(selection);
    }

    /// <summary>
    /// Decides whether deleting, by Delete when delKey is true or by Backspace otherwise, may
    /// remove or merge list paragraphs. True means allowed. It is allowed outside lists, for
    /// Backspace away from the paragraph start, for a partial selection inside one paragraph, and
    /// at the last document paragraph.
    /// </summary>
    private bool CanDeleteListLevel(bool delKey)
    {
      ReadOnlyParagraphCollection selectedParagraphs = this.GetSelectedParagraphs();
      Paragraph paragraph = selectedParagraphs.Last<Paragraph>();
      if (!paragraph.IsInList)
        return true;
      DocumentRange selection = this.Document.Selection;
      if (!delKey && selection.Length == 0 && this.Document.CaretPosition != paragraph.Range.Start)
        return true;
      // A selection inside one paragraph and shorter than it never removes the paragraph mark, so
      // list structure is unaffected.
      if (selection.Length > 0 && selectedParagraphs.Count == 1 && selection.Start >= paragraph.Range.Start && selection.End <= paragraph.Range.End && selection.Length < paragraph.Range.Length)
        return true;
      int index = paragraph.Index;
      int listIndex = paragraph.ListIndex;
      int listLevel = paragraph.ListLevel;
      if (index + 1 == this.Document.Paragraphs.Count)
        return true;
      // With a selection, later paragraphs are scanned. Reaching another list allows the delete.
      // Reaching a paragraph at the same level stops the scan, if the selection starts at the
      // document start or after a paragraph at that level. Finding a deeper level first blocks the
      // delete, since it would leave children without a parent.
      if (selection.Length > 0)
      {
        Paragraph first = selectedParagraphs.First<Paragraph>();
        for (int index1 = index + 1; index1 < this.Document.Paragraphs.Count; ++index1)
        {
          Paragraph paragraph1 = this.Document.Paragraphs[index1];
          if (paragraph1.ListIndex != listIndex)
            return true;
          if (paragraph1.ListLevel == listLevel && (first.Index == 0 || this.Document.Paragraphs[first.Index - 1].ListLevel == listLevel))
            break;
          if (paragraph1.ListLevel > listLevel)
            return false;
        }
      }
      else
      {
        // With no selection, Backspace here means the caret is at the paragraph start and is
        // blocked.
        if (!delKey)
          return false;
        // Delete at the paragraph's last position merges it with the next paragraph. For example,
        // with the range ending at 20 and the caret at 19, the delete is blocked if the next
        // paragraph is at a deeper list level.
        if (this.Document.CaretPosition.ToInt() == paragraph.Range.End.ToInt() - 1 && this.Document.Paragraphs.Count - 1 > index && this.Document.Paragraphs[index + 1].ListLevel > listLevel)
          return false;
      }
      // The non-short-circuit OR allows the delete for bulleted lists or for any Delete key. Only
      // Backspace in a numbered list reaches false here.
      return this.IsBulletList(listIndex) | delKey;
    }

    /// <summary>
    /// Exports the paragraph's text without bullet or number prefixes, so a list paragraph with no
    /// typed text reads as empty.
    /// </summary>
    private string GetParagraphText(Paragraph paragraph)
    {
      PlainTextDocumentExporterOptions options = new PlainTextDocumentExporterOptions();
      options.ExportBulletsAndNumbering = false;
      return this.Document.GetText(paragraph.Range, options);
    }

    /// <summary>
    /// Enter is always allowed unless a single list paragraph is selected. In that case it is
    /// refused on an empty list paragraph, except when that paragraph is the last in the document.
    /// </summary>
    private bool IsEnterAllowed()
    {
      if (this.selectedNumberingListIndex < 0)
        return true;
      Paragraph paragraph = this.Document.Paragraphs.Get(this.Document.CaretPosition);
      return paragraph.Index == this.Document.Paragraphs.Count - 1 || !string.IsNullOrEmpty(this.GetParagraphText(paragraph));
    }

    /// <summary>
    /// Inserts an empty paragraph at the start of the next paragraph when that paragraph has text.
    /// This leaves a blank line between the new list and the following text. Nothing happens at the
    /// document end or when the next paragraph is already empty.
    /// </summary>
    private void InsertEmptyParagraphAfterSelection()
    {
      Paragraph paragraph1 = this.GetSelectedParagraphs().Last<Paragraph>();
      if (paragraph1.Index == this.Document.Paragraphs.Count - 1)
        return;
      Paragraph paragraph2 = this.Document.Paragraphs[paragraph1.Index + 1];
      if (string.IsNullOrEmpty(this.GetParagraphText(paragraph2)))
        return;
      this.Document.Paragraphs.Insert(paragraph2.Range.Start);
    }

    /// <summary>
    /// True only when the selection starts and ends exactly at the document's range boundaries.
    /// </summary>
    private bool IsWholeDocumentSelected()
    {
      if (this.Document.Selection.Start != this.Document.Range.Start)
        return false;
      return this.Document.Selection.End == this.Document.Range.End;
    }

    /// <summary>
    /// Both steps only adjust or reuse existing styles, so calling this on every load and
    /// formatting display leaves one set of styles.
    /// </summary>
    protected void EnsureDefaultStylesCreated()
    {
      this.SetDefaultListStyles();
      this.AddDefaultStyles();
    }

    bool IFieldControl.Enabled
    {
      get => this.Enabled;
      set => this.Enabled = value;
    }

    bool IOutlookControl.Visible => this.Visible;

    /// <summary>
    /// Used through the document format dependencies, so inner document servers import HTML with
    /// the same importer that SetHtml uses.
    /// </summary>
    private class EWDocumentImportersFactory : DocumentImportersFactory
    {
      public override IHtmlImporter CreateHtmlImporter(
        DevExpress.XtraRichEdit.Model.DocumentModel documentModel,
        HtmlDocumentImporterOptions options)
      {
        return (IHtmlImporter) new EWHtmlImporter(documentModel, options);
      }
    }

    /// <summary>
    /// Wraps the command factory that was registered when the control was built. Listed command IDs
    /// get the control's own subclasses, and every other ID goes to the wrapped factory.
    /// </summary>
    private class EWRichEditCommandFactoryService : IRichEditCommandFactoryService
    {
      private readonly IRichEditCommandFactoryService service;
      private readonly jalsaRenRichEdit control;

      public EWRichEditCommandFactoryService(
        jalsaRenRichEdit control,
        IRichEditCommandFactoryService service)
      {
        this.control = control == null ? throw new ArgumentNullException(nameof (control)) : control;
        this.service = service == null ? throw new ArgumentNullException(nameof (service)) : service;
      }

      /// <summary>
      /// Each call returns a new command bound to this control. Checks run in order, and an
      /// unmatched ID ends at the wrapped service, including Undo and Redo when they are not
      /// matched.
      /// </summary>
      public RichEditCommand CreateCommand(RichEditCommandId id)
      {
        if (id == RichEditCommandId.CopySelection)
          return (RichEditCommand) new jalsaRenRichEdit.EWCopySelectionCommand(this.control);
        if (id == RichEditCommandId.PasteSelection)
          return (RichEditCommand) new jalsaRenRichEdit.EWPasteDataObjectCoreCommand(this.control);
        if (id == RichEditCommandId.FileSave)
          return (RichEditCommand) new jalsaRenRichEdit.EWSaveDocumentCommand(this.control);
        if (id == RichEditCommandId.IncreaseParagraphLeftIndent)
          return (RichEditCommand) new jalsaRenRichEdit.EWIncrementParagraphLeftIndentCommand(this.control);
        if (id == RichEditCommandId.DecreaseParagraphLeftIndent)
          return (RichEditCommand) new jalsaRenRichEdit.EWDecrementParagraphLeftIndentCommand(this.control);
        if (id == RichEditCommandId.IncreaseNumerationParagraphIndent)
          return (RichEditCommand) new jalsaRenRichEdit.EWIncrementNumerationParagraphIndentCommand(this.control);
        if (id == RichEditCommandId.DecreaseNumerationParagraphIndent)
          return (RichEditCommand) new jalsaRenRichEdit.EWDecrementNumerationParagraphIndentCommand(this.control);
        if (id == RichEditCommandId.IncrementNumerationFromParagraph)
          return (RichEditCommand) new jalsaRenRichEdit.EWIncrementNumerationFromParagraphCommand(this.control);
        if (id == RichEditCommandId.ClearFormatting)
          return (RichEditCommand) new jalsaRenRichEdit.EWClearFormattingCommand(this.control);
        if (id == RichEditCommandId.ChangeFontStyle)
          return (RichEditCommand) new jalsaRenRichEdit.EWChangeFormattingCommand(this.control);
        if (id == RichEditCommandId.ToggleFontBold)
          return (RichEditCommand) new jalsaRenRichEdit.EWToggleFontBoldCommand(this.control);
        if (id == RichEditCommandId.ToggleFontItalic)
          return (RichEditCommand) new jalsaRenRichEdit.EWToggleFontItalicCommand(this.control);
        if (id == RichEditCommandId.ToggleFontStrikeout)
          return (RichEditCommand) new jalsaRenRichEdit.EWToggleFontStrikeoutCommand(this.control);
        if (id == RichEditCommandId.IncreaseIndent)
          return (RichEditCommand) new jalsaRenRichEdit.EWIncrementIndentCommand(this.control);
        if (id == RichEditCommandId.DecreaseIndent)
          return (RichEditCommand) new jalsaRenRichEdit.EWDecrementIndentCommand(this.control);
        if (id == RichEditCommandId.TabKey)
          return (RichEditCommand) new jalsaRenRichEdit.EWTabKeyCommand(this.control);
        if (id == RichEditCommandId.EnterKey)
          return (RichEditCommand) new jalsaRenRichEdit.EWEnterKeyCommand(this.control);
        if (id == RichEditCommandId.BackSpaceKey)
          return (RichEditCommand) new jalsaRenRichEdit.EWBackSpaceKeyCommand(this.control);
        if (id == RichEditCommandId.ShiftTabKey)
          return (RichEditCommand) new jalsaRenRichEdit.EWShiftTabKeyCommand(this.control);
        if (id == RichEditCommandId.ToggleBulletedListItem)
          return (RichEditCommand) new jalsaRenRichEdit.EWToggleBulletedListCommand(this.control);
        if (id == RichEditCommandId.ToggleNumberingListItem)
          return (RichEditCommand) new jalsaRenRichEdit.EWToggleSimpleNumberingListCommand(this.control);
        if (id == RichEditCommandId.SetParagraphHeading1Level)
          return (RichEditCommand) new jalsaRenRichEdit.EWSetParagraphHeading1LevelCommand(this.control);
        return id == RichEditCommandId.Undo ? (RichEditCommand) new jalsaRenRichEdit.EWUndoCommand(this.control) : (id == RichEditCommandId.Redo ? (RichEditCommand) new jalsaRenRichEdit.EWRedoCommand(this.control) : this.service.CreateCommand(id));
      }
    }

    /// <summary>
    /// Recomputes the selection flags after redo, since restored content may change what lists or
    /// headings are selected.
    /// </summary>
    private class EWRedoCommand : RedoCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWRedoCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control == null ? throw new ArgumentNullException(nameof (control)) : control;
      }

      protected override void ExecuteCore()
      {
        base.ExecuteCore();
        this.richEdit.AnalyzeSelectedParagraphs();
      }
    }

    /// <summary>
    /// Recomputes the selection flags after undo, for the same reason as redo.
    /// </summary>
    private class EWUndoCommand : UndoCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWUndoCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control == null ? throw new ArgumentNullException(nameof (control)) : control;
      }

      protected override void ExecuteCore()
      {
        base.ExecuteCore();
        this.richEdit.AnalyzeSelectedParagraphs();
      }
    }

    /// <summary>
    /// Refreshes the heading and list flags after applying Heading 1, so list toggles get disabled
    /// for the new heading.
    /// </summary>
    private class EWSetParagraphHeading1LevelCommand : SetParagraphHeading1LevelCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWSetParagraphHeading1LevelCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control == null ? throw new ArgumentNullException(nameof (control)) : control;
      }

      public override void Execute()
      {
        base.Execute();
        this.richEdit.AnalyzeSelectedParagraphs();
      }

      protected override void ChangeParagraphProperty(DevExpress.XtraRichEdit.Model.Paragraph paragraph)
      {
        base.ChangeParagraphProperty(paragraph);
      }
    }

    /// <summary>
    /// Clears left indents before a bulleted list is turned on. After turning it on, it separates
    /// the list from the following text with a blank paragraph. It refreshes the flags each time.
    /// </summary>
    private class EWToggleBulletedListCommand : ToggleBulletedListCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWToggleBulletedListCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control == null ? throw new ArgumentNullException(nameof (control)) : control;
      }

      public override void ForceExecute(ICommandUIState state)
      {
        if (!state.Checked)
          this.richEdit.RemoveIndentFromSelection();
        base.ForceExecute(state);
        if (!state.Checked)
          this.richEdit.InsertEmptyParagraphAfterSelection();
        this.richEdit.AnalyzeSelectedParagraphs();
      }

      /// <summary>
      /// Disabled when turning on over a heading, when turning off away from a list boundary, or
      /// when turning on while a numbered list is selected.
      /// </summary>
      public override void UpdateUIState(ICommandUIState state)
      {
        base.UpdateUIState(state);
        if (!state.Checked && !this.richEdit.CanToggleList() || state.Checked && !this.richEdit.CanUnToggleList() || !state.Checked && this.richEdit.isNumberingListSelected)
          state.Enabled = false;
      }
    }

    /// <summary>
    /// Same flow as the bulleted toggle, but it is disabled when turning on while a bulleted list
    /// is selected.
    /// </summary>
    private class EWToggleSimpleNumberingListCommand : ToggleSimpleNumberingListCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWToggleSimpleNumberingListCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control == null ? throw new ArgumentNullException(nameof (control)) : control;
      }

      public override void ForceExecute(ICommandUIState state)
      {
        if (!state.Checked)
          this.richEdit.RemoveIndentFromSelection();
        base.ForceExecute(state);
        if (!state.Checked)
          this.richEdit.InsertEmptyParagraphAfterSelection();
        this.richEdit.AnalyzeSelectedParagraphs();
      }

      public override void UpdateUIState(ICommandUIState state)
      {
        base.UpdateUIState(state);
        if (!state.Checked && !this.richEdit.CanToggleList() || state.Checked && !this.richEdit.CanUnToggleList() || !state.Checked && this.richEdit.isBulletListSelected)
          state.Enabled = false;
      }
    }

    private class EWIncrementNumerationFromParagraphCommand : IncrementNumerationFromParagraphCommand
    {
      public EWIncrementNumerationFromParagraphCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
      }

      /// <summary>
      /// Looks at each paragraph in the range. A paragraph qualifies when it is in a list at level
      /// 0 or 1 and the paragraph before it is at the same or a deeper level. The very first
      /// paragraph compares against -1 and never qualifies. The loop stops at the first qualifying
      /// paragraph whose list is not bulleted. A bulleted one loses its numbering and then gets the
      /// base increment at the same level and list.
      /// </summary>
      protected override void ModifyParagraphsCore(
        DevExpress.XtraRichEdit.Model.ParagraphIndex startParagraphIndex,
        DevExpress.XtraRichEdit.Model.ParagraphIndex endParagraphIndex)
      {
        for (DevExpress.XtraRichEdit.Model.ParagraphIndex paragraphIndex = startParagraphIndex; paragraphIndex <= endParagraphIndex; ++paragraphIndex)
        {
          DevExpress.XtraRichEdit.Model.Paragraph paragraph1 = this.ActivePieceTable.Paragraphs[paragraphIndex];
          int listLevelIndex1 = DevExpress.XtraRichEdit.Model.IParagraphPropertiesOwnerExtensions.GetListLevelIndex(paragraph1);
          DevExpress.XtraRichEdit.Model.Paragraph? paragraph2 = null;
          if (((DevExpress.Utils.IConvertToInt<DevExpress.XtraRichEdit.Model.ParagraphIndex>) paragraphIndex).ToInt() > 0)
            paragraph2 = this.ActivePieceTable.Paragraphs[paragraphIndex - 1];
          int previousListLevelIndex = paragraph2 != null ? DevExpress.XtraRichEdit.Model.IParagraphPropertiesOwnerExtensions.GetListLevelIndex(paragraph2) : -1;
          if (paragraph1.IsInList() && listLevelIndex1 < 2 && previousListLevelIndex >= listLevelIndex1)
          {
            DevExpress.XtraRichEdit.Model.NumberingListIndex numberingListIndex = DevExpress.XtraRichEdit.Model.IParagraphPropertiesOwnerExtensions.GetNumberingListIndex(paragraph1);
            if (this.Control.Document.NumberingLists[((DevExpress.Utils.IConvertToInt<DevExpress.XtraRichEdit.Model.NumberingListIndex>) numberingListIndex).ToInt()].NumberingType != NumberingType.Bullet)
              break;
            this.ActivePieceTable.RemoveNumberingFromParagraph(paragraph1);
            this.IncrementNumerationFromParagraph(paragraph1, listLevelIndex1, numberingListIndex);
          }
        }
      }
    }

    /// <summary>
    /// Italic is disabled while the selection or caret is on a hyperlink, which keeps link
    /// formatting unchanged.
    /// </summary>
    private class EWToggleFontItalicCommand : ToggleFontItalicCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWToggleFontItalicCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control == null ? throw new ArgumentNullException(nameof (control)) : control;
      }

      protected override void UpdateUIStateCore(ICommandUIState state)
      {
        base.UpdateUIStateCore(state);
        if (!this.richEdit.isHyperlinkSelected)
          return;
        state.Enabled = false;
      }
    }

    /// <summary>
    /// Strikeout is disabled on hyperlinks in the same way as italic.
    /// </summary>
    private class EWToggleFontStrikeoutCommand : ToggleFontStrikeoutCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWToggleFontStrikeoutCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control == null ? throw new ArgumentNullException(nameof (control)) : control;
      }

      protected override void UpdateUIStateCore(ICommandUIState state)
      {
        base.UpdateUIStateCore(state);
        if (!this.richEdit.isHyperlinkSelected)
          return;
        state.Enabled = false;
      }
    }

    /// <summary>
    /// Bold is disabled on hyperlinks in the same way as italic.
    /// </summary>
    private class EWToggleFontBoldCommand : ToggleFontBoldCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWToggleFontBoldCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control == null ? throw new ArgumentNullException(nameof (control)) : control;
      }

      protected override void UpdateUIStateCore(ICommandUIState state)
      {
        base.UpdateUIStateCore(state);
        if (!this.richEdit.isHyperlinkSelected)
          return;
        state.Enabled = false;
      }
    }

    /// <summary>
    /// Font style changes are disabled on hyperlinks and on any list selection.
    /// </summary>
    private class EWChangeFormattingCommand : ChangeFormattingCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWChangeFormattingCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control == null ? throw new ArgumentNullException(nameof (control)) : control;
      }

      protected override void UpdateUIStateCore(ICommandUIState state)
      {
        base.UpdateUIStateCore(state);
        if (!this.richEdit.isHyperlinkSelected && !this.richEdit.isAnyListSelected)
          return;
        state.Enabled = false;
      }
    }

    /// <summary>
    /// Disabled on hyperlinks. The reset override also skips character formatting whenever a
    /// hyperlink is selected.
    /// </summary>
    private class EWClearFormattingCommand : ClearFormattingCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWClearFormattingCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control == null ? throw new ArgumentNullException(nameof (control)) : control;
      }

      protected override void UpdateUIStateCore(ICommandUIState state)
      {
        base.UpdateUIStateCore(state);
        if (!this.richEdit.isHyperlinkSelected)
          return;
        state.Enabled = false;
      }

      protected override void ResetCharacterFormatting()
      {
        if (this.richEdit.isHyperlinkSelected)
          return;
        base.ResetCharacterFormatting();
      }
    }

    private class EWIncrementNumerationParagraphIndentCommand : IncrementNumerationParagraphIndentCommand
    {
      public EWIncrementNumerationParagraphIndentCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
      }

      /// <summary>
      /// The override is empty, so incrementing numbering indent assigns no new indent.
      /// </summary>
      protected override void AssignNewIndentCore(
        DevExpress.XtraRichEdit.Model.AbstractNumberingList abstractNumberingList,
        int currentNumberingOrBulletPosition)
      {
      }
    }

    private class EWDecrementNumerationParagraphIndentCommand : DecrementNumerationParagraphIndentCommand
    {
      public EWDecrementNumerationParagraphIndentCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
      }

      /// <summary>
      /// Keeps the indent when the nearest default tab to the left of the bullet position is 0, so
      /// the indent does not go below the first stop.
      /// </summary>
      protected override void AssignNewIndentCore(
        DevExpress.XtraRichEdit.Model.AbstractNumberingList abstractNumberingList,
        int currentNumberingOrBulletPosition)
      {
        if (this.GetNearLeftDefaultTab(currentNumberingOrBulletPosition) == 0)
          return;
        base.AssignNewIndentCore(abstractNumberingList, currentNumberingOrBulletPosition);
      }
    }

    /// <summary>
    /// Adds CanChangeListIndent and CanIncrementIndent to the base enable check. The ribbon button
    /// therefore follows the same rules as the Tab key.
    /// </summary>
    private class EWIncrementIndentCommand : IncrementIndentCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWIncrementIndentCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control;
      }

      protected override void UpdateUIStateCore(ICommandUIState state)
      {
        base.UpdateUIStateCore(state);
        if (this.richEdit.CanChangeListIndent() && this.richEdit.CanIncrementIndent())
          return;
        state.Enabled = false;
      }
    }

    /// <summary>
    /// Adds CanChangeListIndent and CanDecrementIndent to the base enable check. The ribbon button
    /// therefore follows the same rules as Shift+Tab.
    /// </summary>
    private class EWDecrementIndentCommand : DecrementIndentCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWDecrementIndentCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control;
      }

      protected override void UpdateUIStateCore(ICommandUIState state)
      {
        base.UpdateUIStateCore(state);
        if (this.richEdit.CanChangeListIndent() && this.richEdit.CanDecrementIndent())
          return;
        state.Enabled = false;
      }
    }

    private class EWShiftTabKeyCommand : ShiftTabKeyCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWShiftTabKeyCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control;
      }

      /// <summary>
      /// Shift+Tab changes indent only when the list and outdent rules allow it. Otherwise the
      /// indent change is skipped.
      /// </summary>
      protected override void ChangeIndent()
      {
        if (!this.richEdit.CanChangeListIndent() || !this.richEdit.CanDecrementIndent())
          return;
        base.ChangeIndent();
      }
    }

    private class EWBackSpaceKeyCommand : BackSpaceKeyCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWBackSpaceKeyCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control;
      }

      /// <summary>
      /// Backspace is forbidden when CanDeleteListLevel, in its Backspace mode, says no, or when
      /// the base command forbids it.
      /// </summary>
      protected override bool IsForbidDeleting()
      {
        return !this.richEdit.CanDeleteListLevel(false) || base.IsForbidDeleting();
      }
    }

    private class EWEnterKeyCommand : EnterKeyCommand
    {
      public EWEnterKeyCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
      }

      /// <summary>
      /// Builds the Enter chain from two commands: open the hyperlink at the caret, then insert a
      /// paragraph through the control's own insert command.
      /// </summary>
      protected override void CreateCommands()
      {
        this.Commands.Add((Command) new OpenHyperlinkAtCaretPositionCommand(this.Control));
        this.Commands.Add((Command) new jalsaRenRichEdit.EWInsertParagraphCommand((jalsaRenRichEdit) this.Control));
      }
    }

    private class EWInsertParagraphCommand : InsertParagraphCommand
    {
      public EWInsertParagraphCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
      }

      /// <summary>
      /// Swaps in the core command that checks IsEnterAllowed before changing the model.
      /// </summary>
      protected override RichEditCommand CreateInsertObjectCommand()
      {
        return (RichEditCommand) new jalsaRenRichEdit.EWInsertParagraphCoreCommand((jalsaRenRichEdit) this.Control);
      }
    }

    private class EWInsertParagraphCoreCommand : InsertParagraphCoreCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWInsertParagraphCoreCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control;
      }

      protected override void ModifyModel()
      {
        // When Enter is not allowed, the model is left unchanged and no paragraph is inserted.
        if (!this.richEdit.IsEnterAllowed())
          return;
        base.ModifyModel();
      }
    }

    private class EWTabKeyCommand : TabKeyCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWTabKeyCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control;
      }

      /// <summary>
      /// Tab changes indent only when the list and indent rules allow it. Otherwise the indent
      /// change is skipped.
      /// </summary>
      protected override void ChangeIndent()
      {
        if (!this.richEdit.CanChangeListIndent() || !this.richEdit.CanIncrementIndent())
          return;
        base.ChangeIndent();
      }
    }

    private class EWIncrementParagraphLeftIndentCommand : IncrementParagraphLeftIndentCommand
    {
      public EWIncrementParagraphLeftIndentCommand(IRichEditControl control)
        : base(control)
      {
      }

      protected override DevExpress.XtraRichEdit.Model.ParagraphPropertyModifier<int> CreateModifier(
        DevExpress.XtraRichEdit.Model.DocumentModelPosition start,
        DevExpress.XtraRichEdit.Model.DocumentModelPosition end,
        ICommandUIState state)
      {
        // Every increase uses a fixed modifier of 720 with int.MaxValue as its second argument.
        // The step size therefore never depends on the current position.
        return (DevExpress.XtraRichEdit.Model.ParagraphPropertyModifier<int>) new DevExpress.XtraRichEdit.Model.AssignParagraphLeftIndentModifier(720, int.MaxValue);
      }
    }

    private class EWDecrementParagraphLeftIndentCommand : DecrementParagraphLeftIndentCommand
    {
      public EWDecrementParagraphLeftIndentCommand(IRichEditControl control)
        : base(control)
      {
      }

      protected override DevExpress.XtraRichEdit.Model.ParagraphPropertyModifier<int> CreateModifier(
        DevExpress.XtraRichEdit.Model.DocumentModelPosition start,
        DevExpress.XtraRichEdit.Model.DocumentModelPosition end,
        ICommandUIState state)
      {
        // Every decrease uses a fixed modifier of -720, the mirror of the increase command.
        return (DevExpress.XtraRichEdit.Model.ParagraphPropertyModifier<int>) new DevExpress.XtraRichEdit.Model.AssignParagraphLeftIndentModifier(-720, int.MaxValue);
      }
    }

    private class EWSaveDocumentCommand : SaveDocumentCommand
    {
      private readonly jalsaRenRichEdit richEditControl;

      public EWSaveDocumentCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEditControl = control;
      }

      /// <summary>
      /// Saving the document saves the whole item through the parent detail form instead of writing
      /// a file.
      /// </summary>
      public override void Execute()
      {
        this.richEditControl.OutlookItemContainer.ParentItemDetailForm.SaveItem(false, true, true);
      }
    }

    private class EWCopySelectionCommand : CopySelectionCommand
    {
      public EWCopySelectionCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
      }

      /// <summary>
      /// Copying goes through EWCopySelectionManager, which receives the inner document server.
      /// </summary>
      protected override CopySelectionManager CreateCopySelectionManager()
      {
        return (CopySelectionManager) new EWCopySelectionManager(this.Control.InnerDocumentServer);
      }
    }

    private class EWPastePlainTextCommand : PastePlainTextCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWPastePlainTextCommand(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
        this.richEdit = control == null ? throw new ArgumentNullException(nameof (control)) : control;
      }

      /// <summary>
      /// Inside a list or hyperlink, line breaks are stripped so the paste cannot split the
      /// paragraph. When a hyperlink ends right before the caret, a space is added in front of the
      /// text. For example, a link ending at 10 with the caret at 11 gets a space first, so the
      /// pasted text stays apart from the link.
      /// </summary>
      protected override string GetTextData()
      {
        string textData = base.GetTextData();
        if (this.richEdit.isAnyListSelected || this.richEdit.isHyperlinkSelected)
          return textData.Replace(Environment.NewLine, string.Empty);
        return this.richEdit.Document.Hyperlinks.Any<Hyperlink>(x => x.Range.End.ToInt() == this.richEdit.Document.CaretPosition.ToInt() - 1) ? " " + textData : textData;
      }
    }

    private class EWRichEditPastePlainTextCommandCore : RichEditPastePlainTextCommandCore
    {
      public EWRichEditPastePlainTextCommandCore(jalsaRenRichEdit control)
        : base((IRichEditControl) control)
      {
      }

      /// <summary>
      /// Uses the plain-text paste command above as the only paste step.
      /// </summary>
      protected override void CreateCommands()
      {
        this.AddCommand((PasteContentCommandBase) new jalsaRenRichEdit.EWPastePlainTextCommand((jalsaRenRichEdit) this.Control));
      }
    }

    /// <summary>
    /// Replaces the paste command. Content copied from this application, marked by the
    /// "jalsaRen-CRM" flag, is pasted with formatting when allowed. Anything else is pasted as
    /// plain text and then scanned for links.
    /// </summary>
    private class EWPasteDataObjectCoreCommand : DevExpress.XtraRichEdit.SyntaxEdit.Commands.RichEditPastePlainTextCommand
    {
      private readonly jalsaRenRichEdit richEdit;

      public EWPasteDataObjectCoreCommand(jalsaRenRichEdit control) : base((IRichEditControl) control)
      {
        richEdit = control == null ? throw new ArgumentNullException(nameof (control)) : control;
      }

      protected override RichEditCommand CreateInsertObjectCommand()
      {
        return (RichEditCommand) new EWRichEditPastePlainTextCommandCore((jalsaRenRichEdit) this.Control);
      }

      public override void Execute()
      {
        // A formatted paste needs the clipboard flag set to true, and either the whole document
        // selected or no list and no hyperlink selected.
        if (Clipboard.GetDataObject() is System.Windows.Forms.DataObject dataObject && (dataObject.GetData("jalsaRen-CRM") as bool?).GetValueOrDefault() && (richEdit.IsWholeDocumentSelected() || !richEdit.isAnyListSelected && !richEdit.isHyperlinkSelected))
        {
          new PasteSelectionCommand(this.Control).Execute();
        }
        else
        {
          // A plain-text paste over a list selection that covers more than one paragraph does
          // nothing. After any other plain paste, CreateHyperLinks turns the pasted URLs and
          // e-mail addresses into links.
          if (richEdit.isAnyListSelected && this.DocumentModel.Selection.GetSelectedParagraphs().Count > 1)
            return;
          base.Execute();
          (this.Control as jalsaRenRichEdit)?.CreateHyperLinks();
        }
      }
    }
  }
}
