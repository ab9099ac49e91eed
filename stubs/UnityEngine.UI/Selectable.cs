// Stand-in for Unity's UI (UnityEngine.UI, the engine is not here): Selectable and the controls
// built on it (Button, Toggle, Scrollbar, InputField), with their colour, sprite and navigation
// settings. Nothing is drawn; the values set are kept and the events call their listeners.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor { get; set; }

		public Color highlightedColor { get; set; }

		public Color pressedColor { get; set; }

		public Color disabledColor { get; set; }

		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					normalColor = new Color32(255, 255, 255, 255),
					highlightedColor = new Color32(245, 245, 245, 255),
					pressedColor = new Color32(200, 200, 200, 255),
					disabledColor = new Color32(200, 200, 200, 128)
				};
			}
		}
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite { get; set; }

		public Sprite pressedSprite { get; set; }

		public Sprite disabledSprite { get; set; }
	}

	/// <summary>How a Selectable links to its neighbours.</summary>
	public struct Navigation
	{
		public enum Mode
		{
			None = 0,
			Horizontal = 1,
			Vertical = 2,
			Automatic = 3,
			Explicit = 4
		}

		public Mode mode { get; set; }

		public Selectable selectOnUp { get; set; }

		public Selectable selectOnDown { get; set; }

		public Selectable selectOnLeft { get; set; }

		public Selectable selectOnRight { get; set; }

		public static Navigation defaultNavigation
		{
			get { return new Navigation { mode = Mode.Automatic }; }
		}
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		public enum Transition
		{
			None = 0,
			ColorTint = 1,
			SpriteSwap = 2,
			Animation = 3
		}

		private bool m_Interactable = true;

		public ColorBlock colors = ColorBlock.defaultColorBlock;

		public Navigation navigation = Navigation.defaultNavigation;

		public SpriteState spriteState;

		public Transition transition = Transition.ColorTint;

		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				m_Interactable = value;
				if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
				{
					EventSystem.current.SetSelectedGameObject(null);
				}
			}
		}

		/// <summary>Makes this the EventSystem's selected object.</summary>
		public virtual void Select()
		{
			if (EventSystem.current == null || EventSystem.current.alreadySelecting)
			{
				return;
			}
			EventSystem.current.SetSelectedGameObject(gameObject);
		}

		public bool IsInteractable()
		{
			return m_Interactable;
		}

		/// <summary>A left press on an interactable, navigable control selects it.</summary>
		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			if (IsInteractable() && navigation.mode != Navigation.Mode.None && EventSystem.current != null)
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
		}

		public virtual void OnSelect(BaseEventData eventData)
		{
		}

		public virtual void OnDeselect(BaseEventData eventData)
		{
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		/// <summary>A left click on an active, interactable button calls onClick's listeners.</summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled && IsInteractable())
			{
				m_OnClick.Invoke();
			}
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		private bool m_IsOn;

		public ToggleEvent onValueChanged = new ToggleEvent();

		/// <summary>A change calls onValueChanged's listeners with the new value.</summary>
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
				{
					return;
				}
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}

		/// <summary>A left click flips isOn.</summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled && IsInteractable())
			{
				isOn = !isOn;
			}
		}
	}

	public class Scrollbar : Selectable
	{
		private float m_Value;

		private float m_Size = 0.2f;

		/// <summary>Position of the handle, 0 to 1.</summary>
		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp01(value); }
		}

		/// <summary>Share of the track the handle covers, 0 to 1.</summary>
		public float size
		{
			get { return m_Size; }
			set { m_Size = Mathf.Clamp01(value); }
		}
	}

	/// <summary>Keeps its text; focus follows the EventSystem's selection.</summary>
	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		public class SubmitEvent : UnityEvent<string>
		{
		}

		private string m_Text = string.Empty;

		private bool m_AllowInput;

		public Graphic placeholder;

		public OnChangeEvent onValueChanged = new OnChangeEvent();

		public SubmitEvent onEndEdit = new SubmitEvent();

		/// <summary>Never null; a change calls onValueChanged's listeners.</summary>
		public string text
		{
			get { return m_Text; }
			set
			{
				string newText = value ?? string.Empty;
				if (m_Text == newText)
				{
					return;
				}
				m_Text = newText;
				onValueChanged.Invoke(m_Text);
			}
		}

		public bool isFocused
		{
			get { return m_AllowInput; }
		}

		/// <summary>Selects the field and gives it focus.</summary>
		public void ActivateInputField()
		{
			if (!isActiveAndEnabled || !IsInteractable() || m_AllowInput)
			{
				return;
			}
			m_AllowInput = true;
			if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != gameObject)
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}
		}

		/// <summary>Drops focus; ending an edit calls onEndEdit's listeners with the text.</summary>
		public void DeactivateInputField()
		{
			if (!m_AllowInput)
			{
				return;
			}
			m_AllowInput = false;
			onEndEdit.Invoke(m_Text);
		}

		public override void OnSelect(BaseEventData eventData)
		{
			base.OnSelect(eventData);
			ActivateInputField();
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			DeactivateInputField();
			base.OnDeselect(eventData);
		}
	}
}
