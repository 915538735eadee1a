/*
 * Pairs a display text with a byte value for a mandatory level, both fixed after construction.
 * ToString returns the text, which list-style controls use for display.
 */
namespace jalsaRen.Core.Administration.Pages.ColumnPermissionsPage
{
    public class MandatoryLevel
    {
        public string MandatoryLevelText { get; private set; }
        public byte MandatoryLevelValue { get; private set; }

        /// <summary>
        /// Neither argument is checked, so a null text makes ToString return null.
        /// </summary>
        public MandatoryLevel(string mandatoryLevelText, byte mandatoryLevelValue)
        {
            MandatoryLevelText = mandatoryLevelText;
            MandatoryLevelValue = mandatoryLevelValue;
        }

        public override string ToString()
        {
            return MandatoryLevelText;
        }
    }
}
