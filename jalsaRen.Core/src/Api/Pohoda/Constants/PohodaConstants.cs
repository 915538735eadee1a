namespace jalsaRen.Core.Api.Pohoda.Constants
{
    /// <summary>
    /// Typy dokladů
    /// </summary>
    internal class PohodaCartType
    {
        /// <summary>
        /// Faktura - vydaná, přijatá nebo hotovostní
        /// </summary>
        public const string Invoice = "Invoice";
        /// <summary>
        /// Objednávka - vydaná nebo přijatá
        /// </summary>
        public const string Order = "Order";
        /// <summary>
        /// Nabídka - vydaná nebo přijatá
        /// </summary>
        public const string Proposal = "Proposal";
        /// <summary>
        /// Prodejka
        /// </summary>
        public const string SalesVouchers = "SalesVouchers";
    }

    /// <summary>
    /// Typy agend/synchronizovaných objektů
    /// </summary>
    internal class PohodaAgendaType
    {
        /// <summary>
        /// Adresář
        /// </summary>
        public const string AdressBook = "adresar";
        /// <summary>
        /// Faktury 
        /// </summary>
        public const string Invoices = "faktury";
        /// <summary>
        /// Objednávky
        /// </summary>
        public const string Orders = "objednavky";
        /// <summary>
        /// Nabídky
        /// </summary>
        public const string Proposals = "nabidky";
        /// <summary>
        /// Sklad
        /// </summary>
        public const string Stock = "zasoby";
        /// <summary>
        /// Zakázky - 'Projekty'
        /// </summary>
        public static string Contracts = "zakazky";
        /// <summary>
        /// Prodejky
        /// </summary>
        public const string SalesVouchers = "prodejky";
    }

    /// <summary>
    /// Names of accounting-system enumerations.
    /// </summary>
    public class PohodaEnumerations
    {
        public const string Centre = "Centre";
        public const string PriceType = "PriceType";
        public const string SalePrice = "SalePrice";
    }
}
