/*
 * Supplies XP-style colors and drawing helpers for painting table column headers. Each color is
 * looked up in a private four-entry array using the integer value of an XpTheme. The parameterless
 * properties pass XPThemeColors.CurrentTheme into the matching GetXxx method, so each read
 * re-detects the OS theme. The Draw methods paint onto a caller-supplied Graphics within the given
 * bounds. The TreeList control calls them from its header custom-draw event: background first,
 * then borders, then caption and sort arrow.
 */
namespace Office.Windows.Controls.Styles.Xp
{
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Data;

    // Class for table styling in XP style
    public static class Table
    {
        /// <summary>
        /// Arrays are read by position: entry 0 serves None, 1 Blue, 2 Silver and 3 Green. Unlike
        /// XPThemeColors, the GetXxx methods here do not pass the theme through GetEffectiveTheme.
        /// </summary>
        private static readonly Color[] selection = new Color[]
            {
            Color.FromArgb(10, 36, 106),
            Color.FromArgb(49, 106, 197),
            Color.FromArgb(178, 180, 191),
            Color.FromArgb(147, 160, 112)
            };
        /// <summary>
        /// Example: GetSelectionColor(XpTheme.Silver) casts to 2 and returns (178, 180, 191).
        /// </summary>
        public static Color GetSelectionColor(XpTheme theme)
        {
            return selection[(int)theme];
        }

        private static readonly Color[] headerBack = new Color[]
            {
            Color.FromArgb(212, 208, 200),
            Color.FromArgb(236, 233, 216),
            Color.FromArgb(224, 223, 227),
            Color.FromArgb(236, 233, 216)
            };
        public static Color GetHeaderBackColor(XpTheme theme)
        {
            return headerBack[(int)theme];
        }

        /// <summary>
        /// All four entries are the same, so the pressed header background does not vary by theme.
        /// The same holds for sortBack and cellBorder below.
        /// </summary>
        private static readonly Color[] headerPressedBack = new Color[]
            {
            Color.FromArgb(31, 32, 28),
            Color.FromArgb(31, 32, 28),
            Color.FromArgb(31, 32, 28),
            Color.FromArgb(31, 32, 28)
            };
        public static Color GetHeaderPressedBackColor(XpTheme theme)
        {
            return headerPressedBack[(int)theme];
        }

        private static readonly Color[] groupPanelBack = new Color[]
            {
            Color.FromArgb(128, 128, 128),
            Color.FromArgb(172, 168, 153),
            Color.FromArgb(157, 157, 161),
            Color.FromArgb(172, 168, 153)
            };
        public static Color GetGroupPanelBackColor(XpTheme theme)
        {
            return groupPanelBack[(int)theme];
        }

        private static readonly Color[] groupFont = new Color[]
            {
            Color.FromArgb(128, 128, 128),
            Color.FromArgb(55, 104, 185),
            Color.FromArgb(112, 111, 145),
            Color.FromArgb(115, 137 , 84)
            };
        public static Color GetGroupFontColor(XpTheme theme)
        {
            return groupFont[(int)theme];
        }

        private static readonly Color[] sortBack = new Color[]
            {
            Color.FromArgb(245, 245, 245),
            Color.FromArgb(245, 245, 245),
            Color.FromArgb(245, 245, 245),
            Color.FromArgb(245, 245, 245)
            };
        public static Color GetSortBackColor(XpTheme theme)
        {
            return sortBack[(int)theme];
        }

        private static readonly Color[] cellBorder = new Color[]
            {
            Color.FromArgb(234, 233, 225),
            Color.FromArgb(234, 233, 225),
            Color.FromArgb(234, 233, 225),
            Color.FromArgb(234, 233, 225)
            };
        public static Color GetCellBorderColor(XpTheme theme)
        {
            return cellBorder[(int)theme];
        }

        /// <summary>
        /// Each read calls XPThemeColors.CurrentTheme, which queries uxtheme and the registry every
        /// time. Nothing is cached between reads.
        /// </summary>
        public static Color SelectionColor
        {
            get
            {
                return GetSelectionColor(XPThemeColors.CurrentTheme);
            }
        }

        public static Color HeaderBackColor
        {
            get
            {
                return GetHeaderBackColor(XPThemeColors.CurrentTheme);
            }
        }

        public static Color HeaderPressedBackColor
        {
            get
            {
                return GetHeaderPressedBackColor(XPThemeColors.CurrentTheme);
            }
        }

        public static Color GroupPanelBackColor
        {
            get
            {
                return GetGroupPanelBackColor(XPThemeColors.CurrentTheme);
            }
        }

        public static Color GroupFontColor
        {
            get
            {
                return GetGroupFontColor(XPThemeColors.CurrentTheme);
            }
        }

        public static Color SortBackColor
        {
            get
            {
                return GetSortBackColor(XPThemeColors.CurrentTheme);
            }
        }

        public static Color CellBorderColor
        {
            get
            {
                return GetCellBorderColor(XPThemeColors.CurrentTheme);
            }
        }

        /// <summary>
        /// Draws a gray line one pixel left of the header and a white line on its left edge, both
        /// running from Y+2 to Y+Height-4. Example: bounds (10, 0, 80, 20) give gray at x=9 and
        /// white at x=10, from y=2 to y=16.
        /// </summary>
        public static void DrawColumnHeaderVerticalBorders(Graphics graphics, Rectangle bounds)
        {
            graphics.DrawLine(Pens.Gray, bounds.X - 1, bounds.Y + 2, bounds.X - 1, bounds.Y + bounds.Height - 4);
            graphics.DrawLine(Pens.White, bounds.X, bounds.Y + 2, bounds.X, bounds.Y + bounds.Height - 4);
        }

        /// <summary>
        /// Draws two lines across the full width: silver on the second-to-last row and gray on the
        /// last row. Example: Y=0 and Height=20 put them at y=18 and y=19.
        /// </summary>
        public static void DrawColumnHeaderBottomBorder(Graphics graphics, Rectangle bounds)
        {
            graphics.DrawLine(Pens.Silver, bounds.X, bounds.Y + bounds.Height - 2, bounds.X + bounds.Width, bounds.Y + bounds.Height - 2);
            graphics.DrawLine(Pens.Gray, bounds.X, bounds.Y + bounds.Height - 1, bounds.X + bounds.Width, bounds.Y + bounds.Height - 1);
        }

        public static void DrawColumnHeaderBackground(Graphics graphics, Rectangle bounds)
        {
            // The brush is created per call and disposed by the using block. The color comes from
            // HeaderBackColor, which triggers a fresh theme lookup on each paint.
            using (Brush bDown = new SolidBrush(HeaderBackColor))
            {
                graphics.FillRectangle(bDown, bounds);
            }
        }

        public static void DrawPressedColumnHeaderBackground(Graphics graphics, Rectangle bounds)
        {
            using (Brush bDown = new SolidBrush(HeaderPressedBackColor))
            {
                graphics.FillRectangle(bDown, bounds);
            }
        }

        /// <summary>
        /// Ascending selects the SortUp icon, and every other order selects SortDown. When the icon
        /// lookup yields null, nothing is drawn. DrawIcon stretches the icon to fit the given
        /// bounds.
        /// </summary>
        public static void DrawSortArrow(Graphics graphics, Rectangle bounds, ColumnSortOrder sortOrder)
        {
            Icon icon = null;
            if (sortOrder == ColumnSortOrder.Ascending)
            {
                icon = ResourceManager.GetIcon("SortUp");
            }
            else
            {
                icon = ResourceManager.GetIcon("SortDown");
            }
            if (icon != null)
            {
                graphics.DrawIcon(icon, bounds);
            }
        }
    }
}
