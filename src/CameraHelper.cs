using UnityEngine;

// Token: 0x0200022C RID: 556
public class CameraHelper : MonoBehaviour
{
	// Token: 0x06000D3C RID: 3388
	private void Awake()
	{
		// Movement is read from this same GameObject, replacing any inspector value; the field is
		// null when no Movement component is attached.
		this.movement = base.GetComponent<Movement>();
	}

	// Token: 0x06000D3D RID: 3389
	private void Start()
	{
	}

	// Token: 0x04001013 RID: 4115
	private GameController gc;

	// Token: 0x04001014 RID: 4116
	public Agent agent;

	// Token: 0x04001015 RID: 4117
	public MainGUI mainGUI;

	// Token: 0x04001016 RID: 4118
	public Movement movement;

	// Token: 0x04001017 RID: 4119
	public GameObject otherObject;

	// Token: 0x04001018 RID: 4120
	public tk2dCamera myCamera;

	// Token: 0x04001019 RID: 4121
	public float zoomLevel = 0.25f;

	// Token: 0x0400101A RID: 4122
	public int cameraMaxDist = 200;

	// Token: 0x0400101B RID: 4123
	public float cameraOffset;
}
