// Stand-in for the game engine's event system: handler interfaces, event data, input module, ExecuteEvents.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public class BaseEventData
    {
    }

    /// <summary>
    /// Carries no pointer data here, unlike Unity's, which holds position, button and more.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
    }

    public class EventSystem : MonoBehaviour
    {
        private void Update()
        {
            BaseInputModule module = GetComponent<BaseInputModule>();
            if (module != null)
            {
                module.Process();
            }
        }
    }

    public abstract class BaseInputModule : MonoBehaviour
    {
        public abstract void Process();
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, d) => h.OnPointerEnter(ValidateEventData<PointerEventData>(d));
        public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = (h, d) => h.OnPointerExit(ValidateEventData<PointerEventData>(d));
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d));
        public static readonly EventFunction<IDragHandler> dragHandler = (h, d) => h.OnDrag(ValidateEventData<PointerEventData>(d));

        /// <summary>
        /// A mismatched type gives null here, while Unity throws an ArgumentException.
        /// </summary>
        public static T ValidateEventData<T>(BaseEventData data) where T : class => data as T;

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = Handlers<T>(target);
            foreach (T handler in handlers)
            {
                functor(handler, eventData);
            }
            return handlers.Count > 0;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler => Handlers<T>(go).Count > 0;

        // The target's components that implement T, leaving out disabled Behaviours.
        private static List<T> Handlers<T>(GameObject target)
        {
            var handlers = new List<T>();
            // Unity also skips a target that is inactive in the hierarchy; this stub does not.
            if (target != null)
            {
                foreach (Component c in target.GetComponents<Component>())
                {
                    if (c is T handler && !(c is Behaviour b && !b.enabled))
                    {
                        handlers.Add(handler);
                    }
                }
            }
            return handlers;
        }
    }
}
