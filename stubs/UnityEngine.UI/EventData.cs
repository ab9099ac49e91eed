// Stand-in for Unity's UI event system (UnityEngine.EventSystems, the engine is not here): the
// handler interfaces, the event data and ExecuteEvents.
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

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IScrollHandler : IEventSystemHandler
	{
		void OnScroll(PointerEventData eventData);
	}

	public interface ISelectHandler : IEventSystemHandler
	{
		void OnSelect(BaseEventData eventData);
	}

	public interface IDeselectHandler : IEventSystemHandler
	{
		void OnDeselect(BaseEventData eventData);
	}

	public class BaseEventData
	{
		protected EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem)
		{
			m_EventSystem = eventSystem;
		}
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}

		public InputButton button { get; set; }

		public Vector2 position { get; set; }

		public Vector2 scrollDelta { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }

		public BaseRaycaster module;

		public int depth;

		public int sortingOrder;
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);

		public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);

		internal static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, d) => h.OnPointerEnter((PointerEventData)d);

		internal static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, d) => h.OnPointerExit((PointerEventData)d);

		internal static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown((PointerEventData)d);

		internal static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp((PointerEventData)d);

		internal static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick((PointerEventData)d);

		internal static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag((PointerEventData)d);

		internal static EventFunction<IScrollHandler> scrollHandler { get; } = (h, d) => h.OnScroll((PointerEventData)d);

		/// <summary>Calls the handler on every active and enabled component of target that implements T; true if any did.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			List<T> handlers = GetHandlers<T>(target);
			for (int i = 0; i < handlers.Count; i++)
			{
				functor(handlers[i], eventData);
			}
			return handlers.Count > 0;
		}

		/// <summary>Executes on target or, failing that, on the nearest parent that handles T; returns the object that handled it.</summary>
		internal static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			GameObject handler = GetEventHandler<T>(root);
			if (handler != null)
			{
				Execute(handler, eventData, functor);
			}
			return handler;
		}

		internal static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			if (root == null)
			{
				return null;
			}
			Transform t = root.transform;
			while (t != null)
			{
				if (GetHandlers<T>(t.gameObject).Count > 0)
				{
					return t.gameObject;
				}
				t = t.parent;
			}
			return null;
		}

		private static List<T> GetHandlers<T>(GameObject target) where T : IEventSystemHandler
		{
			List<T> handlers = new List<T>();
			if (target == null || !target.activeInHierarchy)
			{
				return handlers;
			}
			Component[] components = target.GetComponents<Component>();
			for (int i = 0; i < components.Length; i++)
			{
				if (components[i] is T handler)
				{
					Behaviour behaviour = components[i] as Behaviour;
					if (behaviour == null || behaviour.isActiveAndEnabled)
					{
						handlers.Add(handler);
					}
				}
			}
			return handlers;
		}
	}
}
