namespace jalsaRen.Core.Administration.AdministrationPage.Interfaces
{
    /// <summary>
    /// Marker: an editor, list or grid with this interface is not watched for value changes by
    /// <see cref="BaseForm"/>, and neither are its children.
    /// </summary>
    public interface ISuppressValueChangedCheck
    {
    }

    /// <summary>
    /// Marker: the controls on a page with this interface are not registered for value change
    /// checks; the page watches its own values.
    /// </summary>
    public interface ISuppressValueChangeCheckOnChildControls
    {
    }
}
