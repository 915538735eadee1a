/*
 * Shows the changes between the version last recorded as announced and the running version, read
 * from an embedded change-log XML. When the page becomes visible, it records the current version
 * in the application settings. It then builds one titled layout group per returned version, with a
 * descriptor item per change, and grows the parent form to fit up to 75% of the screen's working
 * area. The page hides the footer, uses a resizable border and puts its header in the window
 * title. It reports the parent form's current size as its minimum size.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Enums;
using jalsaRen.Core.GUI.WelcomeScreen.Controls;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Xml.ChangeLog;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    public partial class WhatIsNewNotificationPage : WelcomeScreenPageBase
    {
        #region Fields

        private const int CONTENT_TOP_PADDING = 20;

        #endregion

        #region Constructors

        public WhatIsNewNotificationPage()
        {
            InitializeComponent();

            if (this.DesignMode)
            {
                return;
            }

            // Replaces the default skin with the white Office 2016 scheme for the change list;
            // this is skipped in the designer.
            this.layoutControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.layoutControl.LookAndFeel.SkinName = Office2016.GetOfficeSkinName(Office2016Schemes.White);
        }

        #endregion

        #region Properties

        public override bool ApplyHeaderTextToWindowTitle => true;

        public override string HeaderTranslationKey
        {
            get
            {
                return "WhatIsNewNotificationHeader";
            }
        }

        public override string HeaderDescriptionTranslationKey
        {
            get
            {
                return "WhatIsNewNotificationHeaderDescription";
            }
        }

        public override bool IsFooterVisible => false;

        public override FormBorderStyle ParentFormBorder => FormBorderStyle.Sizable;

        /// <summary>
        /// Reads ParentForm at call time, so it only has a value once the page is hosted in a form.
        /// </summary>
        public override Size ParentFormMinimumSize => this.ParentForm.Size;

        #endregion

        #region Methods

        public override void OnPageVisibleChanged(bool visible, bool nextButtonClicked)
        {
            if (!visible)
            {
                return;
            }

            this.ActiveControl = this.btnClose;

            // The setting is overwritten before the list is built, so the same changes are not
            // announced again on later visits, even if filling the list throws.
            string previousVersion = ApplicationSettings.WhatIsNewNotificationDisplayedForVersion;
            string currentVersion = ApplicationSettings.Version;
            ApplicationSettings.WhatIsNewNotificationDisplayedForVersion = ApplicationSettings.Version;

            this.FillChangeLog(previousVersion, currentVersion);

            //Expand current form to fit all the changes text
            this.layoutControl.Refresh();
            // Grows the parent by the overflow, capped at 75% of the work area. For example, root
            // 600, control 284 and form 500 give 816; with a 1040-pixel work area the cap is 780,
            // so the form becomes 780. A form already taller than the cap is reduced to it.
            if (this.layoutControl.Root.Height > this.layoutControl.Height)
            {
                int heightIncrease = this.layoutControl.Root.Height - this.layoutControl.Height;
                int maxHeight = Screen.FromControl(this).WorkingArea.Height * 75 / 100; //not taller than 75% of work area height
                this.ParentForm.Height = Math.Min(this.ParentForm.Height + heightIncrease, maxHeight);
            }
        }

        public override bool ValidatePage()
        {
            return true;
        }

        protected override void OnResize(System.EventArgs e)
        {
            // The base constructor sets the size before this class creates layoutControl, so a
            // resize can arrive while it is still null.
            if (this.layoutControl == null)
            {
                base.OnResize(e);
                return;
            }

            // Suspends layout while the base resize runs, then refreshes once so the items re-flow
            // to the new size.
            layoutControl.BeginUpdate();
            try
            {
                base.OnResize(e);
            }
            finally
            {
                layoutControl.EndUpdate();
                this.layoutControl.Refresh();
            }
        }

        private void FillChangeLog(string previousVersion, string currentVersion = null)
        {
            layoutControl.BeginUpdate();
            try
            {
                Xml.ChangeLog.Version[] changeLog;
                // The change log is an embedded resource of the assembly that defines ChangeLog;
                // the stream is closed once parsing returns.
                using (Stream xml = typeof(Xml.ChangeLog.ChangeLog).Assembly.GetManifestResourceStream("jalsaRen.Core.Xml.ChangeLog.ChangeLog.xml"))
                {
                    changeLog = ChangeLogHelper.GetChangeLog(xml, previousVersion, currentVersion);
                }

                foreach (Xml.ChangeLog.Version version in changeLog)
                {
                    // Adds a spacer of at most 20 pixels before every version after the first;
                    // First is compared by reference.
                    if (version != changeLog.First())
                    {
                        //Spece between version groups
                        this.layoutControl.AddItem(new EmptySpaceItem() { SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom, MaxSize = new Size(0, CONTENT_TOP_PADDING) });
                    }

                    //Version group
                    LayoutControlGroup versionGroup = this.CreateVersionGroup(version);
                    // A single version is shown without a group border.
                    if (changeLog.Length <= 1)
                    {
                        versionGroup.GroupBordersVisible = false;
                    }

                    this.layoutControl.AddItem(versionGroup);

                    //Version changes
                    string controlNameBase = $"{nameof(ChangeLogChangeDescriptor)}";
                    // Numbering continues after the descriptors already in the layout, so control
                    // names stay distinct across calls.
                    int controlNameSuffix = this.GetControlsCount(controlNameBase);
                    foreach (Change change in version.Changes)
                    {
                        versionGroup.AddItem(this.CreateChangeDescriptionControlItem(change, $"{controlNameBase}{controlNameSuffix++}"));
                    }

                }
            }
            finally
            {
                layoutControl.EndUpdate();
            }
        }

        /// <summary>
        /// Creates a group for group of changes made in one version
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        private LayoutControlGroup CreateVersionGroup(Xml.ChangeLog.Version version)
        {
            // The title is Major.Minor.Build plus the localized title when there is one, for
            // example 3.2.1, a space, then the title; HTML in the caption is rendered.
            string groupTitle = $"{version.Major}.{version.Minor}.{version.Build}";
            string title = version.GetLocalizedTitle();

            if (!string.IsNullOrEmpty(title))
            {
                groupTitle += $" {title}";
            }

            LayoutControlGroup versionGroup = new LayoutControlGroup()
            {
                Text = groupTitle,
                GroupStyle = DevExpress.Utils.GroupStyle.Title,
                Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0),
                AllowHtmlStringInCaption = true
            };

            versionGroup.AppearanceGroup.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point);
            versionGroup.AppearanceGroup.ForeColor = CorporateIdentityColors.jalsaRenOrange;
            versionGroup.AppearanceGroup.Options.UseFont = true;
            versionGroup.AppearanceGroup.Options.UseForeColor = true;

            return versionGroup;
        }

        /// <summary>
        /// Creates a layout item holding the description of the change
        /// </summary>
        /// <param name="change"></param>
        /// <param name="controlName"></param>
        /// <returns></returns>
        private LayoutControlItem CreateChangeDescriptionControlItem(Change change, string controlName)
        {
            ChangeLogChangeDescriptor turnOverMarkController = new ChangeLogChangeDescriptor(change)
            {
                Name = controlName,
            };

            // Each change gets a DPI-scaled top gap and takes its visibility from the descriptor's
            // Visible at creation, so a descriptor that is not visible then never takes layout
            // space.
            LayoutControlItem txtItem = new LayoutControlItem()
            {
                Control = turnOverMarkController,
                Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, this.GetDpiScaledValue(CONTENT_TOP_PADDING), 0),
                TextVisible = false,
                Visibility = turnOverMarkController.Visible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never,
            };

            return txtItem;
        }

        /// <summary>
        /// Gets value scaled by current DPI scale factor
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private int GetDpiScaledValue(int value)
        {
            // Multiplies by the DevExpress DPI scale factor and rounds to the nearest integer; for
            // example, 20 at 150% gives 30.
            return Convert.ToInt32(value * DevExpress.Skins.DpiProvider.Default.DpiScaleFactor);
        }

        private int GetControlsCount(string controlNameBase)
        {
            // Takes the last layout item whose control name starts with the base, strips the base
            // from the name and returns that number plus one; for example,
            // ChangeLogChangeDescriptor4 gives 5, and no match gives 0.
            string controlNameSuffixStr = this.layoutControl.Items
                .OfType<LayoutControlItem>()
                .LastOrDefault(x => x.Control?.Name.StartsWith(controlNameBase) ?? false)
                ?.Control.Name.Replace(controlNameBase, "");

            if (string.IsNullOrEmpty(controlNameSuffixStr))
            {
                return 0;
            }

            return int.Parse(controlNameSuffixStr) + 1;
        }

        #endregion
    }
}
