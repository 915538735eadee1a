namespace jalsaRen.Core.GUI
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.NavigatorButtons;

    /// <summary>
    /// jalsaRenViewControlButtons.
    /// </summary>
    public class jalsaRenViewControlButtons : ControlNavigatorButtonCollection
    {
        /// <summary>
        /// Инициализирует новый экземпляр jalsaRen.Core.GUI.jalsaRenViewControlButtons класса.
        /// </summary>
        /// <param name="buttons">Объект содержащий кнопку навигации.</param>
        public jalsaRenViewControlButtons(NavigatorButtonsBase buttons)
            : base(buttons)
        {
        }

        /// <summary>
        /// Фабрика методов для набор классов jalsaRenViewControlButtonsHelper.
        /// </summary>
        /// <param name="buttons">Объект содержащий кнопку навигации.</param>
        protected override void CreateButtons(NavigatorButtonsBase buttons)
        {
            // Standard buttons are created first, so the custom button is always placed after
            // them.
            base.CreateButtons(buttons);
            AddButton(new jalsaRenViewControlButtonsHelper(buttons));
        }
    }
}
