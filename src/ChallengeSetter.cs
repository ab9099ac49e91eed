/// <summary>
/// A wall-mounted object that opens the "Challenges" scrolling menu when used and appears on the
/// minimap. It sets its placement and damage values directly in Awake, and a single hit of 15
/// damage or more destroys it.
/// </summary>
public class ChallengeSetter : ObjectReal
{
    // Main -> ObjectReal ->

    protected override void Awake()
    {
        base.Awake();
        // Set here in Awake; the class has no SetVars or RecycleAwake override to set them again.
        shiftTowardWalls = true; faceAwayFromWalls = true; fourDirection = true; shiftAmountEW = 0.2f; shiftAmountN = 0.36f; damageThreshold = 15;
    }
    protected override void Start()
    {
        base.Start();
        MinimapDisplay();
    }
    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        ShowScrollingMenu("Challenges");
    }
    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // A 15-damage hit destroys it; a 14-damage hit does not.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
}
