// Stand-in for Unity's event system (UnityEngine.EventSystems): handler interfaces and event data; raycasts nothing.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }

    // Only so that a driver can write new PointerEventData(EventSystem.current).
    public class EventSystem : UIBehaviour
    {
        /// <summary>
        /// Stays null until a test assigns it, whereas Unity sets it when an EventSystem component
        /// is enabled.
        /// </summary>
        public static EventSystem current { get; set; }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }

    public enum MoveDirection
    {
        Left, Up, Right, Down
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
