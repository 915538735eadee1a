/*
 * Keeps a splitter visible only while both the note group and the custom fields control are
 * visible. Each property setter detaches the Hidden and Shown handlers from the control it
 * replaces and attaches them to the new one. Either event then recomputes the splitter's
 * visibility. UpdateSplitterVisibility throws while either property is unset. Both properties must
 * therefore be assigned before either control is hidden or shown.
 */
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Lang;
using System;
using System.ComponentModel;

namespace jalsaRen.Core.GUI.SmartControls
{
    /// <summary>
    /// Splitter item for note layout group and custom fields layout control.
    /// </summary>
    public class NoteAndCustomFieldsSplitterItem : jalsaRenSplitterItem
    {
        /// <summary>
        /// Both fields stay null until their setters run, and UpdateSplitterVisibility refuses to
        /// run while either is null.
        /// </summary>
        private PrintableLangLayoutControlGroup noteLayoutControlGroup = null;
        private jalsaRenGeneralCustomFieldsLayoutItem customFieldsLayoutControl = null;

        public NoteAndCustomFieldsSplitterItem()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets note layout control group related to splitter.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Note group layout control related to splitter.")]
        [Browsable(true)]
        public PrintableLangLayoutControlGroup NoteLayoutControlGroup
        {
            get
            {
                return this.noteLayoutControlGroup;
            }
            set
            {
                // Handlers are detached from the previous group first, so the replaced group no
                // longer drives the splitter. Assigning the same group again leaves it with one
                // handler per event, not two.
                if (this.noteLayoutControlGroup != null)
                {
                    this.noteLayoutControlGroup.Hidden -= new EventHandler(this.OnLayoutControlGroupHidden);
                    this.noteLayoutControlGroup.Shown -= new EventHandler(this.OnLayoutControlGroupShown);
                }

                this.noteLayoutControlGroup = value;

                // Subscribing dereferences the new value, so assigning null throws a
                // NullReferenceException and leaves the field null.
                this.noteLayoutControlGroup.Hidden += new EventHandler(this.OnLayoutControlGroupHidden);
                this.noteLayoutControlGroup.Shown += new EventHandler(this.OnLayoutControlGroupShown);
            }
        }

        /// <summary>
        /// Gets or sets custom fields layout control related to splitter.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Custom fields layout control related to splitter.")]
        [Browsable(true)]
        public jalsaRenGeneralCustomFieldsLayoutItem CustomFieldsLayoutControl
        {
            get
            {
                return this.customFieldsLayoutControl;
            }
            set
            {
                // As with the note group, handlers leave the old control before the new one is
                // stored, so only the current control triggers updates.
                if (this.customFieldsLayoutControl != null)
                {
                    this.customFieldsLayoutControl.Hidden -= new EventHandler(this.OnLayoutControlGroupHidden);
                    this.customFieldsLayoutControl.Shown -= new EventHandler(this.OnLayoutControlGroupShown);
                }

                this.customFieldsLayoutControl = value;

                // The value must not be null, for the same reason as the note group. This
                // control, like the note group, reports both Hidden and Shown.
                this.customFieldsLayoutControl.Hidden += new EventHandler(this.OnLayoutControlGroupHidden);
                this.customFieldsLayoutControl.Shown += new EventHandler(this.OnLayoutControlGroupShown);
            }
        }

        /// <summary>
        /// Updates visibility of this splitter.
        /// </summary>
        public void UpdateSplitterVisibility()
        {
            // Both checks run before any visibility is read, so a missing control fails with a
            // clear message instead of a NullReferenceException.
            if (this.noteLayoutControlGroup == null)
            {
                throw new InvalidOperationException("NoteLayoutControlGroup property must be set");
            }

            if (this.customFieldsLayoutControl == null)
            {
                throw new InvalidOperationException("CustomFieldsLayoutControl property must be set");
            }

            // Only LayoutVisibility.Never on either side hides the splitter. For example, note
            // Always and custom fields Never gives Never, and both Always gives Always. Any other
            // value counts as visible.
            this.Visibility = this.noteLayoutControlGroup.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Never || this.customFieldsLayoutControl.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Never
                ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        }

        /// <summary>
        /// Hidden and Shown both lead to the same full recomputation, so the result depends only on
        /// the two controls' current Visibility, not on which event fired.
        /// </summary>
        private void OnLayoutControlGroupHidden(object sender, System.EventArgs e)
        {
            this.UpdateSplitterVisibility();
        }

        private void OnLayoutControlGroupShown(object sender, System.EventArgs e)
        {
            this.UpdateSplitterVisibility();
        }
    }
}
