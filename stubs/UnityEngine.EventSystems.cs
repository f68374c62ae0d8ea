/*
 * Stand-in for Unity's event system (namespace UnityEngine.EventSystems): the pointer handler
 * interfaces and the dispatch of a press on a named object. There is no screen to hit-test, so the
 * host names the pressed object; its pointer events go to every handler on it and up its parent
 * chain, with selectedObject and lastPress set to the pressed object. A press on a Selectable that
 * is not interactable is ignored, as Unity ignores it. The up goes only to the object that took the
 * down, and is followed by the exit that a touch release sends.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public class BaseEventData { public GameObject selectedObject; }

    public class PointerEventData : BaseEventData
    {
        public GameObject lastPress, pointerPress;
        public Vector2 position;
    }

    public static class EventSystem
    {
        static GameObject pressed;

        static IEnumerable<T> Handlers<T>(GameObject go)
        {
            var list = new List<T>();
            for (var t = go.transform; t != null; t = t.parent)
                list.AddRange(t.gameObject.GetComponents<T>());
            return list;
        }

        static bool Pressable(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            var s = go.GetComponent<UI.Selectable>();
            return s == null || (s.interactable && s.enabled);
        }

        static PointerEventData Data(GameObject go) => new PointerEventData { selectedObject = go, lastPress = go, pointerPress = go };

        /// <summary>Pointer down on the object; false when it cannot be pressed.</summary>
        public static bool Down(GameObject go)
        {
            if (!Pressable(go)) return false;
            pressed = go;
            foreach (var h in Handlers<IPointerDownHandler>(go)) Engine.Call(() => h.OnPointerDown(Data(go)), go);
            return true;
        }

        /// <summary>Pointer up on the object that took the down, if still active, then its exit; the down is forgotten.</summary>
        public static bool Up(GameObject go)
        {
            var down = pressed;
            pressed = null;
            if (go == null || go != down || !go.activeInHierarchy) return false;
            foreach (var h in Handlers<IPointerUpHandler>(go)) Engine.Call(() => h.OnPointerUp(Data(go)), go);
            Exit(go);
            return true;
        }

        public static bool Exit(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            foreach (var h in Handlers<IPointerExitHandler>(go)) Engine.Call(() => h.OnPointerExit(Data(go)), go);
            return true;
        }

        /// <summary>A tap: pointer down, then up.</summary>
        public static bool Press(GameObject go)
        {
            // The down may hide the object (a button that closes its own panel); it was still pressed.
            if (!Down(go)) return false;
            Up(go);
            return true;
        }
    }
}
