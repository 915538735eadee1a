/*
 * Role of a dialog button: accept, cancel, or not set.
 */
namespace jalsaRen.Core.GUI.DataImport
{
	public enum ButtonKind
	{
		Undefined,
		Accept,
		Cancel
	}
}
