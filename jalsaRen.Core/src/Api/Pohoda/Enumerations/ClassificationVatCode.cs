namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    /// <summary>
    /// Kódy klasifikace DPH (platné do 31.12.2020)
    /// </summary>
    public enum ClassificationVatCode
    {
        /// <summary>
        /// UPO-D 
        /// Umístění zboží v rámci přemístění obchodního majetku,
        /// zboží na území ČR
        /// </summary>
        UD,
        /// <summary>
        /// UPO-DdodEU 
        /// Umístění zboží v rámci přemístění obchodního majetku,
        /// podmíněné daňové osvobození z titulu dodání zboží do jiného státu EU
        /// </summary>
        UDdodEU,
        /// <summary>
        /// UPO-Iveritel 
        /// Umístění zboží v rámci přemístění obchodního majetku,
        /// dovezeného ve svobodném pásmu
        /// </summary>
        UIveritel,
        /// <summary>
        /// UPO-N 
        /// Umístění zboží v rámci přemístění obchodního majetku,
        /// zboží přijaté ze zemí mimo EU
        /// </summary>
        UN,
    }
}
