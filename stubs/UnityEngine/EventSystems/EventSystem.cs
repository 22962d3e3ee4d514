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

        /// <summary>
        /// Ignores pointerId and tests nothing under the pointer: it returns the
        /// Input.PointerOverUI flag, whereas Unity checks the pointer against the UI it is over.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId = -1)
        {
            return Input.PointerOverUI;
        }

        public static void SimulatePointerClick(GameObject target)
        {
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(new PointerEventData(current)));
        }

        public static void SimulatePointerDown(GameObject target)
        {
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(new PointerEventData(current)));
        }

        // Like the engine, the event goes to the nearest object, from the target up, that handles it.
        static void Send<T>(GameObject target, Action<T> call) where T : class
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                bool handled = false;
                foreach (Component c in t.gameObject.GetComponents<Component>())
                {
                    if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    {
                        call(handler);
                        handled = true;
                    }
                }
                if (handled)
                {
                    return;
                }
            }
        }
    }
}
