/*
 * Runs the steppers on the control-setup menu, each bound to one setting in gc.sessionDataBig (or,
 * for chunk pack mode, a flag on MenuGUI itself). Every PressedIncrease/PressedDecrease method
 * plays the "MenuMove" sound, moves its setting one step around a fixed cycle that wraps at both
 * ends, and then calls the matching Set...Text method. That method finds the row's "Text2" label
 * under controlSetupContent and writes the localized name from gc.nameDB's "Interface" group. The
 * settings are an on/off trackpad flag, four camera speeds, four vibration strengths and four
 * button-image styles, each numbered G1 to G4 where it repeats.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Despite its name, this works as a toggle: each press flips one boolean. Which boolean
	/// depends on customContentFromMultiplayer, so the multiplayer and local choices are kept
	/// apart.
	/// </summary>
	public void PressedIncreaseChunkPackMode()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		// When customContentFromMultiplayer is true only chunkPackModeMult changes, and
		// chunkPackMode keeps its value. The reverse holds when it is false.
		if (customContentFromMultiplayer == true)
		{
			if (chunkPackModeMult == false)
			{
				chunkPackModeMult = true;
			}
			else
			{
				chunkPackModeMult = false;
			}
		}
		else
		{
			if (chunkPackMode == false)
			{
				chunkPackMode = true;
			}
			else
			{
				chunkPackMode = false;
			}
		}

		// The label is refreshed after either branch. SetChunkPackModeText is left to choose which
		// of the two flags to show.
		SetChunkPackModeText();
	}

	/// <summary>
	/// Shows the trackpad flag on its row as the localized "On" or "Off". The flag is read from
	/// gc.sessionDataBig, so the label matches whatever the press handler last stored there.
	/// </summary>
	public void SetTrackpadModeText()
	{
		// The row is found by object name each call: the child "TrackpadModeButton" of
		// controlSetupContent, then its child "Text2". Renaming either object in the scene breaks
		// this lookup.
		Text trackpadModeText = controlSetupContent.transform.Find("TrackpadModeButton").transform.Find("Text2").GetComponent<Text>();

		if (gc.sessionDataBig.trackpadMode == true)
		{
			trackpadModeText.text = gc.nameDB.GetName("On", "Interface");
		}
		else
		{
			trackpadModeText.text = gc.nameDB.GetName("Off", "Interface");
		}
	}

	/// <summary>
	/// Flips gc.sessionDataBig.trackpadMode, so pressing twice returns to the starting value. There
	/// is only one method for this row because a two-state toggle needs no direction.
	/// </summary>
	public void PressedIncreaseTrackpadMode()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.trackpadMode == false)
		{
			gc.sessionDataBig.trackpadMode = true;
		}
		else
		{
			gc.sessionDataBig.trackpadMode = false;
		}

		// The label is rewritten only after the flag has changed, so it always shows the new
		// value.
		SetTrackpadModeText();
	}

	/// <summary>
	/// Maps the keyboard camera speed to a label: 0.3 is "Fast", 0.1 is "Normal", 0.025 is "Slow"
	/// and 0.0 is "DontFollowTarget". A stored value outside these four matches no branch, and the
	/// label keeps its old text.
	/// </summary>
	public void SetCameraSpeedKeyboardText()
	{
		Text cameraSpeedKeyboardText = controlSetupContent.transform.Find("CameraSpeedKeyboardButton").transform.Find("Text2").GetComponent<Text>();

		// Exact float equality works here because the press handlers only ever assign these same
		// literals. A value computed some other way, such as 0.1 built from a sum, may not compare
		// equal.
		if (gc.sessionDataBig.cameraSpeedKeyboard == 0.3f)
		{
			cameraSpeedKeyboardText.text = gc.nameDB.GetName("Fast", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.1f)
		{
			cameraSpeedKeyboardText.text = gc.nameDB.GetName("Normal", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.025f)
		{
			cameraSpeedKeyboardText.text = gc.nameDB.GetName("Slow", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.0f)
		{
			cameraSpeedKeyboardText.text = gc.nameDB.GetName("DontFollowTarget", "Interface");
		}
	}

	/// <summary>
	/// Steps the keyboard camera speed up one place in the cycle 0.0 → 0.025 → 0.1 → 0.3 → 0.0. The
	/// top value wraps to the bottom, so a press always moves to some other listed value. For
	/// example, Normal (0.1) becomes Fast (0.3), and one more press gives DontFollowTarget (0.0).
	/// </summary>
	public void PressedIncreaseCameraSpeedKeyboard()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		// The first branch handles the wrap from the top. The if/else-if chain makes sure only one
		// step is applied per press; separate ifs would cascade 0.3 → 0.0 → 0.025 and onward in a
		// single call.
		if (gc.sessionDataBig.cameraSpeedKeyboard == 0.3f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.0f;
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.0f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.3f;
		}

		// If the stored value was none of the four, no branch ran, so both the setting and its
		// label stay as they were.
		SetCameraSpeedKeyboardText();
	}

	/// <summary>
	/// Steps down through the same cycle in reverse: 0.3 → 0.1 → 0.025 → 0.0 → 0.3. The bottom
	/// (DontFollowTarget) wraps to Fast, so calling this right after
	/// PressedIncreaseCameraSpeedKeyboard restores the original value.
	/// </summary>
	public void PressedDecreaseCameraSpeedKeyboard()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.cameraSpeedKeyboard == 0.3f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.0f;
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.0f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.3f;
		}

		SetCameraSpeedKeyboardText();
	}

	/// <summary>
	/// Same mapping as the keyboard label, applied to cameraSpeedG1 and the "CameraSpeedG1Button"
	/// row: 0.3 Fast, 0.1 Normal, 0.025 Slow, 0.0 DontFollowTarget.
	/// </summary>
	public void SetCameraSpeedG1Text()
	{
		Text cameraSpeedG1Text = controlSetupContent.transform.Find("CameraSpeedG1Button").transform.Find("Text2").GetComponent<Text>();

		if (gc.sessionDataBig.cameraSpeedG1 == 0.3f)
		{
			cameraSpeedG1Text.text = gc.nameDB.GetName("Fast", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.1f)
		{
			cameraSpeedG1Text.text = gc.nameDB.GetName("Normal", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.025f)
		{
			cameraSpeedG1Text.text = gc.nameDB.GetName("Slow", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.0f)
		{
			cameraSpeedG1Text.text = gc.nameDB.GetName("DontFollowTarget", "Interface");
		}
	}

	/// <summary>
	/// Same upward wrapping cycle as the keyboard speed, applied to cameraSpeedG1: 0.0 → 0.025 →
	/// 0.1 → 0.3 → 0.0.
	/// </summary>
	public void PressedIncreaseCameraSpeedG1()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.cameraSpeedG1 == 0.3f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.0f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.3f;
		}

		SetCameraSpeedG1Text();
	}

	/// <summary>
	/// Reverse cycle for cameraSpeedG1. For example, Slow (0.025) becomes DontFollowTarget (0.0),
	/// and a further press wraps to Fast (0.3).
	/// </summary>
	public void PressedDecreaseCameraSpeedG1()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.cameraSpeedG1 == 0.3f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.0f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.3f;
		}

		SetCameraSpeedG1Text();
	}

	/// <summary>
	/// Label for cameraSpeedG2 on the "CameraSpeedG2Button" row, using the same four value-to-name
	/// pairs as the other camera rows.
	/// </summary>
	public void SetCameraSpeedG2Text()
	{
		Text cameraSpeedG2Text = controlSetupContent.transform.Find("CameraSpeedG2Button").transform.Find("Text2").GetComponent<Text>();

		if (gc.sessionDataBig.cameraSpeedG2 == 0.3f)
		{
			cameraSpeedG2Text.text = gc.nameDB.GetName("Fast", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.1f)
		{
			cameraSpeedG2Text.text = gc.nameDB.GetName("Normal", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.025f)
		{
			cameraSpeedG2Text.text = gc.nameDB.GetName("Slow", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.0f)
		{
			cameraSpeedG2Text.text = gc.nameDB.GetName("DontFollowTarget", "Interface");
		}
	}

	/// <summary>
	/// Upward wrapping step for cameraSpeedG2. It edits only the G2 field, so the other camera
	/// speeds are not affected.
	/// </summary>
	public void PressedIncreaseCameraSpeedG2()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.cameraSpeedG2 == 0.3f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.0f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.3f;
		}

		SetCameraSpeedG2Text();
	}

	/// <summary>
	/// Downward wrapping step for cameraSpeedG2, the inverse of PressedIncreaseCameraSpeedG2.
	/// </summary>
	public void PressedDecreaseCameraSpeedG2()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.cameraSpeedG2 == 0.3f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.0f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.3f;
		}

		SetCameraSpeedG2Text();
	}

	/// <summary>
	/// Label for cameraSpeedG3 on the "CameraSpeedG3Button" row. An unlisted value leaves the text
	/// unchanged.
	/// </summary>
	public void SetCameraSpeedG3Text()
	{
		Text cameraSpeedG3Text = controlSetupContent.transform.Find("CameraSpeedG3Button").transform.Find("Text2").GetComponent<Text>();

		if (gc.sessionDataBig.cameraSpeedG3 == 0.3f)
		{
			cameraSpeedG3Text.text = gc.nameDB.GetName("Fast", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.1f)
		{
			cameraSpeedG3Text.text = gc.nameDB.GetName("Normal", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.025f)
		{
			cameraSpeedG3Text.text = gc.nameDB.GetName("Slow", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.0f)
		{
			cameraSpeedG3Text.text = gc.nameDB.GetName("DontFollowTarget", "Interface");
		}
	}

	/// <summary>
	/// Upward wrapping step for cameraSpeedG3 through 0.0, 0.025, 0.1 and 0.3.
	/// </summary>
	public void PressedIncreaseCameraSpeedG3()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.cameraSpeedG3 == 0.3f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.0f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.3f;
		}

		SetCameraSpeedG3Text();
	}

	/// <summary>
	/// Downward wrapping step for cameraSpeedG3, moving 0.0 back round to 0.3.
	/// </summary>
	public void PressedDecreaseCameraSpeedG3()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.cameraSpeedG3 == 0.3f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.0f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.3f;
		}

		SetCameraSpeedG3Text();
	}

	/// <summary>
	/// Label for cameraSpeedG4 on the "CameraSpeedG4Button" row, with the same
	/// Fast/Normal/Slow/DontFollowTarget mapping.
	/// </summary>
	public void SetCameraSpeedG4Text()
	{
		Text cameraSpeedG4Text = controlSetupContent.transform.Find("CameraSpeedG4Button").transform.Find("Text2").GetComponent<Text>();

		if (gc.sessionDataBig.cameraSpeedG4 == 0.3f)
		{
			cameraSpeedG4Text.text = gc.nameDB.GetName("Fast", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.1f)
		{
			cameraSpeedG4Text.text = gc.nameDB.GetName("Normal", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.025f)
		{
			cameraSpeedG4Text.text = gc.nameDB.GetName("Slow", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.0f)
		{
			cameraSpeedG4Text.text = gc.nameDB.GetName("DontFollowTarget", "Interface");
		}
	}

	/// <summary>
	/// Upward wrapping step for cameraSpeedG4, then a refresh of its label.
	/// </summary>
	public void PressedIncreaseCameraSpeedG4()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.cameraSpeedG4 == 0.3f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.0f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.3f;
		}

		SetCameraSpeedG4Text();
	}

	/// <summary>
	/// Downward wrapping step for cameraSpeedG4, then a refresh of its label.
	/// </summary>
	public void PressedDecreaseCameraSpeedG4()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.cameraSpeedG4 == 0.3f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.0f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.3f;
		}

		SetCameraSpeedG4Text();
	}

	/// <summary>
	/// Maps vibrationG1 to a label: 100 is "High", 50 is "Low" and 0 is "Off". Any other number
	/// matches no branch and leaves the text as it was.
	/// </summary>
	public void SetVibrationG1Text()
	{
		Text vibrationG1Text = controlSetupContent.transform.Find("VibrationG1Button").transform.Find("Text2").GetComponent<Text>();

		if (gc.sessionDataBig.vibrationG1 == 100)
		{
			vibrationG1Text.text = gc.nameDB.GetName("High", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG1 == 50)
		{
			vibrationG1Text.text = gc.nameDB.GetName("Low", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG1 == 0)
		{
			vibrationG1Text.text = gc.nameDB.GetName("Off", "Interface");
		}
	}

	/// <summary>
	/// Raises vibrationG1 by 50 until it reaches 100, then wraps to 0, giving the cycle 0 → 50 →
	/// 100 → 0. Unlike the camera steppers, this uses arithmetic instead of listing each value.
	/// </summary>
	public void PressedIncreaseVibrationG1()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		// The test is "below 100", not "equal to 0 or 50". A stored 25 would step to 75, and then
		// to 125, before the else branch resets it. None of those values has a label branch.
		if (gc.sessionDataBig.vibrationG1 < 100)
		{
			gc.sessionDataBig.vibrationG1 += 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG1 = 0;
		}

		SetVibrationG1Text();
	}

	/// <summary>
	/// Lowers vibrationG1 by 50 while it is above 0, and wraps 0 up to 100, giving the cycle 100 →
	/// 50 → 0 → 100.
	/// </summary>
	public void PressedDecreaseVibrationG1()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		// Because this checks "above 0", a stored 25 would step to -25 and only reset on the
		// following press.
		if (gc.sessionDataBig.vibrationG1 > 0)
		{
			gc.sessionDataBig.vibrationG1 -= 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG1 = 100;
		}

		SetVibrationG1Text();
	}

	/// <summary>
	/// Label for vibrationG2 on the "VibrationG2Button" row, using the same 100/50/0 mapping to
	/// High/Low/Off.
	/// </summary>
	public void SetVibrationG2Text()
	{
		Text vibrationG2Text = controlSetupContent.transform.Find("VibrationG2Button").transform.Find("Text2").GetComponent<Text>();

		if (gc.sessionDataBig.vibrationG2 == 100)
		{
			vibrationG2Text.text = gc.nameDB.GetName("High", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG2 == 50)
		{
			vibrationG2Text.text = gc.nameDB.GetName("Low", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG2 == 0)
		{
			vibrationG2Text.text = gc.nameDB.GetName("Off", "Interface");
		}
	}

	/// <summary>
	/// Steps vibrationG2 up by 50 with a wrap from 100 to 0, exactly as for G1.
	/// </summary>
	public void PressedIncreaseVibrationG2()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.vibrationG2 < 100)
		{
			gc.sessionDataBig.vibrationG2 += 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG2 = 0;
		}

		SetVibrationG2Text();
	}

	/// <summary>
	/// Steps vibrationG2 down by 50 with a wrap from 0 to 100.
	/// </summary>
	public void PressedDecreaseVibrationG2()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.vibrationG2 > 0)
		{
			gc.sessionDataBig.vibrationG2 -= 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG2 = 100;
		}

		SetVibrationG2Text();
	}

	/// <summary>
	/// Label for vibrationG3 on the "VibrationG3Button" row.
	/// </summary>
	public void SetVibrationG3Text()
	{
		Text vibrationG3Text = controlSetupContent.transform.Find("VibrationG3Button").transform.Find("Text2").GetComponent<Text>();

		if (gc.sessionDataBig.vibrationG3 == 100)
		{
			vibrationG3Text.text = gc.nameDB.GetName("High", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG3 == 50)
		{
			vibrationG3Text.text = gc.nameDB.GetName("Low", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG3 == 0)
		{
			vibrationG3Text.text = gc.nameDB.GetName("Off", "Interface");
		}
	}

	/// <summary>
	/// Upward step for vibrationG3: 0 → 50 → 100 → 0.
	/// </summary>
	public void PressedIncreaseVibrationG3()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.vibrationG3 < 100)
		{
			gc.sessionDataBig.vibrationG3 += 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG3 = 0;
		}

		SetVibrationG3Text();
	}

	/// <summary>
	/// Downward step for vibrationG3: 100 → 50 → 0 → 100.
	/// </summary>
	public void PressedDecreaseVibrationG3()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.vibrationG3 > 0)
		{
			gc.sessionDataBig.vibrationG3 -= 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG3 = 100;
		}

		SetVibrationG3Text();
	}

	/// <summary>
	/// Label for vibrationG4 on the "VibrationG4Button" row.
	/// </summary>
	public void SetVibrationG4Text()
	{
		Text vibrationG4Text = controlSetupContent.transform.Find("VibrationG4Button").transform.Find("Text2").GetComponent<Text>();

		if (gc.sessionDataBig.vibrationG4 == 100)
		{
			vibrationG4Text.text = gc.nameDB.GetName("High", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG4 == 50)
		{
			vibrationG4Text.text = gc.nameDB.GetName("Low", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG4 == 0)
		{
			vibrationG4Text.text = gc.nameDB.GetName("Off", "Interface");
		}
	}

	/// <summary>
	/// Upward step for vibrationG4, then a label refresh.
	/// </summary>
	public void PressedIncreaseVibrationG4()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.vibrationG4 < 100)
		{
			gc.sessionDataBig.vibrationG4 += 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG4 = 0;
		}

		SetVibrationG4Text();
	}

	/// <summary>
	/// Downward step for vibrationG4, then a label refresh.
	/// </summary>
	public void PressedDecreaseVibrationG4()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.vibrationG4 > 0)
		{
			gc.sessionDataBig.vibrationG4 -= 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG4 = 100;
		}

		SetVibrationG4Text();
	}

	/// <summary>
	/// Shows the button-image style for G1 and also copies the stored string into the
	/// buttonImagesG1Setting field. Because of that, calling this method is what keeps that field
	/// in step with gc.sessionDataBig.
	/// </summary>
	public void SetButtonImagesG1Text()
	{
		Text buttonImagesG1Text = controlSetupContent.transform.Find("ButtonImagesG1Button").transform.Find("Text2").GetComponent<Text>();

		// The switch uses string value equality. Six keys have labels, including "Xbox", which the
		// press handlers never assign. A null or unknown string matches no case, so the label is
		// left unchanged.
		switch (gc.sessionDataBig.buttonImagesG1)
		{
			case "Recommended":
				buttonImagesG1Text.text = gc.nameDB.GetName("Recommended", "Interface");
			break;
			case "Xbox":
				buttonImagesG1Text.text = gc.nameDB.GetName("Xbox", "Interface");
			break;
			case "Xbox360":
				buttonImagesG1Text.text = gc.nameDB.GetName("Xbox360", "Interface");
			break;
			case "XboxOne":
				buttonImagesG1Text.text = gc.nameDB.GetName("XboxOne", "Interface");
			break;
			case "PlayStation":
				buttonImagesG1Text.text = gc.nameDB.GetName("PlayStation", "Interface");
			break;
			case "NintendoSwitch":
				buttonImagesG1Text.text = gc.nameDB.GetName("NintendoSwitch", "Interface");
			break;
		}

		// The copy runs whether or not a case matched, so buttonImagesG1Setting can hold a string
		// that has no label.
		buttonImagesG1Setting = gc.sessionDataBig.buttonImagesG1;
	}

	/// <summary>
	/// Advances buttonImagesG1 through Recommended → Xbox360 → XboxOne → PlayStation →
	/// NintendoSwitch → Recommended.
	/// </summary>
	public void PressedIncreaseButtonImagesG1()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		// Comparisons use the string == operator, so they compare contents and a null value simply
		// fails each test.
		if (gc.sessionDataBig.buttonImagesG1 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG1 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG1 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG1 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG1 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG1 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG1 = "Recommended";
		}

		SetButtonImagesG1Text();
	}

	/// <summary>
	/// Steps buttonImagesG1 backwards: Recommended → NintendoSwitch → PlayStation → XboxOne →
	/// Xbox360 → Recommended.
	/// </summary>
	public void PressedDecreaseButtonImagesG1()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.buttonImagesG1 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG1 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG1 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG1 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG1 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG1 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG1 = "Recommended";
		}

		SetButtonImagesG1Text();
	}

	/// <summary>
	/// Label and buttonImagesG2Setting copy for G2. This is the same switch as G1, read from
	/// buttonImagesG2.
	/// </summary>
	public void SetButtonImagesG2Text()
	{
		Text buttonImagesG2Text = controlSetupContent.transform.Find("ButtonImagesG2Button").transform.Find("Text2").GetComponent<Text>();

		switch (gc.sessionDataBig.buttonImagesG2)
		{
			case "Recommended":
				buttonImagesG2Text.text = gc.nameDB.GetName("Recommended", "Interface");
			break;
			case "Xbox":
				buttonImagesG2Text.text = gc.nameDB.GetName("Xbox", "Interface");
			break;
			case "Xbox360":
				buttonImagesG2Text.text = gc.nameDB.GetName("Xbox360", "Interface");
			break;
			case "XboxOne":
				buttonImagesG2Text.text = gc.nameDB.GetName("XboxOne", "Interface");
			break;
			case "PlayStation":
				buttonImagesG2Text.text = gc.nameDB.GetName("PlayStation", "Interface");
			break;
			case "NintendoSwitch":
				buttonImagesG2Text.text = gc.nameDB.GetName("NintendoSwitch", "Interface");
			break;
		}

		buttonImagesG2Setting = gc.sessionDataBig.buttonImagesG2;
	}

	/// <summary>
	/// Forward cycle for buttonImagesG2. Unknown values reset to "Recommended".
	/// </summary>
	public void PressedIncreaseButtonImagesG2()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.buttonImagesG2 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG2 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG2 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG2 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG2 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG2 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG2 = "Recommended";
		}

		SetButtonImagesG2Text();
	}

	/// <summary>
	/// Backward cycle for buttonImagesG2. For example, XboxOne becomes Xbox360, and Xbox360 becomes
	/// Recommended.
	/// </summary>
	public void PressedDecreaseButtonImagesG2()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.buttonImagesG2 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG2 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG2 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG2 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG2 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG2 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG2 = "Recommended";
		}

		SetButtonImagesG2Text();
	}

	/// <summary>
	/// Label and buttonImagesG3Setting copy for G3, read from buttonImagesG3.
	/// </summary>
	public void SetButtonImagesG3Text()
	{
		Text buttonImagesG3Text = controlSetupContent.transform.Find("ButtonImagesG3Button").transform.Find("Text2").GetComponent<Text>();

		switch (gc.sessionDataBig.buttonImagesG3)
		{
			case "Recommended":
				buttonImagesG3Text.text = gc.nameDB.GetName("Recommended", "Interface");
			break;
			case "Xbox":
				buttonImagesG3Text.text = gc.nameDB.GetName("Xbox", "Interface");
			break;
			case "Xbox360":
				buttonImagesG3Text.text = gc.nameDB.GetName("Xbox360", "Interface");
			break;
			case "XboxOne":
				buttonImagesG3Text.text = gc.nameDB.GetName("XboxOne", "Interface");
			break;
			case "PlayStation":
				buttonImagesG3Text.text = gc.nameDB.GetName("PlayStation", "Interface");
			break;
			case "NintendoSwitch":
				buttonImagesG3Text.text = gc.nameDB.GetName("NintendoSwitch", "Interface");
			break;
		}

		buttonImagesG3Setting = gc.sessionDataBig.buttonImagesG3;
	}

	/// <summary>
	/// Forward cycle for buttonImagesG3 through the five styles, wrapping NintendoSwitch back to
	/// Recommended.
	/// </summary>
	public void PressedIncreaseButtonImagesG3()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.buttonImagesG3 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG3 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG3 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG3 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG3 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG3 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG3 = "Recommended";
		}

		SetButtonImagesG3Text();
	}

	/// <summary>
	/// Backward cycle for buttonImagesG3, wrapping Recommended to NintendoSwitch.
	/// </summary>
	public void PressedDecreaseButtonImagesG3()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.buttonImagesG3 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG3 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG3 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG3 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG3 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG3 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG3 = "Recommended";
		}

		SetButtonImagesG3Text();
	}

	/// <summary>
	/// Label and buttonImagesG4Setting copy for G4, read from buttonImagesG4.
	/// </summary>
	public void SetButtonImagesG4Text()
	{
		Text buttonImagesG4Text = controlSetupContent.transform.Find("ButtonImagesG4Button").transform.Find("Text2").GetComponent<Text>();

		switch (gc.sessionDataBig.buttonImagesG4)
		{
			case "Recommended":
				buttonImagesG4Text.text = gc.nameDB.GetName("Recommended", "Interface");
			break;
			case "Xbox":
				buttonImagesG4Text.text = gc.nameDB.GetName("Xbox", "Interface");
			break;
			case "Xbox360":
				buttonImagesG4Text.text = gc.nameDB.GetName("Xbox360", "Interface");
			break;
			case "XboxOne":
				buttonImagesG4Text.text = gc.nameDB.GetName("XboxOne", "Interface");
			break;
			case "PlayStation":
				buttonImagesG4Text.text = gc.nameDB.GetName("PlayStation", "Interface");
			break;
			case "NintendoSwitch":
				buttonImagesG4Text.text = gc.nameDB.GetName("NintendoSwitch", "Interface");
			break;
		}

		buttonImagesG4Setting = gc.sessionDataBig.buttonImagesG4;
	}

	/// <summary>
	/// Forward cycle for buttonImagesG4. For example, PlayStation becomes NintendoSwitch, and a
	/// further press gives Recommended.
	/// </summary>
	public void PressedIncreaseButtonImagesG4()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		if (gc.sessionDataBig.buttonImagesG4 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG4 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG4 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG4 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG4 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG4 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG4 = "Recommended";
		}

		SetButtonImagesG4Text();
	}
}
