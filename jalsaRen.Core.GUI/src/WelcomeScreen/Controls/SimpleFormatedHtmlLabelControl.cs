/*
 * Provides a label whose HTML links take the label's ForeColor and whose mixed text is drawn as
 * plain text. The custom view info supplies the link color and a painter that joins the block text
 * when any block lacks a link.
 */
using jalsaRen.Core.Extensions;
using DevExpress.Utils;
using DevExpress.Utils.Text.Internal;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing;
using System.Linq;
using System.Text;

namespace jalsaRen.Core.GUI.WelcomeScreen.Controls {
    internal class SimpleFormatedHtmlLabelControl : LabelControl {
        protected override BaseStyleControlViewInfo CreateViewInfo() {
            return new LinkUsingForeColorLabelControlViewInfo(this);
        }
    }

    internal class LinkUsingForeColorLabelControlViewInfo : LabelControlViewInfo {
        private readonly LabelControl parentControl;

        internal LinkUsingForeColorLabelControlViewInfo(LabelControl parentControl) : base(parentControl) {
            this.parentControl = parentControl;
        }

        protected override Color LinkColor {
            get {
                // Read on each access, so a later ForeColor change also recolours the links.
                return parentControl.ForeColor;
            }
        }

        protected override LabelControlObjectPainter GetLabelPainter() {
            return new MyLabelControlObjectPainter();
        }

        private class MyLabelControlObjectPainter : LabelControlObjectPainter {
            protected override void DrawHtmlString(LabelInfoArgs le) {
                // Example: blocks "Open " with no link and "here" with a link are joined to "Open
                // here" and drawn as a plain string; when every block is a link, or there are no
                // blocks, base HTML drawing runs.
                if (le.StringInfo is not null && !le.StringInfo.Blocks.IsEmpty()) {
                    if (le.StringInfo.Blocks.Any(x => x.Link is null)) {
                        StringBuilder text = new StringBuilder();
                        foreach (StringBlock block in le.StringInfo.Blocks) {
                            text.Append(block.Text);
                        }
                        le.DisplayText = text.ToString();

                        DrawSimpleString(le);
                        return;
                    }
                }

                base.DrawHtmlString(le);
            }
        }
    }
}
