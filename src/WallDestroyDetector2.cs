/*
 * A second, smaller trigger on the agent that forwards every contact to the sibling
 * WallDestroyDetector, marked as a smaller-detector contact so it can destroy walls and objects
 * directly.
 */
using UnityEngine;

public class WallDestroyDetector2 : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}

	private void Awake()
	{
		this.gc = GameController.gameController;
		this.agent = base.transform.parent.GetComponent<Agent>();
		this.rb = base.GetComponent<Rigidbody2D>();
		this.circleCollider = base.GetComponent<CircleCollider2D>();
		this.myWallDestroyDetector = base.transform.parent.transform.Find("WallDestroyDetector").GetComponent<WallDestroyDetector>();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		this.myWallDestroyDetector.collided(other, false, true);
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		// This is the same stay filter as the main detector's: enlarged agents reprocess only
		// walls.
		if (this.agent.agentSpriteTransform.localScale.x != 3f || other.CompareTag("Wall"))
		{
			this.myWallDestroyDetector.collided(other, false, true);
		}
	}

	public GameController gc;

	public Agent agent;

	public Rigidbody2D rb;

	public CircleCollider2D circleCollider;

	public WallDestroyDetector myWallDestroyDetector;
}
