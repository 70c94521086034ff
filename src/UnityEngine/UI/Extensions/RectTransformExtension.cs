using UnityEngine;

namespace UnityEngine.UI.Extensions
{
	public static class RectTransformExtension
	{
		/// <summary>
		/// Returns an anchoredPosition under to that places from at the same screen point. The null
		/// cameras treat both as on a Screen Space Overlay canvas.
		/// </summary>
		public static Vector2 switchToRectTransform(this RectTransform from, RectTransform to) { 
			
			Vector2 localPoint;
			
			//Calculate Pivot Position
			Vector2 fromPivotDerivedOffset = new Vector2(from.rect.width * from.pivot.x + from.rect.xMin, from.rect.height * from.pivot.y + from.rect.yMin);
			
			//Calculate current screen position based on Pivot, Anchor and Postion
			Vector2 screenP = RectTransformUtility.WorldToScreenPoint(null, from.position);
			
			//Offset current position with Pivot
			screenP += fromPivotDerivedOffset;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(to, screenP, null, out localPoint);
			
			//Calculate the new UI element position relative to the half the target sibling width
			Vector2 pivotDerivedOffset = new Vector2(to.rect.width * to.pivot.x + to.rect.xMin, to.rect.height * to.pivot.y + to.rect.yMin);
			return to.anchoredPosition + localPoint - pivotDerivedOffset;
		}


	}
}
