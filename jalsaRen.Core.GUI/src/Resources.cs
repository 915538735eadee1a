using System.Drawing;

namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// The pictures of the welcome screen pages, taken by name from the product's resource library.
	/// </summary>
	internal static class Resources
	{
		internal static Bitmap WebAccess => GetBitmap(nameof(WebAccess));

		internal static Bitmap AppleWhite => GetBitmap(nameof(AppleWhite));

		internal static Bitmap AndroidLogoWhite => GetBitmap(nameof(AndroidLogoWhite));

		internal static Bitmap WindowsLogoWhite => GetBitmap(nameof(WindowsLogoWhite));

		internal static Bitmap WindowsLogoGray => GetBitmap(nameof(WindowsLogoGray));

		internal static Bitmap WelcomeScreenError => GetBitmap(nameof(WelcomeScreenError));

		private static Bitmap GetBitmap(string name)
		{
			return jalsaRen.Resources.ResourceManager.Instance.GetBitmap(name);
		}
	}
}
