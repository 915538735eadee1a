/*
 * Declares the common contract for report parameter editors: a current value, a change event, a
 * nullable flag, and a position and name.
 */
using System;
using DevExpress.XtraEditors;
using System.Drawing;
using jalsaRen.Core.GUI;
using DevExpress.XtraEditors.Controls;

namespace jalsaRen.Core.ReportsActiveX.ParameterControls
{
    public interface IParameterControl
    {
        event System.EventHandler EditValueChanged;
        object EditValue { get; }
        bool Nullable { get; set; }
        Point Location { get; set; }
        string Name { get; set; }
    }
}
