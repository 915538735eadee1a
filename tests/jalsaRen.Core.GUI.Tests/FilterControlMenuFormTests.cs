using System.Reflection;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.GUI.Forms;
using Xunit;

namespace jalsaRen.Core.GUI.Tests
{
	public class FilterControlMenuFormTests
	{
		/// <summary>A popup built from a menu without items: spinning down in its search box handles the spin and selects nothing.</summary>
		[Fact]
		public void SpinningInThePopupOfAnEmptyMenuSelectsNothing()
		{
			using (var form = new FilterControlMenuForm(new DXPopupMenu(), null))
			{
				var search = (TextEdit)form.Controls.Find("tbLookup", true)[0];
				var spin = new SpinEventArgs(false);

				typeof(TextEdit).GetMethod("RaiseSpin", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(search, new object[] { spin });

				Assert.True(spin.Handled);
				Assert.Equal(-1, ((ListBoxControl)form.Controls.Find("lbLookupItems", true)[0]).SelectedIndex);
			}
		}
	}
}
