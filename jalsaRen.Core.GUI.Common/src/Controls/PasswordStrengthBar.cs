/*
 * Shows a strength meter for a linked PasswordBox: five segments and a label that are redrawn
 * whenever the box's edit value changes. The score comes from Security.EvaluatePassword with
 * UserName and the password. Segments 0 through the score are shown in a color chosen by the
 * score, and the label shows a resource string for it. A password shorter than the box's
 * MinPasswordLength gets gray segments and a length message whatever its score.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.XtraEditors;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.GUI.Common.Controls
{
    public partial class PasswordStrengthBar : UserControl
    {
        /// <summary>
        /// Kept in display order so that index i matches score i in ShowScore.
        /// </summary>
        private PictureBox[] scorePoints;
        private PasswordBox passwordBox;

        public PasswordStrengthBar()
        {
            this.InitializeComponent();

            scorePoints = new[] {this.scorePoint1, this.scorePoint2, this.scorePoint3, this.scorePoint4, this.scorePoint5};
        }

        [Category("jalsaRen")]
        [Description("Password box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public PasswordBox PasswordBox
        {
            get { return passwordBox; }

            set
            {
                // Unsubscribes from the previous box so that only the current box drives
                // recalculation.
                if (passwordBox != null)
                {
                    passwordBox.EditValueChanged -= this.OnPasswordBoxEditValueChanged;
                }

                this.passwordBox = value;

                if (value == null)
                {
                    return;
                }

                passwordBox.EditValueChanged += this.OnPasswordBoxEditValueChanged;
                // Refreshes the meter at once, so it matches text already in the new box.
                this.RecalculatePasswordStrength();
            }
        }

        /// <summary>
        /// Gets or sets the name of the user with whom the password can be in the same string.
        /// </summary>
        [DefaultValue(null)]
        public string UserName { get; set; }

        private void RecalculatePasswordStrength()
        {
            var password = this.passwordBox?.Text;
            
            var rank = -1;
            
            // An empty or null password is shown as rank -1 without evaluation.
            if (!string.IsNullOrEmpty(password))
            {
                rank = Security.EvaluatePassword(UserName, password).Score;
            }

            this.ShowScore(rank);
        }

        private void ShowScore(int rank)
        {
            var scoreColor = this.GetScoreColor(rank);

            for (var i = 0; i < scorePoints.Length; i++)
            {
                // Segments with index at most rank are shown: rank 2 shows segments 0 to 2, rank 0
                // shows one segment and rank -1 shows none.
                scorePoints[i].Visible = i <= rank;
                scorePoints[i].BackColor = scoreColor;
            }

            var scoreText = this.GetScoreTextResourceString(rank);
            // A null resource name, which occurs for rank -1, clears the label instead of being
            // looked up.
            this.lblPasswordStrength.Text = string.IsNullOrEmpty(scoreText) ? null : this.GetResourceString(scoreText);
        }

        private Color GetScoreColor(int rank)
        {
            // Length is checked before rank, so a short password gets the neutral gray even with a
            // high score.
            if (!this.CheckPasswordLength())
            {
                return Color.FromArgb(179, 179, 179);
            }
            switch (rank)
            {
                case 0:
                case 1:
                    return Color.FromArgb(206, 75, 40);
                case 2:
                    return Color.FromArgb(252, 209, 70);
                case 3:
                    return Color.FromArgb(102, 208, 118);
                case 4:
                    return Color.FromArgb(33, 155, 70);
            }

            // Ranks outside 0 to 4, including -1, fall back to the same color as ranks 0 and 1.
            return Color.FromArgb(206, 75, 40);
        }

        private string GetScoreTextResourceString(int rank)
        {
            // Tested before the length check, so an empty box shows no text rather than the length
            // warning.
            if (rank == -1)
            {
                return null;
            }
            if (!this.CheckPasswordLength())
            {
                return "InsufficientPasswordLength";
            }
            switch (rank)
            {
                case 0:
                case 1:
                    return "VeryWeak";
                case 2:
                    return "Weak";
                case 3:
                    return "Medium";
                case 4:
                    return "Strong";
                // Any rank other than -1 or 0 to 4 throws here.
                default:
                    throw new ArgumentOutOfRangeException(nameof(rank));
            }
        }

        private bool CheckPasswordLength()
        {
            // Reads the linked PasswordBox, so the meter needs a box assigned before it is
            // redrawn.
            return this.PasswordBox.MinPasswordLength <= this.PasswordBox.Text.Length;
        }

        private void OnPasswordBoxEditValueChanged(object sender, EventArgs e)
        {
            this.RecalculatePasswordStrength();
        }
    }
}
