/*
 * View model for one workflow-state button. It exposes colours, a 16-pixel symbol, a tooltip and
 * an enabled flag for WPF binding, all derived from the state's item type and its clicked flag.
 * Setting WorkflowItemType or IsClicked raises PropertyChanged for the properties derived from
 * that value, so bindings refresh. A click is routed by item type: Current resets the panel view,
 * Inactive is ignored, and Active goes through IsClickedChanging, whose handlers can cancel it
 * before it is stored and IsClickedChanged fires.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.WPF.Forms.Enums;
using jalsaRen.Core.GUI.WPF.Forms.Views;
using jalsaRen.Resources;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using ImageSource = System.Windows.Media.ImageSource;

namespace jalsaRen.Core.GUI.WPF.Forms.Models
{
    public class WorkflowStateItemModel : jalsaRen.Core.GUI.Data.WorkflowStateItem, INotifyPropertyChanged
    {
        /// <summary>
        /// Fill colours per item type, used by NormalColor while the button is not clicked.
        /// </summary>
        private static readonly Color _currentStateColor = Color.FromRgb(1, 115, 199);
        private static readonly Color _activeStateColor = Color.FromRgb(33, 155, 70);
        private static readonly Color _inactiveStateColor = Color.FromRgb(179, 179, 179);
        private readonly WorkflowBusinessObject workflowBusinessObject;
        private readonly WorkflowPanelView workflowPanelView;

        public event PropertyChangedEventHandler? PropertyChanged;

        internal event CancelEventHandler? IsClickedChanging;

        internal event EventHandler? IsClickedChanged;

        public WorkflowStatusButtonStyle ButtonStyle { get; set; } = WorkflowStatusButtonStyle.Middle;

        /// <summary>
        /// Lazily filled by Symbol and cleared when WorkflowItemType changes.
        /// </summary>
        private ImageSource symbolImageSource;

        internal WorkflowStateItemModel(EnumValueItem enumValueItem, WorkflowBusinessObject workflowBusinessObject, WorkflowPanelView workflowPanelView) : base(enumValueItem)
        {
            if (workflowBusinessObject == null)
            {
                throw new ArgumentNullException(nameof(workflowBusinessObject));
            }

            if (workflowPanelView == null)
            {
                throw new ArgumentNullException(nameof(workflowPanelView));
            }

            this.workflowBusinessObject = workflowBusinessObject;
            this.workflowPanelView = workflowPanelView;
        }

        /// <summary>
        /// ??= re-runs CreateImageSource on every read that still finds null. For example, an
        /// Active state that has not been visited yields no icon and is recomputed each time.
        /// </summary>
        public ImageSource? Symbol => symbolImageSource ??= CreateImageSource();

        public Visibility SymbolVisibility => Symbol != null ? Visibility.Visible : Visibility.Collapsed;

        public string ToolTipText
        {
            get
            {
                // Passing false keeps the tooltip from throwing on an unknown type; the text then
                // carries no suffix. A locked inactive state shows its text, a line break, then
                // the translated WorkflowLocked string in parentheses.
                string resourceKey = GetResourceKeyByStatus(false);

                return resourceKey != null ? $"{base.Text}{Environment.NewLine}({ResourceManager.GetResourceString(resourceKey)})" : base.Text;
            }
        }

        public bool IsEnabled => WorkflowItemType != GUI.Enums.WorkflowItemType.Inactive;

        /// <summary>
        /// A clicked button uses the active-state colour components as its foreground and white as
        /// its fill, the reverse of an unclicked button.
        /// </summary>
        public Color ForeColor => IsClicked ? Color.FromRgb(33, 155, 70) : Colors.White;

        public Color NormalColor
        {
            get
            {
                if (!IsClicked)
                {
                    switch (WorkflowItemType)
                    {
                        case GUI.Enums.WorkflowItemType.Current:
                            return _currentStateColor;
                        case GUI.Enums.WorkflowItemType.Active:
                            return _activeStateColor;
                        case GUI.Enums.WorkflowItemType.Inactive:
                            return _inactiveStateColor;
                        default:
                            // An unknown item type throws here, which also makes HighlightColor
                            // and PressedColor throw for it.
                            throw new NotImplementedException();
                    }
                }

                return Colors.White;
            }
        }

        /// <summary>
        /// Subtracts 20 from each channel with clamping; for example, the current-state fill (1,
        /// 115, 199) becomes (0, 95, 179).
        /// </summary>
        public Color HighlightColor => GetColorWithAdjustedBrightnes(NormalColor, -20);

        /// <summary>
        /// Disabled buttons reuse the hover shade when pressed. Enabled ones darken by 40, so (33,
        /// 155, 70) becomes (0, 115, 30).
        /// </summary>
        public Color PressedColor => IsEnabled ? GetColorWithAdjustedBrightnes(NormalColor, -40) : HighlightColor;

        public override GUI.Enums.WorkflowItemType WorkflowItemType
        {
            get => base.WorkflowItemType;
            set
            {
                base.WorkflowItemType = value;
                RaisePropertyChagedEvent(nameof(NormalColor));
                RaisePropertyChagedEvent(nameof(HighlightColor));
                RaisePropertyChagedEvent(nameof(PressedColor));
                // Clearing the cache makes the next Symbol read rebuild the icon for the new type.
                symbolImageSource = null!;
                RaisePropertyChagedEvent(nameof(Symbol));
                RaisePropertyChagedEvent(nameof(SymbolVisibility));
                RaisePropertyChagedEvent(nameof(IsEnabled));
                RaisePropertyChagedEvent(nameof(ToolTipText));
            }
        }

        public override bool IsClicked
        {
            get
            {
                return base.IsClicked;
            }
            set
            {
                // This is set as soon as the value differs. The finally then raises IsClicked even
                // when the click is rerouted, ignored or cancelled, so bindings re-read the value
                // actually stored.
                bool needToRaisePropertyChangedEvent = false;
                try
                {
                    if (base.IsClicked != value)
                    {
                        needToRaisePropertyChangedEvent = true;

                        if (value)
                        {
                            // Clicking the Current state does not check it; the panel view instead
                            // clears every checked button and resets the workflow status. Inactive
                            // states ignore the click, and only Active continues.
                            switch (WorkflowItemType)
                            {
                                case GUI.Enums.WorkflowItemType.Current:
                                    workflowPanelView.ResetAllCheckedStatusButtons(null);
                                    workflowPanelView.ResetWorkflowStatus();
                                    return;

                                case GUI.Enums.WorkflowItemType.Inactive:
                                    {
                                        return; // button hasn't changed to checked, so we can return
                                    }

                                case GUI.Enums.WorkflowItemType.Active:
                                    break;

                                default:
                                    throw new NotImplementedException();
                            }
                        }

                        // Unclicking skips the type switch and arrives here directly. Any
                        // IsClickedChanging handler can set Cancel to veto the change before
                        // anything is stored.
                        CancelEventArgs? e = null;
                        IsClickedChanging?.Invoke(this, e = new CancelEventArgs());
                        if (e?.Cancel == true)
                        {
                            return;
                        }

                        // The value is stored only after the veto check. The colour notifications
                        // and IsClickedChanged follow it, so listeners see the new state.
                        base.IsClicked = value;

                        // after property has changed, update GUI
                        RaisePropertyChagedEvent(nameof(ForeColor));
                        RaisePropertyChagedEvent(nameof(NormalColor));
                        RaisePropertyChagedEvent(nameof(HighlightColor));
                        RaisePropertyChagedEvent(nameof(PressedColor));

                        IsClickedChanged?.Invoke(this, System.EventArgs.Empty);
                    }
                }
                finally
                {
                    if (needToRaisePropertyChangedEvent)
                    {
                        RaisePropertyChagedEvent(nameof(IsClicked));
                    }
                }
            }
        }

        private ImageSource? CreateImageSource()
        {
            string? resourceKey = GetResourceKeyByStatus();
            if (resourceKey is null)
            {
                return null;
            }

            var icon = jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap(resourceKey);

            // The SVG is rendered at 16 by 16 device-independent units.
            return DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(icon.SvgImage, new Size(16, 16));
        }

        private string? GetResourceKeyByStatus(bool throwExceptionWhenMissing = true)
        {
            // Current always maps to its icon key. Active gets the visited key only after that
            // state was visited, and null otherwise. Inactive gets either the visited key or the
            // locked key.
            switch (WorkflowItemType)
            {
                case GUI.Enums.WorkflowItemType.Current:
                    return "WorkflowCurrent";

                case GUI.Enums.WorkflowItemType.Active:
                    return workflowBusinessObject.IsWorkflowStatusVisited(StateGuid) ? "WorkflowVisited" : null;

                case GUI.Enums.WorkflowItemType.Inactive:
                    return workflowBusinessObject.IsWorkflowStatusVisited(StateGuid) ? "WorkflowVisited" : "WorkflowLocked";
            }

            // An unknown type throws by default, so Symbol fails for it, while ToolTipText passes
            // false and receives null.
            if (throwExceptionWhenMissing)
            {
                throw new NotImplementedException();
            }

            return null;
        }

        private Color GetColorWithAdjustedBrightnes(Color color, int adjustment)
        {
            byte GetAdjustedValue(byte value, int d)
            {
                // The adjustment is added as an int and then clamped, so 10 - 40 gives 0 rather
                // than wrapping around to 226.
                return (byte)Math.Min(Math.Max(value + d, 0), 255);
            }

            return Color.FromRgb(GetAdjustedValue(color.R, adjustment), GetAdjustedValue(color.G, adjustment), GetAdjustedValue(color.B, adjustment));
        }

        private void RaisePropertyChagedEvent(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
