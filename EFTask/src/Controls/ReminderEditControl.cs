/*
 * Pairs a reminder check box with a date-time picker and keeps the two in step. Checking the box
 * while the picker is empty fills in a date: the related due date, or today, at a workday start
 * time. Entering a date checks the box, and emptying the picker unchecks it. SetReminderDate sets
 * a date without checking the box by raising suppressCheckChanges around the assignment.
 * UpdateLayout places the picker right of a caption area whose width depends on the visual style,
 * and runs on load, on scaling and, in design mode, when style or text metrics change.
 */
namespace EFTask.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

    using jalsaRen.Core;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.FormsCommon.Helpers;
    using jalsaRen.Core.GUI;
    using jalsaRen.Core.GUI.Common.Lang;
    using jalsaRen.Core.GUI.Enums;
    using jalsaRen.Core.Interfaces;
    using EFTask.Dialogs;
    using EFTask.Layout;

    public class ReminderEditControl : jalsaRen.Core.GUI.Common.Editors.UserControl, ILabelContainingControl, IPrintableTextBox, DevExpress.Utils.Controls.IXtraResizableControl
    {
        /// <summary>
        /// These match the Field values given to the check box and the picker in
        /// InitializeComponent.
        /// </summary>
        internal static readonly string[] ReminderNestedFields = new string[] { "Reminder", "ReminderDate" };

        /// <summary>
        /// Gap in pixels after the check box in Modern layout; with the designer width of 68 the
        /// picker starts at 76.
        /// </summary>
        private const int MODERN_STYLE_DATE_LEFT_PADDING = 8;

        /// <summary>
        /// Caption width used only by the Classic layout in UpdateLayout, together with
        /// textToControlDistance.
        /// </summary>
        private int textWidth;
        private int textToControlDistance;
        /// <summary>
        /// True only while SetReminderDate assigns a date, so the picker's change handler leaves
        /// the check box alone.
        /// </summary>
        private bool suppressCheckChanges;

        #region Constructors

        public ReminderEditControl()
        {
            this.InitializeComponent();

            this.chbReminder.SetCultureText();
            // The picker's style comes from the application setting, while the ControlVisualStyle
            // property below reads the check box's style instead.
            this.dtpReminderDate.ControlVisualStyle = ApplicationSettings.ApplicationVisualStyle == ApplicationVisualStyle.Modern ? ControlVisualStyle.Modern : ControlVisualStyle.Classic;

            if (this.dtpReminderDate.ControlVisualStyle == ControlVisualStyle.Classic)
            {
                // In Classic style the picker accepts input only while the box is checked;
                // OnReminderCheckedChanged keeps this in step later.
                this.dtpReminderDate.ReadOnly = !this.chbReminder.Checked;
            }
        }
        #endregion Constructors

        #region Properties

        #region IXtraResizableControl Members

        /// <summary>
        /// Width comes from MinimumSize, which UpdateLayout sets to caption width plus the picker's
        /// minimum width; height comes from the picker.
        /// </summary>
        System.Drawing.Size DevExpress.Utils.Controls.IXtraResizableControl.MinSize => new Size(this.MinimumSize.Width, ((DevExpress.Utils.Controls.IXtraResizableControl)this.dtpReminderDate).MinSize.Height);

        System.Drawing.Size DevExpress.Utils.Controls.IXtraResizableControl.MaxSize => ((DevExpress.Utils.Controls.IXtraResizableControl)this.dtpReminderDate).MaxSize;

        #endregion

        [Category("jalsaRen")]
        [Description("Control visual style.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(ControlVisualStyle.Classic)]
        public ControlVisualStyle ControlVisualStyle
        {
            get
            {
                return this.chbReminder.ControlVisualStyle;
            }

            // Only the check box takes the new style; outside design mode the layout is refreshed
            // on OnLoad or ScaleControl instead.
            set
            {
                this.chbReminder.ControlVisualStyle = value;

                if (!this.DesignMode)
                {
                    return;
                }

                this.UpdateLayout();
            }
        }

        /// <summary>
        /// Related due date control.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Related due date control.")]
        [Browsable(true)]
        public jalsaRenDateEdit DueDateControl
        {
            // May be null or empty; when it holds a value, its date part seeds the initial
            // reminder date in GetReminderInitialDate.
            get;
            set;
        }

        #region ILabelContainingControl Members

        /// <summary>
        /// Reminder expiration date.
        /// </summary>
        public object EditValue
        {
            get
            {
                return this.dtpReminderDate.EditValue;
            }

            set
            {
                // Assigning raises the picker's EditValueChanged, which checks the box for a
                // filled value unless suppressed or loading.
                this.dtpReminderDate.EditValue = value;
            }
        }

        /// <summary>
        /// Property Checked for chbReminder
        /// To controls value of the CheckBox from outside.
        /// </summary>
        public bool Active
        {
            get
            {
                return this.chbReminder.Checked;
            }

            set
            {
                // Setting true raises CheckedChanged, which fills in a default date when the
                // picker is empty.
                this.chbReminder.Checked = value;
            }
        }
        #endregion ILabelContainingControl Members

        internal DateTime MaxValue => this.dtpReminderDate.MaxValue;

        #region IPrintableTextBox

        public int TextWidth
        {
            get
            {
                return this.textWidth;
            }

            // Affects only the Classic layout, and relayout happens here only in design mode.
            set
            {
                this.textWidth = value;

                if (this.chbReminder.ControlVisualStyle != ControlVisualStyle.Classic)
                {
                    return;
                }

                if (!this.DesignMode)
                {
                    return;
                }

                this.UpdateLayout();
            }
        }

        public int TextToControlDistance
        {
            get
            {
                return this.textToControlDistance;
            }

            set
            {
                this.textToControlDistance = value;

                if (this.chbReminder.ControlVisualStyle != ControlVisualStyle.Classic)
                {
                    return;
                }

                if (!this.DesignMode)
                {
                    return;
                }

                this.UpdateLayout();
            }
        }

        /// <summary>
        /// The check box auto-sizes to its caption, so this is the caption's current width.
        /// </summary>
        public int MinTextWidth => this.chbReminder.Width;

        /// <summary>
        /// Hidden from the designer because UpdateLayout recomputes it from the caption and picker.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Size MinimumSize
        {
            get { return base.MinimumSize; }
            set { base.MinimumSize = value; }
        }

        /// <summary>
        /// Gets a text which is shown on printed documents or null when the CheckBox is not checked.
        /// </summary>
        public string PrintText => this.chbReminder.Checked ? this.dtpReminderDate.PrintText : null;

        #endregion IPrintableTextBox

        #endregion Properties

        /// <summary>
        /// Sets a date without checking the box; an unfilled value still unchecks it, since that
        /// test runs before the flag is read.
        /// </summary>
        internal void SetReminderDate(DateTime reminderDate)
        {
            this.suppressCheckChanges = true;

            try
            {
                this.EditValue = reminderDate;
            }
            finally
            {
                // Reset in finally so a failing assignment doesn't leave later edits unable to
                // check the box.
                this.suppressCheckChanges = false;
            }
        }

        protected override DevExpress.Utils.Controls.IXtraResizableControl GetInnerIXtraResizableControl()
        {
            return null;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Layout runs after base loading so it uses the loaded sizes and style.
            this.UpdateLayout();
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // Recomputed after scaling because the caption and picker widths change with the scale
            // factor.
            this.UpdateLayout();
        }

        void ILabelContainingControl.SuspendLayout()
        {
            this.SuspendLayout();
        }

        void ILabelContainingControl.ResumeLayout()
        {
            this.ResumeLayout();
        }

        /// <summary>
        /// Classic example: TextWidth 60 and distance 10 give a caption of 70; with a picker
        /// minimum width of 100, MinimumSize width is 170, and at Width 312 the picker gets Left 70
        /// and width 242. Styles other than Classic and Modern leave everything unchanged.
        /// </summary>
        private void UpdateLayout()
        {
            int captionWidth;
            switch (this.chbReminder.ControlVisualStyle)
            {
                case ControlVisualStyle.Classic:
                    captionWidth = this.TextWidth +
                        this.TextToControlDistance;
                    break;
                case ControlVisualStyle.Modern:
                    captionWidth = this.chbReminder.Width + MODERN_STYLE_DATE_LEFT_PADDING;
                    break;
                default:
                    return;
            }

            this.MinimumSize = new Size(captionWidth +
                this.dtpReminderDate.MinimumSize.Width,
                this.dtpReminderDate.MinimumSize.Height);

            // Left must be set first because the width is computed from it.
            this.dtpReminderDate.Left = captionWidth;
            this.dtpReminderDate.Width = this.Width - this.dtpReminderDate.Left;
        }

        /// <summary>
        /// Gets start time of working day that user set as other time that only whole day.
        /// This value is used for value of reminder date/time when the reminder is activated or end of end date/time.
        /// </summary>
        /// <returns>Reminder solved time.</returns>
        private TimeSpan GetSolverWorkdayStartTime()
        {
            // Task Follow-Up dialog sets initial reminder time directly without assigning Control.ParentForm variable
            if (this.ParentForm is TaskFollowUpDialog taskFollowUpDialog)
            {
                // The follow-up dialog is tried first; a null start time falls back to 08:00.
                return taskFollowUpDialog.GetSolverWorkdayStartTime() ?? new TimeSpan(8, 0, 0);
            }

            // Otherwise the start time is found through the picker's item container; it also falls
            // back to 08:00.
            if (this.dtpReminderDate.OutlookItemContainer?.ParentItemDetailForm?.ItemDetailContainer is ItemDetailContainerBase container)
            {
                return container.GetSolverWorkdayStartTime() ?? new TimeSpan(8, 0, 0);
            }

            // Throws when neither source is reachable, so the initial date can't be computed
            // outside these hosts.
            throw new InvalidOperationException(this.ParentForm.GetType().Name + " is unsupported type of ParentForm");
        }

        private DateTime GetReminderInitialDate()
        {
            var workdayStartTime = this.GetSolverWorkdayStartTime();

            // Only the date part is kept: a due date at 17:30 with a start time of 09:00 yields
            // that day at 09:00.
            return this.DueDateControl?.EditValue != null
                ? ((DateTime)this.DueDateControl.EditValue).Date.Add(workdayStartTime)
                : DateTime.Now.Date.Add(workdayStartTime);
        }

        #region Event handlers

        private void OnReminderCheckedChanged(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }

            // Follows the application setting, as the constructor does, not this control's
            // ControlVisualStyle.
            if (ApplicationSettings.ApplicationVisualStyle == ApplicationVisualStyle.Classic)
            {
                this.dtpReminderDate.ReadOnly = !this.chbReminder.Checked;
            }

            // A date is filled only when the box is turned on and the picker is empty, so an
            // existing date is kept.
            if (!this.chbReminder.Checked || this.dtpReminderDate.EditValue != null)
            {
                return;
            }

            this.dtpReminderDate.EditValue = this.GetReminderInitialDate();
        }

        private void OnReminderDateEditValueChanged(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }

            // Emptying the picker turns the reminder off, even during SetReminderDate or loading.
            if (!this.dtpReminderDate.IsFilled)
            {
                this.chbReminder.Checked = false;
                return;
            }

            // While item controls load, stored values must not switch the reminder on.
            if (this.dtpReminderDate.OutlookItemContainer?.IsLoadingControls ?? false)
            {
                return;
            }

            if (this.suppressCheckChanges)
            {
                return;
            }

            this.chbReminder.Checked = true;
        }
        #endregion Event handlers

        #region Visual Components

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private ReminderCheckBox chbReminder;
        private jalsaRenDateTimePicker dtpReminderDate;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The box is docked left and the picker anchored on all sides; both change handlers are
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.chbReminder = new EFTask.Controls.ReminderCheckBox();
            this.dtpReminderDate = new jalsaRen.Core.GUI.jalsaRenDateTimePicker();
            ((System.ComponentModel.ISupportInitialize)(this.chbReminder.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chbReminder
            // 
            this.chbReminder.Dock = System.Windows.Forms.DockStyle.Left;
            this.chbReminder.Field = "Reminder";
            this.chbReminder.Location = new System.Drawing.Point(0, 0);
            this.chbReminder.Name = "chbReminder";
            // 
            // chbReminder.Properties
            // 
            this.chbReminder.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.chbReminder.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbReminder.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.chbReminder.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbReminder.Properties.AutoWidth = true;
            this.chbReminder.Properties.Caption = "Reminder";
            this.chbReminder.Size = new System.Drawing.Size(68, 20);
            this.chbReminder.TabIndex = 0;
            this.chbReminder.Translate = "Reminder";
            this.chbReminder.CheckedChanged += new System.EventHandler(this.OnReminderCheckedChanged);
            // 
            // dtpReminderDate
            // 
            this.dtpReminderDate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpReminderDate.DateTimeDataType = jalsaRen.Core.Enums.DateTimeDataType.DateTime;
            this.dtpReminderDate.EditValue = null;
            this.dtpReminderDate.Field = "ReminderDate";
            this.dtpReminderDate.Location = new System.Drawing.Point(73, 0);
            this.dtpReminderDate.Name = "dtpReminderDate";
            this.dtpReminderDate.ReadOnly = false;
            this.dtpReminderDate.Size = new System.Drawing.Size(239, 20);
            this.dtpReminderDate.TabIndex = 12;
            this.dtpReminderDate.EditValueChanged += new System.EventHandler(this.OnReminderDateEditValueChanged);
            // 
            // ReminderEditControl
            // 
            this.Controls.Add(this.dtpReminderDate);
            this.Controls.Add(this.chbReminder);
            this.Name = "ReminderEditControl";
            this.Size = new System.Drawing.Size(312, 20);
            ((System.ComponentModel.ISupportInitialize)(this.chbReminder.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Component Designer generated code
        #endregion Visual Components
    }
}
