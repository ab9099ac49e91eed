/*
 * Drives AlienFX lighting from game events. Start initializes the LightFX library (skipped on
 * console builds) and sets the Normal colour. The public event methods check CanDoEffect, then
 * either set a colour or start a short coroutine that calls ChangeColor. ChangeColor maps a colour
 * name to a packed uint, applies it to all light positions and then calls LFX_Update. The
 * importantEffect flag is shared between coroutines: GainLevel2 holds it for its flashing
 * sequence, which stops the brief per-hit pulses from starting until it clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Text;
using AlienFXManagedWrapper;

public class AlienFX : MonoBehaviour {
	private GameController gc;

	/// <summary>
	/// Wrapper for the lighting library. Calls to it are only made once InitializeAlienFX has
	/// reported LFX_Success, except through ChangeColor called directly.
	/// </summary>
	private ILightFXController lightFX = new LightFXController();
	/// <summary>
	/// Set only after a successful LFX_Initialize. It gates ReturnToNormal, TestAlienFX and,
	/// through CanDoEffect, all event effects.
	/// </summary>
	public bool initializedAlienFX = false;

	/// <summary>
	/// While true, the per-hit methods start no pulse. Death and GainLevel do not check it.
	/// </summary>
	private bool importantEffect = false;

	private string lightSetting;

	/// <summary>
	/// On console versions initialization is skipped, so initializedAlienFX stays false and every
	/// effect check fails.
	/// </summary>
	void Start(){
		gc = GameController.gameController;
		if(!gc.consoleVersion){
			InitializeAlienFX();
			ReturnToNormal();
		}
	}

	/// <summary>
	/// Idempotent. A second call does nothing once initialization has succeeded. On failure the
	/// flag stays false, so a later call can retry. LFX_Reset clears the lights before the first
	/// colour is set.
	/// </summary>
	public void InitializeAlienFX(){
		if(!initializedAlienFX){
			LFX_Result result = lightFX.LFX_Initialize();
			if (result == LFX_Result.LFX_Success){
				initializedAlienFX = true;
				lightFX.LFX_Reset();
			}
		}
	}	

	public void ReleaseAlienFX(){
		if(initializedAlienFX){
			lightFX.LFX_Release();
		}
	}

	/// <summary>
	/// With a null agent, only the global setting and initialization are checked; Death and
	/// GainLevel use this form. With an agent, the agent must also have isPlayer == 1, so effects
	/// caused by non-player agents are ignored.
	/// </summary>
	public bool CanDoEffect(Agent agent){
		if(agent == null){
			if(gc.sessionDataBig.alienFXEnabled && initializedAlienFX){
				return(true);
			}else{
				return(false);
			}
		}else{
			if(agent.isPlayer == 1 && gc.sessionDataBig.alienFXEnabled && initializedAlienFX){
				return(true);
			}else{
				return(false);
			}
		}
	}

	/// <summary>
	/// Any name not listed leaves colorValue at 0, and that value is still sent to the lights.
	/// Pulse picks one of two values depending on whether lightSetting equals "High".
	/// </summary>
	public void ChangeColor(string colorName){
		uint colorValue = 0;

		switch(colorName){
			case "Red":
			colorValue = 4294901760;
			break;
			case "Yellow":
			colorValue = 4286545920;
			break;
			case "Green":
			colorValue = 4278255360;
			break;
			case "Blue":
			colorValue = 4278190335;
			break;
			case "White":
			colorValue = 4294967295;
			break;
			//Normal Blue
			case "Normal":
			colorValue = 4278190207;
			break;
			case "Pulse":
			if(lightSetting == "High"){
				colorValue = 4278190304;
			}else{
				colorValue = 4278190272;
			}
			break;
			case "Off":
			colorValue = 12517631;
			break;
		}

		// LFX_ALL applies the colour to every light position. LFX_Update is then called to apply
		// it.
		lightFX.LFX_Light(LFX_Position.LFX_ALL, colorValue);
		lightFX.LFX_Update();
	}

	/// <summary>
	/// Fades by lowering the step value: myVal runs 193, 189, …, 129 (17 steps, one per fixed
	/// update) and stops once it reaches 125. Each step is OR'd with the constant, then cast to
	/// uint.
	/// </summary>
	private IEnumerator PulseAndFade(){
		ChangeColor("Pulse");

		uint myColor = 4278190273;
		int myVal = 193;
		while(myVal > 127){
			myColor = (uint)(int)(myVal | -16777216);

			lightFX.LFX_Light(LFX_Position.LFX_ALL, myColor);
			lightFX.LFX_Update();
			myVal = myVal - 4;
			yield return new WaitForFixedUpdate ();
		}

		// Reapplies the last colour set in the loop, the one built from 129, so the fade ends on
		// that value.
		lightFX.LFX_Light(LFX_Position.LFX_ALL, myColor);
		lightFX.LFX_Update();
	}

	public void ReturnToNormal(){
		if(initializedAlienFX){
			ChangeColor("Normal");
		}
	}

	/// <summary>
	/// Each per-hit effect has the same shape: gated by CanDoEffect and importantEffect, then a
	/// 0.05 s Pulse before returning to Normal.
	/// </summary>
	public void PlayerHitEnemy(Agent agent){
		if(CanDoEffect(agent) && !importantEffect){
			StartCoroutine(PlayerHitEnemy2());
		}
	}

	/// <summary>
	/// WaitForSecondsRealtime ignores Time.timeScale, so the flash lasts the same even while the
	/// game is paused or slowed.
	/// </summary>
	private IEnumerator PlayerHitEnemy2(){
		ChangeColor("Pulse");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Normal");
	}

	public void PlayerHurt(Agent agent){
		if(CanDoEffect(agent) && !importantEffect){
			StartCoroutine(EnemyHitPlayer2());
		}
	}

	private IEnumerator EnemyHitPlayer2(){
		ChangeColor("Pulse");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Normal");
	}

	public void BlockAttack(Agent agent){
		if(CanDoEffect(agent) && !importantEffect){
			StartCoroutine(BlockAttack2());
		}
	}

	private IEnumerator BlockAttack2(){
		ChangeColor("Pulse");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Normal");
	}

	public void HitObject(Agent agent){
		if(CanDoEffect(agent) && !importantEffect){
			StartCoroutine(HitObject2());
		}
	}

	private IEnumerator HitObject2(){
		ChangeColor("Pulse");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Normal");
	}

	public void FireGun(Agent agent){
		if(CanDoEffect(agent) && !importantEffect){
			StartCoroutine(FireGun2());
		}
	}

	private IEnumerator FireGun2(){
		ChangeColor("Pulse");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Normal");
	}

	public void ExplosionHit(Agent agent){
		if(CanDoEffect(agent) && !importantEffect){
			StartCoroutine(ExplosionHit2());
		}
	}

	private IEnumerator ExplosionHit2(){
		ChangeColor("Pulse");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Normal");
	}

	public void GainHealth(Agent agent){
		if(CanDoEffect(agent) && !importantEffect){
			StartCoroutine(GainHealth2());
		}
	}

	private IEnumerator GainHealth2(){
		ChangeColor("Pulse");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Normal");
	}

	/// <summary>
	/// Sets Red with no timed return to Normal. It stays until something else changes the colour.
	/// </summary>
	public void Death(){
		if(CanDoEffect(null)){
			ChangeColor("Red");
		}
	}

	/// <summary>
	/// Holds importantEffect for 0.1 s of real time, blocking the per-hit pulses during that
	/// window.
	/// </summary>
	private IEnumerator Death2(){
		importantEffect = true;
		yield return new WaitForSecondsRealtime (0.1f);
		importantEffect = false;
	}

	public void GainLevel(){
		if(CanDoEffect(null)){
			StartCoroutine(GainLevel2());
		}
	}

	/// <summary>
	/// Six Yellow/Off pairs with 0.05 s after each change, 12 waits in total, give about 0.6 s of
	/// flashing. importantEffect is set first, so hits during the flash do not start pulses that
	/// would switch the lights to Normal mid-sequence.
	/// </summary>
	private IEnumerator GainLevel2(){
		importantEffect = true;
		ChangeColor("Yellow");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Off");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Yellow");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Off");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Yellow");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Off");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Yellow");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Off");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Yellow");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Off");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Yellow");
		yield return new WaitForSecondsRealtime (0.05f);
		ChangeColor("Off");
		yield return new WaitForSecondsRealtime (0.05f);
		importantEffect = false;
	}

	/// <summary>
	/// Logs each device's index, description, type and light count, then sets all lights to the
	/// 255-per-channel value. It finishes by blocking on Console.ReadLine and releasing the
	/// library.
	/// </summary>
	public void TestAlienFX(){
		if(initializedAlienFX){
			uint count;
			// The count comes back through the out parameter. With zero devices the loop body
			// never runs.
			lightFX.LFX_GetNumDevices(out count);
			
			for (uint i = 0; i < count; i++)
			{
				StringBuilder desc = new StringBuilder(255);
				LFX_DeviceType type = new LFX_DeviceType();
				lightFX.LFX_GetDeviceDescription(i, desc, desc.Capacity, ref type);
				uint numLights = new uint();
				lightFX.LFX_GetNumLights(i, ref numLights);
				Console.WriteLine("Device Index: {0}, Description: {1}, Type: {2}, Lights: {3}", i, desc, type, numLights);
				// Test all lights on each device at once (not supported on all models).
				
				LFX_ColorStruct color1 =  LFX.MakeColorStruct((255 << 24) + (0 << 16) + (255 << 8) + 0);
				// The colour structs are built from channel values shifted into place, 24, 16, 8
				// and 0 bits. Only color1.blue and color2.red are read, in the log line below.
				LFX_ColorStruct color2 =  LFX.MakeColorStruct((255 << 24) + (255 << 16) + (255 << 8) + 0);
				LFX_ColorStruct color3 =  LFX.MakeColorStruct((255 << 24) + (0 << 16) + (0 << 8) + 255);
				LFX_ColorStruct color4 =  LFX.MakeColorStruct((255 << 24) + (0 << 16) + (0 << 8) + 255);
				
				Debug.Log(color1.blue + " - " + color2.red);
				uint mycolor = (255u << 24) + (255u << 16) + (255u << 8) + 255u;
				lightFX.LFX_Light(LFX_Position.LFX_ALL, mycolor);
				lightFX.LFX_Update();
			}
		}

		// Runs whether or not initialization succeeded, since it sits outside the
		// initializedAlienFX check.
		System.Console.WriteLine("Press ENTER key to finish ...");
		System.Console.ReadLine();
		lightFX.LFX_Release();
	}
}
