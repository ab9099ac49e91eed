/*
 * Sizes and registers a scene light. Awake caches controller and component references, takes the
 * next lightRealID from gc.lightRealCount and looks for a child LightSprite. StartLight then tints
 * that sprite and scales the transform from the lighting type, an indoor test, the chunk
 * description and the size fields. It also adds the light to gc.lightRealsList, and OnDestroy
 * removes it from that list. Start runs StartLight itself only when gc.streamingWorld is false,
 * and RevertAllVars restores the defaults for reuse.
 */
using Light2D;
using UnityEngine;

public class LightReal : MonoBehaviour
{
	public GameController gc;

	public Transform tr;

	public GameObject go;

	public Agent playerAgent;

	public Agent playerAgent2;

	public Agent playerAgent3;

	public Agent playerAgent4;

	public Light myLight;

	public MeshRenderer myMeshRenderer;

	public int lightRange;

	public int lightRealID;

	public LightSprite fancyLight;

	public GameObject fancyLightGo;

	public Sprite pointLightSpecial;

	public int startingChunk;

	public Chunk startingChunkReal;

	public Color lightReal2Color;

	public int lightSize;

	public int lightSizeMedX;

	public int lightSizeMedY;

	public Color originalColor;

	public Vector2 curPosition;

	public float curPosX;

	public float curPosY;

	public bool agentLight;

	public bool isLightReal2;

	private void Awake()
	{
		this.gc = GameController.gameController;
		this.go = base.gameObject;
		this.tr = base.transform;
		this.playerAgent = this.gc.playerAgent;
		this.playerAgent2 = this.gc.playerAgent2;
		this.playerAgent3 = this.gc.playerAgent3;
		this.playerAgent4 = this.gc.playerAgent4;
		this.myLight = base.GetComponent<Light>();
		this.myMeshRenderer = base.GetComponent<MeshRenderer>();
		// Post-increment: this light gets the counter's old value and the next light the following
		// one, e.g. a count of 4 gives ID 4 and leaves 5.
		this.lightRealID = this.gc.lightRealCount++;
		// Any exception here, such as the one from reading gameObject when no child LightSprite
		// exists, is swallowed, leaving fancyLight and fancyLightGo unset.
		try
		{
			this.fancyLight = this.tr.GetComponentInChildren<LightSprite>();
			this.fancyLightGo = this.fancyLight.gameObject;
		}
		catch
		{
		}
		// Black and -1 are the values StartLight reads as no tint and no size.
		this.lightReal2Color = Color.black;
		this.lightSize = -1;
		// Any object name containing this text makes the light a LightReal2.
		if (base.name.Contains("LightReal2"))
		{
			this.isLightReal2 = true;
		}
	}

	private void Start()
	{
		if (!this.gc.streamingWorld)
		{
			this.StartLight();
		}
	}

	/// <summary>
	/// Returns the fields to the values Awake sets, so a reused light gets no tint in StartLight,
	/// and outside the Med path its scale is left as it is.
	/// </summary>
	public void RevertAllVars()
	{
		this.startingChunk = 0;
		this.startingChunkReal = null;
		this.lightReal2Color = Color.black;
		this.lightSize = -1;
		this.lightSizeMedX = 0;
		this.lightSizeMedY = 0;
		this.curPosition = Vector2.zero;
		this.curPosX = 0f;
		this.curPosY = 0f;
		this.agentLight = false;
	}

	public void StartLight()
	{
		if (this.lightReal2Color != Color.black)
		{
			this.fancyLight.Color = this.lightReal2Color;
		}
		if (this.gc.lightingType == "Med")
		{
			// Explicit Med dimensions win over lightSize; the size is derived only when both are
			// zero.
			if (this.lightSizeMedX == 0 && this.lightSizeMedY == 0)
			{
				if (this.gc.tileInfo.IsIndoors(this.tr.position))
				{
					string a = string.Empty;
					if (this.startingChunkReal != null)
					{
						a = this.startingChunkReal.description;
					}
					// Greenhouse chunks get larger indoor lights: size 1 gives 6, size 2 gives 9
					// and size 3 gives 12 (3 × 4), against 4, 7 and 9 (3 × 3) in other indoor
					// chunks.
					if (a == "Greenhouse")
					{
						if (this.lightSize == 2)
						{
							this.tr.localScale = new Vector3(9f, 9f, 1f);
						}
						else if (this.lightSize == 1)
						{
							this.tr.localScale = new Vector3(6f, 6f, 1f);
						}
						else
						{
							this.tr.localScale = new Vector3((float)(this.lightSize * 4), (float)(this.lightSize * 4), 1f);
						}
					}
					else if (this.lightSize == 2)
					{
						this.tr.localScale = new Vector3(7f, 7f, 1f);
					}
					else if (this.lightSize == 1)
					{
						this.tr.localScale = new Vector3(4f, 4f, 1f);
					}
					else
					{
						this.tr.localScale = new Vector3((float)(this.lightSize * 3), (float)(this.lightSize * 3), 1f);
					}
				}
				else if (this.lightSize != -1)
				{
					this.tr.localScale = new Vector3((float)(this.lightSize * 6), (float)(this.lightSize * 6), 1f);
				}
			}
			else
			{
				this.tr.localScale = new Vector3((float)this.lightSizeMedX, (float)this.lightSizeMedY, 1f);
			}
		}
		else if (this.lightSize != -1)
		{
			this.tr.localScale = new Vector3((float)(this.lightSize * 6), (float)(this.lightSize * 6), 1f);
		}
		// Lights flagged as agent lights are kept out of the shared list.
		if (!this.agentLight)
		{
			this.gc.lightRealsList.Add(this);
		}

		// In a streaming world LightRefresh switches the sprite off for one frame and then back
		// on.
		if (this.gc.streamingWorld && this.fancyLight != null)
		{
			base.StartCoroutine(this.LightRefresh());
		}
	}

	private System.Collections.IEnumerator LightRefresh()
	{
		this.fancyLight.enabled = false;
		yield return null;
		this.fancyLight.enabled = true;
	}

	private void OnDestroy()
	{
		this.gc.lightRealsList.Remove(this);
	}

	/// <summary>
	/// While playerAgent is non-null, shows the mesh only within 15 units of the first player,
	/// rechecking every 0.2 seconds.
	/// </summary>
	private System.Collections.IEnumerator LightUpWhenClose()
	{
		do
		{
			if (Vector2.Distance(this.tr.position, this.playerAgent.tr.position) > 15f)
			{
				this.myMeshRenderer.enabled = false;
			}
			else
			{
				this.myMeshRenderer.enabled = true;
			}
			yield return new WaitForSeconds(0.2f);
		}
		while (this.playerAgent != null);
		yield break;
	}
}
