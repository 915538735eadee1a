/*
 * Customer lookup that, after a new related item is created, pushes its read-only state onto the
 * form's superior-item lookup.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.FormsCommon.Controls;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;

namespace ZalteVel.Controls
{
    public class CustomerBox : ParentContactsTextBox
    {
        public override void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            base.LoadItem(diItem, isUpdating);
        }

        /// <summary>
        /// Acts only when the control is Enabled and read-only, so the superior lookup is made
        /// read-only too; throws when the form's field control for that lookup is not a
        /// jalsaRenMultiObjectLookup.
        /// </summary>
        protected override void OnNewRelatedItemCreated(LinkEventArgs args)
        {
            base.OnNewRelatedItemCreated(args);

            if (Permission != ControlPermissionType.Enabled)
            {
                return;
            }

            if (!ReadOnly)
            {
                return;
            }

            var superiorRelation = OutlookItemContainer.ParentItemDetailForm
                                                       .GetFieldControl(GoodsInCartSuperiorItemMultiObjectLookup.FIELD_NAME) as
                                   jalsaRenMultiObjectLookup;

            if (superiorRelation == null)
            {
                throw new InvalidOperationException("Superior item control is of unexpected object type");
            }

            superiorRelation.ReadOnly = ReadOnly;
        }
    }
}
