/*
 * Two navigation choices, Auto and Manual, for the code reading them.
 */
namespace UnityEngine.UI.Extensions
{
  public enum NavigationMode
  {
    Auto,
    Manual
  }
}
