/*
 * Extension helpers that walk a Windows Forms control tree depth-first, parent before children,
 * plus one that turns a possibly null database value into a double. The two action-based walks
 * skip a control's children when it matches the walk's type and opts out through
 * ISkipChildControls; the search walk visits every descendant. Each element is cast to Control, so
 * any other element throws InvalidCastException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace ZalteVel.Utils
{
    public static class Extensions
    {
        public static bool AggregateIsTrueRecursively(this ICollection controls, Func<jalsaRen.Core.GUI.Interfaces.IOutlookControl, bool> action)
        {
            bool result = false;
            foreach (Control control in controls)
            {
                if (control is jalsaRen.Core.GUI.Interfaces.IOutlookControl)
                {
                    // Result is still false here, since a true value returns at once, so this
                    // records only this control's answer.
                    result = result || action((jalsaRen.Core.GUI.Interfaces.IOutlookControl)control);
                }
                if (result)
                {
                    return result;
                }
                else
                {
                    if (!(control is jalsaRen.Core.GUI.Interfaces.IOutlookControl && control is ISkipChildControls) || !((ISkipChildControls)control).SkipChildControls)
                    {
                        if (control.Controls.Count > 0)
                        {
                            // A true subtree result is returned on the next pass, where
                            // short-circuiting skips the action for the next sibling, or at the
                            // final return if this was the last control.
                            result = result || AggregateIsTrueRecursively(control.Controls, action);
                        }

                    }
                }
            }
            return result;
        }

        public static void ExecuteRecursively<T>(this ICollection controls, Action<T> action)
            where T : class
        {
            foreach (Control control in controls)
            {
                if (control is T)
                {
                    action((T)(object)control);
                }

                if (!(control is T && control is ISkipChildControls) || !((ISkipChildControls)control).SkipChildControls)
                {
                    if (control.Controls.Count > 0)
                    {
                        ExecuteRecursively(control.Controls, action);
                    }
                }
            }
        }

        /// <summary>
        /// Lazily yields matches in pre-order, ignoring SkipChildControls.
        /// </summary>
        public static IEnumerable<jalsaRen.Core.GUI.Interfaces.IOutlookControl> FindRecursively(this ICollection controls, Func<jalsaRen.Core.GUI.Interfaces.IOutlookControl, bool> filter)
        {
            foreach (Control control in controls)
            {
                var c = control as jalsaRen.Core.GUI.Interfaces.IOutlookControl;
                if (c != null && filter(c))
                {
                    yield return c;
                }

                if (control.Controls.Count > 0)
                {
                    var r = FindRecursively(control.Controls, filter);
                    foreach (var item in r)
                    {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Převádí na double. Pokud je null nebo DBNull, vrací 0, protože DBNull se na double
        /// nepřevede a vyhodí výjimku
        /// </summary>
        public static double ParseToDouble(this object data)
        {
            if (data == null || data == DBNull.Value)
                return 0;

            return Convert.ToDouble(data);
        }
    }
}
