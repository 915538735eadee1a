using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Interfaces
{
    /// <summary>
    /// Represents basic properties of address
    /// </summary>
    public interface IPohodaAddress
    {
        /// <summary>
        /// Gets or sets company name
        /// </summary>
        string Company { get; set; }
        /// <summary>
        /// Gets or sets division
        /// </summary>
        string Division { get; set; }
        /// <summary>
        /// Gets or sets name
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Gets or sets city
        /// </summary>
        string City { get; set; }
        /// <summary>
        /// Gets or sets street
        /// </summary>
        string Street { get; set; }
        /// <summary>
        /// Gets or sets zip code
        /// </summary>
        string Zip { get; set; }
        /// <summary>
        /// Gets or sets country
        /// </summary>
        Reference Country { get; set; }
        /// <summary>
        /// Gets or sets phone number
        /// </summary>
        string Phone { get; set; }
        /// <summary>
        /// Gets or sets email address
        /// </summary>
        string Email { get; set; }
    }
}
