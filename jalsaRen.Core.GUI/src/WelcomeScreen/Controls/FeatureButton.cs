/*
 * Renders one fixed-size 188 by 152 welcome-screen tile that the user toggles on and off, with an
 * optional info overlay describing the feature. Setting Type loads the tile's image and localized
 * title and info texts. A left click flips Checked, which raises a cancellable CheckStatusChanging
 * and then runs a timer-driven colour animation; a right click or the info icon fades the info
 * overlay in or out. Hover count, check state and the fading flag are shared fields that Refresh
 * reads to pick colours and image variants, and clicks are ignored while the tracked animation
 * timer runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Resources;
using Math = System.Math;
using Color = System.Drawing.Color;

namespace jalsaRen.Core.GUI.WelcomeScreen.Controls;

public class FeatureButton : DevExpress.XtraEditors.XtraUserControl
{
    /// <summary>
    /// Resting tile background; the check animation blends between this and the corporate orange.
    /// </summary>
    private static readonly Color _defaultBackColor = Color.FromArgb(240, 240, 240);
    private static readonly Color _textForeColor = Color.FromArgb(111, 111, 111);
    private static readonly Color _textForeColorChecked = Color.White;

    private const string welcomeScreenPartOfResourceKey = "WelcomeScreen";
    private const string checkedPartOfResourceKey = "Checked";
    private const string highlightedPartOfResourceKey = "Highlighted";
    private const string titlePartOfResourceKey = "FeatureTitle";
    private const string infoPartOfResourceKey = "FeatureInfo";
    private const string infoImagePartOfResourceKey = "WelcomeScreenInfoButton";

    /// <summary>
    /// Snapshot of the tile face without the info overlay, created on the first fade and reused
    /// afterwards; each fade frame paints onto a clone of it.
    /// </summary>
    private Bitmap tmpBitmap = null;
    private FeatureTypes type;
    /// <summary>
    /// Timer of the running animation, or null when idle; OnClick and OnInfoClick ignore input
    /// while it is set.
    /// </summary>
    private System.Windows.Forms.Timer animationTimer;
    private bool isChecked;
    private bool isReadOnly;
    /// <summary>
    /// Set in OnLoad; before that a Checked change jumps straight to its end state and fades are
    /// skipped.
    /// </summary>
    private bool isLoaded = false;
    /// <summary>
    /// True while an info fade runs, so Refresh leaves lblInfo's colour to the fade.
    /// </summary>
    private bool isFading = false;
    /// <summary>
    /// Enters minus leaves over the tile and all its child controls, since moving onto a child
    /// raises enter on that child; any value above zero draws the tile highlighted.
    /// </summary>
    private int mouseEnterCounter = 0;

    private System.ComponentModel.IContainer components = null;
    private FeatureCheckBox checkBox;
    private DevExpress.XtraEditors.LabelControl lblTitle;
    private System.Windows.Forms.PictureBox picButtonImage;
    private System.Windows.Forms.PictureBox picInfo;
    private System.Windows.Forms.PictureBox pnlInfo;
    private DevExpress.XtraEditors.LabelControl lblInfo;


    public FeatureButton()
    {
        InitializeComponent();
        // The designer places the info panel and label beside the tile at x 184; moving them to 0
        // makes them cover the tile face when shown.
        pnlInfo.Left = 0;
        lblInfo.Left = 0;
        Initialize();
    }

    /// <summary>
    /// Passed to CheckStatusChanging with the current and requested values boxed as objects;
    /// setting Cancel leaves Checked and the display unchanged.
    /// </summary>
    public class CheckStateChangingArgs : System.EventArgs
    {
        public CheckStateChangingArgs(bool oldValue, bool newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
        public object OldValue { get; private set; }

        public object NewValue { get; private set; }

        public bool Cancel { get; set; }
    }
    public event EventHandler<CheckStateChangingArgs> CheckStatusChanging;

    [Category("jalsaRen"), Description("Checked status."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(false)]
    public bool Checked
    {
        get
        {
            return isChecked;
        }
        set
        {
            // The event fires on every assignment, even when the value does not change, and an
            // unchanged value still replays the animation.
            CheckStateChangingArgs args = new(Checked, value);
            CheckStatusChanging?.Invoke(this, args);
            if (args.Cancel) return;

            isChecked = value;
            Animate(value);
        }
    }

    [Category("jalsaRen"), Description("Read only status."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(false)]
    public bool ReadOnly
    {
        get
        {
            return isReadOnly;
        }
        set
        {
            isReadOnly = value;
            // A read-only tile hides its checkbox and OnClick then ignores left clicks; right
            // clicks still toggle the info overlay.
            checkBox.Visible = !isReadOnly;
        }
    }

    [Category("jalsaRen"), Description("Feature button type."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public FeatureTypes Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
            // Resource keys are built from the enum member name: for a member named X the image is
            // WelcomeScreenX or WelcomeScreenXChecked, and the texts come from XFeatureTitle and
            // XFeatureInfo. An undefined value gives a null name, which concatenation treats as
            // empty.
            var resourceNameBase = GetResourceNameBase();

            // The designer shows the raw member name instead of loading resources.
            if (DesignMode)
            {
                lblTitle.Text = resourceNameBase;
                return;
            }

            // Concatenating null adds nothing, so an unchecked tile uses the plain image key.
            var checkedKeyPart = isChecked ? checkedPartOfResourceKey : null;
            string resourceName = welcomeScreenPartOfResourceKey + GetResourceNameBase() + checkedKeyPart;
            picButtonImage.Image = global::jalsaRen.Resources.ResourceManager.Instance.GetBitmapForCurrentDpi(resourceName);
            lblTitle.Text = GetSharedResourceString(resourceNameBase + titlePartOfResourceKey);
            lblInfo.Text = GetSharedResourceString(resourceNameBase + infoPartOfResourceKey);
        }
    }

    /// <summary>
    /// Hidden from serialization so colours set in code and by the animation are not written into
    /// designer files.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color BackColor
    {
        get
        {
            return base.BackColor;
        }
        set
        {
            base.BackColor = value;
        }
    }

    protected override void OnLoad(System.EventArgs e)
    {
        base.OnLoad(e);
        // The checkbox is aligned once the control has its final width; after this, Checked
        // changes animate instead of jumping.
        UpdateCheckBoxPosition();
        isLoaded = true;
    }

    private void Initialize()
    {
        Appearance.BackColor = _defaultBackColor;
        Appearance.Options.UseBackColor = true;

        if (DesignMode) return;
        
        // Only the plain info icon is loaded here; Refresh later swaps in its Checked or
        // Highlighted variant.
        picInfo.Image = global::jalsaRen.Resources.ResourceManager.Instance.GetBitmapForCurrentDpi("WelcomeScreenInfoButton");
    }

    /// <summary>
    /// Update checkbox position to line up with the info button
    /// </summary>
    private void UpdateCheckBoxPosition()
    {
        Size checkBoxSize = Size.Empty;
        foreach (var ckb in Controls.OfType<FeatureCheckBox>())
        {
            // The minimum size is measured on the first pass only.
            if (checkBoxSize == Size.Empty)
            {
                checkBoxSize = checkBox.GetControlMinSize();
            }

            // Right margin of the info icon: with the designer layout 188 - 161 - 18 = 9, so a
            // 55-pixel-wide checkbox lands at 188 - 55 - 9 = 124.
            int paddingRight = Width - picInfo.Left - picInfo.Width;
            checkBox.Left = Width - checkBoxSize.Width - paddingRight;
            // Pinning minimum and maximum to the measured size keeps the checkbox from growing or
            // shrinking afterwards.
            checkBox.MinimumSize = checkBox.MaximumSize = checkBoxSize;
        }
    }

    /// <summary>
    /// Brings checkbox, colours and images in line with the current check and hover state; checked
    /// takes precedence over highlighted.
    /// </summary>
    private void Refresh()
    {
        bool isHighlighted = mouseEnterCounter > 0;

        checkBox.Checked = Checked;
        checkBox.Highlighted = isHighlighted;
        // Title is white on the orange checked background, orange while hovered, otherwise the
        // control's ForeColor.
        lblTitle.ForeColor = isChecked ? _textForeColorChecked : isHighlighted ? CorporateIdentityColors.jalsaRenOrange : ForeColor;

        if (!isFading) lblInfo.ForeColor = lblTitle.ForeColor;

        string resourceName = welcomeScreenPartOfResourceKey + GetResourceNameBase();
        // Suffix Checked, Highlighted or none, appended to both the info icon key and the feature
        // image key.
        string checkedOrHighlighted = isChecked ? checkedPartOfResourceKey : isHighlighted ? highlightedPartOfResourceKey : string.Empty;
        picInfo.Image = global::jalsaRen.Resources.ResourceManager.Instance.GetBitmapForCurrentDpi(infoImagePartOfResourceKey + checkedOrHighlighted);
        picButtonImage.Image = global::jalsaRen.Resources.ResourceManager.Instance.GetBitmapForCurrentDpi(resourceName + checkedOrHighlighted);
    }

    private string GetResourceNameBase()
    {
        return Enum.GetName(typeof(FeatureTypes), Type);
    }

    /// <summary>
    /// Plays a check-state change: fades the background between resting grey and orange over 10
    /// frames at 20 ms, steps the checkbox through its frames and refreshes the rest midway.
    /// </summary>
    private void Animate(bool checkedState)
    {
        if (DesignMode) return;
        
        int animationFrames = 10;
        Color startColor = checkedState ? _defaultBackColor : CorporateIdentityColors.jalsaRenOrange;
        Color finalColor = checkedState ? CorporateIdentityColors.jalsaRenOrange : _defaultBackColor;

        // Before load, for instance when Checked is set during form setup, the end state is shown
        // at once: checkbox frame 5 if checked, 0 if not.
        if (!isLoaded)
        {
            BackColor = finalColor;
            checkBox.SetAnimationFrame(Checked ? (byte)(animationFrames / 2) : (byte)0);
            Refresh();
            return;
        }

        // Per-frame step per channel uses integer division before becoming decimal, so it
        // truncates toward zero: a difference of -15 gives -1, leaving the colour 5 short after 10
        // frames, which the final tick closes by assigning finalColor.
        decimal rMultiplicator = (finalColor.R - startColor.R) / animationFrames;
        decimal gMultiplicator = (finalColor.G - startColor.G) / animationFrames;
        decimal bMultiplicator = (finalColor.B - startColor.B) / animationFrames;
    
        BackColor = startColor;
        // While set, hover changes skip Refresh; the final tick refreshes with whatever hover
        // state was reached by then.
        checkBox.isAnimating = true;
        var timer = new System.Windows.Forms.Timer { Interval = 20 };
        // The lambda keeps its own timer reference, so a later animation replacing this field is
        // not stopped or cleared by this one.
        animationTimer = timer;
        var animationFrame = 0;

        animationTimer.Tick += (sender, e) =>
        {
            // Frames 1 to 10 draw; the eleventh tick finishes, roughly 220 ms after the start.
            if (++animationFrame > animationFrames)
            {
                BackColor = finalColor;
                checkBox.isAnimating = false;
                Refresh();
                timer.Stop();
                timer.Dispose();
                // Clears the field only if no newer animation has taken it over.
                if (animationTimer == timer) animationTimer = null;
                return;
            }

            // Checkbox frame 0 to 5: checking uses frame/2 (1 gives 0, 10 gives 5), unchecking
            // uses (11 - frame)/2 (1 gives 5, 10 gives 0).
            checkBox.SetAnimationFrame(Convert.ToByte((checkedState ? animationFrame : 11 - animationFrame) / 2));

            // Title colour and images switch halfway, at frame 6 when checking and frame 7 when
            // unchecking.
            bool refreshState = checkedState ? animationFrame == animationFrames / 2 + 1 : animationFrame == animationFrames / 2 + 2;
            if (refreshState) Refresh();

            // Each step adds to the current colour, so the rounding of one frame carries into the
            // next.
            decimal r = BackColor.R + rMultiplicator;
            decimal g = BackColor.G + gMultiplicator;
            decimal b = BackColor.B + bMultiplicator;

            // pnlInfo takes the same colour so the info overlay matches the tile while shown.
            pnlInfo.BackColor = BackColor = Color.FromArgb(Convert.ToByte(Math.Round(r, 0)), Convert.ToByte(Math.Round(g, 0)), Convert.ToByte(Math.Round(b, 0)));
        };

        animationTimer.Start();
    }

    /// <summary>
    /// As far as Label fade in or fade out for field info we use the background panel where we draw a fading image with info label or without.
    /// Fade in animation is 2 steps: first we draw normal panel with info label and then add fading panel to it...
    /// Fade out is more easy - we just fade out already drawn panel...
    /// </summary>
    /// <param name="animationEffect">Fade In or Fade Out</param>
    private void Animate(AnimationEffect animationEffect)
    {
        if (DesignMode || !isLoaded) return;

        int animationFrames = 10;

        // Snapshot of the tile face without the overlay, to fade over.
        PrepareTemporaryImage();

        // FadeOut reveals the info text, so its label goes from background to title colour; FadeIn
        // hides it, going the other way.
        Color labelForeInitialColor = animationEffect == AnimationEffect.FadeOut ? BackColor : lblTitle.ForeColor;
        Color labelForeFinalColor = animationEffect == AnimationEffect.FadeOut ? lblTitle.ForeColor : BackColor;

        // Integer division as in the check animation; the final tick sets the label to the title
        // colour either way, closing any remainder.
        decimal rLabelMultiplicator = (labelForeFinalColor.R - labelForeInitialColor.R) / animationFrames;
        decimal gLabelMultiplicator = (labelForeFinalColor.G - labelForeInitialColor.G) / animationFrames;
        decimal bLabelMultiplicator = (labelForeFinalColor.B - labelForeInitialColor.B) / animationFrames;

        lblInfo.ForeColor = labelForeInitialColor;

        var timer = new System.Windows.Forms.Timer { Interval = 20 };
        animationTimer = timer;
        var animationFrame = 0;

        animationTimer.Tick += (sender, e) =>
        {
            // Frames 0 to 20 draw, then this tick finishes; FadeOut leaves the overlay shown,
            // FadeIn leaves it hidden.
            if (animationFrame > animationFrames * 2)
            {
                lblInfo.ForeColor = lblTitle.ForeColor;
                pnlInfo.Image = pnlInfo.BackgroundImage = null;
                pnlInfo.Visible = lblInfo.Visible = animationEffect == AnimationEffect.FadeOut;
                isFading = false;
                timer.Stop();
                timer.Dispose();
                if (animationTimer == timer) animationTimer = null;
                return;
            }

            // Label phase is frames 11 to 20 when revealing and frames 0 to 9 when hiding; the
            // remaining frames paint the covering image.
            if ((animationEffect == AnimationEffect.FadeOut && animationFrame > animationFrames)
                || (animationEffect == AnimationEffect.FadeIn && animationFrame < animationFrames))
            {
                // First label frame of a reveal: the label appears in the background colour, in
                // front of the image panel but behind the info icon so the icon stays visible.
                if (animationEffect == AnimationEffect.FadeOut && !lblInfo.Visible)
                {
                    lblInfo.ForeColor = labelForeInitialColor;
                    lblInfo.Visible = true;
                    lblInfo.BringToFront();
                    picInfo.BringToFront();
                }
                else lblInfo.ForeColor = Color.FromArgb(Convert.ToByte(Math.Round(lblInfo.ForeColor.R + rLabelMultiplicator, 0)),
                                                        Convert.ToByte(Math.Round(lblInfo.ForeColor.G + gLabelMultiplicator, 0)),
                                                        Convert.ToByte(Math.Round(lblInfo.ForeColor.B + bLabelMultiplicator, 0)));
            }
            else
            {
                // Each frame paints on a fresh copy of the snapshot so the alpha does not
                // accumulate.
                var tmp = (Bitmap)tmpBitmap.Clone();
                Brush brush;

                switch (animationEffect)
                {
                    case AnimationEffect.FadeIn:
                        if (lblInfo.Visible) lblInfo.Visible = false;
                        // 255 / 10 is 25 in integer arithmetic, so alpha runs from 250 at frame 10
                        // down to 0 at frame 20, uncovering the tile face.
                        brush = new SolidBrush(Color.FromArgb(255 / animationFrames * (animationFrames * 2 - animationFrame), BackColor));
                        break;
                    case AnimationEffect.FadeOut:
                        // Alpha is 25 times the frame, from 0 at frame 0 to 250 at frame 10,
                        // covering the face almost opaquely before the label appears.
                        brush = new SolidBrush(Color.FromArgb(255 / animationFrames * animationFrame, BackColor));
                        break;
                    default:
                        throw new InvalidOperationException(Enum.GetName(typeof(FeatureButton.AnimationEffect), animationEffect) + " is unsupported animation type");
                }

                using (Graphics graphics = Graphics.FromImage(tmp))
                {
                    graphics.FillRectangle(brush, pnlInfo.ClientRectangle);
                    pnlInfo.Image = tmp;
                }

                if (!pnlInfo.Visible) pnlInfo.Visible = true;
            }
            animationFrame++;
        };

        isFading = true;
        animationTimer.Start();
    }

    /// <summary>
    /// Draws the control into tmpBitmap with the info overlay hidden, then restores the overlay's
    /// visibility; the bitmap is sized once from the control's size.
    /// </summary>
    private void PrepareTemporaryImage()
    {
        tmpBitmap = tmpBitmap is null ? new Bitmap(Width, Height) : tmpBitmap;

        bool visible = lblInfo.Visible || pnlInfo.Visible;
        if (visible) lblInfo.Visible = pnlInfo.Visible = false;

        DrawToBitmap(tmpBitmap, pnlInfo.ClientRectangle);

        lblInfo.Visible = pnlInfo.Visible = visible;
    }

    private string GetSharedResourceString(string translateKey)
    {
        return StaticCachedResourceStringManager.GetSharedResourceString(translateKey);
    }

    /// <summary>
    /// Reloads the texts for the new language and re-aligns the checkbox, measured again after its
    /// own language change.
    /// </summary>
    internal void OnLanguageChanged()
    {
        string resourceNameBase = GetResourceNameBase();
        lblTitle.Text = GetSharedResourceString(resourceNameBase + titlePartOfResourceKey);
        lblInfo.Text = GetSharedResourceString(resourceNameBase + infoPartOfResourceKey);
        checkBox.OnLanguageChanged();
        UpdateCheckBoxPosition();
    }

    #region Events

    private void OnMouseEnter(object sender, System.EventArgs e)
    {
        //Do not check lblInfo.Visible!
        //Because of animation and refresh, reliability of such check is not sufficient.
        //All one needs to check (while info is displayed) is that mouse enters the button for the second time
        //while the info panel is still displayed
        if (sender == lblInfo && mouseEnterCounter == 1) return;
        // Counted before the animation check so the hover state is right for the refresh at the
        // end of an animation.
        mouseEnterCounter++;
        if (checkBox.isAnimating) return;
        
        Refresh();
    }

    private void OnMouseLeave(object sender, System.EventArgs e)
    {
        mouseEnterCounter--;
        if (checkBox.isAnimating) return;
        
        Refresh();
    }

    /// <summary>
    /// Shared click handler of the tile and its children, except the info icon.
    /// </summary>
    private void OnClick(object sender, System.EventArgs e)
    {
        if (animationTimer != null) return;

        // Click arguments without mouse data count as a left click; middle and other buttons do
        // nothing.
        if (((e as MouseEventArgs)?.Button ?? MouseButtons.Left) == MouseButtons.Left)
        {
            if (ReadOnly) return;
            Checked = !Checked;
        }
        else if ((e as MouseEventArgs)?.Button == MouseButtons.Right)
        {
            OnInfoClick(sender, e);
        }
    }

    private void OnInfoClick(object sender, System.EventArgs e)
    {
        if (animationTimer != null) return;
        
        // A visible panel means the overlay is shown, so FadeIn hides it; otherwise FadeOut
        // reveals it.
        Animate(pnlInfo.Visible ? AnimationEffect.FadeIn : AnimationEffect.FadeOut);
    }

    #endregion Events

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
        this.lblTitle = new DevExpress.XtraEditors.LabelControl();
        this.picButtonImage = new System.Windows.Forms.PictureBox();
        this.picInfo = new System.Windows.Forms.PictureBox();
        this.pnlInfo = new System.Windows.Forms.PictureBox();
        this.lblInfo = new DevExpress.XtraEditors.LabelControl();
        this.checkBox = new FeatureCheckBox();
        ((System.ComponentModel.ISupportInitialize)this.picButtonImage).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.picInfo).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.pnlInfo).BeginInit();
        this.SuspendLayout();
        // 
        // lblTitle
        // 
        this.lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblTitle.Appearance.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
        this.lblTitle.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
        this.lblTitle.Appearance.Options.UseFont = true;
        this.lblTitle.Appearance.Options.UseForeColor = true;
        this.lblTitle.Appearance.Options.UseTextOptions = true;
        this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lblTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lblTitle.Location = new Point(0, 97);
        this.lblTitle.Name = "lblTitle";
        this.lblTitle.Size = new Size(188, 22);
        this.lblTitle.TabIndex = 3;
        this.lblTitle.Text = "Title";
        this.lblTitle.UseMnemonic = false;
        this.lblTitle.Click += new EventHandler(this.OnClick);
        this.lblTitle.MouseEnter += new EventHandler(this.OnMouseEnter);
        this.lblTitle.MouseLeave += new EventHandler(this.OnMouseLeave);
        // 
        // picButtonImage
        // 
        this.picButtonImage.BackColor = Color.Transparent;
        this.picButtonImage.Location = new Point(51, 8);
        this.picButtonImage.Name = "picButtonImage";
        this.picButtonImage.Size = new Size(86, 86);
        this.picButtonImage.SizeMode = PictureBoxSizeMode.CenterImage;
        this.picButtonImage.TabIndex = 4;
        this.picButtonImage.TabStop = false;
        this.picButtonImage.Click += new EventHandler(this.OnClick);
        this.picButtonImage.MouseEnter += new EventHandler(this.OnMouseEnter);
        this.picButtonImage.MouseLeave += new EventHandler(this.OnMouseLeave);
        // 
        // picInfo
        // 
        this.picInfo.BackColor = Color.Transparent;
        this.picInfo.Location = new Point(161, 9);
        this.picInfo.Name = "picInfo";
        this.picInfo.Size = new Size(18, 18);
        this.picInfo.TabIndex = 5;
        this.picInfo.TabStop = false;
        this.picInfo.Click += new EventHandler(this.OnInfoClick);
        this.picInfo.MouseEnter += new EventHandler(this.OnMouseEnter);
        this.picInfo.MouseLeave += new EventHandler(this.OnMouseLeave);
        // 
        // pnlInfo
        // 
        this.pnlInfo.Location = new Point(184, 0);
        this.pnlInfo.Name = "pnlInfo";
        this.pnlInfo.Size = new Size(188, 122);
        this.pnlInfo.TabIndex = 6;
        this.pnlInfo.TabStop = false;
        this.pnlInfo.Visible = false;
        this.pnlInfo.Click += new EventHandler(this.OnClick);
        this.pnlInfo.MouseEnter += new EventHandler(this.OnMouseEnter);
        this.pnlInfo.MouseLeave += new EventHandler(this.OnMouseLeave);
        // 
        // lblInfo
        // 
        this.lblInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.lblInfo.Appearance.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
        this.lblInfo.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
        this.lblInfo.Appearance.Options.UseFont = true;
        this.lblInfo.Appearance.Options.UseForeColor = true;
        this.lblInfo.Appearance.Options.UseTextOptions = true;
        this.lblInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
        this.lblInfo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
        this.lblInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lblInfo.Location = new Point(184, 7);
        this.lblInfo.Name = "lblInfo";
        this.lblInfo.Padding = new Padding(10, 15, 10, 8);
        this.lblInfo.Size = new Size(185, 120);
        this.lblInfo.TabIndex = 7;
        this.lblInfo.Text = "Info";
        this.lblInfo.UseMnemonic = false;
        this.lblInfo.Visible = false;
        this.lblInfo.Click += new EventHandler(this.OnClick);
        this.lblInfo.MouseEnter += new EventHandler(this.OnMouseEnter);
        this.lblInfo.MouseLeave += new EventHandler(this.OnMouseLeave);
        // 
        // checkBox
        // 
        this.checkBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.checkBox.Appearance.BackColor = Color.Transparent;
        this.checkBox.Appearance.Options.UseBackColor = true;
        this.checkBox.Location = new Point(131, 128);
        this.checkBox.MaximumSize = new Size(55, 15);
        this.checkBox.MinimumSize = new Size(55, 15);
        this.checkBox.Name = "checkBox";
        this.checkBox.Size = new Size(55, 15);
        this.checkBox.TabIndex = 0;
        this.checkBox.Click += new EventHandler(this.OnClick);
        this.checkBox.MouseEnter += new EventHandler(this.OnMouseEnter);
        this.checkBox.MouseLeave += new EventHandler(this.OnMouseLeave);
        // 
        // FeatureButton
        // 
        this.Appearance.BackColor = Color.FromArgb(240, 240, 240);
        this.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
        this.Appearance.Options.UseBackColor = true;
        this.Appearance.Options.UseForeColor = true;
        this.BackgroundImageLayout = ImageLayout.None;
        this.Controls.Add(this.picInfo);
        this.Controls.Add(this.lblInfo);
        this.Controls.Add(this.pnlInfo);
        this.Controls.Add(this.picButtonImage);
        this.Controls.Add(this.lblTitle);
        this.Controls.Add(this.checkBox);
        this.DoubleBuffered = true;
        this.MaximumSize = new Size(188, 152);
        this.MinimumSize = new Size(188, 152);
        this.Name = "FeatureButton";
        this.Size = new Size(188, 152);
        this.Click += new EventHandler(this.OnClick);
        this.MouseEnter += new EventHandler(this.OnMouseEnter);
        this.MouseLeave += new EventHandler(this.OnMouseLeave);
        ((System.ComponentModel.ISupportInitialize)this.picButtonImage).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.picInfo).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.pnlInfo).EndInit();
        this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// FadeOut reveals the info overlay by fading the tile face out; FadeIn hides it by fading the
    /// face back in.
    /// </summary>
    private enum AnimationEffect { FadeIn, FadeOut }
}
