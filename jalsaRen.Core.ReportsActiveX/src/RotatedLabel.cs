/*
 * Paints a label's text and optional image itself, on a Graphics moved to the bottom-left corner
 * and rotated by Angel degrees. The image is set directly or taken from an ImageList by index. A
 * hover colour replaces the background on mouse hover and is swapped back on leave for the colour
 * saved when the hover colour was assigned.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.ReportsActiveX
{
    internal class RotatedLabel : LangLabel
    {
        private int _angel;
        private Image _image;
        private ImageList _imageList;
        private int _imageIndex;
        /// <summary>
        /// Filled only by the BackColorOnMouseHover setter and restored on mouse leave.
        /// </summary>
        private Color _backColor;
        private Color _backColorOnMouseHover;

        /// <summary>
        /// Цвет фона контрола, на котором включен курсор
        /// </summary>
        public Color BackColorOnMouseHover
        {
            get { return _backColorOnMouseHover; }
            set
            {
                // The snapshot is taken here, so set BackColor first; a later BackColor change is
                // undone on the next mouse leave.
                _backColor = base.BackColor;
                _backColorOnMouseHover = value;
            }
        }

        public ImageList ImageList
        {
            get { return _imageList; }
            set
            {
                _imageList = value;
                SetImage();
            }
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set
            {
                _imageIndex = value;
                SetImage();
            }
        }

        public Image Image
        {
            get { return _image; }
            // Unlike Angel, this setter does not invalidate, so a new image shows at the next
            // repaint.
            set { _image = value; }
        }

        public int Angel
        {
            get { return _angel; }
            set
            {
                _angel = value;
                base.Invalidate();
            }
        }
      /// <summary>
      /// Установка изображения
      /// </summary>
        private void SetImage()
        {
            // With no list, the index is only stored; once a list is assigned, that index (0 if
            // never set) picks the image and must be in range.
            if (ImageList != null)
            {
                Image = ImageList.Images[ImageIndex];
            }
        }

        /// <summary>
        /// Rotatedlabel
        /// </summary>
        public void Rotatedlabel()
        {
            // These styles apply only after a caller invokes this method.
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.DoubleBuffer, true);
            base.SetStyle(ControlStyles.ResizeRedraw, true);
            base.UpdateStyles();
        }

        /// <summary>
        /// OnPaint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graph = e.Graphics;
            graph.TranslateTransform(0, base.ClientSize.Height);
            graph.RotateTransform(this._angel);
            graph.Clear(this.BackColor);
            SolidBrush drawBrush = new SolidBrush(base.ForeColor);
            // The text's run length is taken from size.Height and its thickness from size.Width.
            SizeF size = graph.MeasureString(Text, base.Font, Int32.MaxValue,
              new System.Drawing.StringFormat(
                StringFormatFlags.DirectionVertical));
            // The text ends 10 px before the far end of the rotated axis and is centred across it;
            // for a 30x200 client and text 80 long and 14 thick, x = 200-80-10 = 110 and y =
            // (30-14)/2 = 8.
            graph.DrawString(Text, base.Font, drawBrush,
              (float)base.ClientSize.Height - size.Height - 10,
              ((float)base.ClientSize.Width - size.Width) / 2);
            if (Image != null)
            {
                // The image goes just before the text; a 16 px image at that size starts at 110-16
                // = 94, and Image.Height sets both offsets.
                graph.DrawImage(Image,
                    (float)base.ClientSize.Height - size.Height - Image.Height - 10,
                    ((float)base.ClientSize.Width - Image.Height) / 2);
            }
            drawBrush.Dispose();
        }

        /// <summary>
        /// OnMouseHover
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseHover(System.EventArgs e)
        {
           if (!BackColorOnMouseHover.IsEmpty)
           {
               BackColor = BackColorOnMouseHover;
           }
            base.OnMouseHover(e);
        }

        /// <summary>
        /// OnMouseLeave
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(System.EventArgs e)
        {
            // _backColor stays empty until a hover colour is assigned, so nothing is restored
            // before then.
            if (!_backColor.IsEmpty)
            {
                BackColor = _backColor;
            }
            base.OnMouseLeave(e);
        }
    }
}
