/*
 * A base dialog that holds a DevExpress tooltip controller. When it is built from an item store,
 * it exposes that store along with a permissions manager, a global-settings manager and control
 * permissions, all created from the same store. The constructors chain so that each one ends up
 * calling InitializeComponent. The public constructors set ItemStore, and only the
 * store-and-form-manager constructor sets FormManager. The protected constructors leave the store,
 * the helpers and FormManager null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.Utils;

using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using System.Drawing;

namespace jalsaRen.Core.GUI.Dialogs
{
  public class OutlookDialog : jalsaRenDialog, IResourcesProvider
  {
    protected readonly PermissionsManager permissionsManager;
    protected readonly ControlPermissions controlPermissions;
    protected readonly GlobalSettingsManager globalSettingsManager;

    protected OutlookDialog()
      : this( false )
    {
    }

    /// <summary>
    /// Calls InitializeComponent after the base constructor, so every constructor chain creates the
    /// tooltip controller before ShowHint can use it.
    /// </summary>
    protected OutlookDialog( bool savePosition )
      : base( savePosition )
    {
      InitializeComponent();
    }

    /// <summary>
    /// Rejects a null store before the three helpers below are built from it.
    /// </summary>
    public OutlookDialog( bool savePosition, IUserLicenseLocalItemStore itemStore )
      : this( savePosition )
    {
      if ( itemStore == null ) throw new ArgumentNullException( "itemStore" );
      ItemStore = itemStore;
      permissionsManager = PermissionsManager.Create( itemStore );

      globalSettingsManager = new GlobalSettingsManager( itemStore );
      controlPermissions = new ControlPermissions( itemStore );
    }

    /// <summary>
    /// Chains with savePosition true. The chained constructor checks the store before formManager
    /// is checked here.
    /// </summary>
    public OutlookDialog( IUserLicenseLocalItemStore itemStore, IFormManager formManager )
      : this( true, itemStore )
    {
      if ( formManager == null ) throw new ArgumentNullException( "formManager" );
      FormManager = formManager;
    }

    public IFormManager FormManager { get; }

    public IUserLicenseLocalItemStore ItemStore { get; }

    public void ShowHint( string toolTipText, Control control )
    {
      toolTipController.ShowHint( toolTipText, control, ToolTipLocation.BottomRight );
    }

    private void InitializeComponent()
    {
      components = new Container();
      toolTipController = new ToolTipController(components);
      SuspendLayout();

      AutoScaleDimensions = new SizeF(6F, 13F);
      ClientSize = new Size(292, 273);
      Name = "OutlookDialog";
      ResumeLayout(false);
    }

    /// <summary>
    /// The tooltip controller was created with components as its container, so disposing the
    /// container also disposes the controller.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    private IContainer components;
    private ToolTipController toolTipController;
  }
}
