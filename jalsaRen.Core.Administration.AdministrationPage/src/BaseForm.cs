using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Dialogs;
using jalsaRen.Core.Administration.AdministrationPage.Interfaces;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Resources;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// Base form for all forms in this project that call SaveItems upon validating fields.
    /// </summary>
    public class BaseForm : DialogBase
    {
        /// <summary>
        /// Whether the form data were changed.
        /// </summary>
        private bool isChanged;

        /// <summary>
        /// Whether value changed events are currently ignored.
        /// </summary>
        private bool suppressValueChangedEvent;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Initializes a new instance of the <see cref="BaseForm"/> class.
        /// </summary>
        public BaseForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Raises the <see cref="ContainerControl.Load" /> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Do not register when user explicitly does not want to have this functionality
            if (this is ISuppressValueChangeCheckOnChildControls)
            {
                return;
            }

            // Only controls present at Load time are registered; controls added later are not
            // tracked.
            this.RegisterEditorsForValueChangedEvent(this.Controls);
        }

        /// <summary>
        /// Determines whether the form data items are changed.
        /// </summary>
        /// <returns><c>true</c> if the form data items are changed; otherwise, <c>false</c>.</returns>
        protected virtual bool IsFormDataChanged()
        {
            return this.isChanged;
        }


        /// <summary>
        /// Registers the editor for value changed event.
        /// <remarks>If the editor implements <see cref="ISuppressValueChangedCheck"/>, no method is registered.</remarks>
        /// </summary>
        /// <param name="control">The control.</param>
        /// <exception cref="ArgumentNullException"><paramref name="control"/> is <see langword="null"/>.</exception>
        protected void RegisterEditorForValueChangedEvent(BaseEdit control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            if (control is ISuppressValueChangedCheck)
            {
                return;
            }

            // Any edit while suppression is off marks the form changed; the flag is never reset
            // here.
            control.EditValueChanged += (sender, args) =>
                {
                    if (this.suppressValueChangedEvent)
                    {
                        return;
                    }

                    this.isChanged = true;
                };
        }

        /// <summary>
        /// Registers the list box for value changed event.
        /// <remarks>If the editor implements <see cref="ISuppressValueChangedCheck"/>, no method is registered.</remarks>
        /// </summary>
        /// <param name="control">The control.</param>
        /// <exception cref="ArgumentNullException"><paramref name="control"/> is <see langword="null"/>.</exception>
        protected void RegisterListBoxForValueChangedEvent(ListBoxControl control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            if (control is ISuppressValueChangedCheck)
            {
                return;
            }

            control.Items.ListChanged += (sender, args) =>
                {
                    if (this.suppressValueChangedEvent)
                    {
                        return;
                    }

                    this.isChanged = true;
                };
        }


        /// <summary>
        /// Registers the grid control for value changed event.
        /// <remarks>If the editor implements <see cref="ISuppressValueChangedCheck"/>, no method is registered.</remarks>
        /// </summary>
        /// <param name="control">The control.</param>
        /// <exception cref="ArgumentNullException"><paramref name="control"/> is <see langword="null"/>.</exception>
        protected void RegisterGridControlForValueChangedEvent(GridView control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            if (control is ISuppressValueChangedCheck)
            {
                return;
            }

            control.CellValueChanging += (sender, args) =>
                {
                    if (this.suppressValueChangedEvent)
                    {
                        return;
                    }

                    // Negative row handles are new item or filter rows, which do not count as data
                    // changes.
                    if (args.RowHandle < 0)
                    {
                        return;
                    }

                    this.isChanged = true;
                };
        }

        /// <summary>
        /// Provides event registration with editors/grids. See also <see cref="RegisterEditorForValueChangedEvent"/> and <see cref="RegisterGridControlForValueChangedEvent"/>.
        /// <remarks>If the form implements neither <see cref="ISuppressValueChangeCheckOnChildControls"/> nor
        /// the control containing the editor, grid control or control with children inherits from <see cref="ISuppressValueChangedCheck"/>, no children registration is done.</remarks>
        /// </summary>
        /// <param name="controls">The controls.</param>
        /// <exception cref="ArgumentNullException"><paramref name="controls"/> is <see langword="null"/>.</exception>
        protected void RegisterEditorsForValueChangedEvent(System.Windows.Forms.Control.ControlCollection controls)
        {
            if (controls == null)
            {
                throw new ArgumentNullException("controls");
            }

            foreach (var control in controls.OfType<BaseEdit>())
            {
                this.RegisterEditorForValueChangedEvent(control);
            }

            foreach (var control in controls.OfType<ListBoxControl>())
            {
                this.RegisterListBoxForValueChangedEvent(control);
            }

            foreach (var control in controls.OfType<GridControl>())
            {
                // The cast assumes every grid's main view is a GridView; another view type throws.
                this.RegisterGridControlForValueChangedEvent((GridView)control.MainView);
            }

            // Recursion reaches nested containers, but a control that suppresses checks on
            // children is skipped with its whole subtree.
            foreach (var control in controls.Cast<System.Windows.Forms.Control>())
            {
                // There is nothing to be iterated, however do not stop, there may be other types inside.
                if (control.Controls.Count == 0)
                {
                    continue;
                }

                // Specialization of a control says not to include child controls.
                if (control is ISuppressValueChangeCheckOnChildControls)
                {
                    continue;
                }

                this.RegisterEditorsForValueChangedEvent(control.Controls);
            }
        }


        /// <summary>
        /// Provides a method to avoid value changed checks on a arbitrary part of a form.
        ///  </summary>
        /// <param name="action">The action to invoke.</param>
        public void SuppressValueChangedEvent(Action action)
        {
            // Suppression is not nested: an inner call ends it for the outer action too.
            this.suppressValueChangedEvent = true;

            try
            {
                action();
            }
            finally
            {
                // Reset in finally so an exception in the action does not leave changes ignored.
                this.suppressValueChangedEvent = false;
            }
        }

        /// <summary>
        /// Handles the FormClosing event of the BaseForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FormClosingEventArgs" /> instance containing the event data.</param>
        private void BaseForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Nothing happened, close quietly.
            if ((this.DialogResult != System.Windows.Forms.DialogResult.Cancel) || !this.IsFormDataChanged())
            {
                return;
            }

            // User cancelled dialog and there are changes made, ask for confirmation.
            string resourceString = jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetResourceString(typeof(BaseForm).Assembly, "PromptDiscardChanges");
            if (MessageBoxHelper.Ask(
                resourceString,
                this,
                System.Windows.Forms.MessageBoxDefaultButton.Button1,
                System.Windows.Forms.MessageBoxIcon.Question)
                == System.Windows.Forms.DialogResult.No)
            {
                // They did not want cancel, cancel closing...
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.KeyPreview = true;
            this.Name = "BaseForm";
            this.Text = "BaseForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BaseForm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
