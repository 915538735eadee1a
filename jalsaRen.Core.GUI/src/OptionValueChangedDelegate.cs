/*
 * Reports the selected option and its value from a ContactEdit sender.
 */
namespace jalsaRen.Core.GUI
{
	public delegate void OptionValueChangedDelegate(ContactEdit sender, string selectedOption, string optionValue);
}
