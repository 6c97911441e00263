// Stand-in for Unity's event system types (UnityEngine.EventSystems): the UIBehaviour base class,
// the pointer handler interfaces and the pointer data the host passes when it presses on an object.
// Unity itself cannot be had here; there is no raycaster, the host calls the handlers directly.
namespace UnityEngine.EventSystems
{
    // No Awake/Start/Update here: subclasses (LongPressEventTrigger) declare their own private ones,
    // and the engine finds them by name.
    public class UIBehaviour : MonoBehaviour
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public PointerEventData()
        {
        }

        /// <summary>Screen position of the pointer.</summary>
        public Vector2 position { get; set; }

        /// <summary>The camera of the press; null for an overlay canvas (there is no renderer).</summary>
        public Camera pressEventCamera { get; set; }
    }
}
