/*
 * Provides a translated button whose painter turns off the focus rectangle on each content draw
 * and then paints as the base button painter does.
 */
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.GUI.Telephony {
    internal class CallSimpleButton : LangButton {
        protected override BaseControlPainter CreatePainter() {
            return new CallSimpleButtonPainter();
        }
    }

    internal class CallSimpleButtonPainter : BaseButtonPainter {
        protected override void DrawContent(ControlGraphicsInfoArgs info) {
            (info.ViewInfo as BaseButtonViewInfo).ButtonInfo.DrawFocusRectangle = false;
            base.DrawContent(info);
        }
    }
}
