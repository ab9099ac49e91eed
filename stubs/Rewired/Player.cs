// Stand-in for Rewired's Player (the input plug-in is not here): buttons and axes hold only what the
// host or a test sets; nothing is pressed or moved by itself. Controllers and maps keep what is set.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public class Player
	{
		public readonly int id;
		public string name;
		public readonly ControllerHelper controllers;

		private readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
		private readonly Dictionary<string, int> pressedFrame = new Dictionary<string, int>();
		private readonly Dictionary<string, int> releasedFrame = new Dictionary<string, int>();
		private readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public Player(int id, string name)
		{
			this.id = id;
			this.name = name;
			controllers = new ControllerHelper(this);
		}

		// Set by the host or a test between frames: presses or releases the named action from the next frame on.
		public void SetButton(string actionName, bool pressed)
		{
			bool was = GetButton(actionName);
			buttons[actionName] = pressed;
			if (pressed && !was)
			{
				pressedFrame[actionName] = Time.frameCount + 1;
			}
			else if (!pressed && was)
			{
				releasedFrame[actionName] = Time.frameCount + 1;
			}
		}

		// Set by the host or a test: the value of the named axis.
		public void SetAxis(string actionName, float value)
		{
			axes[actionName] = value;
		}

		public bool GetButton(string actionName)
		{
			bool pressed;
			return buttons.TryGetValue(actionName, out pressed) && pressed;
		}

		public bool GetButtonDown(string actionName)
		{
			int frame;
			return GetButton(actionName) && pressedFrame.TryGetValue(actionName, out frame) && frame == Time.frameCount;
		}

		public bool GetButtonUp(string actionName)
		{
			int frame;
			return !GetButton(actionName) && releasedFrame.TryGetValue(actionName, out frame) && frame == Time.frameCount;
		}

		public bool GetAnyButtonDown()
		{
			foreach (string actionName in buttons.Keys)
			{
				if (GetButtonDown(actionName))
				{
					return true;
				}
			}
			return false;
		}

		public float GetAxis(string actionName)
		{
			float value;
			return axes.TryGetValue(actionName, out value) ? value : 0f;
		}

		public class ControllerHelper
		{
			private readonly Player player;
			private readonly List<Controller> assigned = new List<Controller>();
			public readonly MapHelper maps;

			public ControllerHelper(Player player)
			{
				this.player = player;
				maps = new MapHelper();
			}

			public IList<Joystick> Joysticks
			{
				get
				{
					List<Joystick> list = new List<Joystick>();
					foreach (Controller controller in assigned)
					{
						Joystick joystick = controller as Joystick;
						if (joystick != null)
						{
							list.Add(joystick);
						}
					}
					return list;
				}
			}

			public void AddController(Controller controller, bool removeFromOtherPlayers)
			{
				if (controller == null)
				{
					return;
				}
				if (removeFromOtherPlayers)
				{
					foreach (Player other in ReInput.players.Players)
					{
						if (other != player)
						{
							other.controllers.assigned.Remove(controller);
						}
					}
				}
				if (!assigned.Contains(controller))
				{
					assigned.Add(controller);
				}
			}

			public void ClearAllControllers()
			{
				assigned.Clear();
			}

			public void ClearControllersOfType<T>() where T : Controller
			{
				assigned.RemoveAll(c => c is T);
			}

			public class MapHelper
			{
				private readonly List<ControllerMap> all = new List<ControllerMap>();

				public IList<ControllerMap> AllMaps
				{
					get { return all; }
				}

				public ControllerMap GetFirstMapInCategory(ControllerType controllerType, int controllerId, string categoryName)
				{
					return GetFirstMapInCategory(controllerType, controllerId, ControllerMap.CategoryId(categoryName));
				}

				// The default maps (Rewired's editor data), as the host sets them up.
				public static readonly List<ControllerMap> Defaults = new List<ControllerMap>();

				// The map of this controller in this category; one is made from the defaults the first
				// time it is asked for, and kept with whatever is set on it.
				public ControllerMap GetFirstMapInCategory(ControllerType controllerType, int controllerId, int categoryId)
				{
					foreach (ControllerMap map in all)
					{
						if (map.controllerType == controllerType && map.controllerId == controllerId && map.categoryId == categoryId)
						{
							return map;
						}
					}
					ControllerMap made = new ControllerMap(controllerType, controllerId, categoryId, ControllerMap.CategoryId("Default"));
					ControllerMap template = Defaults.Find(m => m.controllerType == controllerType && m.categoryId == categoryId);
					if (template != null)
					{
						foreach (ActionElementMap map in template.AllMaps)
						{
							made.AllMaps.Add(new ActionElementMap(map.actionName, map.elementIdentifierName, map.elementType));
						}
					}
					all.Add(made);
					return made;
				}

				public void SetMapsEnabled(bool state, ControllerType controllerType, string categoryName, string layoutName)
				{
					int categoryId = ControllerMap.CategoryId(categoryName);
					int layoutId = ControllerMap.CategoryId(layoutName);
					foreach (ControllerMap map in all)
					{
						if (map.controllerType == controllerType && map.categoryId == categoryId && map.layoutId == layoutId)
						{
							map.enabled = state;
						}
					}
				}

				// Drops what was changed on the maps of this controller type; they are made afresh when asked for.
				public void LoadDefaultMaps(ControllerType controllerType)
				{
					all.RemoveAll(m => m.controllerType == controllerType);
				}

				public void Restore(List<ControllerMap> saved)
				{
					all.Clear();
					foreach (ControllerMap map in saved)
					{
						all.Add(map.Copy());
					}
				}
			}
		}
	}
}
