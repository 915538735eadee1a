/*
 * Kinds of superior-item descriptor: cart, email, task, work report.
 */
namespace jalsaRen.Core.GUI.Enums
{
	public enum DatabaseObjectDescriptorType
	{
		CartSuperiorItemDescriptor,
		EmailSuperiorItemDescriptor,
		TaskSuperiorItemDescriptor,
		WorkReportSuperiorItemDescriptor
	}
}
