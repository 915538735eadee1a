/*
 * Grid view that sets its row height, header height and fonts in the constructor from the
 * application's visual style, and swaps in thicker scroll bars. CreateScrollInfo returns the
 * nested scroll info, which creates the nested vertical and horizontal bars. Each bar creates a
 * view info reporting the same button width, so bar thickness and button size all come from the
 * static _scrollbarSize. Other views reuse the nested scroll info types directly.
 */
namespace jalsaRen.Core.GUI.DataImport.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using DevExpress.Skins;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Popup;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Scrolling;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using jalsaRen.Core.DataImporter;
    using jalsaRen.Core.DataImporter.ImportItemResults;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Base;
    using jalsaRen.Core.GUI.Common.Helpers;
    using jalsaRen.Core.GUI.Grid;
    using jalsaRen.Core.Xml.TableDefinition;

    public class FluentDesignGridView : GridView
    {
        public FluentDesignGridView()
        {
            // Classic sets both row and header heights to 28 with explicit fonts. Modern sets only
            // a row height of 48 and the header font, leaving the header height at its default.
            // Any other style throws, so the view cannot be constructed.
            switch (ApplicationSettings.ApplicationVisualStyle)
            {
                case ApplicationVisualStyle.Classic:
                    this.RowHeight = 28;
                    this.ColumnPanelRowHeight = 28;
                    this.Appearance.HeaderPanel.Font = new Font("Segoe UI Semibold", 9, FontStyle.Bold, GraphicsUnit.Point, 0);
                    this.Appearance.Row.Font = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
                    break;
                case ApplicationVisualStyle.Modern:
                    this.RowHeight = 48;
                    this.Appearance.HeaderPanel.Font = new Font("Segoe UI", 9);
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Hidden from designer serialization so a form's designer code does not store a height
        /// that would replace the one set by the constructor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int RowHeight
        {
            get => base.RowHeight;
            set => base.RowHeight = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int ColumnPanelRowHeight
        {
            get => base.ColumnPanelRowHeight;
            set => base.ColumnPanelRowHeight = value;
        }

        protected override ScrollInfo CreateScrollInfo()
        {
            return new FluentDesignGridViewScrollInfo(this);
        }

        internal class FluentDesignGridViewScrollInfo : ScrollInfo
        {
            public FluentDesignGridViewScrollInfo(BaseView view)
                : base(view)
            {
            }

            protected override VCrkScrollBar CreateVScroll()
            {
                return new FluentDesignVerticalScrollBar(this);
            }

            protected override HCrkScrollBar CreateHScroll()
            {
                return new FluentDesignHorizontalScrollBar(this);
            }

            /// <summary>
            /// The vertical width, horizontal height and HScrollHeight all return the same value,
            /// so both bars share one thickness.
            /// </summary>
            public override int VScrollSize => _scrollbarSize;
            public override int HScrollSize => _scrollbarSize;
            protected override int HScrollHeight => _scrollbarSize;

            internal class FluentDesignVerticalScrollBar : VCrkScrollBar
            {
                public FluentDesignVerticalScrollBar(ScrollInfo scrollInfo)
                    : base(scrollInfo)
                {
                }

                protected override ScrollBarViewInfo CreateScrollBarViewInfo()
                {
                    return new FluentDesignScrollBarViewinfo(this);
                }
            }

            internal class FluentDesignHorizontalScrollBar : HCrkScrollBar
            {
                public FluentDesignHorizontalScrollBar(ScrollInfo scrollInfo)
                    : base(scrollInfo)
                {
                }

                protected override ScrollBarViewInfo CreateScrollBarViewInfo()
                {
                    return new FluentDesignScrollBarViewinfo(this);
                }
            }

            internal class FluentDesignScrollBarViewinfo : ScrollBarViewInfo
            {
                public FluentDesignScrollBarViewinfo(IScrollBar scrollBar)
                    : base(scrollBar)
                {
                }

                /// <summary>
                /// Arrow buttons take the same size as the bar thickness.
                /// </summary>
                public override int ButtonWidth => _scrollbarSize;
            }

            internal class FluentDesignScrollBarPainter : SkinScrollBarPainter
            {
                public FluentDesignScrollBarPainter(ISkinProvider provider)
                    : base(provider)
                {
                }

                /// <summary>
                /// Minimum thumb length, a fixed 50 that is not DPI-scaled.
                /// </summary>
                public override int ThumbMinWidth => 50;
            }
        }

        /// <summary>
        /// Computed once when the type is first used, so a DPI change afterwards does not alter it.
        /// </summary>
        private static readonly int _scrollbarSize = 24.GetDpiScaledSize();
    }
}
