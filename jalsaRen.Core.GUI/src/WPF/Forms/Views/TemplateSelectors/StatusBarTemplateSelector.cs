/*
 * Chooses status bar item templates by descriptor type. Separator descriptors get
 * "SeparatorTemplate" and every other item gets "StaticItemTemplate", both found through the
 * resources of the hosting DevExpress Bar.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using jalsaRen.Core.GUI.WPF.Forms.Models.StatusBarDescriptors;

namespace jalsaRen.Core.GUI.WPF.Forms.Views.TemplateSelectors
{
    public class StatusBarTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Resources are resolved from the Bar itself, so any other container throws instead of
            // returning a template.
            Bar statusBar = container as Bar;

            if (statusBar == null)
            {
                throw new System.NotImplementedException();
            }

            if (item is StatusBarSeparatorDescriptor)
            {
                return statusBar.FindResource("SeparatorTemplate") as DataTemplate;
            }

            return statusBar.FindResource("StaticItemTemplate") as DataTemplate;
        }
    }
}
