using System.Reflection;
using Xunit;

namespace jalsaRen.Core.GUI.Tests
{
	public class ContactEditTests
	{
		/// <summary>With the default empty list of options without call button, every option keeps its call button.</summary>
		[Fact]
		public void WithoutExcludedOptionsTheCallButtonIsAvailable()
		{
			using (var edit = new ContactEdit { Options = new[] { "BusinessTelephoneNumber", "MobileTelephoneNumber" } })
			{
				MethodInfo isCallButtonAvailable = typeof(ContactEdit).GetMethod("IsCallButtonAvailable", BindingFlags.Instance | BindingFlags.NonPublic);

				Assert.True((bool)isCallButtonAvailable.Invoke(edit, new object[] { "MobileTelephoneNumber" }));
			}
		}
	}
}
