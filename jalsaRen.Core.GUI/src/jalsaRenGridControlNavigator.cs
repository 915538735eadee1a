namespace jalsaRen.Core.GUI
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    
    /// <summary>
    /// Представляет элемент управления навигации.
    /// </summary>
    public class jalsaRenGridControlNavigator : GridControlNavigator
    {
        /// <summary>
        /// Инициализирует новый экземпляр jalsaRen.Core.GUI.jalsaRenGridControlNavigator класса.
        /// </summary>
        /// <param name="control">Управление, на который ссылается экземпляр класса.</param>
        public jalsaRenGridControlNavigator(GridControl control)
            : base(control)
        { }

        /// <summary>
        /// Создаёт специальный набор кнопок, используемых элементом управления навигатора.
        /// </summary>
        /// <returns>The new buttons created.</returns>
        protected override NavigatorButtonsBase CreateButtons()
        {
            // Supplies custom button set so the extra button below is added to the navigator.
            return new jalsaRenNavigatorButtons(this);
        }
    }
}
