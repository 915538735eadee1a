/*
 * Style gallery item that sends clicks to the owning jalsaRenRichEdit's OnStyleClick. During
 * initialization it uses reflection to replace the base class's private repository field with an
 * EWRepositoryItemRichEditStyleEdit, throwing InvalidOperationException if that assignment fails.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.RepositoryItems;
using DevExpress.XtraRichEdit.UI;
using System;

namespace jalsaRen.Core.GUI.RichEdit
{
    public class EWGalleryChangeStyleItem : GalleryChangeStyleItem
    {
        public EWGalleryChangeStyleItem() : base()
        {
            GalleryItemClick += OnGalleryItemClick;
        }
        protected override void Initialize()
        {
            base.Initialize();
            // Running after base.Initialize means the replacement is the value left in the field
            // once initialization finishes.
            if (!ReflectionHelper.SetPrivateMemberOfClass(this, typeof(GalleryChangeStyleItem), "repository", new EWRepositoryItemRichEditStyleEdit()))
                throw new InvalidOperationException("Unable to set repository item");
        }

        /// <summary>
        /// This assumes the owning control is a jalsaRenRichEdit. Any other control throws an
        /// invalid cast exception.
        /// </summary>
        private void OnGalleryItemClick(object sender, GalleryItemClickEventArgs e)
        {
            ((jalsaRenRichEdit)RichEditControl).OnStyleClick(e.Item);
        }
    }
}
