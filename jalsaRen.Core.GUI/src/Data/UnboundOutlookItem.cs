/*
 * An OutlookItem not tied to a stored record and given the fixed unbound Guid from the application
 * settings. It raises DataChanged whenever a field or its Visible flag changes, and
 * InvokeBulkDataChange folds many changes into one notification.
 */
using System;

namespace jalsaRen.Core.GUI.Data
{
    public class UnboundOutlookItem : jalsaRen.Core.Data.OutlookItem
    {
        bool visible = false;
        bool suppresDataChanged = false;
        internal event EventHandler DataChanged;
        internal UnboundOutlookItem() : base(0)
        {
            ItemGuid = UnboundItemIdentifier;
        }

        public static Guid UnboundItemIdentifier
        {
            get { return Core.ApplicationSettings.UNBOUND_ITEM_GUID; }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                // Setting the same value raises no event.
                if (visible == value) return;
                visible = value;
                RaiseDataChanged();
            }
        }

        public override void SetFieldValue(string fieldName, Type itemType = null, object itemValue = null)
        {
            base.SetFieldValue(fieldName, itemType, itemValue);
            RaiseDataChanged();
        }
        internal void InvokeBulkDataChange(Action changeAction)
        {
            try
            {
                // Events from SetFieldValue inside the action are suppressed. The finally block
                // clears the flag and raises one DataChanged, even if the action throws.
                suppresDataChanged = true;
                changeAction.Invoke();
            }
            finally
            {
                suppresDataChanged = false;
                RaiseDataChanged();
            }
        }
        void RaiseDataChanged()
        {
            if (suppresDataChanged) return;
            // The local copy keeps a handler removed after the check from causing a null call.
            var handler = DataChanged;
            if (handler != null)
                handler(this, System.EventArgs.Empty);
        }

    }
}
