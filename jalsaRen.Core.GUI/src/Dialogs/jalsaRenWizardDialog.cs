/*
 * A wizard base dialog that shows one UserControl step at a time above a bottom panel holding
 * Back, Next, Cancel and Finish buttons. SetStepControls must be called before the form loads.
 * Load docks and hides every step, then moves from index -1 to step 0. Each move lets the current
 * step (cast to IWizardStepControl) veto leaving, hides it, shows the new step, and calls
 * SetDrivers. SetDrivers enables the buttons and swaps Next for Finish on the last step. Finish
 * runs OnWizardFinish, which raises WizardFinish, and then closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Dialogs
{
  public class jalsaRenWizardDialog : OutlookDialog
  {
    public jalsaRenWizardDialog()
    {
      InitializeComponent();
      // The value -1 means no step is shown yet. ShowNextControl(+1) in Load moves it to 0.
      currentStepIndex = -1;
      wizardStepsControls = null;
    }

    public jalsaRenWizardDialog( IUserLicenseLocalItemStore itemStore, IFormManager formManager )
      : base(  itemStore, formManager )
    {
      InitializeComponent();
      currentStepIndex = -1;
      wizardStepsControls = null;
    }

    /// <summary>
    /// Each control must implement IWizardStepControl, because ShowNextControl casts every step to
    /// that interface.
    /// </summary>
    public void SetStepControls( UserControl[] wizardStepsControls )
    {
      this.wizardStepsControls = wizardStepsControls;
      this.Controls.AddRange( wizardStepsControls );
    }

    /// <summary>
    /// Override this to act on finish. Calling base is what raises WizardFinish.
    /// </summary>
    protected virtual void OnWizardFinish()
    {
      FireWizardFinishEvent();
    }

    public event EventHandler WizardFinish;

    #region Buttons

    void btnCancel_Click( object sender, System.EventArgs e )
    {
      Close();
    }

    void btnBack_Click( object sender, System.EventArgs e )
    {
      ShowNextControl( -1 );
    }

    void btnNext_Click( object sender, System.EventArgs e )
    {
      ShowNextControl( +1 );
    }

    void btnFinish_Click( object sender, System.EventArgs e )
    {
      // Finish is ignored unless the last step is the current one.
      if ( currentStepIndex < wizardStepsControls.Length - 1 ) return;
      OnWizardFinish();
      Close();
    }
    #endregion

    #region Show / Hide Controls

    /// <summary>
    /// The argument inc is +1 or -1. The veto is skipped while the index is -1. A vetoed move keeps
    /// the current step shown and leaves the index unchanged. The new index is not range-checked
    /// here; SetDrivers disables Back at step 0 and Next on the last step.
    /// </summary>
    private void ShowNextControl( int inc )
    {
      if ( currentStepIndex > -1 && currentStepIndex < wizardStepsControls.Length )
      {
        if (!((IWizardStepControl)wizardStepsControls[currentStepIndex]).ChangingStepControl((inc > 0))) return;

        wizardStepsControls[ currentStepIndex ].Hide();
      }

      currentStepIndex += inc;
      ( ( IWizardStepControl ) wizardStepsControls[ currentStepIndex ] ).ShowStep();
      wizardStepsControls[ currentStepIndex ].Show();

      // Docking lays out the control at the back of the z-order first. Sending the panel back lets
      // it claim its bottom strip before the Fill-docked step takes the rest.
      pnlWizardDrivers.SendToBack();

      SetDrivers();
    }

    /// <summary>
    /// Next and Finish sit at the same location, so z-order decides which one is visible. Each call
    /// resets the buttons to the middle-step state before applying the first-step and last-step
    /// rules.
    /// </summary>
    private void SetDrivers()
    {
      int numberOfControls = wizardStepsControls.Length;

      btnBack.Enabled = true;
      btnNext.Enabled = true;
      btnFinish.SendToBack();
      btnNext.BringToFront();
      AcceptButton = btnNext;

      // Step 0, or the -1 state during Load, disables Back. A single-step wizard also reaches the
      // last-step check below, so it brings Finish to the front.
      if ( currentStepIndex < 1 )
      {
        btnBack.Enabled = false;
      }
      if ( currentStepIndex >= numberOfControls - 1 )
      {
        btnNext.Enabled = false;
        btnNext.SendToBack();
        btnFinish.BringToFront();
        btnFinish.Focus();
        AcceptButton = btnFinish;
      }
    }
    #endregion

    private void FireWizardFinishEvent() { if ( WizardFinish != null ) WizardFinish( this, System.EventArgs.Empty ); }

    /// <summary>
    /// The step check is skipped in the designer, where SetStepControls is never called. SetDrivers
    /// runs once for the -1 state and then again inside ShowNextControl.
    /// </summary>
    private void jalsaRenWizardDialog_Load( object sender, System.EventArgs e )
    {
      if ( DesignMode ) return;

      if ( wizardStepsControls == null ) throw new InvalidOperationException( "Should call SetStepControls immediately after instatiating this dialog" );

      foreach ( UserControl stepControl in wizardStepsControls )
      {
        stepControl.Dock = DockStyle.Fill;
        stepControl.Hide();
      }

      pnlWizardDrivers.BringToFront();
      SetDrivers();
      ShowNextControl( +1 );
    }

    #region Dispose / InitializeComponent

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) ) components.Dispose();
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( jalsaRenWizardDialog ) );
      this.pnlWizardDrivers = new DevExpress.XtraEditors.PanelControl();
      this.btnNext = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
      this.btnBack = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
      this.btnCancel = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
      this.btnFinish = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
      ( (System.ComponentModel.ISupportInitialize)( this.pnlWizardDrivers ) ).BeginInit();
      this.pnlWizardDrivers.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlWizardDrivers
      // 
      this.pnlWizardDrivers.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.pnlWizardDrivers.Controls.Add( this.btnNext );
      this.pnlWizardDrivers.Controls.Add( this.btnBack );
      this.pnlWizardDrivers.Controls.Add( this.btnCancel );
      this.pnlWizardDrivers.Controls.Add( this.btnFinish );
      this.pnlWizardDrivers.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pnlWizardDrivers.Location = new System.Drawing.Point( 0, 536 );
      this.pnlWizardDrivers.Name = "pnlWizardDrivers";
      this.pnlWizardDrivers.Size = new System.Drawing.Size( 866, 42 );
      this.pnlWizardDrivers.TabIndex = 4;
      // 
      // btnNext
      // 
      this.btnNext.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.btnNext.Location = new System.Drawing.Point( 687, 7 );
      this.btnNext.Name = "btnNext";
      this.btnNext.Size = new System.Drawing.Size( 75, 23 );
      this.btnNext.TabIndex = 5;
      this.btnNext.Text = "BUTTON_NEXT";
      this.btnNext.Translate = "BUTTON_NEXT";
      this.btnNext.Click += new System.EventHandler( this.btnNext_Click );
      // 
      // btnBack
      // 
      this.btnBack.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.btnBack.Location = new System.Drawing.Point( 606, 7 );
      this.btnBack.Name = "btnBack";
      this.btnBack.Size = new System.Drawing.Size( 75, 23 );
      this.btnBack.TabIndex = 4;
      this.btnBack.Text = "BUTTON_BACK";
      this.btnBack.Translate = "BUTTON_BACK";
      this.btnBack.Click += new System.EventHandler( this.btnBack_Click );
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point( 779, 7 );
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
      this.btnCancel.TabIndex = 6;
      this.btnCancel.Text = "BUTTON_CANCEL";
      this.btnCancel.Translate = "BUTTON_CANCEL";
      this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
      // 
      // btnFinish
      // 
      this.btnFinish.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.btnFinish.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnFinish.Location = new System.Drawing.Point( 687, 7 );
      this.btnFinish.Name = "btnFinish";
      this.btnFinish.Size = new System.Drawing.Size( 75, 23 );
      this.btnFinish.TabIndex = 6;
      this.btnFinish.Text = "BUTTON_FINISH";
      this.btnFinish.Translate = "BUTTON_FINISH";
      this.btnFinish.Click += new System.EventHandler( this.btnFinish_Click );
      // 
      // jalsaRenWizardDialog
      // 
      this.AcceptButton = this.btnNext;
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size( 866, 578 );
      this.Controls.Add( this.pnlWizardDrivers );
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.Name = "jalsaRenWizardDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "jalsaRenWizardDialog";
      this.Load += new System.EventHandler( this.jalsaRenWizardDialog_Load );
      ( (System.ComponentModel.ISupportInitialize)( this.pnlWizardDrivers ) ).EndInit();
      this.pnlWizardDrivers.ResumeLayout( false );
      this.ResumeLayout( false );

    }

    protected DevExpress.XtraEditors.PanelControl pnlWizardDrivers;		
    #endregion
    protected PrintableLangButton btnCancel;		
    protected PrintableLangButton btnNext;	
    protected PrintableLangButton btnBack;	
    protected PrintableLangButton btnFinish;
    /// <summary>
    /// This is -1 before Load; after that, it holds the index of the visible step.
    /// </summary>
    private int currentStepIndex;
    private UserControl[] wizardStepsControls;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

  }
}
