using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace jalsaRen.Core.GUI.WPF.Helpers
{
    /// <summary>
    /// Working area of the screen a window is on, in device-independent units.
    /// </summary>
    internal static class ScreenHelper
    {
        public static Rect GetScreenWorkArea(Window window)
        {
            var area = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(window).Handle).WorkingArea;
            var fromDevice = PresentationSource.FromVisual(window)?.CompositionTarget?.TransformFromDevice ?? Matrix.Identity;
            return new Rect(fromDevice.Transform(new Point(area.Left, area.Top)), fromDevice.Transform(new Point(area.Right, area.Bottom)));
        }
    }

    internal static class FrameworkElementPositionExtensions
    {
        /// <summary>
        /// Top of the element within its parent element.
        /// </summary>
        public static double GetTop(this FrameworkElement element)
        {
            return VisualTreeHelper.GetParent(element) is UIElement parent ? element.TranslatePoint(new Point(0, 0), parent).Y : 0;
        }
    }
}
