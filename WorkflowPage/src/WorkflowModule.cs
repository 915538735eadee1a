/*
 * Registers the "Workflow" administration module, whose icon comes from the embedded
 * "Processes.ico" resource.
 */
using System.Drawing;
using AdministrationPage;

namespace WorkflowPage {
	/// <summary>
	/// Summary description for WorkflowModule.
	/// </summary>
	public class WorkflowModule : AdministrationModule {
		public override string Name {
			get {return "Workflow";}
		}

		public override Icon Icon {
			get {return new Icon(GetType(), "Processes.ico");}
		}
	}
}
