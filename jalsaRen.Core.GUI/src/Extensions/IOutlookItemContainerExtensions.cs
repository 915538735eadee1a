using System;
using System.Linq;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.GUI.Extensions
{
    public static class IOutlookItemContainerExtensions
    {
        /// <summary>
        /// <remarks>Permission key of relation controls is tested too.</remarks>
        /// </summary>
        public static IFieldControl GetFieldControl(this IOutlookItemContainer instance, string fieldName)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            // SingleOrDefault throws when more than one control matches the field or permission
            // key.
            return instance.Controls.GetFieldControls(fieldName).SingleOrDefault();
        }

        /// <summary>
        /// Searches for <code>IFieldControl</code> control and sets the value in it. Which value can be of type
        /// <code>strin</code> when is set to a simple field or collection of <code>Guid</code>-s, when is set to
        /// realtion. Also if control is jalsaRenNavigationBox, control text is setted successfully.       
        /// </summary>
        /// <param name="instance">Container to search for control within</param>
        /// <param name="fieldName">Containers field name to set the value to</param>
        /// <param name="value">Value to set. Can be <code>string</code>, or <see cref="T:Guid[]"/>. In this case, 
        /// global value is set to an <see cref="T:jalsaRen.Core.Data.ItemIdentificator"/> created from <code>value</code>.</param>
        public static void SetControlValue(this IOutlookItemContainer instance, string fieldName, object value, bool preventValueChanged = false)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            OutlookItemContainerHelper.SetControlValue(instance, fieldName, value, preventValueChanged);
        }
    }
}
