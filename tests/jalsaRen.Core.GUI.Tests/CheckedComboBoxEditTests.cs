using Xunit;

namespace jalsaRen.Core.GUI.Tests
{
	public class CheckedComboBoxEditTests
	{
		/// <summary>A value going from nothing to empty text is no change of the user's: the record is not marked changed.</summary>
		[Fact]
		public void AnEmptyValueReplacingNoValueIsNotAChange()
		{
			using (var edit = new jalsaRenCheckedComboBoxEdit())
			{
				edit.EditValue = string.Empty;

				Assert.False(edit.IsChanged);
			}
		}
	}
}
