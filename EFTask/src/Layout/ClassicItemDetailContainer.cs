using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using jalsaRen.Core.Events;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Layout;


namespace EFTask.Layout
{
    /// <summary>
    /// Classic item detail control.
    /// </summary>
    public partial class ClassicItemDetailContainer : ItemDetailContainerBase
    {
        #region Constructors, destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ClassicItemDetailContainer"/> class.
        /// </summary>
        public ClassicItemDetailContainer()
        {
            // This builds the layout items and points the shared editors' StyleController at
            // layoutControl, so it must run before anything touches layoutControl.
            InitializeComponent();
            // Subscribe only after InitializeComponent, because that call creates layoutControl;
            // before it the field is null and subscribing would throw a NullReferenceException.
            this.layoutControl.GiveFocusToCustomControl += this.OnGiveFocusToCustomControl;
        }
        #endregion Constructors, destructors

        #region Properties

        /// <summary>
        /// Gets layout control with the fields.
        /// </summary>
        public override jalsaRenOutlookFormLayoutControl LayoutControl => this.layoutControl;

        #endregion Properties
    }
}
