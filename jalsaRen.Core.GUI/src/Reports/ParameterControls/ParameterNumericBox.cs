/*
 * Numeric report parameter wrapping the NumericBoxBase editor. The default arrives as a string and
 * is stored as the editor's EditValue. ValidatorType is passed to the editor once, in the
 * constructor. Nullable switches the editor's AllowNullInput. Every EditValueChanged from the
 * editor is passed on as this control's EditValueChanged, with no duplicate check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.Enums;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;

namespace jalsaRen.Core.GUI.Reports.ParameterControls
{
    [ComVisible(false)]
    public class ParameterNumericBox : ParameterBase
    {
        /// <summary>
        /// Backing field for Nullable. The editor setting is derived from it in the setter.
        /// </summary>
        bool nullable;
        private System.ComponentModel.IContainer components = null;
        private jalsaRen.Core.GUI.Common.NumericBoxBase nbxParameter;

        /// <summary>
        /// Инициализирует новый экземпляр класса ParameterNumericBox.
        /// </summary>
        public ParameterNumericBox(string prompt, string defaultValue, ValidatorTypes validatorType)
            : base()
        {
            InitializeComponent();

            Text = prompt;
            // The default string is assigned as it is. Any parsing is up to NumericBoxBase.
            EditValue = defaultValue;
            // The validator type is applied after the default is stored, and both happen before
            // the change handler is attached, so construction raises no EditValueChanged.
            ValidatorType = validatorType;

            nbxParameter.EditValueChanged += (sender, e) => InvokeEditValueChanged();
        }

        public override bool Nullable
        {
            get { return nullable; }
            set
            {
                nullable = value;
                // The flag is copied into AllowNullInput, so an empty number is accepted only when
                // the control is nullable.
                nbxParameter.Properties.AllowNullInput = value ? DefaultBoolean.True : DefaultBoolean.False;
            }
        }

        /// <summary>
        /// Обеспечивает доступ к тексту редактора NumericBox.
        /// </summary>
        public override string EditText
        {
            // This is the editor's displayed text, which can differ from EditValue.
            get { return nbxParameter.Text; }
        }

        /// <summary>
        /// Обеспечивает доступ к значению редактора NumericBox.
        /// </summary>
        public override object EditValue
        {
            get { return nbxParameter.EditValue; }
            protected set { nbxParameter.EditValue = value; }
        }

        /// <summary>
        /// Обеспечивает доступ к типу валидации редактора NumericBox.
        /// </summary>
        public ValidatorTypes ValidatorType
        {
            get { return nbxParameter.ValidatorType; }
            // The private setter means the validator type is fixed by the constructor argument.
            private set { nbxParameter.ValidatorType = value; }
        }

        /// <summary>
        /// Disposes the designer container, if one was created, before the base control disposes
        /// the numeric editor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.nbxParameter = new jalsaRen.Core.GUI.Common.NumericBoxBase();
            ((System.ComponentModel.ISupportInitialize)(this.nbxParameter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // nbxParameter
            // 
            this.nbxParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nbxParameter.Location = new System.Drawing.Point(0, 0);
            this.nbxParameter.MinimumSize = new System.Drawing.Size(120, 20);
            this.nbxParameter.Name = "nbxParameter";
            this.nbxParameter.Properties.MaxLength = 256;
            this.nbxParameter.Size = new System.Drawing.Size(261, 20);
            this.nbxParameter.TabIndex = 3;
            // 
            // ParameterNumericBox
            // 
            this.Controls.Add(this.nbxParameter);
            this.Name = "ParameterNumericBox";
            this.Size = new System.Drawing.Size(261, 20);
            ((System.ComponentModel.ISupportInitialize)(this.nbxParameter.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
