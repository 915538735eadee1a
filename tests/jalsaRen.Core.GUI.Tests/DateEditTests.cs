using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Enums;
using Xunit;

namespace jalsaRen.Core.GUI.Tests
{
	public class DateEditTests
	{
		/// <summary>
		/// Under the Modern application style a date edit set to the Classic style takes the Classic width
		/// (80) plus the Modern clear button (26), not the Modern width it was created with.
		/// </summary>
		[Fact]
		public void AClassicDateEditInTheModernApplicationTakesTheClassicWidth()
		{
			int style = RegistrySettings.GetDWordUserSetting("ApplicationVisualStyle", (int)ApplicationVisualStyle.Modern, ApplicationSettings.REGISTRY_KEY_SETTINGS);
			RegistrySettings.SaveUserSetting("ApplicationVisualStyle", (int)ApplicationVisualStyle.Modern, ApplicationSettings.REGISTRY_KEY_SETTINGS);
			try
			{
				using (var edit = new jalsaRenDateEdit())
				{
					edit.ControlVisualStyle = ControlVisualStyle.Classic;

					Assert.Equal(106, edit.MinimumSize.Width);
				}
			}
			finally
			{
				RegistrySettings.SaveUserSetting("ApplicationVisualStyle", style, ApplicationSettings.REGISTRY_KEY_SETTINGS);
			}
		}
	}
}
