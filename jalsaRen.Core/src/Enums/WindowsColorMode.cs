/*
 * Two Windows color modes; LightMode is first, so it is the default value.
 */
namespace jalsaRen.Core.Enums
{
  public enum WindowsColorMode
  {
    LightMode,
    DarkMode
  }
}
