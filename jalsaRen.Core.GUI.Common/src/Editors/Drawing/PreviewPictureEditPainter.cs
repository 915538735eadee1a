/*
 * Picture painter that skips drawing the image while the view info holds no image, and otherwise
 * draws as the base painter does.
 */
namespace jalsaRen.Core.GUI.Common.Editors.Drawing
{
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.ViewInfo;

    /// <summary>
    /// Represents class which draws empty image.
    /// </summary>
    public class PreviewPictureEditPainter : PictureEditPainter
    {
        /// <inheritdoc />
        protected override void DrawImage(ControlGraphicsInfoArgs info)
        {
            if ((info.ViewInfo as PictureEditViewInfo).Image == null)
            {
                return;
            }

            base.DrawImage(info);
        }
    }
}
