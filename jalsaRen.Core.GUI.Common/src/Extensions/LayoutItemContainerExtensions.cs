using DevExpress.XtraLayout;
using jalsaRen.Core.GUI.Common.Layout;
using System;

namespace jalsaRen.Core.GUI.Common.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="LayoutItemContainer" />.
    /// </summary>
    public static class LayoutItemContainerExtensions
    {
        #region Extension Methods

        /// <summary>
        /// Forces that <see cref="DevExpress.Utils.AppearanceObject" /> object with ItemCaptionTextOptions for hotkey prefix supression is created and assigned by default (allows applying custom font).
        /// </summary>
        /// <param name="layoutItemContainer">The layout item container.</param>
        /// <exception cref="System.InvalidOperationException">AppearanceGroup was not set to NoneHotkeyPrefixItemCaptionTextOptionsAppearanceObject</exception>
        public static void SetGroupDefaultNoneHotkeyPrefixItemCaptionTextOptions(this LayoutItemContainer layoutItemContainer)
        {
            NoneHotkeyPrefixAppearanceObject appearanceItemCaption = new NoneHotkeyPrefixAppearanceObject();
            // Relies on the private DevExpress field "appearanceGroup"; the check that follows
            // throws if the assignment had no effect.
            ReflectionHelper.SetPrivateMemberOfClass(layoutItemContainer, typeof(LayoutItemContainer), "appearanceGroup", appearanceItemCaption);
            if (layoutItemContainer.AppearanceGroup != appearanceItemCaption)
                throw new InvalidOperationException("AppearanceGroup was not set to NoneHotkeyPrefixItemCaptionTextOptionsAppearanceObject");
        }

        /// <summary>
        /// Forces that <see cref="DevExpress.Utils.AppearanceObject" /> object with ItemCaptionTextOptions for hotkey prefix supression is created and assigned by default (allows applying custom font).
        /// </summary>
        /// <param name="layoutItemContainer">The layout item container.</param>
        /// <exception cref="System.InvalidOperationException">AppearanceTabPage was not set to NoneHotkeyPrefixItemCaptionTextOptionsAppearanceObject</exception>
        public static void SetTabGroupDefaultNoneHotkeyPrefixItemCaptionTextOptions(this LayoutItemContainer layoutItemContainer)
        {
            // Tab pages use a page-appearance type, not a plain appearance object, so a different
            // replacement class is needed here.
            NoneHotkeyPrefixLayoutPageAppereanceAppearance appearanceItemCaption = new NoneHotkeyPrefixLayoutPageAppereanceAppearance();
            // Relies on the private field "appearanceTabPage" existing on LayoutItemContainer.
            ReflectionHelper.SetPrivateMemberOfClass(layoutItemContainer, typeof(LayoutItemContainer), "appearanceTabPage", appearanceItemCaption);
            // The reference check fails when the property getter does not return the injected
            // instance.
            if (layoutItemContainer.AppearanceTabPage != appearanceItemCaption)
                throw new InvalidOperationException("AppearanceTabPage was not set to NoneHotkeyPrefixItemCaptionTextOptionsAppearanceObject");
        }

        #endregion Extension Methods
    }
}
