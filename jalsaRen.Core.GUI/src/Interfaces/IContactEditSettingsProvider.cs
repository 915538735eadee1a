using System.Linq;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// This persists which display option each contact edit control uses, keyed by the control's
    /// name.
    /// </summary>
    public interface IContactEditSettingsProvider
    {
        /// <summary>
        /// Load selected available option.
        /// </summary>
        /// <param name="contactEditName">The contact edit name.</param>
        /// <param name="defaultOption">The default option.</param>
        /// <param name="availableOptions">The available options.</param>
        /// <returns>The loaded selected option or <paramref name="defaultOption"/> value if the loaded option is not from
        /// <paramref name="availableOptions"/>.</returns>
        string LoadSelectedAvailableOption(string contactEditName, string defaultOption, string[] availableOptions);

        /// <summary>
        /// Save selected option.
        /// </summary>
        /// <param name="contactEditName">The contact edit name.</param>
        /// <param name="option">The option.</param>
        void SaveSelectedOption(string contactEditName, string option);
    }
}
