namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// Filter editor of the marketing list sources: it builds its criteria over the columns of the
    /// grid given to SetFilterSourceControl.
    /// </summary>
    public class jalsaRenFilterControl : DevExpress.XtraEditors.FilterControl
    {
    }
}
