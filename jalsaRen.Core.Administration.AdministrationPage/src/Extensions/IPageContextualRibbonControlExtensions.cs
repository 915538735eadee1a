/*
 * Translates a contextual ribbon in place. Category, page and group texts, and each bar item's
 * caption, are replaced by resource strings keyed by their current text. Each translated item also
 * gets a super tooltip built from its caption and description.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.InternalItems;
using DevExpress.XtraBars.Ribbon;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.AdministrationPage.Extensions
{
    public static class IPageContextualRibbonControlExtensions
    {
        /// <summary>
        /// Translates registered pages
        /// </summary>
        public static void Translate(this IPageContextualRibbonControl instance, object parent)
        {
            foreach (RibbonPageCategory category in instance.RibbonControl.PageCategories)
            {
                category.Text = parent.GetResourceString(category.Text);

                foreach (RibbonPage page in category.Pages)
                {
                    page.Text = parent.GetResourceString(page.Text);

                    foreach (RibbonPageGroup group in page.Groups)
                    {
                        group.Text = parent.GetResourceString(group.Text);
                    }
                }
            }

            foreach (BarItem barItem in instance.RibbonControl.Items)
            {
                // The ribbon's built-in expand/collapse item and its hidden pages menu item are
                // skipped and keep their own text.
                if (barItem != instance.RibbonControl.ExpandCollapseItem && 
                    !(barItem is AutoHiddenPagesMenuItem))
                {
                    // The description must be looked up first, with the untranslated caption plus
                    // "_TOOLTIP", because the next line overwrites the caption; caption "Save"
                    // reads key "Save_TOOLTIP", then "Save".
                    barItem.Description = parent.GetResourceString(barItem.Caption + "_TOOLTIP");
                    barItem.Caption = parent.GetResourceString(barItem.Caption);

                    var superTip = new SuperToolTip();
                    var setupArgs = new SuperToolTipSetupArgs();
                    setupArgs.Title.Text = barItem.Caption;
                    setupArgs.Contents.Text = barItem.Description;
                    superTip.Setup(setupArgs);

                    barItem.SuperTip = superTip;
                }
            }
        }
    }
}
