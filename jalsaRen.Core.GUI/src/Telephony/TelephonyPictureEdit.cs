/*
 * Shows an animated phone icon in a read-only, borderless picture box. Setting AnimationType
 * resets to frame 0, shows that frame, and runs the timer only when the chosen animation has more
 * than one frame. Ringing has three frames and connected has one. Each timer tick advances the
 * frame, wraps to 0, and holds the third ringing frame twice as long. Frames are loaded from
 * resources once, tinted toward the skin font colour under the Office 2003 skin, and cached by
 * name.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Telephony
{
    public class TelephonyPictureEdit : PictureEdit
    {
        private System.ComponentModel.Container components;

        /// <summary>
        /// The timer is created with the components container, so disposing components in Dispose
        /// disposes the timer as well.
        /// </summary>
        Timer timer;

        AnimationType animationType;

        /// <summary>
        /// This is an index into the current frame-name array. It is reset to 0 whenever
        /// AnimationType changes, so it stays in range for the new array.
        /// </summary>
        int animationFrame;

        [Category("jalsaRen")]
        [Description("Gets or sets animation type")]
        [Browsable(true)]
        public AnimationType AnimationType
        {
            get { return animationType; }
            set
            {
                animationType = value;
                animationFrame = 0;
                this.SetPicture();

                // Ringing (three names) enables the timer, and connected (one name) disables it,
                // so a static icon is not redrawn every tick.
                timer.Enabled = this.GetAnimationFrameNames().Length > 1;
            }
        }

        /// <summary>
        /// Color.Empty means no tinting. Only the Office 2003 skin sets a colour.
        /// </summary>
        private Color colorizeToColor = Color.Empty;
        /// <summary>
        /// Cached frames are tinted once and reused, so the per-pixel loop in ColorizeImage runs
        /// only on the first request for each name.
        /// </summary>
        private Dictionary<string, Bitmap> framesCache = new Dictionary<string, Bitmap>();

        private string[] animationRinging = new string[] { "PhoneRinging1", "PhoneRinging2", "PhoneRinging3" };
        private string[] animationConnected = new string[] { "PhoneCall" };

        public TelephonyPictureEdit()
        {
            this.components = new System.ComponentModel.Container();

            this.Properties.AllowFocused = false;
            this.Properties.Appearance.BackColor = Color.Transparent;
            this.Properties.Appearance.Options.UseBackColor = true;
            this.Properties.BorderStyle = BorderStyles.NoBorder;
            this.Properties.ReadOnly = true;
            this.Properties.ShowMenu = false;

            // The tint colour is fixed here at construction, before any frame is loaded and cached
            // with it.
            this.SetCurrentStyle();

            // The timer starts disabled and is only switched on by the AnimationType setter.
            this.timer = new Timer(this.components) { Interval = 500 };
            this.timer.Tick += this.timer_Tick;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void SetCurrentStyle()
        {
            // Only Office2003 is handled. Every other skin leaves colorizeToColor as Empty, so
            // frames are shown untinted.
            switch (OfficeUtils.CurrentOfficeSkinVersion)
            {
                case OfficeSkinVersion.Office2003:
                    this.colorizeToColor = LookAndFeel.GetFontColor();
                    break;
            }
        }

        private string[] GetAnimationFrameNames()
        {
            // Any type other than Ringing uses the single connected frame.
            if (this.animationType == AnimationType.Ringing)
            {
                return this.animationRinging;
            }

            return this.animationConnected;
        }

        private Bitmap GetAnimationFrame(string frameName)
        {
            if (!this.framesCache.ContainsKey(frameName))
            {
                Bitmap frame = this.ColorizeImage(ResourceManager.Instance.GetBitmap(frameName));
                this.framesCache.Add(frameName, frame);
            }

            return this.framesCache[frameName];
        }

        private void SetPicture()
        {
            this.Image = this.GetAnimationFrame(this.GetAnimationFrameNames()[this.animationFrame]);
        }

        private Bitmap ColorizeImage(Bitmap sourceimage)
        {
            // White would give offsets of 0 and leave every pixel unchanged, so it returns early
            // just like Empty.
            if (this.colorizeToColor == Color.Empty || this.colorizeToColor == Color.White)
            {
                return sourceimage;
            }

            // Each channel is reduced by how far the target colour falls short of 255 and clamped
            // at 0, while alpha is kept. For example, target red (255,0,0) gives offsets 0, 255
            // and 255, so a grey pixel (200,200,200) becomes (200,0,0).
            int rn = 255 - this.colorizeToColor.R;
            int gn = 255 - this.colorizeToColor.G;
            int bn = 255 - this.colorizeToColor.B;

            // The source bitmap is changed in place and then returned.
            for (int x = 0; x < sourceimage.Width; x++)
            {
                for (int y = 0; y < sourceimage.Height; y++)
                {
                    Color colorPixel = sourceimage.GetPixel(x, y);
                    colorPixel = Color.FromArgb(colorPixel.A,
                        Math.Max(0, colorPixel.R - rn),
                        Math.Max(0, colorPixel.G - gn),
                        Math.Max(0, colorPixel.B - bn));

                    sourceimage.SetPixel(x, y, colorPixel);
                }
            }

            return sourceimage;
        }

        private void timer_Tick(object sender, System.EventArgs e)
        {
            string[] animationFrames = this.GetAnimationFrameNames();

            // The index steps forward and wraps. With three frames it goes 0→1→2→0. With one
            // frame, 0+1 <= 0 is false, so it stays 0.
            this.animationFrame = this.animationFrame + 1 <= animationFrames.Length - 1 ? this.animationFrame + 1 : 0;

            // The interval is set before the frame is shown, so ringing frame 2 stays on screen
            // for 1000 ms and every other frame for 500 ms.
            this.timer.Interval = this.animationFrame == 2 && this.animationType == AnimationType.Ringing ? 1000 : 500;

            this.SetPicture();
        }
    }
}
