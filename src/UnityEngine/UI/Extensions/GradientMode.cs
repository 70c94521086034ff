/*
 * Two gradient modes, Global and Local, interpreted by the code that reads them.
 */
namespace UnityEngine.UI.Extensions
{
  public enum GradientMode
	{
		Global,
		Local,
	}
}
