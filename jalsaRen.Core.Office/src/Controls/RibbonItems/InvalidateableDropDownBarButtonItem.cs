/*
 * A drop-down ribbon button whose menu is filled lazily. Just before the menu first opens, it asks
 * the ribbon helper for an XML string, deserializes it into DynamicMenuContent and turns each
 * button entry into an InvalidateableBarButtonItem link. The owner's enabled and visible callbacks
 * come from the base class, and its Invalidate cascades into the menu so each generated link drops
 * its cached state. The menu's content string is kept after the first build and is never fetched
 * again, so only the per-item caches refresh.
 */
#region using

using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using DevExpress.Utils;
using DevExpress.XtraBars;
using jalsaRen.Core.GUI.Bars;
using BarManager = DevExpress.XtraBars.BarManager;
using jalsaRen.Core.Office.Xml;
using jalsaRen.Core.Office.Xml.Extensions;
using jalsaRen.Resources;

#endregion

namespace jalsaRen.Core.Office.Controls.RibbonItems
{
    /// <summary>
    /// Drop-down ribbon button whose menu content is built from XML the helper supplies.
    /// </summary>
    internal class InvalidateableDropDownBarButtonItem : InvalidateableBarButtonItem
    {
        internal InvalidateableDropDownBarButtonItem(BarManager barManager, RibbonDynamicMenu dropDown, OutlookAddinRibbonHelper ribbonHelper)
            : base(barManager)
        {
            // The helper is kept by both the popup menu and the enabled and visible callbacks,
            // which call it later, so a missing one is rejected here.
            if (ribbonHelper == null) throw new ArgumentNullException("ribbonHelper");

            ActAsDropDown = true;
            ButtonStyle = BarButtonStyle.DropDown;
            DropDownControl = new DropDownPopupMenu(this, dropDown, ribbonHelper);
            // The protected base constructor is used, so this button gets no OnAction click
            // handler; only the enabled and visible callbacks are wired.
            AssignEnabledAndVisibleHandlers(dropDown, ribbonHelper);
        }

        /// <summary>
        /// Invalidating also clears the cached state of every button already in the menu.
        /// </summary>
        public override void Invalidate()
        {
            base.Invalidate();

            (DropDownControl as DropDownPopupMenu)?.Invalidate();
        }

        private class DropDownPopupMenu : jalsaRen.Core.GUI.Bars.PopupMenu
        {
            private readonly BarButtonItem owner;
            private readonly OutlookAddinRibbonHelper ribbonHelper;
            private string content;
            private Func<string> getContent;

            /// <summary>
            /// The menu shares the owner's bar manager, which also supplies the image list for the
            /// generated links.
            /// </summary>
            internal DropDownPopupMenu(BarButtonItem owner, RibbonDynamicMenu dropDown, OutlookAddinRibbonHelper ribbonHelper)
                : base(owner.Manager)
            {
                this.owner = owner;
                this.ribbonHelper = ribbonHelper;
                AssignGetContentEvent(dropDown, ribbonHelper);
            }

            /// <summary>
            /// ImageIndex values of generated links index into this shared collection of the
            /// owner's manager.
            /// </summary>
            private ImageCollection ImageCollection
            {
                get { return (ImageCollection)owner.Manager.Images; }
            }

            /// <summary>
            /// Links whose item does not implement IInvalidateableItem are skipped.
            /// </summary>
            internal void Invalidate()
            {
                foreach (BarItemLink button in ItemLinks)
                {
                    var invalidateable = button.Item as IInvalidateableItem;
                    invalidateable?.Invalidate();
                }
            }

            /// <summary>
            /// Content is built before the base handler runs, so the links exist by the time the
            /// menu shows; without a content callback the menu keeps whatever links it already has.
            /// </summary>
            protected override void OnBeforePopup(CancelEventArgs e)
            {
                if (getContent != null)
                {
                    CreateContent();
                }

                base.OnBeforePopup(e);
            }

            protected override void OnPopup()
            {
                base.OnPopup();
            }

            private void AssignGetContentEvent(RibbonDynamicMenu dropDown, OutlookAddinRibbonHelper ribbonHelper)
            {
                if (String.IsNullOrEmpty(dropDown.GetContent)) return;

                // This content name is deliberately skipped, so that menu gets no dynamic content.
                if (dropDown.GetContent == "GTD_Categorize_Content") return;

                // The helper is called only when the menu first opens, not when the button is
                // built.
                getContent = () => ribbonHelper.GetDynamicMenuContent(dropDown.GetContent);
            }

            /// <summary>
            /// Content is built once per menu; later popups reuse the links already created.
            /// </summary>
            private void CreateContent()
            {
                // Because content is stored before it is parsed, a failed parse still leaves it
                // set, and later popups skip building.
                if (content != null) return;

                content = getContent();
                using (Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(content)))
                {
                    var serializer = new XmlSerializer(typeof(DynamicMenuContent));
                    var loadedContent = (DynamicMenuContent)serializer.Deserialize(stream);

                    // A separator sets the flag so the next button starts a new group; consecutive
                    // separators collapse into one break, and a trailing one is dropped.
                    bool beginGroup = false;
                    foreach (RibbonObject ribbonObject in loadedContent.Controls)
                    {
                        if (ribbonObject is ContextMenuSeparator)
                        {
                            beginGroup = true;
                            continue;
                        }

                        var ribbonButton = ribbonObject as RibbonButton;
                        if (ribbonButton != null)
                        {
                            // Example: the sequence Separator, A, Separator, Separator, B,
                            // Separator makes A and B each begin a group, and the last separator
                            // has no effect.
                            AddNewLink(ribbonButton, ref beginGroup);
                            continue;
                        }

                        // Any control type other than a separator or a button throws.
                        throw new NotImplementedException();
                    }
                }
            }

            private void AddNewLink(RibbonButton ribbonButton, ref bool beginGroup)
            {
                // Each item gets its own callbacks and click handler from its button definition,
                // while the label and supertip are resolved once here.
                var barButtonItem = new InvalidateableBarButtonItem(Manager, ribbonButton, ribbonHelper)
                {
                    Caption = ribbonButton.GetLabel(ribbonHelper),
                    SuperTip = ribbonButton.GetSuperTip(ribbonHelper)
                };

                var resourceName = ribbonButton.GetImageResourceName(ribbonHelper);
                if (!String.IsNullOrEmpty(resourceName))
                {
                    var icon = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap(resourceName, jalsaRen.Resources.IconSizes.Size16);
                    // Each new link adds its icon to the manager's shared image collection.
                    barButtonItem.ImageIndex = ImageCollection.Images.Add(icon);
                }

                // beginGroup is passed by reference, so clearing it here also clears the caller's
                // flag, and only the first button after a separator starts a group.
                ItemLinks.Add(barButtonItem, beginGroup);
                beginGroup = false;
            }
        }
    }
}
