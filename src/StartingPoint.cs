/// <summary>
/// Marks the level's starting point with an invisible, non-interactable object. It registers itself
/// as gc.startingPoint on Awake and on recycle, is never recycled or destroyed, and its
/// RevertAllVars skips the base reset.
/// </summary>
public class StartingPoint : ObjectReal
{
	public void SetVars()
	{
		shiftTowardWalls = true;
		chestMoneyTier = 3;
		interactable = false;
		gc.startingPoint = this;
		notRealObject = true;
		damageAccumulates = false;
		damageThreshold = 30;
		dontRecycleOrDestroy = true;
	}

	public override void RevertAllVars()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}
}
