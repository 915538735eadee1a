/*
 * Holds one notification shown in a window: title, message, hyperlinks, and the icon and colors
 * chosen from NotificationType. Message is required and Hyperlinks must be non-null. Title,
 * Message and the flags are fixed after construction, and Visible is the only publicly settable
 * property. Visible raises PropertyChanged only when its value actually changes. The color and
 * icon getters throw NotImplementedException for a NotificationType they do not list. The
 * constructor without a type leaves NotificationType at its enum default.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.WPF.Forms.Enums;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace jalsaRen.Core.GUI.WPF.Forms.Models
{
    public class WindowNotificationModel : INotifyPropertyChanged
    {
        private string title;
        private string message;
        /// <summary>
        /// Cache for the rendered icon; it is filled on first read of Symbol.
        /// </summary>
        private ImageSource symbolImageSource;
        /// <summary>
        /// Optional; invoked only when the close button is clicked.
        /// </summary>
        private readonly Action notificationCloseCallback;
        /// <summary>
        /// A notification starts out visible.
        /// </summary>
        private bool visible = true;

        /// <summary>
        /// Title may be null or empty, which collapses both the title and the separator. Omitting
        /// hyperlinks gives an empty array, while passing an explicit null throws.
        /// </summary>
        public WindowNotificationModel(string title, string message, bool hideOnSave = true, Action notificationCloseCallback = null, params NotificationHyperlink[] hyperlinks)
        {
            if (string.IsNullOrEmpty(message))
            {
                throw new ArgumentException("'message' cannot be null or empty.", nameof(message));
            }

            this.Title = title;
            this.Message = message;
            this.HideOnSave = hideOnSave;
            this.notificationCloseCallback = notificationCloseCallback;
            this.Hyperlinks = hyperlinks ?? throw new ArgumentNullException(nameof(hyperlinks));
        }

        /// <summary>
        /// The chained constructor runs first, so message and hyperlink validation happens before
        /// NotificationType is set.
        /// </summary>
        public WindowNotificationModel(NotificationType notificationType, string title, string message, bool hideOnSave = true, Action notificationCloseCallback = null, params NotificationHyperlink[] hyperlinks)
            : this(title, message, hideOnSave, notificationCloseCallback, hyperlinks)
        {
            this.NotificationType = notificationType;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public NotificationType NotificationType { get; }

        public string Title
        {
            get => this.title;
            private set
            {
                if (object.Equals(this.title, value))
                {
                    return;
                }

                this.title = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Title)));
            }
        }

        public string Message
        {
            get => this.message;
            private set
            {
                if (object.Equals(this.message, value))
                {
                    return;
                }

                this.message = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Message)));
            }
        }

        /// <summary>
        /// The cache stays valid because NotificationType cannot change after construction.
        /// </summary>
        public ImageSource Symbol => this.symbolImageSource ?? (this.symbolImageSource = this.CreateImageSource());

        public Color SymbolColor
        {
            get
            {
                switch (this.NotificationType)
                {
                    case NotificationType.Info: return Color.FromRgb(0, 120, 212);
                    case NotificationType.Warning: return Color.FromRgb(121, 119, 117);
                    case NotificationType.Error: return Color.FromRgb(216, 60, 0);
                    default: throw new NotImplementedException();
                }
            }
        }

        public NotificationHyperlink[] Hyperlinks { get; }

        public bool HideOnSave { get; }

        public bool Visible
        {
            get => this.visible;
            set
            {
                if(this.visible == value)
                {
                    return;
                }

                this.visible = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Visible)));
            }
        }

        public Color NotificationBackgroundColor
        {
            get
            {
                switch (this.NotificationType)
                {
                    case NotificationType.Info: return Colors.AliceBlue;
                    case NotificationType.Warning: return Colors.LightYellow;
                    case NotificationType.Error: return Color.FromRgb(255, 217, 204);
                    default: throw new NotImplementedException();
                }
            }
        }

        public Color NotificationBorderColor
        {
            get
            {
                switch(this.NotificationType)
                {
                    case NotificationType.Info: return Colors.LightBlue;
                    case NotificationType.Warning:
                    case NotificationType.Error:
                        // Warning and Error derive their border from the background color by
                        // lowering its HSL saturation and luminance by 0.2 each, giving a darker
                        // shade of the fill.
                        var backgroundColorConverted = new ColorHelper.ColorWrapper(this.NotificationBackgroundColor);

                        ColorHelper.GetHSLFromColor(backgroundColorConverted, out double backgroundColorHUnit, out double backgroundColorSatUnit, out double backgroundColorLumUnit);

                        var borderColorConverted = ColorHelper.GetColorFromHSL(backgroundColorHUnit, backgroundColorSatUnit - 0.2, backgroundColorLumUnit - 0.2);

                        return borderColorConverted.GetMediaColor();

                    default: throw new NotImplementedException();
                }
            }
        }

        public Visibility TitleVisibility => string.IsNullOrEmpty(this.Title) ? Visibility.Collapsed : Visibility.Visible;

        public Visibility MessageVisibility => string.IsNullOrEmpty(this.Message) ? Visibility.Collapsed : Visibility.Visible;

        /// <summary>
        /// The separator is shown only when both the title and the message are non-empty.
        /// </summary>
        public Visibility SeparatorVisibility => string.IsNullOrEmpty(this.Title) || string.IsNullOrEmpty(this.Message) ? Visibility.Collapsed : Visibility.Visible;

        /// <summary>
        /// Compares only title and message, ignoring type, hyperlinks and HideOnSave; two null
        /// titles count as equal. A null other throws NullReferenceException.
        /// </summary>
        public bool IsDuplicate(WindowNotificationModel other)
        {
            return string.Equals(this.title, other.title)
                && string.Equals(this.message, other.message);
        }

        /// <summary>
        /// Only notifies the owner; it does not change Visible itself.
        /// </summary>
        internal void OnHideInfoPanelButtonClick()
        {
            this.notificationCloseCallback?.Invoke();
        }

        private ImageSource CreateImageSource()
        {
            string imageName;

            switch (this.NotificationType)
            {
                // Info and Warning share the same icon, and Error uses the image named "Warning".
                case NotificationType.Info:
                case NotificationType.Warning:
                    imageName = "Information";
                    break;
                case NotificationType.Error:
                    imageName = "Warning";
                    break;
                default:
                    throw new NotImplementedException();
            }

            // Renders the SVG icon at 16×16.
            return WpfSvgRenderer.CreateImageSource(
                jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap(imageName).SvgImage,
                new Size(16, 16),
                null,
                null,
                null,
                true);
        }
    }
}
