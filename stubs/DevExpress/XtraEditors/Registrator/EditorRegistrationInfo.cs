// Stand-in for DevExpress XtraEditors.Registrator (not the real library): plain .NET written from what this project calls.
// Editors are registered by name; an editor creates its repository item from the entry of its EditorTypeName.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Registrator
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registerMethodName) { RegisterMethodName = registerMethodName; }
        public string RegisterMethodName { get; }
    }

    public enum EditImageIndexes { TextEdit, ButtonEdit, ComboBoxEdit, LookUpEdit, DateEdit, CheckEdit, SpinEdit, MemoEdit, PictureEdit, HyperLinkEdit, ImageComboBoxEdit, CalcEdit, PopupContainerEdit, MRUEdit, TimeEdit, RadioGroup, TrackBar, ProgressBar }

    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible)
        { Name = name; EditorType = editorType; PropertiesType = propertiesType; ViewInfoType = viewInfoType; Painter = painter; DesignTimeVisible = designTimeVisible; }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, System.Drawing.Image image)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible) { Image = image; }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, System.Drawing.Image image, Type accessibleType)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, image) { AccessibleType = accessibleType; }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, EditImageIndexes imageIndex, Type accessibleType)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible) { AccessibleType = accessibleType; }
        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
        public Type ViewInfoType { get; }
        public BaseEditPainter Painter { get; }
        public bool DesignTimeVisible { get; }
        public System.Drawing.Image Image { get; }
        public Type AccessibleType { get; }
        public bool AllowInplaceEditing { get; set; } = true;
    }

    public class EditorClassInfoCollection : List<EditorClassInfo>
    {
        public EditorClassInfo this[string name] => this.LastOrDefault(e => e.Name == name);
        public bool Contains(string name) => this[name] != null;
    }

    public class EditorRegistrationInfo
    {
        static EditorRegistrationInfo defaultInfo;
        public static EditorRegistrationInfo Default => defaultInfo ?? (defaultInfo = new EditorRegistrationInfo());
        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();

        /// <summary>
        /// Only these editors are registered in this stub, so any other name, CalcEdit among them,
        /// makes CreateRepositoryItem and CreateEditor return null. The DevExpress registry also
        /// holds its other built-in editors.
        /// </summary>
        EditorRegistrationInfo()
        {
            void Add(string name, Type edit, Type item) => Editors.Add(new EditorClassInfo(name, edit, item, typeof(ViewInfo.BaseEditViewInfo), new BaseEditPainter(), true));
            Add("TextEdit", typeof(TextEdit), typeof(RepositoryItemTextEdit));
            Add("MemoEdit", typeof(MemoEdit), typeof(RepositoryItemMemoEdit));
            Add("ButtonEdit", typeof(ButtonEdit), typeof(RepositoryItemButtonEdit));
            Add("HyperLinkEdit", typeof(HyperLinkEdit), typeof(RepositoryItemHyperLinkEdit));
            Add("PopupBaseEdit", typeof(PopupBaseEdit), typeof(RepositoryItemPopupBase));
            Add("ComboBoxEdit", typeof(ComboBoxEdit), typeof(RepositoryItemComboBox));
            Add("ImageComboBoxEdit", typeof(ImageComboBoxEdit), typeof(RepositoryItemImageComboBox));
            Add("MRUEdit", typeof(MRUEdit), typeof(RepositoryItemMRUEdit));
            Add("DateEdit", typeof(DateEdit), typeof(RepositoryItemDateEdit));
            Add("SpinEdit", typeof(SpinEdit), typeof(RepositoryItemSpinEdit));
            Add("TimeEdit", typeof(TimeEdit), typeof(RepositoryItemTimeEdit));
            Add("CheckEdit", typeof(CheckEdit), typeof(RepositoryItemCheckEdit));
            Add("ToggleSwitch", typeof(ToggleSwitch), typeof(RepositoryItemToggleSwitch));
            Add("PictureEdit", typeof(PictureEdit), typeof(RepositoryItemPictureEdit));
            Add("RadioGroup", typeof(RadioGroup), typeof(RepositoryItemRadioGroup));
            Add("TrackBarControl", typeof(TrackBarControl), typeof(RepositoryItemTrackBar));
            Add("ZoomTrackBarControl", typeof(ZoomTrackBarControl), typeof(RepositoryItemZoomTrackBar));
            Add("ProgressBarControl", typeof(ProgressBarControl), typeof(RepositoryItemProgressBar));
            Add("MarqueeProgressBarControl", typeof(MarqueeProgressBarControl), typeof(RepositoryItemMarqueeProgressBar));
            Add("PopupContainerEdit", typeof(PopupContainerEdit), typeof(RepositoryItemPopupContainerEdit));
            Add("CheckedComboBoxEdit", typeof(CheckedComboBoxEdit), typeof(RepositoryItemCheckedComboBoxEdit));
            Add("LookUpEdit", typeof(LookUpEdit), typeof(RepositoryItemLookUpEdit));
            Add("SearchLookUpEdit", typeof(SearchLookUpEdit), typeof(RepositoryItemSearchLookUpEdit));
        }

        public RepositoryItem CreateRepositoryItem(string editorName)
        {
            var info = Editors[editorName];
            return info?.PropertiesType == null ? null : (RepositoryItem)Activator.CreateInstance(info.PropertiesType, true);
        }
        public BaseEdit CreateEditor(string editorName)
        {
            var info = Editors[editorName];
            return info?.EditorType == null ? null : (BaseEdit)Activator.CreateInstance(info.EditorType, true);
        }
    }
}
