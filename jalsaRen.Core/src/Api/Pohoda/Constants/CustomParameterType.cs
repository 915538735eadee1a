namespace jalsaRen.Core.Api.Pohoda.Constants
{
    /// <summary>
    /// Typen custom property value elementu doporučené objednávky
    /// </summary>
    public class CustomParameterType
    {
        /// <summary>
        /// Textová hodnota
        /// </summary>
        public const string Text = "text";
        /// <summary>
        /// Víceřádková textová hodnota
        /// </summary>
        public const string Memo = "memo";
        /// <summary>
        /// Zastupuje peněžní částku, takže v poli value je hodnota bez měny. Měna se rovněž nevypisuje.
        /// </summary>
        public const string Currency = "currency";
        /// <summary>
        /// Číselná hodnota
        /// </summary>
        public const string Number = "number";
        /// <summary>
        /// Celočíselná hodnota
        /// </summary>
        public const string Integer = "integer";
        /// <summary>
        /// Booleovská hodnota. Pokud má true, zobrazuje se jako 'true', jinak je prázdný element
        /// </summary>
        public const string Boolean = "boolean";
        /// <summary>
        /// Datum a čas
        /// </summary>
        public const string DateTime = "datetime";
        /// <summary>
        /// Výčtový typ. V textu veličiny value je text z Adb (ne ID)
        /// </summary>
        public const string List = "list";
    }
}
