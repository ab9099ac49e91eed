// Stand-in for Rewired's controllers, maps and actions (the input plug-in is not here): no device;
// what the host or a test sets on them is kept.
using System.Collections.Generic;

namespace Rewired
{
	public enum ControllerType
	{
		Keyboard = 0,
		Mouse = 1,
		Joystick = 2,
		Custom = 20
	}

	public enum ControllerElementType
	{
		Axis = 0,
		Button = 1
	}

	public class Controller
	{
		public int id;
		public string name;
		public ControllerType type;
	}

	public class Joystick : Controller
	{
		public bool supportsVibration;
		public float leftMotorValue;
		public float rightMotorValue;

		public Joystick()
		{
			type = ControllerType.Joystick;
		}

		public void SetVibration(float leftMotorValue, float rightMotorValue)
		{
			if (!supportsVibration)
			{
				return;
			}
			this.leftMotorValue = leftMotorValue;
			this.rightMotorValue = rightMotorValue;
		}

		public void StopVibration()
		{
			leftMotorValue = 0f;
			rightMotorValue = 0f;
		}
	}

	public class InputAction
	{
		public int id;
		public string name;
		public int categoryId;
		public string positiveDescriptiveName;
		public string negativeDescriptiveName;
	}

	public class ActionElementMap
	{
		public string actionName;
		public string elementIdentifierName;
		public ControllerElementType elementType = ControllerElementType.Button;

		public ActionElementMap(string actionName, string elementIdentifierName, ControllerElementType elementType)
		{
			this.actionName = actionName;
			this.elementIdentifierName = elementIdentifierName;
			this.elementType = elementType;
		}
	}

	public class ControllerMap
	{
		private static readonly List<string> categoryNames = new List<string> { "Default" };

		public readonly ControllerType controllerType;
		public readonly int controllerId;
		public readonly int categoryId;
		public readonly int layoutId;
		public bool enabled = true;
		private readonly List<ActionElementMap> maps = new List<ActionElementMap>();

		public ControllerMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId)
		{
			this.controllerType = controllerType;
			this.controllerId = controllerId;
			this.categoryId = categoryId;
			this.layoutId = layoutId;
		}

		// Category and layout names get ids in the order they are first met; "Default" is 0.
		public static int CategoryId(string name)
		{
			int index = categoryNames.IndexOf(name);
			if (index < 0)
			{
				categoryNames.Add(name);
				index = categoryNames.Count - 1;
			}
			return index;
		}

		public IList<ActionElementMap> AllMaps
		{
			get { return maps; }
		}

		public ActionElementMap GetFirstElementMapWithAction(string actionName)
		{
			foreach (ActionElementMap map in maps)
			{
				if (map.actionName == actionName)
				{
					return map;
				}
			}
			return null;
		}

		public ActionElementMap GetFirstButtonMapWithAction(string actionName)
		{
			foreach (ActionElementMap map in maps)
			{
				if (map.actionName == actionName && map.elementType == ControllerElementType.Button)
				{
					return map;
				}
			}
			return null;
		}

		public ControllerMap Copy()
		{
			ControllerMap copy = new ControllerMap(controllerType, controllerId, categoryId, layoutId);
			copy.enabled = enabled;
			foreach (ActionElementMap map in maps)
			{
				copy.maps.Add(new ActionElementMap(map.actionName, map.elementIdentifierName, map.elementType));
			}
			return copy;
		}
	}
}
