namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Item type combo box of modules with a workflow; the workflow view reads the selected type
	/// as the workflow's parent type.
	/// </summary>
	public class jalsaRenWorkflowTypeComboBox : jalsaRenTypeComboBox
	{
	}
}
