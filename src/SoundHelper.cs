/*
 * Holds the state of one sound object and advances it on each call to UpdateSoundHelper, scaled by
 * Time.deltaTime. DoEnable resets all playback fields and registers the helper in
 * gc.soundHelperList; OnDisable marks it destroying and removes it. Under gc.activePooling,
 * FakeSetActive and FakeSetInactive toggle the AudioSource and registration without deactivating
 * the GameObject. Each update handles the short "recently played" window, following a playfield
 * object, relocating sounds in split screen, fades, clip-end recycling and chained playOnEnd
 * clips.
 */
using UnityEngine;
using System.Collections;

public class SoundHelper : MonoBehaviour {

	public GameController gc;
	public AudioSource audioSource;
	public GameObject go;
	public Transform tr;
	public bool twoDSound;
	public bool noSlowdown;
	public float originalPitch;
	public string clipName;
	public string realClipName;
	public bool fadeIn;
	public float delayBeforeOthersCanPlay = 0;
	public int clipTicks;
	public float currentTime = 0;
	public bool looping;
	public bool stopOnDeath;
	public string playOnEnd;
	public string playOnStop;
	public PlayfieldObject playfieldObject;
	public float playOnEndTime = 0;
	public float originalVol;
	public float preSettingsVol;
	public bool fakeActive;
	public bool musicEffect;
	public bool destroying;
	private bool awoken;
	private bool doTempAwake;

	void Awake () {
		if (!awoken) {
			RealAwake();
		}
	}

	/// <summary>
	/// Idempotent, so Awake and any external caller can both trigger it safely. Under active
	/// pooling the AudioSource starts disabled until FakeSetActive turns it on.
	/// </summary>
	public void RealAwake () {
		if (awoken) {
			return;
		}
		awoken = true;
		audioSource = GetComponent<AudioSource>();
		go = gameObject;
		tr = transform;
		gc = GameController.gameController;
		if (gc.activePooling) {
			audioSource.enabled = false;
		}
		TempAwake();
	}

	/// <summary>
	/// Before loading completes, activates the object for one frame, then TempAwake2 deactivates
	/// it; doTempAwake makes DoEnable ignore that brief activation.
	/// </summary>
	public void TempAwake () {
		if (!gc.loadComplete) {
			doTempAwake = true;
			go.SetActive(true);
			StartCoroutine(TempAwake2());
		}
	}

	IEnumerator TempAwake2 () {
		yield return null;
		go.SetActive(false);
		doTempAwake = false;
	}

	/// <summary>
	/// A value of -1 means off for both fades and means "no countdown" for clipLength.
	/// </summary>
	public float fadeOut = -1;
	public float fadeOutStreaming = -1;
	public float clipLength = -1;

	/// <summary>
	/// Clears every per-play field so a recycled helper carries nothing over from its previous
	/// sound.
	/// </summary>
	public void DoEnable () {
		if (doTempAwake) {
			return;
		}
		if (!gc.activePooling) {
			gc.soundHelperList.Add(this);
		}
		twoDSound = false;
		noSlowdown = false;
		originalPitch = 1;
		clipName = "";
		realClipName = "";
		playfieldObject = null;
		fadeOut = -1;
		fadeOutStreaming = -1;
		delayBeforeOthersCanPlay = 0;
		clipLength = -1;
		clipTicks = 0;
		currentTime = 0;
		looping = false;
		stopOnDeath = false;
		audioSource.maxDistance = 25;
		playOnEnd = "";
		playOnStop = "";
		playOnEndTime = 0;
		fadeIn = false;
		originalVol = 1;
		destroying = false;
	}

	void OnDisable () {
		destroying = true;
		gc.soundHelperList.Remove(this);
	}

	public void FakeSetActive () {
		fakeActive = true;
		gc.soundHelperList.Add(this);
		audioSource.enabled = true;
		DoEnable();
	}

	public void FakeSetInactive () {
		fakeActive = false;
		audioSource.enabled = false;
		OnDisable ();
	}
	
	public void UpdateSoundHelper () {
		// currentTime counts unscaled seconds by dividing by timeScale. Once it passes 0.1
		// seconds, the clip name leaves soundsPlayingRecently, so the same clip can start again.
		if (currentTime < 0.1f && Time.timeScale != 0) {
			currentTime += Time.deltaTime * (1 / Time.timeScale);
			if (currentTime >= 0.1f) {
				gc.audioHandler.soundsPlayingRecently.Remove(clipName);
			}
		}
		if (playfieldObject != null) {
			tr.position = new Vector3 (playfieldObject.tr.position.x, playfieldObject.tr.position.y, 0);
			// In split screen, a sound nearer another player is moved to the same offset from
			// player 1 instead: a sound 2 units right of player 2 ends up 2 units right of player
			// 1.
			if (gc.splitScreen) {
				if (gc.coopMode) {
					float distance1 = Vector3.Distance(gc.playerAgent.tr.position, tr.position);
					float distance2 = Vector3.Distance(gc.playerAgent2.tr.position, tr.position);
					if (distance2 < distance1) {
						float xDif = tr.position.x - gc.playerAgent2.tr.position.x;
						float yDif = tr.position.y - gc.playerAgent2.tr.position.y;
						tr.position = new Vector3(gc.playerAgent.tr.position.x + xDif, gc.playerAgent.tr.position.y + yDif, 0);
					}
				}
				else if (gc.fourPlayerMode) {
					Agent closestAgent = gc.playerAgent;
					float distanceStart = Vector3.Distance(gc.playerAgent.tr.position, tr.position);
					float distanceClosest = distanceStart;
					float playerAgent2Distance = Vector3.Distance(gc.playerAgent2.tr.position, tr.position);
					if (playerAgent2Distance < distanceClosest) {
						distanceClosest = playerAgent2Distance;
						closestAgent = gc.playerAgent2;
					}
					float playerAgent3Distance = Vector3.Distance(gc.playerAgent3.tr.position, tr.position);
					if (playerAgent3Distance < distanceClosest) {
						distanceClosest = playerAgent3Distance;
						closestAgent = gc.playerAgent3;
					}
					float playerAgent4Distance = Vector3.Distance(gc.playerAgent4.tr.position, tr.position);
					if (playerAgent4Distance < distanceClosest) {
						distanceClosest = playerAgent4Distance;
						closestAgent = gc.playerAgent4;
					}
					if (distanceClosest < distanceStart) {
						float xDif = tr.position.x - closestAgent.tr.position.x;
						float yDif = tr.position.y - closestAgent.tr.position.y;
						tr.position = new Vector3(gc.playerAgent.tr.position.x + xDif, gc.playerAgent.tr.position.y + yDif, 0);
					}
				}
			}
		}
		// In a streaming world, the screen fading out starts the streaming fade and the screen
		// fully faded out mutes the sound. A sound still in a normal fade is then stopped. When
		// neither applies, a muted sound with nonzero originalVol is restored to its original
		// volume.
		if (gc.streamingWorld) {
			if (gc.mainGUI.faderReal.fadingOutStreaming) {
				if (fadeOutStreaming == -1) {
					fadeOutStreaming = 0;
				}
			}
			else if (gc.mainGUI.faderReal.fadedOutStreaming) {
				audioSource.volume = 0;
				fadeIn = false;
				if (fadeOut != -1) {
					gc.audioHandler.Stop(playfieldObject, clipName);
				}
				fadeOut = -1;
				fadeOutStreaming = -1;
			}
			else if (audioSource.volume == 0 && originalVol != 0) {
				fadeIn = true;
				audioSource.volume = originalVol;
			}
		}
		// Each fade changes volume by 0.1 times the adjust factor for every 1/60 second. fadeOut
		// rises by 60 per second, so the sound is stopped after about a sixth of a second. The
		// streaming fade has no stop, so the sound keeps playing silently.
		if (fadeOut >= 0) {
			float adjust = 1;
			if (gc.debugMode) {
				adjust *= .8f;
			}
			else {
				adjust *= gc.SFXVolume / 100;
			}
			audioSource.volume -= adjust * Time.deltaTime * 60 * 0.1f;
			fadeOut += Time.deltaTime * 60;
			if (fadeOut >= 10) {
				gc.audioHandler.Stop(playfieldObject, clipName);
			}
		}
		else if (fadeOutStreaming >= 0) {
			float adjust = 1;
			if (gc.debugMode) {
				adjust *= .8f;
			}
			else {
				adjust *= gc.SFXVolume / 100;
			}
			audioSource.volume -= adjust * Time.deltaTime * 60 * 0.1f;
			fadeOutStreaming += Time.deltaTime * 60;
		}
		else if (fadeIn) {
			float adjust = 1;
			if (gc.debugMode) {
				adjust *= .8f;
			}
			else {
				adjust *= gc.SFXVolume / 100;
			}
			audioSource.volume += adjust * Time.deltaTime * 60 * 0.1f;
			if (audioSource.volume >= originalVol) {
				fadeIn = false;
				audioSource.volume = originalVol;
			}
		}
		if (delayBeforeOthersCanPlay > 0) {
			delayBeforeOthersCanPlay -= Time.deltaTime;
		}
		// Sounds marked noSlowdown or twoDSound count down unscaled time and freeze while paused;
		// others count scaled time. At zero, looping sounds restart the countdown from the clip
		// length. Others leave soundsPlaying and are recycled unless already being disabled.
		if (clipLength != -1) {
			if (noSlowdown || twoDSound) {
				if (Time.timeScale != 0) {
					clipLength -= Time.deltaTime * (1 / Time.timeScale);
				}
			}
			else {
				clipLength -= Time.deltaTime;
			}
			if (clipLength <= 0) {
				if (looping) {
					clipLength = audioSource.clip.length;
				}
				else {
					clipLength = -1;
					gc.audioHandler.soundsPlaying.Remove(clipName);
					if (currentTime < 0.1f) {
						gc.audioHandler.soundsPlayingRecently.Remove(clipName);
					}
					if (!destroying) {
						go.Recycle();
					}
				}
			}
		}
		clipTicks++;
		// The chained playOnEnd clip is played only if the sound is not fading out and its object
		// is still active when the timer expires.
		if (playOnEndTime > 0) {
			playOnEndTime -= Time.deltaTime;
			if (playOnEndTime <= 0 && fadeOut < 0 && gameObject.activeSelf) {
				gc.audioHandler.Play(playfieldObject, playOnEnd);
			}
		}
	}

}
