/*
 * Four gradient directions: vertical, horizontal, and the two diagonals.
 */
namespace UnityEngine.UI.Extensions
{
  public enum GradientDir
  {
    Vertical,
    Horizontal,
    DiagonalLeftToRight,
    DiagonalRightToLeft
  }
}
