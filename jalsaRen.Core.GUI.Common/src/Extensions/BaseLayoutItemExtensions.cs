using DevExpress.XtraLayout;
using jalsaRen.Core.GUI.Common.Layout;
using System;

namespace jalsaRen.Core.GUI.Common.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="BaseLayoutItem" />.
    /// </summary>
    public static class BaseLayoutItemExtensions
    {
        #region Extension Methods

        /// <summary>
        /// Forces that <see cref="DevExpress.Utils.AppearanceObject" /> object with ItemCaptionTextOptions for hotkey prefix supression is created and assigned by default (allows applying custom font).
        /// </summary>
        /// <param name="baseLayoutItem">The layout item.</param>
        /// <exception cref="System.InvalidOperationException">AppearanceItemCaption was not set to NoneHotkeyPrefixItemCaptionTextOptionsAppearanceObject</exception>
        public static void SetItemCaptionDefaultNoneHotkeyPrefixItemCaptionTextOptions(this BaseLayoutItem baseLayoutItem)
        {
            NoneHotkeyPrefixAppearanceObject appearanceItemCaption = new NoneHotkeyPrefixAppearanceObject();
            // The private backing field is replaced by reflection because no public setter exists.
            // The name must match the DevExpress field.
            ReflectionHelper.SetPrivateMemberOfClass(baseLayoutItem, typeof(BaseLayoutItem), "appearanceItemCaption", appearanceItemCaption);
            // The read-back detects a renamed or missing private field, which would otherwise fail
            // silently.
            if (baseLayoutItem.AppearanceItemCaption != appearanceItemCaption)
                throw new InvalidOperationException("AppearanceItemCaption was not set to NoneHotkeyPrefixItemCaptionTextOptionsAppearanceObject");
        }

        #endregion Extension Methods
    }
}
