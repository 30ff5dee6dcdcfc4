// A stand-in for the Unity engine: the event system's pointer interfaces, called by the host when it clicks.
namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public GameObject pointerPress;
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        static EventSystem current_;
        public static EventSystem current
        {
            get
            {
                // Unity gives null when the scene has no EventSystem; this stub makes one on first
                // use.
                if (!current_) current_ = new GameObject("EventSystem").AddComponent<EventSystem>();
                return current_;
            }
        }

        /// <summary>The object the host last pressed; it stays selected until the next press.</summary>
        public GameObject currentSelectedGameObject;
        bool pointerOver;

        /// <summary>
        /// Unlike Unity, no raycast is made: the answer comes from the last Press alone.
        /// </summary>
        public bool IsPointerOverGameObject() { return pointerOver && currentSelectedGameObject; }
        public bool IsPointerOverGameObject(int pointerId) { return IsPointerOverGameObject(); }

        public void Press(GameObject target)
        {
            currentSelectedGameObject = target;
            pointerOver = target != null;
        }
    }
}
