/*
 * Lookup control for a calendar item's superior item. It fixes the permission key to
 * "SuperiorItem" and supplies CalendarSuperiorItemDescriptor as the descriptor type.
 */
namespace jalsaRen.Core.Office.Addins.CalendarAddin.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using GUI.Data.DatabaseObjectDescriptors;
    using Office.Controls;

    public class CalendarMultiObjectLookup : SuperiorItemControlBase
    {
        #region Properties
        /// <summary>
        /// Hiding the property from the designer keeps it from being shown or serialized, which
        /// would call the setter, and the setter always throws.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string PermissionKey
        {
            get
            {
                return "SuperiorItem";
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        protected override Type DatabaseObjectDescriptor
        {
            get { return typeof(CalendarSuperiorItemDescriptor); }
        }
        #endregion
    }
}
