namespace jalsaRen.Core.GUI
{
    using System.ComponentModel;

    using DevExpress.XtraEditors;

    /// <summary>
    /// jalsaRenNavigatorButtons.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class jalsaRenNavigatorButtons : ControlNavigatorButtons
    {
        /// <summary>
        /// Инициализирует новый экземпляр jalsaRen.Core.GUI.jalsaRenNavigatorButtons класса.
        /// </summary>
        /// <param name="owner">Объект содержащий кнопку навигации.</param>
        public jalsaRenNavigatorButtons(INavigatorOwner owner)
            : base(owner)
        { }

        /// <summary>
        /// Фабрика методов для набор классов jalsaRenViewControlButtons.
        /// </summary>
        /// <returns>Фабрика методов для набор классов jalsaRenViewControlButtons.</returns>
        protected override NavigatorButtonCollectionBase CreateNavigatorButtonCollection()
        {
            // Returns the collection that appends the custom button after the standard ones.
            return new jalsaRenViewControlButtons(this);
        }
    }
}
