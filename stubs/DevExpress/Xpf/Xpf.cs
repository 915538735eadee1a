// Stand-in for DevExpress Xpf (WPF; not the real library): plain WPF types written from what this project calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/bars", "DevExpress.Xpf.Bars")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors")]

namespace DevExpress.Xpf.Core
{
    /// <summary>A window whose header items are shown in a strip above its content.</summary>
    public class ThemedWindow : Window
    {
        public ThemedWindow()
        {
            // Template: the header items in a right-aligned row, then the content.
            var header = new FrameworkElementFactory(typeof(ItemsControl));
            header.SetValue(DockPanel.DockProperty, Dock.Top);
            header.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right);
            header.SetValue(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding(nameof(HeaderItems)) { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            var row = new FrameworkElementFactory(typeof(StackPanel));
            row.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            header.SetValue(ItemsControl.ItemsPanelProperty, new ItemsPanelTemplate(row));
            var content = new FrameworkElementFactory(typeof(System.Windows.Documents.AdornerDecorator));
            content.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            var dock = new FrameworkElementFactory(typeof(DockPanel));
            dock.AppendChild(header);
            dock.AppendChild(content);
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.AppendChild(dock);
            Template = new ControlTemplate(typeof(ThemedWindow)) { VisualTree = border };
        }

        /// <summary>
        /// RoundCorners, ShowIcon and ShowTitle are stored but never read, and the template draws
        /// neither icon nor title, unlike DevExpress ThemedWindow, whose own title bar uses them.
        /// </summary>
        public static bool RoundCorners { get; set; }
        public ObservableCollection<object> HeaderItems { get; } = new ObservableCollection<object>();
        public bool ShowIcon { get; set; } = true;
        public bool ShowTitle { get; set; } = true;
    }

    /// <summary>A button shown in a themed window's header.</summary>
    public class HeaderItemControl : ContentControl
    {
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(nameof(Click), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HeaderItemControl));
        public event RoutedEventHandler Click { add => AddHandler(ClickEvent, value); remove => RemoveHandler(ClickEvent, value); }
        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            RaiseEvent(new RoutedEventArgs(ClickEvent, this));
        }
    }

    public class TabControlSelectionChangingEventArgs : EventArgs
    {
        public TabControlSelectionChangingEventArgs(int oldIndex, object oldItem, int newIndex, object newItem)
        {
            OldSelectedIndex = oldIndex; OldSelectedItem = oldItem; NewSelectedIndex = newIndex; NewSelectedItem = newItem;
        }
        public int OldSelectedIndex { get; }
        public object OldSelectedItem { get; }
        public int NewSelectedIndex { get; }
        public object NewSelectedItem { get; }
        public bool Cancel { get; set; }
    }

    public class TabControlSelectionChangedEventArgs : EventArgs
    {
        public TabControlSelectionChangedEventArgs(int oldIndex, object oldItem, int newIndex, object newItem)
        {
            OldSelectedIndex = oldIndex; OldSelectedItem = oldItem; NewSelectedIndex = newIndex; NewSelectedItem = newItem;
        }
        public int OldSelectedIndex { get; }
        public object OldSelectedItem { get; }
        public int NewSelectedIndex { get; }
        public object NewSelectedItem { get; }
    }

    public delegate void TabControlSelectionChangingEventHandler(object sender, TabControlSelectionChangingEventArgs e);
    public delegate void TabControlSelectionChangedEventHandler(object sender, TabControlSelectionChangedEventArgs e);

    /// <summary>A tab control whose selection change can be cancelled.</summary>
    public class DXTabControl : TabControl
    {
        private bool reverting;
        private int lastIndex = -1;
        private object lastItem;

        public new event TabControlSelectionChangedEventHandler SelectionChanged;
        public event TabControlSelectionChangingEventHandler SelectionChanging;

        protected override DependencyObject GetContainerForItemOverride() => new DXTabItem();
        protected override bool IsItemItsOwnContainerOverride(object item) => item is DXTabItem;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (reverting) return;
            var changing = new TabControlSelectionChangingEventArgs(lastIndex, lastItem, SelectedIndex, SelectedItem);
            SelectionChanging?.Invoke(this, changing);
            if (changing.Cancel)
            {
                reverting = true;
                SelectedIndex = lastIndex;
                reverting = false;
                return;
            }
            base.OnSelectionChanged(e);
            var changed = new TabControlSelectionChangedEventArgs(lastIndex, lastItem, SelectedIndex, SelectedItem);
            lastIndex = SelectedIndex;
            lastItem = SelectedItem;
            SelectionChanged?.Invoke(this, changed);
        }

        /// <summary>Selects the tab of an item (a data item or a tab item); false when it is not among the items.</summary>
        public bool SelectTabItem(object item)
        {
            int index = item is DXTabItem tab && !Items.Contains(item) ? ItemContainerGenerator.IndexFromContainer(tab) : Items.IndexOf(item);
            if (index < 0) return false;
            SelectedIndex = index;
            return SelectedIndex == index;
        }
    }

    public class DXTabItem : TabItem
    {
    }

    public class DXImage : Image
    {
    }

    /// <summary>A button; with ButtonKind Toggle it keeps its checked state.</summary>
    public class SimpleButton : ToggleButton
    {
        public DevExpress.Xpf.Editors.ButtonKind ButtonKind { get; set; } = DevExpress.Xpf.Editors.ButtonKind.Simple;
        /// <summary>
        /// Only Toggle changes IsChecked here, so a Repeat button acts like a Simple one, unlike
        /// DevExpress, where a Repeat button keeps raising Click while it is held down.
        /// </summary>
        protected override void OnToggle()
        {
            if (ButtonKind == DevExpress.Xpf.Editors.ButtonKind.Toggle) base.OnToggle();
        }
    }

    /// <summary>Theme names of windows (the plain WPF look is used).</summary>
    /// <summary>Names of the application themes.</summary>
    public static class Theme
    {
        public const string Office2019WhiteName = "Office2019White";
        public const string Office2019ColorfulName = "Office2019Colorful";
        public const string Office2019DarkGrayName = "Office2019DarkGray";
        public const string Office2019BlackName = "Office2019Black";
    }

    public static class ThemeManager
    {
        public static readonly DependencyProperty ThemeNameProperty = DependencyProperty.RegisterAttached("ThemeName", typeof(string), typeof(ThemeManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static string GetThemeName(DependencyObject obj) => (string)obj.GetValue(ThemeNameProperty) ?? ApplicationThemeHelper.ApplicationThemeName;
        public static void SetThemeName(DependencyObject obj, string value) => obj.SetValue(ThemeNameProperty, value);
        /// <summary>
        /// Returns a finished task without loading anything, unlike DevExpress, which loads the
        /// theme's resources ahead of use.
        /// </summary>
        public static Task PreloadThemeResourceAsync(string themeName) => Task.FromResult(0);
    }

    public static class ApplicationThemeHelper
    {
        public static string ApplicationThemeName { get; set; } = "Office2019Colorful";
    }
}

namespace DevExpress.Xpf.Core.Native
{
    /// <summary>Named colours of an svg image replaced by brushes.</summary>
    public class WpfSvgPalette : Dictionary<string, Brush>
    {
    }

    /// <summary>Turns an svg image into a WPF image source.</summary>
    public static class WpfSvgRenderer
    {
        public static ImageSource CreateImageSource(DevExpress.Utils.Svg.SvgImage image, Size size) => CreateImageSource(image, size, null);
        /// <summary>With the palette, a state, a context and whether the image is cached: the plain drawing ignores the last three.</summary>
        public static ImageSource CreateImageSource(DevExpress.Utils.Svg.SvgImage image, Size size, WpfSvgPalette palette, object state, object context, bool cache) => CreateImageSource(image, size, palette);

        public static ImageSource CreateImageSource(DevExpress.Utils.Svg.SvgImage image, Size size, WpfSvgPalette palette)
        {
            if (image == null) return null;
            int w = Math.Max(1, (int)Math.Round(size.Width)), h = Math.Max(1, (int)Math.Round(size.Height));
            using (var bitmap = image.Render(new System.Drawing.Size(w, h)))
            using (var ms = new MemoryStream())
            {
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                ms.Position = 0;
                var source = new BitmapImage();
                source.BeginInit();
                source.CacheOption = BitmapCacheOption.OnLoad;
                source.StreamSource = ms;
                source.EndInit();
                source.Freeze();
                return source;
            }
        }

        public static ImageSource CreateImageSource(DevExpress.Utils.Svg.SvgImage image) => image == null ? null : CreateImageSource(image, new Size(image.Width, image.Height));
    }

    public static class VisualTreeExtensions
    {
        /// <summary>The visual descendants of an element, depth first.</summary>
        public static IEnumerable<DependencyObject> VisualChildren(this DependencyObject element, bool includeStartNode)
        {
            if (element == null) yield break;
            if (includeStartNode) yield return element;
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
                foreach (var child in VisualChildren(VisualTreeHelper.GetChild(element, i), true))
                    yield return child;
        }
    }
}

namespace DevExpress.Xpf.Editors
{
    public enum ButtonKind { Simple, Repeat, Toggle }

    public class ToggleSwitch : ToggleButton
    {
    }
}

namespace DevExpress.Xpf.Editors.Internal
{
    public enum EditorKind { Default }
}

namespace DevExpress.Xpf.Bars
{
    /// <summary>A bar showing its items in a row.</summary>
    public class Bar : ItemsControl
    {
        public Bar()
        {
            var row = new FrameworkElementFactory(typeof(StackPanel));
            row.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            ItemsPanel = new ItemsPanelTemplate(row);
        }
    }

    public class StatusBarControl : Bar
    {
    }

    public class BarStaticItem : ContentControl
    {
    }

    public class BarItemSeparator : Separator
    {
    }
}
