/*
 * Binds a hyperlink editor to one named field of an OutlookItem and decides when a click actually
 * opens the link. InitializeOutlookControl must run first, because it supplies the item store and
 * container that the permission, mandatory-state, colouring and hint code dereference, and it
 * picks single-click or double-click opening from the global settings. After that,
 * InitUserPermissions sets Permission, LoadItem fills the text, and SaveIntoItem writes the
 * trimmed text back unless the control is disabled or read-only. The open-link handler, the cursor
 * logic and the nested mask box all apply the same SingleClick rule, and the File link type adds
 * an ellipsis button that fills the text from a file dialog.
 */
using System.ComponentModel;
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI.Helpers;
using DevExpress.XtraEditors.Mask;
using System.Drawing;
using jalsaRen.Core.Enums;

#nullable enable
namespace jalsaRen.Core.GUI;

/// <summary>
/// Represents editable control for direct hyperlink editing (for example URL).
/// The control have all properties as DevExpress TextBoxEdit. The only difference is, that if you want to visit the link with a single click, you need to hold Ctrl key.<br/>
/// </summary>
[ToolboxItem(true)]
[ToolboxBitmap(typeof(jalsaRenLinkTextBox))]
public class jalsaRenLinkTextBox : LangHyperLinkEdit, IOutlookControl, IFieldControl
{
    /// <summary>
    /// Button for file link selection.
    /// </summary>
    protected EditorButton? openLinkEditorButton;

    /// <summary>
    /// Backing field for MandatoryType; the setter raises MandatoryTypeChanged only when this value
    /// actually changes.
    /// </summary>
    private ColumnMandatoryType mandatoryType;

    /// <summary>
    /// Backing field for LinkType; it affects both the button visibility and how
    /// HyperlinkHelper.Open treats the URL.
    /// </summary>
    private LinkTypes linkType;

    private ControlVisualStyle controlVisualStyle;

    /// <summary>
    /// Control permissions.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ControlPermissionType Permission { get; protected set; } = ControlPermissionType.Enabled;

    /// <inheritdoc />
	[Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool IsEditAreaVisible { get; set; } = true;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public jalsaRenLinkTextBox()
    {
        #region PACH
        this.MinimumSize = new Size(60, 20);
            #endregion
        // Every Text assignment is limited to this length by the Text override below.
        Properties.MaxLength = 256;

		// Only clicks on the link text itself open it; OpenLink is then filtered further by
		// jalsaRenLinkTextBox_OpenLink for the Ctrl requirement.
		Properties.StartLinkOnClickingEmptySpace = false;
		this.OpenLink += this.jalsaRenLinkTextBox_OpenLink;
    }

    /// <inheritdoc />
    [Category("jalsaRen")]
    [Description("Control visual style.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [DefaultValue(ControlVisualStyle.Classic)]
    public ControlVisualStyle ControlVisualStyle
    {
        get
        {
            return controlVisualStyle;
        }
        set
        {
            controlVisualStyle = value;
            // Re-evaluates whether the ellipsis button belongs in Properties.Buttons for the new
            // style.
            UpdateVisualStyle();
        }
    }

    /// <inheritdoc/>
    public event EventHandler? MandatoryTypeChanged;

    /// <inheritdoc/>
    public event EventHandler<bool>? ItemLocked;

    /// <summary>
    /// (Gets or sets) url type (URL, E-mail, URI, or dialog).
    /// </summary>
    [Description("Type of the Link.")]
    [DefaultValue(LinkTypes.None)]
    public LinkTypes LinkType
    {
        get
        {
            return linkType;
        }
        set
        {
            linkType = value;
            // UpdateVisualStyle runs first because it may create the button; the null check then
            // skips visibility when no button exists yet.
            UpdateVisualStyle();
            if (openLinkEditorButton != null)
            {
                UpdateOpenLinkEditorButton();
            }
        }
    }

    /// <inheritdoc />
    [Category("jalsaRen")]
    [Description("Data field name")]
    [Browsable(true)]
    public string? Field { get; set; }

    /// <inheritdoc />
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string? PermissionKey => Field;

    /// <inheritdoc />
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsFilled => !string.IsNullOrEmpty(Text);

    /// <inheritdoc />
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ColumnMandatoryType MandatoryType
    {
        get
        {
            return mandatoryType;
        }
        protected set
        {
            // Assigning the same value again raises no MandatoryTypeChanged event.
            if (mandatoryType == value) return;
            mandatoryType = value;
            MandatoryTypeChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }

    /// <inheritdoc />
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IUserLicenseLocalItemStore? ItemStore { get; private set; }

    /// <inheritdoc />
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IResourcesProvider? ResourcesProvider { get; private set; }

    /// <inheritdoc />
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IOutlookItemContainer? OutlookItemContainer { get; private set; }

    /// <inheritdoc />
    [Browsable(false)]
    public bool IsChanged { get; private set; }

    /// <inheritdoc />
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsEditable => Enabled && !Properties.ReadOnly;

    void IIsChanged.MakeNotChanged()
    {
        IsChanged = false;
    }

    /// <inheritdoc />
    public void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
    {
        ItemStore = itemStore;
        OutlookItemContainer = outlookItemContainer;
        ResourcesProvider = resourcesProvider;

        var globalSettings = new GlobalSettingsManager(itemStore);
        // The setting decides the click mode for the control's lifetime; the OpenLink handler, the
        // cursor logic and MyTextBoxMaskBox all read Properties.SingleClick.
        if (globalSettings.OpenHyperlinkOnDoubleClick)
        {
            Properties.SingleClick = false;
        }
        else
        {
            // The tooltip is set only in single-click mode, where Ctrl must be held to open the
            // link.
            ToolTip = StaticCachedResourceStringManager.GetResourceString(typeof(jalsaRenLinkTextBox).Assembly, "Open_Hyperlink_Tooltip");
            Properties.SingleClick = true;
        }
    }

    /// <inheritdoc />
    public virtual void InitUserPermissions(OutlookItem? diItem, bool isNew)
    {
        // With no field or no item, Permission stays at its Enabled default and no mandatory state
        // is set.
        if (string.IsNullOrEmpty(PermissionKey) || diItem == null) return;

        // ItemStore is dereferenced, so InitializeOutlookControl must have run before this call.
        ControlPermissionType permissionType = new ControlPermissions(ItemStore!).GetControlPermissionType(diItem, PermissionKey!, isNew);

        Permission = permissionType;
        // Only Enabled goes on to compute the mandatory state; any other permission value is
        // recorded without changing the control.
        switch (permissionType)
        {
            case ControlPermissionType.ReadOnly:
                Properties.ReadOnly = true;
                break;
            case ControlPermissionType.Disabled:
                Enabled = false;
                break;
            case ControlPermissionType.Enabled:
                SetMandatoryState();
                break;
        }
    }

    /// <inheritdoc />
    public virtual void LoadItem(OutlookItem? diItem, bool isUpdating)
    {
        object? value = string.IsNullOrEmpty(Field) || (diItem == null) ? null : diItem[Field];
        // SetControlValue sets IsChanged to true, so it is cleared afterwards; a freshly loaded
        // value does not count as a user change.
        SetControlValue(value);
        IsChanged = false;
    }

    /// <inheritdoc />
    public virtual bool SaveIntoItem(OutlookItem? diItem)
    {
        // Nothing is written for these permissions, yet true is still returned, so the caller
        // treats the save as successful.
        if (Permission == ControlPermissionType.Disabled ||
            Permission == ControlPermissionType.ReadOnly)
            return true;

        if (!string.IsNullOrEmpty(Field) && diItem != null)
        {
            // Leading and trailing whitespace is trimmed before the value is stored.
            diItem[Field] = Text?.Trim();
        }
        IsChanged = false;
        return true;
    }

    /// <inheritdoc />
    public bool SaveAdditionalData(OutlookItem item) => true;

    /// <inheritdoc />
    public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
    {
        // A forced type skips the lookup. Without one, ItemStore, OutlookItemContainer and Field
        // must all be set.
        MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(ItemStore!, OutlookItemContainer!.FolderName, Field!);

        ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore!);
    }

    /// <inheritdoc />
    public void SetControlValue(object? value)
    {
        // A disabled control shows the placeholder text instead of the value and does not set
        // IsChanged here.
        if (Permission == ControlPermissionType.Disabled)
        {
            Text = ControlPermissions.DISABLED_CONTROL_TEXT;
        }
        else
        {
            // A null value becomes an empty string. The Text setter then applies MaxLength.
            Text = value == null ? string.Empty : value.ToString(); IsChanged = true;
        }
    }

    /// <inheritdoc />
    public void SetControlValueFromString(string? value)
    {
        SetControlValue(value);
    }

    /// <inheritdoc />
    public void SetDefaultValue()
    {
        SetControlValue(null);
    }

    /// <inheritdoc />
    public void SetControlBackColor(Color color)
    {
        BackColor = color;
    }

    /// <inheritdoc />
    public virtual string GetStringValue()
    {
        return Text;
    }

    /// <summary>
    /// Dialog for file type link.
    /// </summary>
    private void OnOpenLinkButtonClick(object? sender, System.EventArgs e)
    {
        using var fileDialog = new OpenFileDialog();
        fileDialog.Multiselect = false;
        // Cancelling the dialog leaves the current text unchanged.
        if (fileDialog.ShowDialog(this) != DialogResult.OK) return;
        // The chosen path goes through SetControlValue, so it marks the control changed and is
        // subject to MaxLength.
        SetControlValueFromString(fileDialog.FileName);
    }

    private void jalsaRenLinkTextBox_OpenLink(object? sender, OpenLinkEventArgs e)
    {
        // Whitespace-only values become empty after Trim, so they are rejected below.
        string url = e.EditValue?.ToString()?.Trim()!;
        // In single-click mode the modifier state must be exactly Ctrl. Ctrl+Shift, for example,
        // does not open the link.
        if (string.IsNullOrEmpty(url) || (Properties.SingleClick && ModifierKeys != Keys.Control))
        {
            e.Handled = true;
            return;
        }

        HyperlinkHelper.Open(LinkType, url);
        // Handled is set on every path, so the editor's default link handling is suppressed and
        // HyperlinkHelper.Open is the only way the link is opened here.
        e.Handled = true;
    }

    /// <inheritdoc />
    public override string Text
    {
        get
        {
            return base.Text;
        }
        set
        {
            // A non-positive MaxLength passes the value through unchanged; otherwise it goes
            // through Utility.Trim with the limit of 256 set in the constructor.
            base.Text = Properties.MaxLength <= 0 ? value : Utility.Trim(value, Properties.MaxLength);
        }
    }

	private void UpdateVisualStyle()
    {
        // In Classic style, any link type other than File removes the button. The button object
        // itself is kept for reuse.
        if (ControlVisualStyle == ControlVisualStyle.Classic && LinkType != LinkTypes.File)
        {
            if (openLinkEditorButton != null)
            {
                Properties.Buttons.Remove(openLinkEditorButton);
            }

            return;
        }

        // The button is created once and reused; the Contains check stops it from being added
        // twice. A style that is neither Classic nor Modern, used with a non-File link, leaves the
        // buttons unchanged.
        if (ControlVisualStyle == ControlVisualStyle.Modern || LinkType == LinkTypes.File)
        {
            if (openLinkEditorButton == null || !Properties.Buttons.Contains(openLinkEditorButton))
            {
                Properties.Buttons.Add(openLinkEditorButton ?? (openLinkEditorButton = CreateOpenLinkEditorButton()));
            }
        }
    }

    /// <summary>
    /// Create button.
    /// </summary>
    /// <returns>Open link button.</returns>
    protected virtual EditorButton CreateOpenLinkEditorButton()
    {
        // The button starts hidden, so in Modern style with a non-File link it is present but
        // invisible until UpdateOpenLinkEditorButton shows it.
        var result = new EditorButton(ButtonPredefines.Ellipsis) {
            Visible = false
        };
        result.Click += OnOpenLinkButtonClick;
        return result;
    }

    /// <summary>
    /// Sets whether the button is visible or not.
    /// </summary>
    protected virtual void UpdateOpenLinkEditorButton()
    {
        // Requires a button to exist; the LinkType setter calls this only after checking for null.
        openLinkEditorButton!.Visible = linkType == LinkTypes.File;
    }

    /// <summary>
    /// Sets the appearance of the cursor according to its position over the field.
    /// </summary>
    /// <param name="pt"></param>
    protected override void CheckMouseCursorShape(System.Drawing.Point pt)
    {
        if (IsDesignMode)
        {
            return;
        }
			
		// The hand cursor uses the same condition as jalsaRenLinkTextBox_OpenLink, so it appears
		// only when a click would actually open the link.
		if (Properties.SingleClick && ModifierKeys == Keys.Control)
		{
			if (ViewInfo.TextRectangle.Contains(pt))
			{
				// The mask box and the control both get the cursor, so it is the same over either
				// surface.
				MaskBox.Cursor = Cursor = Cursors.Hand;
				return;
			}
		}

		if (ViewInfo.MaskBoxRect.Contains(pt))
		{
			MaskBox.Cursor = Cursor = Cursors.IBeam;
			return;
		}

		MaskBox.Cursor = Cursor = Cursors.Default;
    }

    /// <inheritdoc />
    protected override void CreateMaskBox()
    {
        base.CreateMaskBox();

        if (MaskBox != null)
        {
            // Sets the initial text cursor before CheckMouseCursorShape first runs.
            MaskBox.Cursor = Cursors.IBeam;
        }
    }

    /// <inheritdoc />
    protected override TextBoxMaskBox CreateMaskBoxInstance()
    {
        // Supplies the mask box subclass that changes how message 0x203 is handled.
        return new MyTextBoxMaskBox(this);
    }

    private class MyTextBoxMaskBox : TextBoxMaskBox
    {
        private readonly jalsaRenLinkTextBox linkTextBox;

        public MyTextBoxMaskBox(jalsaRenLinkTextBox ownerEdit)
            : base(ownerEdit)
        {
            linkTextBox = ownerEdit;
        }

        protected override void WndProc(ref Message msg)
        {
            // In double-click mode this message is given to the owner's OnMaskBox_DoubleClick
            // instead of the base WndProc. In single-click mode it reaches the base handler
            // unchanged.
            if (msg.Msg == 0x203 && !linkTextBox.Properties.SingleClick)
            {
                linkTextBox.OnMaskBox_DoubleClick(this, System.EventArgs.Empty);
            }
            else
            {
                base.WndProc(ref msg);
            }
        }
    }

    /// <inheritdoc />
    protected override void OnEditValueChanged()
    {
        // Showing the disabled placeholder text does not mark the control as changed.
        if (Permission != ControlPermissionType.Disabled)
        {
            IsChanged = true;
        }

        base.OnEditValueChanged();

        // The background is recoloured after every edit, so the mandatory highlight follows
        // whether the field is filled.
        ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore!);
    }

    /// <inheritdoc />
    public string PrintText => Text;

    /// <inheritdoc />
    public void LockItem(bool performLockAction = true)
    {
        // Only ReadOnly changes. Permission stays the same, so SaveIntoItem still writes the field
        // while the control is locked.
        Properties.ReadOnly = performLockAction;
        ItemLocked?.Invoke(this, performLockAction);
        ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore!);
    }

    /// <inheritdoc />
    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        // The hint runs after base handling, so the key has already been processed when it is
        // shown.
        new FieldHintHelper(OutlookItemContainer!, this).ShowHint(e);
    }

    /// <summary>
    /// Explicit interface members forward to the control's own Enabled, EditValueChanged and
    /// Visible members.
    /// </summary>
    bool IFieldControl.Enabled
    {
        get => Enabled;
        set => Enabled = value;
    }

    event EventHandler ISimpleFieldControl.EditValueChanged
    {
        add { EditValueChanged += value; }
        remove { EditValueChanged -= value; }
    }

    bool IOutlookControl.Visible => Visible;
}
