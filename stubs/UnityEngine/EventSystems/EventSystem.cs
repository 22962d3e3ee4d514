// Stand-in for the Unity engine: the EventSystem, pointer event data and the pointer handler interfaces.
using System;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable()
        {
            current = this;
        }

        public bool IsPointerOverGameObject(int pointerId = -1)
        {
            return Input.PointerOverUI;
        }

        public static void SimulateClick(GameObject target)
        {
            PointerEventData data = new PointerEventData(current);
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        }

        static void Send<T>(GameObject target, Action<T> call) where T : class
        {
            foreach (Component c in target.GetComponents<Component>())
            {
                if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled))
                {
                    call(handler);
                }
            }
        }
    }
}
