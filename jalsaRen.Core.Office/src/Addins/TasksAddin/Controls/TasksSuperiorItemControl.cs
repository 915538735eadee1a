namespace jalsaRen.Core.Office.Addins.TasksAddin.Controls
{
    using System;
    using System.ComponentModel;
    using GUI.Data.DatabaseObjectDescriptors;
    using Office.Controls;

    /// <summary>
    /// Superior-record lookup for Outlook tasks; it is bound to the Outlook task superior item
    /// descriptor.
    /// </summary>
    public class TasksSuperiorItemControl : SuperiorItemControlBase
    {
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
            get { return typeof(OutlookTaskSuperiorItemDescriptor); }
        }
    }
}
