/*
 * Page shown when an update is required. Each time it becomes visible it focuses the update button
 * and fills the update panel's description labels with change highlights fetched over a fresh
 * web-service connection. The last label it uses holds a link to the complete changelog. If
 * nothing can be fetched, or no change has a localized description, only the first label is shown,
 * with a default text.
 */
using DevExpress.Utils;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.WebService;
using jalsaRen.Core.Xml.ChangeLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Version = jalsaRen.Core.Xml.ChangeLog.Version;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    public partial class UpdateRequiredNotificationPage : WelcomeScreenPageBase
    {
        #region Constructors

        public UpdateRequiredNotificationPage()
        {
            InitializeComponent();
        }

        #endregion

        #region Overrides

        public override bool ApplyHeaderTextToWindowTitle
        {
            get
            {
                return true;
            }
        }

        public override string HeaderTranslationKey
        {
            get
            {
                return "UpdateRequiredNotificationHeader";
            }
        }

        public override string HeaderDescriptionTranslationKey
        {
            get
            {
                return "UpdateRequiredNotificationHeaderDescription";
            }
        }

        public override bool IsFooterVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Runs only when the page is shown, so the changelog is fetched again on every visit.
        /// </summary>
        public override void OnPageVisibleChanged(bool visible, bool nextButtonClicked)
        {
            if (!visible) return;

            ActiveControl = btnUpdate;
            FillChangeLogInfo();
        }

        public override bool ValidatePage()
        {
            return true;
        }

        #endregion

        #region Private Methods

        private void FillChangeLogInfo()
        {
            var changeLogVersions = GetChangeLog();

            // Covers a failed fetch, an empty list, and a list whose changes all lack a localized
            // description.
            if (changeLogVersions.IsEmpty() || !changeLogVersions.Any(t => t.Changes.Any(d => d.GetLocalizedDescription() != null)))
            {
                lblUpdateDescription1.Text = this.GetResourceString("WhatIsNewDefaultDescription");
                lblUpdateDescription1.Visible = true;
                return;
            }

            // Five slots: up to four highlights, then the changelog link in the next free slot.
            var targetLabels = new Control[]
            { 
                lblUpdateDescription1,
                lblUpdateDescription2,
                lblUpdateDescription3,
                lblUpdateDescription4,
                lblUpdateDescription5
            };

            var counter = 0;
            foreach (var highlight in GetChangesHighlights(changeLogVersions))
            {
                // Stops one short of the array, so a slot is always left for the link. For
                // example, seven highlights fill labels 1 to 4 and the link goes to label 5, while
                // two highlights fill labels 1 and 2 and the link goes to label 3.
                if (counter >= targetLabels.Length - 1)
                {
                    break;
                }

                targetLabels[counter].Text = highlight;
                targetLabels[counter].Visible = true;
                counter++;
            }

            // The current culture is passed as a query parameter so the changelog opens in the UI
            // language.
            targetLabels[counter].Text = $"<href=https://kb.vendor.example/documentation/1-introduction/changelog?set_language={ApplicationSettings.Culture}>{this.GetResourceString("ReadCompleteChangeLog")}";
            targetLabels[counter].Visible = true;
        }

        /// <summary>
        /// Yields lazily, in version order, the highlight of each change that has a localized
        /// description. Changes without one are skipped, so the caller stops pulling once its
        /// labels are full.
        /// </summary>
        private IEnumerable<string> GetChangesHighlights(Version[] changeLogVersions)
        {
            foreach (var vesion in changeLogVersions)
            {
                foreach (var changeDescription in vesion.Changes.Select(x => x.GetLocalizedDescription()))
                {
                    if (changeDescription == null)
                    {
                        continue;
                    }

                    yield return changeDescription.Highlight;
                }
            }
        }

        /// <summary>
        /// Returns null when login fails or any exception is thrown. In both cases a log entry is
        /// written, and the page falls back to the default description.
        /// </summary>
        private Version[] GetChangeLog()
        {
            try
            {
                return AuthorizeDialogHelper.DoWithNewWebServiceConnection(connection =>
                {
                    var result = connection.LogIn();
                    if (result == null || result.ReturnCode != enReturnCode.rcSuccess)
                    {
                        Logger.LogWarning("Could not obtain change log, login was unsuccessful.");
                        return null;
                    }

                    return connection.GetChangeLog();
                }, true, null);
            }
            catch (Exception ex)
            {
                Logger.LogError("Unable to obtain change log", ex);
                return null;
            }
        }

        private void OnLabelHyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Only left-button clicks open the link.
            if (e.MouseArgs.Button != MouseButtons.Left) return;

            // The using block disposes the process handle that Process.Start returns for the
            // opened link.
            using (Process.Start(e.Link)) { }
        }

        #endregion
    }
}
