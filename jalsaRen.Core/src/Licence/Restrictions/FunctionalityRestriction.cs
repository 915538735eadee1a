using jalsaRen.Core.Licence.Enumerations;

namespace jalsaRen.Core.Licence.Restrictions
{
    /// <summary>
    /// Структура для хранения:
    /// 1) Функционала, которого коснулась установленная в системе лицензионная рестрикция
    /// 2) Выстановленны рестрикий
    /// 3) Сообщение, которое может использоваться при предупреждении, что установленная в системе рестрикция не позволяет осутствтить
    /// данный функционал
    /// </summary>
    public class FunctionalityRestriction
    {
        /// <summary>
        /// Holds the affected functionality, the restriction that applies to it, and a message for
        /// warning the user.
        /// </summary>
        public FunctionalityRestriction(Functionality functionality, LicenseRestriction restriction, string message)
        {
            this.Functionality = functionality;
            this.Restriction = restriction;
            this.Message = message;
        }

        public Functionality Functionality { get; }

        public LicenseRestriction Restriction { get; }

        public string Message { get; }
    }
}
