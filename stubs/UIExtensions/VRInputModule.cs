// Stand-in for the UI Extensions' VR input module: it keeps the object under the VR cursor and
// presses that object's button on submit.
namespace UnityEngine.UI.Extensions
{
    public static class VRInputModule
    {
        public static Vector3 cursorPosition;
        public static GameObject targetObject;

        public static void PointerEnter(GameObject obj) { targetObject = obj; }

        public static void PointerExit(GameObject obj)
        {
            if (targetObject == obj) targetObject = null;
        }

        public static void PointerSubmit(GameObject obj)
        {
            Button button = obj.GetComponent<Button>();
            if (button != null && button.interactable) button.onClick.Invoke();
        }
    }
}
