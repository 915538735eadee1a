/*
 * Depth-first searches over Windows Forms control trees. They yield layout controls or controls
 * matching a predicate, return the first match, and collect field controls by field name or
 * permission key. They also walk typed controls through a callback that can stop the walk, find
 * the relation control for a relation, and find a changed IOutlookControl. Every method here is
 * static and keeps no state; each recursion only passes its arguments down. Most walks stop
 * descending into a control whose ISkipChildControls.SkipChildControls is true. GetRelationControl
 * ignores that flag and FindLayoutControls prunes only INotPrintableControl controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.GUI.Extensions
{
    public static class ControlCollectionExtensions
    {
        /// <summary>
        /// Find all LayoutControls in ControlCollections
        /// </summary>
        /// <param name="controlsCollection"></param>
        /// <returns></returns>
        public static IEnumerable<LayoutControl> FindLayoutControls(this Control.ControlCollection controlsCollection)
        {
            // dont iterate over not printable controls
            foreach (var control in controlsCollection.OfType<Control>().Where(x => !(x is jalsaRen.Core.Interfaces.INotPrintableControl)))
            {
                // A LayoutControl is yielded and then still searched, so a nested layout control
                // comes out after the one that contains it.
                if (control is LayoutControl)
                {
                    yield return (LayoutControl)control;
                }

                foreach (var item in FindLayoutControls(control.Controls))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// The walk is lazy and pre-order: a control is yielded before its children. A null
        /// predicate yields every control, and searchAllChildren false limits the walk to the
        /// direct children.
        /// </summary>
        public static IEnumerable<Control> All(this Control.ControlCollection controlsCollection, Func<Control, bool> predicate = null, bool searchAllChildren = true, bool checkSkipChildControlsFlag = true)
        {
            foreach (Control control in controlsCollection)
            {
                if (predicate == null || predicate(control))
                {
                    yield return control;
                }
                if (searchAllChildren && control.Controls.Count > 0)
                {
                    // The skip check comes after the yield, so a control that skips its children
                    // is still matched against the predicate itself; only its subtree is pruned.
                    if (checkSkipChildControlsFlag)
                    {
                        ISkipChildControls skipControl = control as ISkipChildControls;
                        if (skipControl!=null && skipControl.SkipChildControls)
                        {
                            continue;
                        }
                    }

                    foreach (Control childControl in All(control.Controls, predicate, true, checkSkipChildControlsFlag))
                    {
                        yield return childControl;
                    }                        
                }
            }
        }

        /// <summary>
        /// Returns the first match in pre-order, or null. Unlike All, the recursion always honours
        /// the skip flag, because there is no parameter to turn it off.
        /// </summary>
        public static Control FirstOrDefault(this Control.ControlCollection controlsCollection, Func<Control, bool> predicate = null, bool searchAllChildren = true)
        {
            foreach (Control control in controlsCollection)
            {
                if (predicate == null || predicate(control))
                {
                    return control;
                }
                if (searchAllChildren && control.Controls.Count > 0)
                {
                    var skipControl = control as ISkipChildControls;
                    if (skipControl == null || !skipControl.SkipChildControls)
                    {
                        Control foundControl = FirstOrDefault(control.Controls, predicate);
                        if (foundControl != null)
                        {
                            return foundControl;
                        }
                    }                        
                }
            }
            return null;
        }

        /// <summary>
        /// This method will retrieve all controls implementing IFieldControl interface
        /// </summary>
        /// <param name="controlsCollection">Container collection to retrieve field controls</param>
        /// <param name="fieldNameOrPermissionKey">Tested for field property of IFieldControl. If nothing is found property PermissionKey is tested.</param>
        /// <returns>Array of IFilterFormControl that has Field equals to the <code>fieldName</code></returns>
        /// <exception cref="ArgumentNullException"><code>controlsCollection</code></exception>
        /// <exception cref="ArgumentNullException"><code>fieldName</code> != Empty</exception>
        public static List<IFieldControl> GetFieldControls(this Control.ControlCollection controlsCollection, string fieldNameOrPermissionKey)
        {
            // A null collection raises ArgumentNullException, but a null or empty key raises
            // InvalidOperationException.
            if (controlsCollection == null)
            {
                throw new ArgumentNullException("controlsCollection");
            }

            if (string.IsNullOrEmpty(fieldNameOrPermissionKey))
            {
                throw new InvalidOperationException("Empty name of field is not enabled.");
            }

            List<IFieldControl> fieldControls = new List<IFieldControl>();

            // Each IFieldControl is tested in order. A case-insensitive invariant match on Field
            // wins first. Otherwise a relation control matches on PermissionKey. Otherwise a
            // currency box contributes its inner currency control. A control that matches on Field
            // is not tested against the later rules.
            IterateControls<IFieldControl>(controlsCollection, fieldControl =>
            {
                if (!string.IsNullOrEmpty(fieldControl.Field) && fieldControl.Field.Equals(fieldNameOrPermissionKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    fieldControls.Add(fieldControl);
                }
                else if (fieldControl is IRelationControl && fieldControl.PermissionKey != null && fieldControl.PermissionKey.Equals(fieldNameOrPermissionKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    fieldControls.Add(fieldControl);
                }
                else if (fieldControl is jalsaRenCurrencyBox)
                {
                    var curBox = fieldControl as jalsaRenCurrencyBox;
                    // CurrencyField is compared only when the box displays the currency enum. The
                    // list then receives the control returned by GetCurrencyControl, not the box
                    // itself.
                    if (curBox.DisplayCurrencyEnum && curBox.CurrencyField.Equals(fieldNameOrPermissionKey, StringComparison.InvariantCultureIgnoreCase))
                    {
                        fieldControls.Add(curBox.GetCurrencyControl());
                    }
                }
                // Returning true keeps IterateControls walking, so every matching control in the
                // tree is collected, not only the first.
                return true;
            });
            return fieldControls;
        }

        /// <summary>
        /// Calls searchFunction on each control of type T in pre-order. A false return stops the
        /// whole walk, and the false passes up through every recursion level.
        /// </summary>
        public static bool IterateControls<T>(this Control.ControlCollection controls, Func<T, bool> searchFunction, bool skipSkipableChildControls= true)
            where T : class
        {
            if (controls == null)
            {
                throw new ArgumentNullException("controls");
            }

            foreach (Control control in controls)
            {
                if (control is T)
                {
                    T castedControl = control as T;

                    if (!searchFunction(castedControl))
                    {
                        return false;
                    }
                }

                // This check runs after the callback, so a control that skips its children is
                // still visited itself.
                if (skipSkipableChildControls)
                {
                    ISkipChildControls skipableChildControls = control as ISkipChildControls;
                    if (skipableChildControls != null && skipableChildControls.SkipChildControls)
                    {
                        continue;
                    }
                }                

                if (control.Controls.Count > 0)
                {
                    // The recursive call leaves skipSkipableChildControls at its default of true.
                    // Passing false therefore affects only the top-level collection.
                    if (!control.Controls.IterateControls(searchFunction))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the first relation control in pre-order whose IsRelationUsedByControl accepts
        /// info, or null when there is none. There is no skip-flag check, so every subtree is
        /// searched.
        /// </summary>
        public static IRelationControl GetRelationControl(this Control.ControlCollection controls, CopyItemRelationInfo info)
        {
            foreach (Control control in controls)
            {
                IRelationControl relationControl = control as IRelationControl;
                if (relationControl != null)
                {
                    if (relationControl.IsRelationUsedByControl(info))
                    {
                        return relationControl;
                    }
                }

                if (control.Controls.Count > 0)
                {
                    relationControl = control.Controls.GetRelationControl(info);
                    if (relationControl != null)
                    {
                        return relationControl;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Stops at the first top-level control whose tree holds a changed IOutlookControl, and
        /// returns that control through changedControl. excludeControl is compared only with child
        /// controls, not with the top-level controls.
        /// </summary>
        public static bool IsAnyControlChanged(this Control.ControlCollection controlsCollection, out IOutlookControl changedControl, IOutlookControl excludeControl = null)
        {
            // The out parameter must be assigned even when the collection is empty and the loop
            // never runs.
            changedControl = null;

            foreach (Control control in controlsCollection)
            {
                // changedControl is meaningful only when this returns true; on false it holds
                // whatever the last check assigned.
                if (IsChangedControl(control, out changedControl, excludeControl))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tests the control itself and then each child. A child is skipped with its whole subtree
        /// when it is excludeControl, and its subtree is pruned when it sets SkipChildControls.
        /// Otherwise the method recurses into children that have controls of their own.
        /// </summary>
        private static bool IsChangedControl(Control control, out IOutlookControl changedControl, IOutlookControl excludeControl = null)
        {
            if (IsControlChanged(control, out changedControl))
            {
                return true;
            }

            // need all sub controls of user control to be tested
            foreach (Control childControl in control.Controls)
            {
                // Skipping here excludes the child and everything beneath it.
                if (childControl == excludeControl)
                {
                    continue;
                }

                if (IsControlChanged(childControl, out changedControl))
                {
                    return true;
                }

                if (childControl is ISkipChildControls && ((ISkipChildControls)childControl).SkipChildControls)
                {
                    continue; // skip children if marked as child that should be skipped
                }

                if (childControl.Controls.Count != 0 && IsChangedControl(childControl, out changedControl, excludeControl))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only an IOutlookControl can count as changed, and its IsChanged value decides. Any other
        /// control yields false and a null out value.
        /// </summary>
        private static bool IsControlChanged(Control childControl, out IOutlookControl outlookControl)
        {
            if (childControl is IOutlookControl)
            {
                outlookControl = (IOutlookControl)childControl;
                return outlookControl.IsChanged;
            }

            outlookControl = null;
            return false;
        }
    }
}
