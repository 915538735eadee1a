/*
 * Panel control that adds only the INotPrintableControl interface to the common PanelControl, with
 * no members of its own.
 */
using DevExpress.Xpo;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI {
    public class NotPrintablePanelControl : jalsaRen.Core.GUI.Common.Editors.PanelControl, INotPrintableControl {
    }
}
