/*
 * Registers four named wall lists with the RandomSelection component on the ScriptObject object.
 * fillWalls creates each list under the Walls category with Wall as the third argument, then adds
 * material entries with an integer apiece.
 */
using UnityEngine;

public class RandomWalls{


    public void fillWalls(){
        // Fails on the first call below if no active ScriptObject with a RandomSelection exists.
        var randomSelection = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();

        var wallNormalList = randomSelection.CreateRandomList("WallsNormal","Walls","Wall");
        // Numbers total 17 + 3 = 20, so Normal carries 17 of the 20 and Wood 3.
        randomSelection.CreateRandomElement(wallNormalList,"Normal",17);
        randomSelection.CreateRandomElement(wallNormalList,"Wood",3);


        // Weak, strong and hideout lists each hold two entries at 3, an equal split; strong and
        // hideout both pair Normal with Steel.
        var wallWeakList = randomSelection.CreateRandomList("WallsWeak","Walls","Wall");
        randomSelection.CreateRandomElement(wallWeakList,"Normal",3);
        randomSelection.CreateRandomElement(wallWeakList,"Wood",3);

        var wallStrongList = randomSelection.CreateRandomList("WallsStrong","Walls","Wall");
        randomSelection.CreateRandomElement(wallStrongList,"Normal",3);
        randomSelection.CreateRandomElement(wallStrongList,"Steel",3);

        var wallHideoutList = randomSelection.CreateRandomList("WallsHideout","Walls","Wall");
        randomSelection.CreateRandomElement(wallHideoutList,"Normal",3);
        randomSelection.CreateRandomElement(wallHideoutList,"Steel",3);
    }

}
