namespace jalsaRen.Core.GUI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Обеспечивает возможность создать горизонтальную разделительную линию.
    /// </summary>
    public class DividingLine : UserControl
    {
        private Container components;

        /// <summary>
        /// Инициализирует новый экземпляр объекта jalsaRen.Core.GUI.DividingLine.
        /// </summary>
        public DividingLine()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Name = "DividingLine";
            this.Size = new System.Drawing.Size(336, 24);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DividingLine_Paint);
        }

        /// <summary>
        /// Используется для рисования разделительной линии.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Объект содержащий данные с событии.</param>
        private void DividingLine_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Two one-pixel lines, dark grey at y 0 and white at y 1, give the engraved look; only
            // the clip rectangle's width is drawn, so each repaint covers the invalidated part.
            e.Graphics.DrawLine(Pens.DarkGray, e.ClipRectangle.Left, 0, e.ClipRectangle.Right, 0);
            e.Graphics.DrawLine(Pens.White, e.ClipRectangle.Left, 1, e.ClipRectangle.Right, 1);
        }
    }
}
