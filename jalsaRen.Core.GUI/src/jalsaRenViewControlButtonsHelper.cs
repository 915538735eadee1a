namespace jalsaRen.Core.GUI
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.NavigatorButtons;

    /// <summary>
    /// jalsaRenViewControlButtonsHelper.
    /// </summary>
    public class jalsaRenViewControlButtonsHelper : ControlNavigatorButtonHelperBase
    {
        /// <summary>
        /// Инициализирует новый экземпляр jalsaRen.Core.GUI.jalsaRenViewControlButtonsHelper класса.
        /// </summary>
        /// <param name="buttons">Контейнер объекта навигации.</param>
        public jalsaRenViewControlButtonsHelper(NavigatorButtonsBase buttons) 
            : base(buttons)
        { }

        /// <summary>
        /// Возвращает тип отображаемой предустановленной кнопки навигатора.
        /// Всегда возврашает значение Custom.
        /// </summary>
        public override NavigatorButtonType ButtonType
        {
            // Reported as Custom so the navigator treats it apart from the predefined buttons.
            get { return NavigatorButtonType.Custom; }
        }

        /// <summary>
        /// Всегда вернет значение true, чтобы на кнопке действия не повлияенно значение
        /// </summary>
        public override bool Enabled
        {
            // Always enabled, regardless of the grid's position or edit state.
            get { return true; }
        }

        /// <summary>
        /// The click does nothing here; handling is left to the navigator's button click event.
        /// </summary>
        protected override void DoDataClick()
        {
        }
    }
}
