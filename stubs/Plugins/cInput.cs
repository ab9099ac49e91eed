// Stand-in for cInput (the key-binding plug-in is not here): Keys names the gamepad inputs as cInput
// spells them; cInput keeps the bindings set and reports a button down only when the host or a test
// has pressed it this frame. No device is read.
using System.Collections.Generic;
using UnityEngine;

public static class Keys
{
	public const string Xbox1A = "Joy1 Button 0";
	public const string Xbox1B = "Joy1 Button 1";
	public const string Xbox1X = "Joy1 Button 2";
	public const string Xbox1Y = "Joy1 Button 3";
	public const string Xbox1BumperLeft = "Joy1 Button 4";
	public const string Xbox1BumperRight = "Joy1 Button 5";
	public const string Xbox1Back = "Joy1 Button 6";
	public const string Xbox1Start = "Joy1 Button 7";
	public const string Xbox1LStickLeft = "Joy1 Axis 1-";
	public const string Xbox1LStickRight = "Joy1 Axis 1+";
	public const string Xbox1LStickUp = "Joy1 Axis 2-";
	public const string Xbox1LStickDown = "Joy1 Axis 2+";
	public const string Xbox1RStickLeft = "Joy1 Axis 4-";
	public const string Xbox1RStickRight = "Joy1 Axis 4+";
	public const string Xbox1RStickUp = "Joy1 Axis 5-";
	public const string Xbox1RStickDown = "Joy1 Axis 5+";
	public const string Xbox1DPadLeft = "Joy1 Axis 6-";
	public const string Xbox1DPadRight = "Joy1 Axis 6+";
	public const string Xbox1DPadUp = "Joy1 Axis 7+";
	public const string Xbox1DPadDown = "Joy1 Axis 7-";
	public const string Xbox1TriggerLeft = "Joy1 Axis 9+";
	public const string Xbox1TriggerRight = "Joy1 Axis 10+";
	public const string Xbox2A = "Joy2 Button 0";
	public const string Xbox2B = "Joy2 Button 1";
	public const string Xbox2X = "Joy2 Button 2";
	public const string Xbox2Y = "Joy2 Button 3";
	public const string Xbox2BumperLeft = "Joy2 Button 4";
	public const string Xbox2BumperRight = "Joy2 Button 5";
	public const string Xbox2Back = "Joy2 Button 6";
	public const string Xbox2Start = "Joy2 Button 7";
	public const string Xbox2LStickLeft = "Joy2 Axis 1-";
	public const string Xbox2LStickRight = "Joy2 Axis 1+";
	public const string Xbox2LStickUp = "Joy2 Axis 2-";
	public const string Xbox2LStickDown = "Joy2 Axis 2+";
	public const string Xbox2RStickLeft = "Joy2 Axis 4-";
	public const string Xbox2RStickRight = "Joy2 Axis 4+";
	public const string Xbox2RStickUp = "Joy2 Axis 5-";
	public const string Xbox2RStickDown = "Joy2 Axis 5+";
	public const string Xbox2DPadLeft = "Joy2 Axis 6-";
	public const string Xbox2DPadRight = "Joy2 Axis 6+";
	public const string Xbox2DPadUp = "Joy2 Axis 7+";
	public const string Xbox2DPadDown = "Joy2 Axis 7-";
	public const string Xbox2TriggerLeft = "Joy2 Axis 9+";
	public const string Xbox2TriggerRight = "Joy2 Axis 10+";
	public const string Xbox3A = "Joy3 Button 0";
	public const string Xbox3B = "Joy3 Button 1";
	public const string Xbox3X = "Joy3 Button 2";
	public const string Xbox3Y = "Joy3 Button 3";
	public const string Xbox3BumperLeft = "Joy3 Button 4";
	public const string Xbox3BumperRight = "Joy3 Button 5";
	public const string Xbox3Back = "Joy3 Button 6";
	public const string Xbox3Start = "Joy3 Button 7";
	public const string Xbox3LStickLeft = "Joy3 Axis 1-";
	public const string Xbox3LStickRight = "Joy3 Axis 1+";
	public const string Xbox3LStickUp = "Joy3 Axis 2-";
	public const string Xbox3LStickDown = "Joy3 Axis 2+";
	public const string Xbox3RStickLeft = "Joy3 Axis 4-";
	public const string Xbox3RStickRight = "Joy3 Axis 4+";
	public const string Xbox3RStickUp = "Joy3 Axis 5-";
	public const string Xbox3RStickDown = "Joy3 Axis 5+";
	public const string Xbox3DPadLeft = "Joy3 Axis 6-";
	public const string Xbox3DPadRight = "Joy3 Axis 6+";
	public const string Xbox3DPadUp = "Joy3 Axis 7+";
	public const string Xbox3DPadDown = "Joy3 Axis 7-";
	public const string Xbox3TriggerLeft = "Joy3 Axis 9+";
	public const string Xbox3TriggerRight = "Joy3 Axis 10+";
	public const string Xbox4A = "Joy4 Button 0";
	public const string Xbox4B = "Joy4 Button 1";
	public const string Xbox4X = "Joy4 Button 2";
	public const string Xbox4Y = "Joy4 Button 3";
	public const string Xbox4BumperLeft = "Joy4 Button 4";
	public const string Xbox4BumperRight = "Joy4 Button 5";
	public const string Xbox4Back = "Joy4 Button 6";
	public const string Xbox4Start = "Joy4 Button 7";
	public const string Xbox4LStickLeft = "Joy4 Axis 1-";
	public const string Xbox4LStickRight = "Joy4 Axis 1+";
	public const string Xbox4LStickUp = "Joy4 Axis 2-";
	public const string Xbox4LStickDown = "Joy4 Axis 2+";
	public const string Xbox4RStickLeft = "Joy4 Axis 4-";
	public const string Xbox4RStickRight = "Joy4 Axis 4+";
	public const string Xbox4RStickUp = "Joy4 Axis 5-";
	public const string Xbox4RStickDown = "Joy4 Axis 5+";
	public const string Xbox4DPadLeft = "Joy4 Axis 6-";
	public const string Xbox4DPadRight = "Joy4 Axis 6+";
	public const string Xbox4DPadUp = "Joy4 Axis 7+";
	public const string Xbox4DPadDown = "Joy4 Axis 7-";
	public const string Xbox4TriggerLeft = "Joy4 Axis 9+";
	public const string Xbox4TriggerRight = "Joy4 Axis 10+";
}

public static class cInput
{
	private static readonly Dictionary<string, string> bindings = new Dictionary<string, string>();
	private static readonly Dictionary<string, int> keyDownFrame = new Dictionary<string, int>();

	public static void Clear()
	{
		// Clear removes only the bindings. Recorded presses stay, so an action rebound to a key
		// that was pressed this frame still reports down.
		bindings.Clear();
	}

	public static void SetKey(string action, string primary)
	{
		bindings[action] = primary;
	}

	// Set by the host or a test: the input named key went down this frame.
	public static void PressKey(string key)
	{
		keyDownFrame[key] = Time.frameCount;
	}

	public static bool GetButtonDown(string action)
	{
		string key;
		int frame;
		// The key is looked up when this is called, so the binding may be set after the press. For
		// example, PressKey("Joy1 Button 0") in frame 10 makes GetButtonDown true for any action
		// bound to that key during frame 10, and false from frame 11.
		return bindings.TryGetValue(action, out key) && keyDownFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
	}
}
