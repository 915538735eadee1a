/*
 * Builds the round picture shown in an item detail window's header and keeps it current while the
 * item is edited. The fill is chosen in this order: the item's picture; otherwise, for Contacts
 * and Users with initials, a solid color derived from the full name; otherwise a white folder or
 * type icon on a theme-colored square. Nested notificator classes listen to field controls, a
 * related item's open window or the store, and push changes back through PropertyChanged. Each
 * brush change can be animated through AnimateFill. The constructor sets up the label before the
 * picture, so the first CreateBrush call can already see the initials.
 */
namespace jalsaRen.Core.GUI.WPF.Forms.Models
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    using jalsaRen.Core.Data;
    using jalsaRen.Core.Data.Permissions;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Extensions;
    using jalsaRen.Core.GUI.Helpers.Profile;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
    using jalsaRen.Core.GUI.WPF.Helpers;
    using jalsaRen.Core.Helpers;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.Json.ItemDetailHeader.DataObjects;
    using jalsaRen.Core.Xml.TableDefinition;

    using DevExpress.Utils.Menu;
    using DevExpress.Utils.Svg;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;

    using WindowImage = System.Windows.Controls.Image;
    using WpfColors = System.Windows.Media.Colors;
    using WindowSize = System.Windows.Size;


    internal class ProfilePictureViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies the folder name, theme, table definition, item store and field controls that
        /// every brush and notificator here reads.
        /// </summary>
        protected readonly ItemDetailWindow parentForm;
        /// <summary>
        /// Null when the header definition has no picture element. In that case the picture button
        /// and menu stay hidden and the brush never comes from an image.
        /// </summary>
        private readonly ItemPictureBindingValueChangedNotificator itemPictureBindingValueChangedNotificator;

        /// <summary>
        /// Built on first read of ContextMenuItems and reused after that. RefreshMenuItems works
        /// only on this cached list.
        /// </summary>
        private ObservableCollection<ProfilePictureMenuItemDescriptor> menuItems;
        private ICommand pictureButtonClickCommand;
        /// <summary>
        /// Cached by GetItemSymbol on its first call, so the table definition is searched only
        /// once.
        /// </summary>
        private TableColumn primaryColumn;
        /// <summary>
        /// Backing value for FillBrush. It is written only by ApplyBrushChanges inside the
        /// FillBrush setter, so it still holds the old brush while a before-change animation runs.
        /// </summary>
        private Brush fillBrush;
        private string label;

        /// <summary>
        /// Raised only after the parent form has rendered. A handler may set Storyboard and
        /// AnimationType on the args to control how the new brush appears.
        /// </summary>
        internal event EventHandler<AnimationArgs> AnimateFill;
        public event PropertyChangedEventHandler PropertyChanged;

        public ProfilePictureViewModel(ItemDetailWindow parentForm, Module itemDetailHeaderDefinition)
        {
            if (parentForm == null)
                throw new ArgumentNullException(nameof(parentForm));
            if (itemDetailHeaderDefinition == null)
                throw new ArgumentNullException(nameof(itemDetailHeaderDefinition));

            this.parentForm = parentForm;

            // The label must be set first, because InitializePictureChangeNotificator assigns the
            // first FillBrush, and CreateBrush picks the initials color only when label is
            // non-empty.
            InitializeLabelChangeNotificator(itemDetailHeaderDefinition);
            // Passing the readonly field as out lets the method assign it from inside the
            // constructor. Reads through this.itemPictureBindingValueChangedNotificator in that
            // method already see the new value.
            InitializePictureChangeNotificator(itemDetailHeaderDefinition, out this.itemPictureBindingValueChangedNotificator);
        }

        public string Label
        {
            get => label;
            set
            {
                // Null and empty count as equal, so switching between null and "" raises no
                // PropertyChanged.
                if (label == value || string.IsNullOrEmpty(label) && string.IsNullOrEmpty(value))
                    return;

                label = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Label)));
            }
        }

        private decimal labelOpacity = 1m;
        public decimal LabelOpacity
        {
            get => labelOpacity;
            set
            {
                // Notifies even when the value is unchanged.
                labelOpacity = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LabelOpacity)));
            }
        }

        public Brush FillBrush
        {
            get => fillBrush;
            // The new brush is applied in one of three ways. It can wait for a before-change
            // storyboard to complete, be applied right before an after-change storyboard starts,
            // or be applied at once when no storyboard is supplied or the form isn't rendered yet.
            private set
            {
                AnimationArgs animation = null;
                // The args are created only when the form is rendered. Otherwise animation stays
                // null and the brush is applied directly.
                if (parentForm.IsRendered)
                    AnimateFill?.Invoke(this, animation = new AnimationArgs(fillBrush, value));

                if (animation?.Storyboard != null)
                {
                    if (animation.AnimationType == AnimationArgs.AnimationTypes.AnimationBeforeChange)
                    {
                        // The brush swaps when the first child timeline completes. The storyboard
                        // therefore needs at least one child, or First throws.
                        animation.Storyboard.Children.First().Completed += OnStoryboardCompleted;

                        animation.Storyboard.Begin();
                    }
                    else
                    {
                        ApplyBrushChanges();

                        animation.Storyboard.Begin();
                    }
                }
                else
                {
                    // With no animation and a picture present, the initials are hidden so they
                    // don't draw over the image.
                    if (itemPictureBindingValueChangedNotificator?.Image != null)
                        LabelOpacity = 0m;

                    ApplyBrushChanges();
                }

                // Local functions capture value, so the completion handler applies the brush that
                // was requested at the time the setter ran.
                void OnStoryboardCompleted(object sender, System.EventArgs e)
                {
                    ApplyBrushChanges();
                }

                void ApplyBrushChanges()
                {
                    fillBrush = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FillBrush)));
                }
            }
        }

        public ICommand PictureButtonClickCommand
        {
            // Created lazily. It stays null when the picture control is not a jalsaRenPhotoBox,
            // and CreateLoadImageCommand then runs again on each read.
            get => pictureButtonClickCommand ?? (pictureButtonClickCommand = CreateLoadImageCommand());
        }

        /// <summary>
        /// A missing notificator or control counts as Disabled, so the button is shown only when
        /// the picture control is fully editable.
        /// </summary>
        public Visibility ProfilePictureButtonVisibility => (itemPictureBindingValueChangedNotificator?.ImageControl?.Permission ?? ControlPermissionType.Disabled) switch
        {
            ControlPermissionType.Enabled => Visibility.Visible,
            ControlPermissionType.ReadOnly => Visibility.Collapsed,
            ControlPermissionType.Disabled => Visibility.Collapsed,
            _ => throw new NotImplementedException()
        };

        public virtual string PictureButtonImageResourceKey => "Camera";

        public ImageSource PictureButtonImageSource
        {
            // Renders the SVG resource named by PictureButtonImageResourceKey at 16×16 on every
            // read. Subclasses change the icon by overriding the key.
            get => WpfSvgRenderer.CreateImageSource(jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap(PictureButtonImageResourceKey).SvgImage, new WindowSize(16, 16));
        }

        public ObservableCollection<ProfilePictureMenuItemDescriptor> ContextMenuItems
        {
            get => menuItems ?? (menuItems = CreatePictureMenuItems());
        }

        /// <summary>
        /// Unlike the button, a missing picture control counts as ReadOnly, so the picture itself
        /// stays visible. An editable control shows it only when its edit area is visible.
        /// </summary>
        public Visibility Visibility => (itemPictureBindingValueChangedNotificator?.ImageControl?.Permission ?? ControlPermissionType.ReadOnly) switch
        {
            ControlPermissionType.Enabled => itemPictureBindingValueChangedNotificator.ImageControl.IsEditAreaVisible ? Visibility.Visible : Visibility.Collapsed,
            ControlPermissionType.ReadOnly => Visibility.Visible,
            ControlPermissionType.Disabled => Visibility.Collapsed,
            _ => throw new NotImplementedException()
        };

        internal void RefreshPicture()
        {
            // Only the FirstNotNull picture element registers a refresh delegate. For a plain
            // Field element this call does nothing.
            itemPictureBindingValueChangedNotificator?.InvokePictureRefresh();
        }

        private void InitializeLabelChangeNotificator(Module itemDetailHeaderDefinition)
        {
            // Initials are shown only for the Contacts and Users folders. Other folders never get
            // a label or its name-based color.
            if (parentForm.FolderName != "Contacts" && parentForm.FolderName != "Users")
                return;

            // The full name is taken from the first element of the first header row, which must
            // exist or First throws.
            var fullNameHeaderElement = itemDetailHeaderDefinition.HeaderRows.First().RowElements.First();
            var itemNameChangeNotificator = new FullNameBindingValueChangedNotificator(fullNameHeaderElement, parentForm);

            Label = itemNameChangeNotificator.Value;

            /* Refresh label after change */
            itemNameChangeNotificator.PropertyChanged += (sender, e) =>
            {
                Label = itemNameChangeNotificator.Value;

                // A picture takes priority over the initials color, so label edits keep the image
                // brush in place.
                if (itemPictureBindingValueChangedNotificator?.Image != null)
                    return;

                // While typing, the color is computed without the name. This keeps the background
                // steady until editing finishes.
                FillBrush = CreateBrush(updateBackgroundColor: false);
            };

            /* Refresh brush/colors byt Full name after editation is finished and picture is empty */
            itemNameChangeNotificator.EditationFinished += (sender, e) =>
            {
                // Once editing finishes, the name-based color is recalculated, unless a picture is
                // being shown.
                if (fillBrush is ImageBrush)
                    return;

                FillBrush = CreateBrush();
            };
        }

        private void InitializePictureChangeNotificator(Module itemDetailHeaderDefinition, out ItemPictureBindingValueChangedNotificator itemPictureBindingValueChangedNotificator)
        {
            // The out parameter must be assigned on every path, so it starts as null for headers
            // without a picture element.
            itemPictureBindingValueChangedNotificator = null;
            if (itemDetailHeaderDefinition.Picture != null)
            {
                itemPictureBindingValueChangedNotificator = new ItemPictureBindingValueChangedNotificator(itemDetailHeaderDefinition.Picture, parentForm);

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Visibility)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ProfilePictureButtonVisibility)));
            }

            // Runs even without a picture element, so the first fill always comes from the
            // initials color or the folder icon.
            FillBrush = CreateBrush(this.itemPictureBindingValueChangedNotificator?.Image);
            if (this.itemPictureBindingValueChangedNotificator == null)
                return;

            /* Refresh brush/colors after change */
            this.itemPictureBindingValueChangedNotificator.PropertyChanged += (sender, e) => FillBrush = CreateBrush(this.itemPictureBindingValueChangedNotificator.Image);
        }

        /// <summary>
        /// Example: a Contacts item with no picture and label "JD" gets a solid name color. The
        /// same item in another folder, or with an empty label, gets the folder icon brush.
        /// </summary>
        private Brush CreateBrush(System.Drawing.Image sourceImage = null, bool updateBackgroundColor = true)
        {
            if (sourceImage != null)
                return CreateProfilePictureImageBrush(sourceImage);

            var folder = parentForm.FolderName;
            if ((folder == "Contacts" || folder == "Users") && !string.IsNullOrEmpty(label))
                return CreateSolidColorByFullNameBrush(updateBackgroundColor);

            return CreateGeneralImageBrushByFolder();
        }

        private ObservableCollection<ProfilePictureMenuItemDescriptor> CreatePictureMenuItems()
        {
            // Context menu entries can be offered only when the picture control is a
            // jalsaRenPhotoBox. In every other case the list is empty.
            if (!(itemPictureBindingValueChangedNotificator?.ImageControl is jalsaRenPhotoBox photoBox))
                return new ObservableCollection<ProfilePictureMenuItemDescriptor>();

            var descriptors = new List<ProfilePictureMenuItemDescriptor>();
            foreach (DXMenuItem menuItem in ((DXSubMenuItem)photoBox.Menu)?.Items)
            {
                // Items tagged with a StringId outside the supported set are skipped. Items with
                // no StringId tag are always kept.
                if (menuItem.Tag is StringId tag && !ProfilePictureMenuItemDescriptor.supportedMenuItemTags.Contains(tag))
                    continue;

                descriptors.Add(new ProfilePictureMenuItemDescriptor(photoBox, menuItem));
            }

            return new ObservableCollection<ProfilePictureMenuItemDescriptor>(descriptors);
        }

        internal void RefreshMenuItems()
        {
            if (menuItems.IsEmpty())
                return;

            foreach (var descriptor in menuItems)
            {
                descriptor.Refresh();
            }
        }

        /// <summary>
        /// Returns a command that fires the photo box's own Load menu item, so the header button
        /// behaves like that menu entry. If no item has that tag, loadImageMenuItem is null when
        /// the command runs.
        /// </summary>
        protected virtual ICommand CreateLoadImageCommand()
        {
            if (!(itemPictureBindingValueChangedNotificator?.ImageControl is jalsaRenPhotoBox photoBox))
                return null;

            var loadImageMenuItem = ((DXSubMenuItem)photoBox.Menu).Items.OfType<DXMenuItem>()
                                                                  .SingleOrDefault(x => x.Tag is StringId tag && tag == StringId.PictureEditMenuLoad);

            return new Command(() => loadImageMenuItem.GenerateClickEvent());
        }

        private Brush CreateProfilePictureImageBrush(System.Drawing.Image sourceImage)
        {
            // UniformToFill with center alignment fills the picture area and crops any overflow
            // evenly on the left and right.
            return new ImageBrush(ImageHelper.CreateImageSource(sourceImage))
            {
                AlignmentX = AlignmentX.Center,
                Stretch = Stretch.UniformToFill
            };
        }

        /// <summary>
        /// Draws on a 100×100 canvas that the brush scales to the target. The 40-unit icon is
        /// centered at offset (100 − 40) / 2 = 30.
        /// </summary>
        private Brush CreateGeneralImageBrushByFolder()
        {
            var iconSize = 40d;

            /* White icon on colored background*/
            var svgImage = GetItemSymbol();
            // Maps the SVG's black fill to white, so the icon stays light on the colored square.
            var palette = new WpfSvgPalette { { "Black", new SolidColorBrush(WpfColors.White) } };
            var imageSource = WpfSvgRenderer.CreateImageSource(svgImage, new WindowSize(iconSize, iconSize), palette);

            var drawingGroup = new DrawingGroup();
            // Only the four Office 2019 themes are handled. Any other theme throws.
            var backgroundColor = ThemeManager.GetThemeName(parentForm) switch
            {
                Theme.Office2019WhiteName or Theme.Office2019ColorfulName => ModernStyleColorsHelper.GetColorTint(parentForm.FolderName, true),
                Theme.Office2019DarkGrayName => Color.FromArgb(220, 96, 94, 92),
                Theme.Office2019BlackName => Color.FromRgb(50, 50, 50),
                _ => throw new NotImplementedException()
            };

            drawingGroup.Children.Add(new GeometryDrawing(new SolidColorBrush(backgroundColor), new System.Windows.Media.Pen(), new System.Windows.Media.RectangleGeometry(new Rect(0, 0, 100, 100))));
            var offset = (100 - iconSize) / 2;
            drawingGroup.Children.Add(new ImageDrawing(imageSource, new Rect(offset, offset, iconSize, iconSize)));

            return new DrawingBrush { Drawing = drawingGroup };
        }

        private SvgImage GetItemSymbol()
        {
            // Single throws when the table has no Name column or more than one.
            if (primaryColumn == null)
            {
                primaryColumn = parentForm.TableDefinition.Columns.Single(x => x.Type == ColumnType.Name);
            }

            // Defaults to the Name column's image resource. If that is unset, the folder name is
            // used as the resource key.
            var iconByFolderName = primaryColumn?.Image ?? parentForm.FolderName;

            object value = null;
            // A per-item icon is chosen only when the Name column names an image field and lists
            // image items to match against.
            if (primaryColumn != null && !string.IsNullOrEmpty(primaryColumn.ImageField) && !primaryColumn.ImageItems.IsEmpty())
            {
                var imageField = parentForm.TableDefinition.Columns.Single(x => x.ColumnName == primaryColumn.ImageField);
                // A virtual image field has no stored column. Its value is computed by running the
                // field's SQL expression against the item's row.
                if (primaryColumn.VirtualImageField == 1)
                {
                    if (string.IsNullOrEmpty(imageField.Expression))
                        throw new InvalidOperationException("Image field expression is expected to be defined");

                    // A new item has no saved row yet, so value stays null and the default icon is
                    // used.
                    if (!parentForm.IsNewItem)
                    {
                        var sql = "SELECT " + imageField.Expression + " FROM " + parentForm.FolderName + " WHERE ItemID = @ItemGuid";
                        var param = new DbQueryParameter("@ItemGuid", parentForm.ItemGuid);
                        value = parentForm.ItemStore.SearchItemsIntoDataSet(sql, new[] { param })?.GetFirstRow()?[0];
                    }
                }
                else
                {
                    var fieldControl = parentForm.GetFieldControl(primaryColumn.ImageField);
                    if (fieldControl != null)
                    {
                        // The handler removes itself on the first change. Each rebuild of the
                        // brush calls GetItemSymbol again and adds a fresh handler, so handlers
                        // don't pile up.
                        void OnEditValueChanged(object sender, System.EventArgs e)
                        {
                            fieldControl.EditValueChanged -= OnEditValueChanged;

                            // A picture brush wins over the icon, so a change in the image field
                            // doesn't replace a shown picture.
                            if (fillBrush is ImageBrush)
                                return;

                            FillBrush = CreateBrush(updateBackgroundColor: false);
                        }

                        fieldControl.EditValueChanged += OnEditValueChanged;
                        value = fieldControl != null ? fieldControl.EditValue : parentForm[primaryColumn.ImageField];
                    }
                }

                if (value != null)
                {
                    // Enum-typed fields store a rank (int) or an id (Guid). This converts that
                    // into the rank or name form used by the image items, based on the first
                    // item's TypeInternal.
                    if (!string.IsNullOrEmpty(imageField?.EnumType))
                    {
                        var manager = new EnumerationsManager(parentForm.ItemStore, useStaticCache: false);
                        var enumValueItem = imageField.DataType == typeof(int) ? manager.GetEnumValueItemByRank((int)value, imageField.EnumType)
                                                                               : manager.GetEnumValueItem((Guid)value, imageField.EnumType);
                        value = primaryColumn.ImageItems[0].TypeInternal switch
                        {
                            "System.Int32" => enumValueItem.Rank,
                            "System.String" => enumValueItem.Name,
                            _ => throw new NotImplementedException()
                        };
                    }

                    // Compares the value with each item's typed value. If nothing matches, the
                    // column or folder icon from above is kept.
                    iconByFolderName = primaryColumn.ImageItems.FirstOrDefault(x => value.Equals(jalsaRen.Core.Utility.GetObject(x.Value, x.Type)))?.Name ?? iconByFolderName;
                }
            }

            return jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap(iconByFolderName).SvgImage;
        }

        private Brush CreateSolidColorByFullNameBrush(bool updateBackgroundColor = true)
        {
            // Without updateBackgroundColor the color is computed from an empty name. The returned
            // code must be a string that ColorConverter can parse.
            var colorCode = jalsaRen.Core.Utility.GetColorCodeByFullName(updateBackgroundColor ? label : string.Empty);
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(colorCode));
        }

        /// <summary>
        /// Exposes the current header picture as Image and raises PropertyChanged whenever a source
        /// control changes it. ImageControl is the local picture control used for the permission
        /// checks, the menu and the load command.
        /// </summary>
        private class ItemPictureBindingValueChangedNotificator : INotifyPropertyChanged
        {
            private readonly IDataItemDetailForm dataItemDetailForm;

            private System.Drawing.Image image;
            private RefreshImage RefreshItemPicture;
            public event PropertyChangedEventHandler PropertyChanged;

            public ItemPictureBindingValueChangedNotificator(RowElement element, IDataItemDetailForm dataItemDetailForm)
            {
                this.dataItemDetailForm = dataItemDetailForm;

                // A Field element reads one named control. A FirstNotNull element takes the first
                // non-empty picture from several sources, local or related.
                switch (element.ElementType)
                {
                    case ElementType.Field:
                        AssignFieldControlValue(element);
                        break;
                    case ElementType.FirstNotNull:
                        AssignFirstNotNullValue(element);
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }

            public System.Drawing.Image Image
            {
                get => image;
                set
                {
                    // Notifies on every assignment, even when the same image is set again, so each
                    // change in a source rebuilds the brush.
                    image = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Image)));
                }
            }

            internal IFieldControl ImageControl { get; private set; }

            internal void InvokePictureRefresh() => RefreshItemPicture?.Invoke();

            private void AssignFieldControlValue(RowElement element)
            {
                // A Field element must list exactly one source, or Single throws.
                var sourceFieldName = element.Source.Single();
                var fieldControl = ImageControl = dataItemDetailForm.Controls.GetFieldControls(sourceFieldName).FirstOrDefault();
                if (fieldControl == null)
                    throw new InvalidOperationException($"Item detail header parent form does not contain field control for '{sourceFieldName}' field");

                // The initial image goes straight to the backing field, so the constructor raises
                // no PropertyChanged. Later edits go through Image and do notify.
                image = GetFieldControlImage(fieldControl);
                fieldControl.EditValueChanged += (sender, e) => Image = GetFieldControlImage((IFieldControl)sender);
            }

            private void AssignFirstNotNullValue(RowElement element)
            {
                // Resolves the sources in their declared order. That order decides which source
                // wins in GetFirstLabelInFields.
                var sourceFieldControls = element.Source.Select(FindFieldControlByElement).ToArray();

                Refresh(sourceFieldControls);
                foreach (var source in sourceFieldControls)
                {
                    source.EditValueChanged += OnSourceFieldControlEditValueChanged;
                }

                // Stores the recompute step so RefreshPicture can pull the first non-empty picture
                // again on request.
                RefreshItemPicture += () => Refresh(sourceFieldControls);

                void OnSourceFieldControlEditValueChanged(object sender, System.EventArgs e) => Refresh(sourceFieldControls);
            }

            private System.Drawing.Image GetFieldControlImage(ISimpleFieldControl fieldControl)
            {
                // A preview box counts only when it is filled. For any other control, EditValue
                // must be an Image or null, or the cast throws.
                return fieldControl switch
                {
                    jalsaRenPreviewBox previewBox => previewBox.IsFilled ? previewBox.Image : null,
                    jalsaRenPictureEdit pictureEdit => pictureEdit.Image,
                    _ => (System.Drawing.Image)fieldControl.EditValue
                };
            }

            #region MultipleLabel

            void Refresh(ISimpleFieldControl[] sourceFieldControls)
            {
                Image = GetFirstLabelInFields(sourceFieldControls);
            }

            System.Drawing.Image GetFirstLabelInFields(ISimpleFieldControl[] sourceFieldControls)
            {
                // Because && binds tighter than ||, a source is chosen when it is a filled field
                // control or when its EditValue is non-empty. For the relation wrapper, the
                // related image is read once here and again in GetFieldControlImage.
                var firstFieldWithLabel = sourceFieldControls.FirstOrDefault(x => x is IFieldControl fieldControl && fieldControl.IsFilled || !x.EditValue.IsNullOrEmptyOrDefault());
                if (firstFieldWithLabel == null)
                    return null;

                return GetFieldControlImage(firstFieldWithLabel);
            }

            ISimpleFieldControl FindFieldControlByElement(string sourceElement)
            {
                // A name without a dot is a local field control, and it also becomes ImageControl.
                // "Relation.Field" refers to a field of a related item. Example: "Company.Picture"
                // gives a wrapper with relation type "Company" and picture field "Picture".
                var parts = sourceElement.Split('.');
                if (parts.Length == 1)
                {
                    return ImageControl = dataItemDetailForm.Controls.GetFieldControls(sourceElement).FirstOrDefault();
                }

                var firstChar = parts.First();
                // The first segment must have no lowercase letters. Otherwise this throws.
                if (firstChar.Any(x => char.IsLower(x)))
                    throw new NotImplementedException();
                return new SingleRelationFieldWrapper(parts.First(), parts.Last(), dataItemDetailForm);
            }

            #endregion

            private delegate void RefreshImage();
        }

        /// <summary>
        /// Makes a picture field of a single related item look like a local field control.
        /// EditValue finds the related item and returns its picture, and EditValueChanged fires
        /// when the relation selection changes or the related item's open window edits its picture.
        /// </summary>
        private class SingleRelationFieldWrapper : ISimpleFieldControl
        {
            private readonly string relationType;
            private readonly string pictureFieldName;
            private readonly Guid itemGuid;
            private readonly ILocalItemStore itemStore;
            private readonly IFormManager formManager;
            private readonly IRelationControl relationControl;

            private IDataItemDetailForm relatedItemDetailForm;

            public event EventHandler EditValueChanged;

            internal SingleRelationFieldWrapper(string relationType, string pictureFieldName, IDataItemDetailForm dataItemDetailForm)
            {
                this.relationType = relationType;
                this.pictureFieldName = pictureFieldName;
                this.itemGuid = dataItemDetailForm.ItemGuid;
                this.itemStore = dataItemDetailForm.ItemStore;
                this.formManager = dataItemDetailForm.FormManager;

                // If the window has no matching relation control, EditValue falls back to the
                // relation stored for this item.
                relationControl = dataItemDetailForm.Controls.All(x => x is IRelationControl control && control.RelationType == relationType)
                                                             .SingleOrDefault() as IRelationControl;

                if (relationControl != null)
                    relationControl.EditValueChanged += (sender, e) => EditValueChanged?.Invoke(sender, e);
            }

            public string Field
            {
                get => pictureFieldName;
                // The picture field name is fixed when the wrapper is built and can't be
                // reassigned.
                set => throw new NotImplementedException();
            }

            public object EditValue
            {
                get
                {
                    // Prefers the relation control's current selection, so a changed but unsaved
                    // choice already shows its picture.
                    ItemIdentificator itemIdentificator = relationControl != null ? relationControl.GetSelectedItemIdentificator() : new jalsaRen.Core.Data.RelationsManager(itemStore).GetSingleRelatedItemIdentificator(itemGuid, relationType);
                    if (itemIdentificator == null)
                        return null;

                    return GetRelatedItemImage(itemIdentificator);
                }
            }

            // Forwards to the wrapper's subscribers at the time of the change, so a window found on
            // a read made before anyone subscribed still reports its picture edits.
            private void OnRelatedImageEditValueChanged(object sender, System.EventArgs e) => EditValueChanged?.Invoke(sender, e);

            private object GetRelatedItemImage(ItemIdentificator itemIdentificator)
            {
                // When the relation now points to a different item, the cached window is dropped
                // and its picture control unsubscribed, so edits in the old window stop raising
                // EditValueChanged.
                if (relatedItemDetailForm != null && relatedItemDetailForm.ItemGuid != itemIdentificator.ItemGuid)
                {
                    var imageControl = relatedItemDetailForm.Controls.GetFieldControls(Field).FirstOrDefault();
                    if (imageControl != null)
                        imageControl.EditValueChanged -= OnRelatedImageEditValueChanged;
                    relatedItemDetailForm = null;
                }

                // Subscription happens only when the window is first found. Later reads of the
                // same window would otherwise add duplicate handlers.
                var isNewRelatedItemDetailForm = relatedItemDetailForm == null;
                if (relatedItemDetailForm == null)
                    relatedItemDetailForm = formManager.GetOpenedFormByItemGuid(itemIdentificator.ItemGuid);

                if (relatedItemDetailForm != null)
                {
                    var imageControl = relatedItemDetailForm.Controls.GetFieldControls(Field).FirstOrDefault();
                    if (imageControl != null)
                    {
                        if (isNewRelatedItemDetailForm)
                        {
                            imageControl.EditValueChanged += OnRelatedImageEditValueChanged;
                            // When the related window closes, the handler is removed and the cache
                            // cleared. The next read then goes to the store or to a newly opened
                            // window.
                            relatedItemDetailForm.Disposed += (sender, e) =>
                            {
                                imageControl.EditValueChanged -= OnRelatedImageEditValueChanged;
                                relatedItemDetailForm = null;
                            };
                        }

                        // When the related item's window is open, its editor value is used in
                        // place of the stored row. Only PictureEdit editors are supported.
                        if (!imageControl.IsFilled)
                            return null;

                        return imageControl switch
                        {
                            PictureEdit pictureEdit => pictureEdit.Image,
                            _ => throw new NotImplementedException("Image editor is of unsupported type")
                        };
                    }
                }

                // Without an open window with a picture control, only the picture field of the
                // related item's row is loaded from its folder. A missing row or a null field
                // gives no image.
                var param = new DbQueryParameter("@ItemGUID", itemIdentificator.ItemGuid);
                var relatedItemImageDataSet = itemStore.SearchItemsIntoDataSet("ItemID = @ItemGUID", itemIdentificator.FolderName, new[] { param }, fields: new[] { Field });
                if (!relatedItemImageDataSet.DataSetHasData())
                    return null;

                var relatedItemImageItemRow = relatedItemImageDataSet.GetFirstRow();
                if (relatedItemImageItemRow.IsNull(Field))
                    return null;

                var bytes = (byte[])relatedItemImageItemRow[Field];
                return ImagePreviewHelperBase.GetImageFromByteArray(bytes);
            }
        }

        /// <summary>
        /// Adds an EditationFinished event to the base string notificator. Subclasses raise it
        /// through OnEditationFinished when they consider editing done.
        /// </summary>
        private class ItemNameBindingValueChangedNotificator : BindingStringValueChangedNotificator
        {
            internal event EventHandler EditationFinished;

            public ItemNameBindingValueChangedNotificator(RowElement element, ItemDetailWindow dataItemDetailForm, string defaultValue) : base(element, dataItemDetailForm, defaultValue)
            {
            }

            protected void OnEditationFinished()
            {
                EditationFinished?.Invoke(this, System.EventArgs.Empty);
            }
        }

        private class FullNameBindingValueChangedNotificator : ItemNameBindingValueChangedNotificator
        {
            public FullNameBindingValueChangedNotificator(RowElement element, ItemDetailWindow dataItemDetailForm, string defaultValue = null) : base(element, dataItemDetailForm, defaultValue)
            {
            }

            protected override void AssignFieldControlValue(RowElement element)
            {
                // The full-name element must list exactly one source, and its control must be a
                // jalsaRenNameBox, or construction throws.
                var fully_named_control = GetFieldControl(element.Source.Single());
                if (!(fully_named_control is jalsaRenNameBox fullNameControl))
                    throw new InvalidOperationException("jalsaRenNameBox is expected as item name editor control");

                // Assigns the backing value directly during setup. Later updates go through Value.
                value = GetFieldControlValue(fullNameControl);

                /* Using FirstName textbox control as a trigger to finish editation */
                fullNameControl.Controls.Find("tbxFullName", searchAllChildren: false).Single().LostFocus += (sender, e) =>
                {
                    if (!((IFieldControl)sender).IsChanged)
                        return;
                    
                    OnEditationFinished();
                };

                // Every edit recomputes the initials through Value. The view model's handler for
                // that change updates Label and, when no picture is shown, the brush.
                fully_named_control.EditValueChanged += (sender, e) => Value = GetFieldControlValue(fullNameControl);
            }

            protected override string GetFieldControlValue(ISimpleFieldControl fieldControl)
            {
                if (!(fieldControl is jalsaRenNameBox fullNameControl))
                    throw new InvalidOperationException("jalsaRenNameBox is expected as item name editor control");

                // Builds initials from the first characters. Example: "Jane" and "Doe" give "JD",
                // only "Jane" gives "J", and neither gives "" because null chars interpolate as
                // empty.
                var firstLetterOfFirstName = string.IsNullOrEmpty(fullNameControl.FirstName) ? (char?)null : fullNameControl.FirstName.First();
                var firstLetterOfLastName = string.IsNullOrEmpty(fullNameControl.LastName) ? (char?)null : fullNameControl.LastName.First();

                return $"{firstLetterOfFirstName}{firstLetterOfLastName}";
            }
        }

        /// <summary>
        /// Passed to AnimateFill handlers. They see the old and new brush and may supply a
        /// Storyboard and an AnimationType. With no storyboard the brush changes at once, and by
        /// default it changes before the storyboard starts.
        /// </summary>
        internal class AnimationArgs
        {
            public AnimationTypes AnimationType { get; set; } = AnimationTypes.AnimationAfterChange;
            public AnimationArgs(Brush initialBrush, Brush finalBrush)
            {
                InitialBrush = initialBrush;
                FinalBrush = finalBrush;
            }

            public Brush InitialBrush { get; set; }
            public Brush FinalBrush { get; set; }
            public Storyboard Storyboard { get; set; }

            internal enum AnimationTypes
            {
                AnimationBeforeChange,
                AnimationAfterChange
            }
        }
    }
}
