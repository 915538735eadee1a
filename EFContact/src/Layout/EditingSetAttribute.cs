using System;

namespace EFContact.Layout
{
	/// <summary>
	/// The set of editors a container belongs to.
	/// </summary>
	public enum EditingSet
	{
		System
	}

	/// <summary>
	/// Marks a detail container with the set of editors it belongs to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class EditingSetAttribute : Attribute
	{
		public EditingSetAttribute(EditingSet editingSet)
		{
			EditingSet = editingSet;
		}

		public EditingSet EditingSet { get; }
	}
}
