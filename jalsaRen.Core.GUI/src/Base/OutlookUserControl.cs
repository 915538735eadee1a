/*
 * Abstract base for editor controls hosted in an outlook item container. InitializeOutlookControl
 * must run before use: it stores the item store, container and resources provider and creates the
 * permission objects. The container and provider setters call virtual hooks, but only when the
 * reference actually changes. IsChanged ignores writes while the container is missing or still
 * loading controls. When the control's parent changes, the nearest ancestor style controller is
 * pushed down to every DevExpress child control.
 */
namespace jalsaRen.Core.GUI.Base
{
    using Interfaces;
    using Core.Interfaces;
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using GUI.Common.Editors;

    using Core.Data;
    using Core.Data.Permissions;

    [ToolboxItem(false)]
    [TypeDescriptionProvider(typeof(AbstractControlDescriptionProvider<OutlookUserControl, UserControl>))]
    public abstract class OutlookUserControl : UserControl, IOutlookControl, IIsChanged
    {
        private bool isChanged;

        private IOutlookItemContainer outlookItemContainer;

        private IResourcesProvider resourcesProvider;

        private ColumnMandatoryType mandatoryType;

        protected OutlookUserControl()
        {
        }

        public abstract event EventHandler<bool> ItemLocked;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IUserLicenseLocalItemStore ItemStore { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IOutlookItemContainer OutlookItemContainer
        {
            get => this.outlookItemContainer;
            private set
            {
                // Reference comparison: assigning the same container again does not call the hook
                // a second time.
                if (this.outlookItemContainer == value)
                {
                    return;
                }

                this.outlookItemContainer = value;

                this.OnParentOutlookItemContainerChanged();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IResourcesProvider ResourcesProvider
        {
            get => this.resourcesProvider;
            private set
            {
                // As with the container, the change hook runs only when a different provider
                // instance is assigned.
                if (this.resourcesProvider == value)
                {
                    return;
                }

                this.resourcesProvider = value;

                this.OnResourcesProviderChanged();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected PermissionsManager PermissionsManager { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected ControlPermissions ControlPermissions { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsChanged
        {
            get => this.isChanged;
            protected set
            {
                // Writes are dropped when there is no container or while it is loading controls,
                // so values set during LoadItem do not mark the control as changed.
                if (this.OutlookItemContainer?.IsLoadingControls ?? true)
                {
                    return;
                }

                this.isChanged = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public abstract bool IsFilled { get; }


        /// <summary>
        /// Starts as ReadOnly until a derived class sets it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ControlPermissionType Permission { get; protected set; } = ControlPermissionType.ReadOnly;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public abstract bool IsEditable { get; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ColumnMandatoryType MandatoryType
        {
            get => this.mandatoryType;
            protected set
            {
                // The event is raised only on a real change; assigning the current value does
                // nothing.
                if (this.mandatoryType == value)
                {
                    return;
                }

                this.mandatoryType = value;
                this.MandatoryTypeChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Explicit interface member that forwards to the WinForms Visible property.
        /// </summary>
        bool IOutlookControl.Visible => this.Visible;

        /// <summary>
        /// This event makes it possible to determine how to handle a change in MandatoryType
        /// </summary>
        public event EventHandler MandatoryTypeChanged;

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);

            // Runs on every reparenting so child editors take the style controller of the new
            // ancestor chain.
            this.AssignStyleControllerToChildControlsByParent();
        }

        public virtual void OnParentOutlookItemContainerChanged()
        {
        }

        public virtual void OnResourcesProviderChanged()
        {
        }

        /// <summary>
        /// Set UserControl's ItemStore and OutlookItemContainer
        /// </summary>
        /// <param name="itemStore"></param>
        /// <param name="outlookItemContainer"></param>
        /// <param name="resourcesProvider"></param>
        public virtual void InitializeOutlookControl(
            IUserLicenseLocalItemStore itemStore,
            IOutlookItemContainer outlookItemContainer,
            IResourcesProvider resourcesProvider
            )
        {
            // Order matters: ItemStore is set before the container and provider setters run their
            // hooks, but PermissionsManager and ControlPermissions are assigned only afterwards,
            // so the hooks cannot use them yet.
            this.ItemStore = itemStore;
            this.OutlookItemContainer = outlookItemContainer;
            this.ResourcesProvider = resourcesProvider;
            this.PermissionsManager = PermissionsManager.Create(itemStore);
            this.ControlPermissions = new ControlPermissions(itemStore);
        }

        public virtual void SetDefaultValue()
        {
            // The default value is null, passed through the derived SetControlValue.
            this.SetControlValue(null);
        }

        public abstract void InitUserPermissions(OutlookItem diItem, bool isNew);

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "OutlookControls should not be null")]
        public abstract void LoadItem(OutlookItem diItem, bool isUpdating);

        public abstract bool SaveIntoItem(OutlookItem diItem);

        public abstract bool SaveAdditionalData(OutlookItem item);

        public abstract void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null);

        public abstract void SetControlValue(object value);

        public abstract void SetControlValueFromString(string value);

        public abstract void SetControlBackColor(Color color);

        public abstract string GetStringValue();

        void IIsChanged.MakeNotChanged()
        {
            // Writes the field directly, so resetting works even while the container is loading.
            this.isChanged = false;
        }

        public abstract void LockItem(bool performLockAction = true);

        private void AssignStyleControllerToChildControlsByParent()
        {
            // Recursive walk that sets StyleController on every DevExpress BaseControl in the
            // subtree, including this control; when no ancestor has a controller, null is
            // assigned.
            void AssignStyleControllerToChildControls(System.Windows.Forms.Control control, DevExpress.XtraEditors.IStyleController styleController)
            {
                if (control is DevExpress.XtraEditors.BaseControl baseControl)
                {
                    baseControl.StyleController = styleController;
                }

                if (control.Controls.Count <= 0)
                {
                    return;
                }

                foreach (System.Windows.Forms.Control child in control.Controls)
                {
                    AssignStyleControllerToChildControls(child, styleController);
                }
            }

            DevExpress.XtraEditors.IStyleController GetParentStyleController()
            {
                // Walks up from the immediate parent and returns the first ancestor that is itself
                // a style controller.
                for (System.Windows.Forms.Control parent = this.Parent; parent != null; parent = parent.Parent)
                {
                    if (parent is DevExpress.XtraEditors.IStyleController styleController)
                    {
                        return styleController;
                    }
                }

                return null;
            }

            AssignStyleControllerToChildControls(this, GetParentStyleController());
        }
    }
}
