/*
 * Moves this object with the scaled mouse position and publishes that position to VRInputModule.
 * It forwards trigger enter and exit, and left clicks on the touched collider, as pointer events.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
	[AddComponentMenu("UI/Extensions/VR Cursor")]
	public class VRCursor : MonoBehaviour {

		public float xSens;
		public float ySens;

		private Collider currentCollider;
		
		// Update is called once per frame
		void Update () {
			Vector3 pos;
			pos.x = Input.mousePosition.x * xSens;
			// Example: mouse y 200 with ySens 0.01 gives 1.0; z keeps the object's own depth.
			pos.y = Input.mousePosition.y * ySens - 1.0f;
			pos.z = this.transform.position.z;
			this.transform.position = pos;

			VRInputModule.cursorPosition = transform.position;

			if (Input.GetMouseButtonDown(0))
			{
				if(currentCollider)
				{
					VRInputModule.PointerSubmit(currentCollider.gameObject);
				}
			}
		}

		void OnTriggerEnter(Collider other)
		{
			VRInputModule.PointerEnter(other.gameObject);
			currentCollider = other;
		}

		void OnTriggerExit(Collider other)
		{
			VRInputModule.PointerExit(other.gameObject);
			// Clearing here means clicks do nothing until another collider is entered.
			currentCollider =  null;
		}
	}
}
