// Stand-in for Unity's UI event system (UnityEngine.EventSystems, the engine is not here): the
// EventSystem with its selected object, the raycasters and the input modules. No device: the
// standalone module reads the engine's Input stand-in, where nothing is pressed unless set.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public class EventSystem : UIBehaviour
	{
		private static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

		private GameObject m_CurrentSelected;

		private bool m_SelectionGuard;

		/// <summary>The first enabled EventSystem, or null when there is none.</summary>
		public static EventSystem current
		{
			get { return m_EventSystems.Count > 0 ? m_EventSystems[0] : null; }
		}

		public GameObject currentSelectedGameObject
		{
			get { return m_CurrentSelected; }
		}

		public bool alreadySelecting
		{
			get { return m_SelectionGuard; }
		}

		/// <summary>Sends deselect to the old selection and select to the new one.</summary>
		public void SetSelectedGameObject(GameObject selected)
		{
			if (m_SelectionGuard || selected == m_CurrentSelected)
			{
				return;
			}
			m_SelectionGuard = true;
			BaseEventData eventData = new BaseEventData(this);
			ExecuteEvents.Execute(m_CurrentSelected, eventData, ExecuteEvents.deselectHandler);
			m_CurrentSelected = selected;
			ExecuteEvents.Execute(m_CurrentSelected, eventData, ExecuteEvents.selectHandler);
			m_SelectionGuard = false;
		}

		/// <summary>Asks every enabled raycaster what lies under the pointer; results come front to back.</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			List<BaseRaycaster> raycasters = BaseRaycaster.s_Raycasters.ToList();
			for (int i = 0; i < raycasters.Count; i++)
			{
				if (raycasters[i] != null && raycasters[i].isActiveAndEnabled)
				{
					raycasters[i].Raycast(eventData, raycastResults);
				}
			}
			List<RaycastResult> sorted = raycastResults.OrderByDescending(r => r.sortingOrder).ThenByDescending(r => r.depth).ToList();
			raycastResults.Clear();
			raycastResults.AddRange(sorted);
		}

		protected virtual void OnEnable()
		{
			m_EventSystems.Add(this);
		}

		protected virtual void OnDisable()
		{
			m_EventSystems.Remove(this);
		}

		/// <summary>Each frame the first enabled input module on this object processes input.</summary>
		protected virtual void Update()
		{
			if (current != this)
			{
				return;
			}
			BaseInputModule[] modules = GetComponents<BaseInputModule>();
			for (int i = 0; i < modules.Length; i++)
			{
				if (modules[i].isActiveAndEnabled)
				{
					modules[i].Process();
					return;
				}
			}
		}
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
		internal static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();

		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

		protected virtual void OnEnable()
		{
			s_Raycasters.Add(this);
		}

		protected virtual void OnDisable()
		{
			s_Raycasters.Remove(this);
		}
	}

	public abstract class BaseInputModule : UIBehaviour
	{
		protected EventSystem eventSystem
		{
			get { return GetComponent<EventSystem>(); }
		}

		public abstract void Process();
	}

	/// <summary>Mouse input: enter and exit, down, up, click, drag and scroll sent to what the pointer is over.</summary>
	public class StandaloneInputModule : BaseInputModule
	{
		private PointerEventData m_Pointer;

		private readonly List<RaycastResult> m_Hits = new List<RaycastResult>();

		private readonly List<GameObject> m_Hovered = new List<GameObject>();

		private readonly GameObject[] m_Pressed = new GameObject[3];

		private readonly GameObject[] m_ClickTarget = new GameObject[3];

		private readonly GameObject[] m_PressRaycast = new GameObject[3];

		private Vector2 m_LastPosition;

		public override void Process()
		{
			EventSystem system = eventSystem;
			if (system == null)
			{
				return;
			}
			if (m_Pointer == null)
			{
				m_Pointer = new PointerEventData(system);
			}
			Vector2 position = Input.mousePosition;
			bool moved = position != m_LastPosition;
			m_LastPosition = position;
			m_Pointer.position = position;
			m_Pointer.scrollDelta = Input.mouseScrollDelta;
			system.RaycastAll(m_Pointer, m_Hits);
			GameObject hit = m_Hits.Count > 0 ? m_Hits[0].gameObject : null;
			HandleEnterExit(hit);
			for (int b = 0; b < 3; b++)
			{
				m_Pointer.button = (PointerEventData.InputButton)b;
				if (Input.GetMouseButtonDown(b))
				{
					if (b == 0 && ExecuteEvents.GetEventHandler<ISelectHandler>(hit) != system.currentSelectedGameObject)
					{
						system.SetSelectedGameObject(null);
					}
					m_PressRaycast[b] = hit;
					m_Pressed[b] = ExecuteEvents.ExecuteHierarchy(hit, m_Pointer, ExecuteEvents.pointerDownHandler);
					m_ClickTarget[b] = ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit);
				}
				else if (Input.GetMouseButton(b) && moved && m_PressRaycast[b] != null)
				{
					ExecuteEvents.ExecuteHierarchy(m_PressRaycast[b], m_Pointer, ExecuteEvents.dragHandler);
				}
				if (Input.GetMouseButtonUp(b))
				{
					ExecuteEvents.Execute(m_Pressed[b], m_Pointer, ExecuteEvents.pointerUpHandler);
					if (m_ClickTarget[b] != null && m_ClickTarget[b] == ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit))
					{
						ExecuteEvents.Execute(m_ClickTarget[b], m_Pointer, ExecuteEvents.pointerClickHandler);
					}
					m_Pressed[b] = null;
					m_ClickTarget[b] = null;
					m_PressRaycast[b] = null;
				}
			}
			m_Pointer.button = PointerEventData.InputButton.Left;
			if (m_Pointer.scrollDelta != Vector2.zero)
			{
				ExecuteEvents.ExecuteHierarchy(hit, m_Pointer, ExecuteEvents.scrollHandler);
			}
		}

		/// <summary>Exit goes to the objects (and parents) the pointer left, enter to those it reached.</summary>
		private void HandleEnterExit(GameObject hit)
		{
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = hit != null ? hit.transform : null; t != null; t = t.parent)
			{
				chain.Add(t.gameObject);
			}
			for (int i = 0; i < m_Hovered.Count; i++)
			{
				if (m_Hovered[i] != null && !chain.Contains(m_Hovered[i]))
				{
					ExecuteEvents.Execute(m_Hovered[i], m_Pointer, ExecuteEvents.pointerExitHandler);
				}
			}
			for (int i = chain.Count - 1; i >= 0; i--)
			{
				if (!m_Hovered.Contains(chain[i]))
				{
					ExecuteEvents.Execute(chain[i], m_Pointer, ExecuteEvents.pointerEnterHandler);
				}
			}
			m_Hovered.Clear();
			m_Hovered.AddRange(chain);
		}
	}
}
