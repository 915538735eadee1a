/*
 * Ribbon page group whose caption comes from a helper callback named in a RibbonGroup definition
 * and stays cached until Invalidate. Its visibility, by contrast, is recomputed eagerly on each
 * Invalidate.
 */
#region using

using System;
using DevExpress.XtraBars.Ribbon;
using jalsaRen.Core.Office.Xml;

#endregion

namespace jalsaRen.Core.Office.Controls.RibbonItems
{
    class InvalidateableRibbonPageGroup : RibbonPageGroup, IInvalidateableItem
    {
        #region Private data
        private string text = null;
        #endregion

        #region Protected data
        protected Func<String> getText;
        protected Func<Boolean> getVisible;
        #endregion

        #region Constructors
        /// <summary>
        /// Hides the caption button, turns off text clipping and expands the group; this form has
        /// no callbacks, so Text behaves like the base group.
        /// </summary>
        public InvalidateableRibbonPageGroup()
        {
            ShowCaptionButton = false;
            AllowTextClipping = false;
            State = RibbonPageGroupState.Expanded;
        }

        internal InvalidateableRibbonPageGroup(RibbonGroup group, OutlookAddinRibbonHelper ribbonHelper)
            : this()
        {
            AssignGetTextHandler(group, ribbonHelper);
        }
        #endregion

        public override String Text
        {
            get
            {
                // With a callback, the first read stores the result and later reads return it
                // until Invalidate; the setter changes only base.Text.
                return getText == null ? base.Text : text ?? (text = getText());
            }

            set
            {
                base.Text = value;
            }
        }

        public void Invalidate()
        {
            text = null;

            // Unlike the caption, visibility is applied right away rather than on the next read.
            if (getVisible != null) base.Visible = getVisible();
        }

        protected void AssignGetTextHandler(RibbonGroup group, OutlookAddinRibbonHelper ribbonHelper)
        {
            if (!String.IsNullOrEmpty(group.GetLabel))
            {
                getText = () =>
                {
                    if (group.GetLabel.Equals("GetLabel"))
                    {
                        return ribbonHelper.GetLabel(group.Tag);
                    }
                    throw new NotImplementedException();
                };
            }

            if (!String.IsNullOrEmpty(group.GetVisible))
            {
                getVisible = () =>
                {
                    switch (group.GetVisible)
                    {
                        case "GetFolderViewVisible":
                            return ribbonHelper.GetFolderViewVisible(group.Tag);

                        case "GetGroupVisible":
                            // GetGroupVisible is answered only for the jalsaRen_Folder_Views tag;
                            // any other tag breaks out and returns the group's current Visible,
                            // leaving it unchanged.
                            if (group.Tag == "jalsaRen_Folder_Views")
                            {
                                return ribbonHelper.IsFolderViewsGroupVisible();
                            }
                            break;

                        default:
                            throw new NotImplementedException();
                    }

                    return base.Visible;
                };
            }
        }
    }
}
