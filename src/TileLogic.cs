/*
 * Chooses numeric wall and wall-top values plus borderType settings for a wall tile from which of
 * its eight neighbours hold a wall of the same kind. It also rewrites walls beside doors from the
 * top value already stored in the cell above them, and places shadow values on the cells east,
 * north-east and north of a wall. Every write goes through the TileInfo that Awake takes from the
 * game controller's script object, so none of the public methods work before Awake has run. Each
 * method runs several blocks of setter calls in order, and a later matching block overwrites what
 * an earlier one wrote, so the order of the blocks decides the final tile.
 */
using UnityEngine;

/// <summary>
/// Keeps no tile state of its own; all results live in TileInfo, and the two fields at the bottom
/// are only references.
/// </summary>
public class TileLogic : MonoBehaviour
{
    /// <summary>
    /// For objects present at scene load, Unity runs Awake before any Start, so both references are
    /// resolved before other components' Start methods could call into this one. Both come from the
    /// static GameController instance, not from the inspector.
    /// </summary>
    private void Awake()
    {
        // GameController.gameController must already be set here; if it is null, the next line
        // throws and both gc and ti stay unset.
        this.gc = GameController.gameController;
        // Overwrites any value given to the public ti field beforehand. If the script object has
        // no TileInfo, GetComponent returns null and every later setup call fails at its first ti
        // access.
        this.ti = this.gc.scriptObject.GetComponent<TileInfo>();
    }

    private void Start()
    {
    }

    /// <summary>
    /// Derives the wall value for (x, y) and the top, border and overlay values for (x, y + 1) from
    /// eight SameType WallExist checks. Neighbours are read fresh on every call, so a cell can be
    /// set up again after its neighbours change. The writes come in four stages: a chain keyed on
    /// east, west and north; a chain that refines cases with empty north diagonals; a chain for
    /// single south corners; and a list of full patterns that return on their first match.
    /// </summary>
    public void SetupWalls(int x, int y)
    {
        // side is the east neighbour, side2 the west, above is y + 1 and below is y - 1. Every
        // branch relies on this naming, so swapping a coordinate flips which east or west variant
        // is chosen.
        bool side = this.ti.WallExist(x + 1, y, tileExistType.SameType);
        bool side2 = this.ti.WallExist(x - 1, y, tileExistType.SameType);
        bool above = this.ti.WallExist(x, y + 1, tileExistType.SameType);
        bool below = this.ti.WallExist(x, y - 1, tileExistType.SameType);
        // The diagonals are exist for south-west, exist2 for south-east, exist3 for north-west and
        // exist4 for north-east. SetupShadows reuses these names for different corners.
        bool exist = this.ti.WallExist(x - 1, y - 1, tileExistType.SameType);
        bool exist2 = this.ti.WallExist(x + 1, y - 1, tileExistType.SameType);
        bool exist3 = this.ti.WallExist(x - 1, y + 1, tileExistType.SameType);
        bool exist4 = this.ti.WallExist(x + 1, y + 1, tileExistType.SameType);
        // First stage. The seven branches of this chain plus the separate if that follows it cover
        // all eight combinations of side, side2 and above. Inside each branch, below picks the
        // variant, and for walls with both sides filled the south diagonals also take part.
        if (!side && !side2 && !above)
        {
            // Trace for a lone wall with no same-type neighbour: this branch writes wall 0 and top
            // 0. No later block matches, because each one needs side or side2, so these are the
            // final values.
            if (!below)
            {
                this.ti.setWall(x, y, 0);
                this.ti.setWallTop(x, y + 1, 0);
                this.ti.setWallBorderN(x, y + 1, borderType.M);
                this.ti.setWallBorderS(x, y + 1, borderType.M);
                this.ti.setWallBorderE(x, y + 1, borderType.MS);
                this.ti.setWallBorderW(x, y + 1, borderType.MS);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.M);
            }
            else
            {
                // With a wall below but none beside or above, only the wall value (4), the top
                // value (20) and a None south border differ from the lone case; the top cell of a
                // single-width vertical run ends up here.
                this.ti.setWall(x, y, 4);
                this.ti.setWallTop(x, y + 1, 20);
                this.ti.setWallBorderN(x, y + 1, borderType.M);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.MS);
                this.ti.setWallBorderW(x, y + 1, borderType.MS);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.M);
            }
        }
        else if (side && side2 && !above)
        {
            if (!below)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 1);
                this.ti.setWallBorderN(x, y + 1, borderType.All);
                this.ti.setWallBorderS(x, y + 1, borderType.All);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (exist2)
            {
                this.ti.setWall(x, y, 5);
                this.ti.setWallTop(x, y + 1, 21);
                this.ti.setWallBorderN(x, y + 1, borderType.All);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (!exist2 && !exist)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 41);
                this.ti.setWallBorderN(x, y + 1, borderType.All);
                this.ti.setWallBorderS(x, y + 1, borderType.EW);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
        }
        else if (side && !side2 && !above)
        {
            if (!below)
            {
                this.ti.setWall(x, y, 2);
                this.ti.setWallTop(x, y + 1, 2);
                this.ti.setWallBorderN(x, y + 1, borderType.ME);
                this.ti.setWallBorderS(x, y + 1, borderType.ME);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.MS);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.E);
            }
            else if (exist2)
            {
                this.ti.setWall(x, y, 6);
                this.ti.setWallTop(x, y + 1, 22);
                this.ti.setWallBorderN(x, y + 1, borderType.ME);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.MS);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.E);
            }
            else
            {
                this.ti.setWall(x, y, 2);
                this.ti.setWallTop(x, y + 1, 42);
                this.ti.setWallBorderN(x, y + 1, borderType.ME);
                this.ti.setWallBorderS(x, y + 1, borderType.E);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.MS);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.E);
            }
        }
        else if (!side && side2 && !above)
        {
            if (!below)
            {
                this.ti.setWall(x, y, 3);
                this.ti.setWallTop(x, y + 1, 3);
                this.ti.setWallBorderN(x, y + 1, borderType.MW);
                this.ti.setWallBorderS(x, y + 1, borderType.MW);
                this.ti.setWallBorderE(x, y + 1, borderType.MS);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.W);
            }
            else
            {
                // The inner if and else together cover both values of exist, so a west-only wall
                // with a wall below always gets a value here.
                if (exist)
                {
                    this.ti.setWall(x, y, 7);
                    this.ti.setWallTop(x, y + 1, 23);
                    this.ti.setWallBorderN(x, y + 1, borderType.MW);
                    this.ti.setWallBorderS(x, y + 1, borderType.None);
                    this.ti.setWallBorderE(x, y + 1, borderType.MS);
                    this.ti.setWallBorderW(x, y + 1, borderType.None);
                    this.ti.setWallOverN(x, y + 1, borderType.None);
                    this.ti.setWallOverS(x, y + 1, borderType.W);
                }
                else
                {
                    this.ti.setWall(x, y, 3);
                    this.ti.setWallTop(x, y + 1, 43);
                    this.ti.setWallBorderN(x, y + 1, borderType.MW);
                    this.ti.setWallBorderS(x, y + 1, borderType.W);
                    this.ti.setWallBorderE(x, y + 1, borderType.MS);
                    this.ti.setWallBorderW(x, y + 1, borderType.None);
                    this.ti.setWallOverN(x, y + 1, borderType.None);
                    this.ti.setWallOverS(x, y + 1, borderType.W);
                }
            }
        }
        else if (!side && !side2 && above)
        {
            if (!below)
            {
                this.ti.setWall(x, y, 0);
                this.ti.setWallTop(x, y + 1, 8);
                this.ti.setWallBorderN(x, y + 1, borderType.None);
                this.ti.setWallBorderS(x, y + 1, borderType.M);
                this.ti.setWallBorderE(x, y + 1, borderType.MAll);
                this.ti.setWallBorderW(x, y + 1, borderType.MAll);
                this.ti.setWallOverN(x, y + 1, borderType.M);
                this.ti.setWallOverS(x, y + 1, borderType.M);
            }
            else
            {
                this.ti.setWall(x, y, 4);
                this.ti.setWallTop(x, y + 1, 28);
                this.ti.setWallBorderN(x, y + 1, borderType.None);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.MAll);
                this.ti.setWallBorderW(x, y + 1, borderType.MAll);
                this.ti.setWallOverN(x, y + 1, borderType.M);
                this.ti.setWallOverS(x, y + 1, borderType.M);
            }
        }
        else if (side && side2 && above)
        {
            if (!below)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 9);
                this.ti.setWallBorderN(x, y + 1, borderType.None);
                this.ti.setWallBorderS(x, y + 1, borderType.All);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.All);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (exist2)
            {
                this.ti.setWall(x, y, 5);
                this.ti.setWallTop(x, y + 1, 29);
                this.ti.setWallBorderN(x, y + 1, borderType.None);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.All);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (!exist2 && !exist)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 45);
                this.ti.setWallBorderN(x, y + 1, borderType.None);
                this.ti.setWallBorderS(x, y + 1, borderType.EW);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.All);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
        }
        else if (side && !side2 && above)
        {
            if (!below)
            {
                this.ti.setWall(x, y, 2);
                this.ti.setWallTop(x, y + 1, 10);
                this.ti.setWallBorderN(x, y + 1, borderType.None);
                this.ti.setWallBorderS(x, y + 1, borderType.ME);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.MAll);
                this.ti.setWallOverN(x, y + 1, borderType.E);
                this.ti.setWallOverS(x, y + 1, borderType.E);
            }
            else if (exist2)
            {
                this.ti.setWall(x, y, 6);
                this.ti.setWallTop(x, y + 1, 30);
                this.ti.setWallBorderN(x, y + 1, borderType.None);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.MAll);
                this.ti.setWallOverN(x, y + 1, borderType.E);
                this.ti.setWallOverS(x, y + 1, borderType.E);
            }
            else
            {
                this.ti.setWall(x, y, 2);
                this.ti.setWallTop(x, y + 1, 46);
                this.ti.setWallBorderN(x, y + 1, borderType.None);
                this.ti.setWallBorderS(x, y + 1, borderType.E);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.MAll);
                this.ti.setWallOverN(x, y + 1, borderType.E);
                this.ti.setWallOverS(x, y + 1, borderType.E);
            }
        }
        // This starts a new if instead of continuing the chain, but its condition (west and above,
        // not east) matches none of the branches before it. So exactly one first-stage branch is
        // entered for any set of neighbours.
        if (!side && side2 && above)
        {
            if (!below)
            {
                this.ti.setWall(x, y, 3);
                this.ti.setWallTop(x, y + 1, 11);
                this.ti.setWallBorderN(x, y + 1, borderType.None);
                this.ti.setWallBorderS(x, y + 1, borderType.MW);
                this.ti.setWallBorderE(x, y + 1, borderType.MAll);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.W);
                this.ti.setWallOverS(x, y + 1, borderType.W);
            }
            else if (exist)
            {
                this.ti.setWall(x, y, 7);
                this.ti.setWallTop(x, y + 1, 31);
                this.ti.setWallBorderN(x, y + 1, borderType.None);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.MAll);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.W);
                this.ti.setWallOverS(x, y + 1, borderType.W);
            }
            else
            {
                this.ti.setWall(x, y, 3);
                this.ti.setWallTop(x, y + 1, 47);
                this.ti.setWallBorderN(x, y + 1, borderType.None);
                this.ti.setWallBorderS(x, y + 1, borderType.W);
                this.ti.setWallBorderE(x, y + 1, borderType.MAll);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.W);
                this.ti.setWallOverS(x, y + 1, borderType.W);
            }
        }
        // Second stage, for walls with above and one or both sides filled where a north diagonal
        // is empty. Each branch calls the same eight setters as the first stage on every path, so
        // nothing from the first stage survives when one of them runs. The single-side branches
        // need both north diagonals empty.
        if (side && side2 && above && !exist4 && !exist3)
        {
            // Trace for east, west and above filled, nothing below and both north diagonals empty:
            // the first stage wrote wall 1 and top 9, and this replaces them with wall 1 and top
            // 13.
            if (!below)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 13);
                this.ti.setWallBorderN(x, y + 1, borderType.EW);
                this.ti.setWallBorderS(x, y + 1, borderType.All);
                this.ti.setWallBorderE(x, y + 1, borderType.MN);
                this.ti.setWallBorderW(x, y + 1, borderType.MN);
                this.ti.setWallOverN(x, y + 1, borderType.M);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (exist2)
            {
                this.ti.setWall(x, y, 5);
                this.ti.setWallTop(x, y + 1, 33);
                this.ti.setWallBorderN(x, y + 1, borderType.EW);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.MN);
                this.ti.setWallBorderW(x, y + 1, borderType.MN);
                this.ti.setWallOverN(x, y + 1, borderType.M);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
            else
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 49);
                this.ti.setWallBorderN(x, y + 1, borderType.EW);
                this.ti.setWallBorderS(x, y + 1, borderType.EW);
                this.ti.setWallBorderE(x, y + 1, borderType.MN);
                this.ti.setWallBorderW(x, y + 1, borderType.MN);
                this.ti.setWallOverN(x, y + 1, borderType.M);
                this.ti.setWallOverS(x, y + 1, borderType.EW);
            }
        }
        else if (side && !side2 && above && !exist4 && !exist3)
        {
            if (!below)
            {
                this.ti.setWall(x, y, 2);
                this.ti.setWallTop(x, y + 1, 14);
                this.ti.setWallBorderN(x, y + 1, borderType.E);
                this.ti.setWallBorderS(x, y + 1, borderType.ME);
                this.ti.setWallBorderE(x, y + 1, borderType.MN);
                this.ti.setWallBorderW(x, y + 1, borderType.MAll);
                this.ti.setWallOverN(x, y + 1, borderType.M);
                this.ti.setWallOverS(x, y + 1, borderType.E);
            }
            else if (exist2)
            {
                this.ti.setWall(x, y, 6);
                this.ti.setWallTop(x, y + 1, 34);
                this.ti.setWallBorderN(x, y + 1, borderType.E);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.MN);
                this.ti.setWallBorderW(x, y + 1, borderType.MAll);
                this.ti.setWallOverN(x, y + 1, borderType.M);
                this.ti.setWallOverS(x, y + 1, borderType.E);
            }
            else
            {
                this.ti.setWall(x, y, 2);
                this.ti.setWallTop(x, y + 1, 50);
                this.ti.setWallBorderN(x, y + 1, borderType.E);
                this.ti.setWallBorderS(x, y + 1, borderType.E);
                this.ti.setWallBorderE(x, y + 1, borderType.MN);
                this.ti.setWallBorderW(x, y + 1, borderType.MAll);
                this.ti.setWallOverN(x, y + 1, borderType.M);
                this.ti.setWallOverS(x, y + 1, borderType.E);
            }
        }
        else if (!side && side2 && above && !exist4 && !exist3)
        {
            if (!below)
            {
                this.ti.setWall(x, y, 3);
                this.ti.setWallTop(x, y + 1, 15);
                this.ti.setWallBorderN(x, y + 1, borderType.W);
                this.ti.setWallBorderS(x, y + 1, borderType.MW);
                this.ti.setWallBorderE(x, y + 1, borderType.MAll);
                this.ti.setWallBorderW(x, y + 1, borderType.MN);
                this.ti.setWallOverN(x, y + 1, borderType.M);
                this.ti.setWallOverS(x, y + 1, borderType.W);
            }
            else if (exist)
            {
                this.ti.setWall(x, y, 7);
                this.ti.setWallTop(x, y + 1, 35);
                this.ti.setWallBorderN(x, y + 1, borderType.W);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.MAll);
                this.ti.setWallBorderW(x, y + 1, borderType.MN);
                this.ti.setWallOverN(x, y + 1, borderType.M);
                this.ti.setWallOverS(x, y + 1, borderType.W);
            }
            else
            {
                this.ti.setWall(x, y, 3);
                this.ti.setWallTop(x, y + 1, 51);
                this.ti.setWallBorderN(x, y + 1, borderType.W);
                this.ti.setWallBorderS(x, y + 1, borderType.W);
                this.ti.setWallBorderE(x, y + 1, borderType.MAll);
                this.ti.setWallBorderW(x, y + 1, borderType.MN);
                this.ti.setWallOverN(x, y + 1, borderType.M);
                this.ti.setWallOverS(x, y + 1, borderType.W);
            }
        }
        else if (side && side2 && above && !exist4 && exist3)
        {
            if (!below)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 18);
                this.ti.setWallBorderN(x, y + 1, borderType.E);
                this.ti.setWallBorderS(x, y + 1, borderType.All);
                this.ti.setWallBorderE(x, y + 1, borderType.MN);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.W);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (exist2)
            {
                this.ti.setWall(x, y, 5);
                this.ti.setWallTop(x, y + 1, 38);
                this.ti.setWallBorderN(x, y + 1, borderType.E);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.MN);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.W);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
            else
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 54);
                this.ti.setWallBorderN(x, y + 1, borderType.E);
                this.ti.setWallBorderS(x, y + 1, borderType.E);
                this.ti.setWallBorderE(x, y + 1, borderType.MN);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.W);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
        }
        else if (side && side2 && above && exist4 && !exist3)
        {
            if (!below)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 19);
                this.ti.setWallBorderN(x, y + 1, borderType.W);
                this.ti.setWallBorderS(x, y + 1, borderType.All);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.MN);
                this.ti.setWallOverN(x, y + 1, borderType.E);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (exist)
            {
                this.ti.setWall(x, y, 5);
                this.ti.setWallTop(x, y + 1, 39);
                this.ti.setWallBorderN(x, y + 1, borderType.W);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.MN);
                this.ti.setWallOverN(x, y + 1, borderType.E);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
            else
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 55);
                this.ti.setWallBorderN(x, y + 1, borderType.W);
                this.ti.setWallBorderS(x, y + 1, borderType.W);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.MN);
                this.ti.setWallOverN(x, y + 1, borderType.E);
                this.ti.setWallOverS(x, y + 1, borderType.All);
            }
        }
        // Third stage: walls on both sides and below with exactly one south diagonal filled, the
        // combination the first stage leaves unwritten. The two branches without above give tops
        // 56 and 57, the two with above give 58 and 59, and the branch taken overwrites any wall
        // and border values written before it.
        if (side && side2 && !above && below && exist && !exist2)
        {
            this.ti.setWall(x, y, 2);
            this.ti.setWallTop(x, y + 1, 56);
            this.ti.setWallBorderN(x, y + 1, borderType.All);
            this.ti.setWallBorderS(x, y + 1, borderType.E);
            this.ti.setWallBorderE(x, y + 1, borderType.None);
            this.ti.setWallBorderW(x, y + 1, borderType.None);
            this.ti.setWallOverN(x, y + 1, borderType.None);
            this.ti.setWallOverS(x, y + 1, borderType.All);
        }
        else if (side && side2 && !above && below && !exist && exist2)
        {
            this.ti.setWall(x, y, 3);
            this.ti.setWallTop(x, y + 1, 57);
            this.ti.setWallBorderN(x, y + 1, borderType.All);
            this.ti.setWallBorderS(x, y + 1, borderType.W);
            this.ti.setWallBorderE(x, y + 1, borderType.None);
            this.ti.setWallBorderW(x, y + 1, borderType.None);
            this.ti.setWallOverN(x, y + 1, borderType.None);
            this.ti.setWallOverS(x, y + 1, borderType.All);
        }
        else if (side && side2 && above && below && exist && !exist2)
        {
            this.ti.setWall(x, y, 2);
            this.ti.setWallTop(x, y + 1, 58);
            this.ti.setWallBorderN(x, y + 1, borderType.None);
            this.ti.setWallBorderS(x, y + 1, borderType.E);
            this.ti.setWallBorderE(x, y + 1, borderType.None);
            this.ti.setWallBorderW(x, y + 1, borderType.None);
            this.ti.setWallOverN(x, y + 1, borderType.All);
            this.ti.setWallOverS(x, y + 1, borderType.All);
        }
        else if (side && side2 && above && below && !exist && exist2)
        {
            this.ti.setWall(x, y, 3);
            this.ti.setWallTop(x, y + 1, 59);
            this.ti.setWallBorderN(x, y + 1, borderType.None);
            this.ti.setWallBorderS(x, y + 1, borderType.W);
            this.ti.setWallBorderE(x, y + 1, borderType.None);
            this.ti.setWallBorderW(x, y + 1, borderType.None);
            this.ti.setWallOverN(x, y + 1, borderType.All);
            this.ti.setWallOverS(x, y + 1, borderType.All);
        }
        // Fourth stage: fully specified neighbour patterns, each of which returns after its
        // writes, so at most one applies. Trace with all four sides and the south-west and
        // north-west diagonals present: the first stage writes nothing, the second gives wall 1
        // and top 54, the third gives wall 2 and top 58, and this block settles on wall 2 and top
        // 54 and returns.
        if (side && side2 && above && below && exist && !exist2 && exist3 && !exist4)
        {
            this.ti.setWall(x, y, 2);
            this.ti.setWallTop(x, y + 1, 54);
            this.ti.setWallBorderN(x, y + 1, borderType.E);
            this.ti.setWallBorderS(x, y + 1, borderType.E);
            this.ti.setWallBorderE(x, y + 1, borderType.MN);
            this.ti.setWallBorderW(x, y + 1, borderType.None);
            this.ti.setWallOverN(x, y + 1, borderType.W);
            this.ti.setWallOverS(x, y + 1, borderType.All);
            return;
        }
        // Mirror of the previous block, with the south-east and north-east diagonals filled
        // instead; the result is wall 3 and top 55.
        if (side && side2 && above && below && !exist && exist2 && !exist3 && exist4)
        {
            this.ti.setWall(x, y, 3);
            this.ti.setWallTop(x, y + 1, 55);
            this.ti.setWallBorderN(x, y + 1, borderType.W);
            this.ti.setWallBorderS(x, y + 1, borderType.W);
            this.ti.setWallBorderE(x, y + 1, borderType.None);
            this.ti.setWallBorderW(x, y + 1, borderType.MN);
            this.ti.setWallOverN(x, y + 1, borderType.E);
            this.ti.setWallOverS(x, y + 1, borderType.All);
            return;
        }
        // East and above without west or below, and with the north-west diagonal filled. The
        // second stage skips this case because its east-only branch needs both north diagonals
        // empty, so this block replaces the first stage's top 10 with that branch's values, wall 2
        // and top 14.
        if (side && !side2 && above && !below && !exist && exist2 && exist3 && !exist4)
        {
            this.ti.setWall(x, y, 2);
            this.ti.setWallTop(x, y + 1, 14);
            this.ti.setWallBorderN(x, y + 1, borderType.E);
            this.ti.setWallBorderS(x, y + 1, borderType.ME);
            this.ti.setWallBorderE(x, y + 1, borderType.MN);
            this.ti.setWallBorderW(x, y + 1, borderType.MAll);
            this.ti.setWallOverN(x, y + 1, borderType.M);
            this.ti.setWallOverS(x, y + 1, borderType.E);
            return;
        }
        // Mirror for a west wall with the north-east diagonal filled: the first stage's top 11
        // becomes the west-only second-stage values, wall 3 and top 15.
        if (!side && side2 && above && !below && exist && !exist2 && !exist3 && exist4)
        {
            this.ti.setWall(x, y, 3);
            this.ti.setWallTop(x, y + 1, 15);
            this.ti.setWallBorderN(x, y + 1, borderType.W);
            this.ti.setWallBorderS(x, y + 1, borderType.MW);
            this.ti.setWallBorderE(x, y + 1, borderType.MAll);
            this.ti.setWallBorderW(x, y + 1, borderType.MN);
            this.ti.setWallOverN(x, y + 1, borderType.M);
            this.ti.setWallOverS(x, y + 1, borderType.W);
            return;
        }
        // All four sides present, with the south-east and north-west diagonals filled. The second
        // stage gives top 38 and the third gives top 59, and this block sets top 36, a value no
        // earlier stage writes.
        if (side && side2 && above && below && !exist && exist2 && exist3 && !exist4)
        {
            this.ti.setWall(x, y, 3);
            this.ti.setWallTop(x, y + 1, 36);
            this.ti.setWallBorderN(x, y + 1, borderType.E);
            this.ti.setWallBorderS(x, y + 1, borderType.W);
            this.ti.setWallBorderE(x, y + 1, borderType.MN);
            this.ti.setWallBorderW(x, y + 1, borderType.None);
            this.ti.setWallOverN(x, y + 1, borderType.W);
            this.ti.setWallOverS(x, y + 1, borderType.All);
            return;
        }
        // The opposite crossing, with the south-west and north-east diagonals filled: top 39 from
        // the second stage and 58 from the third end as wall 2 and top 37.
        if (side && side2 && above && below && exist && !exist2 && !exist3 && exist4)
        {
            this.ti.setWall(x, y, 2);
            this.ti.setWallTop(x, y + 1, 37);
            this.ti.setWallBorderN(x, y + 1, borderType.W);
            this.ti.setWallBorderS(x, y + 1, borderType.E);
            this.ti.setWallBorderE(x, y + 1, borderType.None);
            this.ti.setWallBorderW(x, y + 1, borderType.MN);
            this.ti.setWallOverN(x, y + 1, borderType.E);
            this.ti.setWallOverS(x, y + 1, borderType.All);
            return;
        }
        // All four sides, with only the south-west diagonal filled. The second stage's wall 1 and
        // top 49 and the third stage's top 58 are replaced by wall 2 and top 52.
        if (side && side2 && above && below && exist && !exist2 && !exist3 && !exist4)
        {
            this.ti.setWall(x, y, 2);
            this.ti.setWallTop(x, y + 1, 52);
            this.ti.setWallBorderN(x, y + 1, borderType.EW);
            this.ti.setWallBorderS(x, y + 1, borderType.E);
            this.ti.setWallBorderE(x, y + 1, borderType.MN);
            this.ti.setWallBorderW(x, y + 1, borderType.MN);
            this.ti.setWallOverN(x, y + 1, borderType.M);
            this.ti.setWallOverS(x, y + 1, borderType.All);
            return;
        }
        // Mirror case with only the south-east diagonal filled. The second stage gives wall 5 and
        // top 33 and the third gives top 59, and this block sets wall 3 and top 53.
        if (side && side2 && above && below && !exist && exist2 && !exist3 && !exist4)
        {
            this.ti.setWall(x, y, 3);
            this.ti.setWallTop(x, y + 1, 53);
            this.ti.setWallBorderN(x, y + 1, borderType.EW);
            this.ti.setWallBorderS(x, y + 1, borderType.W);
            this.ti.setWallBorderE(x, y + 1, borderType.MN);
            this.ti.setWallBorderW(x, y + 1, borderType.MN);
            this.ti.setWallOverN(x, y + 1, borderType.M);
            this.ti.setWallOverS(x, y + 1, borderType.All);
            return;
        }
        // East and above, with every diagonal empty except the north-west one. The first stage's
        // top 10 is replaced by the east-only second-stage values.
        if (side && !side2 && above && !below && !exist && !exist2 && !exist4 && exist3 && !exist4)
        {
            this.ti.setWall(x, y, 2);
            this.ti.setWallTop(x, y + 1, 14);
            this.ti.setWallBorderN(x, y + 1, borderType.E);
            this.ti.setWallBorderS(x, y + 1, borderType.ME);
            this.ti.setWallBorderE(x, y + 1, borderType.MN);
            this.ti.setWallBorderW(x, y + 1, borderType.MAll);
            this.ti.setWallOverN(x, y + 1, borderType.M);
            this.ti.setWallOverS(x, y + 1, borderType.E);
            return;
        }
        // Mirror case with only the north-east diagonal filled, for a west wall. The first stage's
        // top 11 becomes wall 3 and top 15.
        if (!side && side2 && above && !below && !exist && !exist2 && !exist3 && exist4)
        {
            this.ti.setWall(x, y, 3);
            this.ti.setWallTop(x, y + 1, 15);
            this.ti.setWallBorderN(x, y + 1, borderType.W);
            this.ti.setWallBorderS(x, y + 1, borderType.MW);
            this.ti.setWallBorderE(x, y + 1, borderType.MAll);
            this.ti.setWallBorderW(x, y + 1, borderType.MN);
            this.ti.setWallOverN(x, y + 1, borderType.M);
            this.ti.setWallOverS(x, y + 1, borderType.W);
            return;
        }
        // East, above and below, with the south-west and north-west diagonals filled. Without this
        // block, the first stage's final else would leave wall 2 and top 46; the second stage
        // cannot run because exist3 is set. This block applies the east-only wall-below values,
        // wall 6 and top 34.
        if (side && !side2 && above && below && exist && !exist2 && exist3 && !exist4)
        {
            this.ti.setWall(x, y, 6);
            this.ti.setWallTop(x, y + 1, 34);
            this.ti.setWallBorderN(x, y + 1, borderType.E);
            this.ti.setWallBorderS(x, y + 1, borderType.None);
            this.ti.setWallBorderE(x, y + 1, borderType.MN);
            this.ti.setWallBorderW(x, y + 1, borderType.MAll);
            this.ti.setWallOverN(x, y + 1, borderType.M);
            this.ti.setWallOverS(x, y + 1, borderType.E);
            return;
        }
        // Mirror case for a west wall with the south-east and north-east diagonals filled. Without
        // this block, the first stage's wall 3 and top 47 would remain.
        if (!side && side2 && above && below && !exist && exist2 && !exist3 && exist4)
        {
            this.ti.setWall(x, y, 7);
            this.ti.setWallTop(x, y + 1, 35);
            this.ti.setWallBorderN(x, y + 1, borderType.W);
            this.ti.setWallBorderS(x, y + 1, borderType.None);
            this.ti.setWallBorderE(x, y + 1, borderType.MAll);
            this.ti.setWallBorderW(x, y + 1, borderType.MN);
            this.ti.setWallOverN(x, y + 1, borderType.M);
            this.ti.setWallOverS(x, y + 1, borderType.W);
            return;
        }
        // East, above and below, with the south-east and north-west diagonals filled. The first
        // stage wrote wall 6 and top 30, and this block moves the top to 34.
        if (side && !side2 && above && below && !exist && exist2 && exist3 && !exist4)
        {
            this.ti.setWall(x, y, 6);
            this.ti.setWallTop(x, y + 1, 34);
            this.ti.setWallBorderN(x, y + 1, borderType.E);
            this.ti.setWallBorderS(x, y + 1, borderType.None);
            this.ti.setWallBorderE(x, y + 1, borderType.MN);
            this.ti.setWallBorderW(x, y + 1, borderType.MAll);
            this.ti.setWallOverN(x, y + 1, borderType.M);
            this.ti.setWallOverS(x, y + 1, borderType.E);
            return;
        }
        // Mirror case for a west wall with the south-west and north-east diagonals filled. The
        // first stage's wall 7 and top 31 become wall 7 and top 35.
        if (!side && side2 && above && below && exist && !exist2 && !exist3 && exist4)
        {
            this.ti.setWall(x, y, 7);
            this.ti.setWallTop(x, y + 1, 35);
            this.ti.setWallBorderN(x, y + 1, borderType.W);
            this.ti.setWallBorderS(x, y + 1, borderType.None);
            this.ti.setWallBorderE(x, y + 1, borderType.MAll);
            this.ti.setWallBorderW(x, y + 1, borderType.MN);
            this.ti.setWallOverN(x, y + 1, borderType.M);
            this.ti.setWallOverS(x, y + 1, borderType.W);
            return;
        }
    }

    /// <summary>
    /// Reworks a wall at (x, y) that sits beside a door. It is keyed on the top value already
    /// stored for (x, y + 1), not on neighbour checks, so its result depends on that value having
    /// been written first. nearDoor picks the east form (1) or the west form for the four top
    /// values that have both, and 3 replaces the result outright. Besides the usual setters, it
    /// sets one side border, east or west, to S.
    /// </summary>
    public void setupWallNearDoor(int x, int y, int nearDoor)
    {
        // Nothing happens unless (x, y) holds a wall according to the WallExist overload without a
        // type argument; the SameType and Shadow checks used elsewhere are not applied.
        if (this.ti.WallExist(x, y))
        {
            // A non-streaming world reads the controller's TileInfo array directly.
            TileData[,] tileArray = this.gc.tileInfo.tileArray;
            
            if (this.gc.streamingWorld)
            {
                // In a streaming world, GetEdgeMaps runs for the cell above before curMyTileArray
                // is read, so the read sees whatever that call leaves there. The index is (x, y +
                // 1) in both modes.
                this.gc.tileInfo.GetEdgeMaps(x, y + 1, this.gc.tileInfo.curStreamingTileArray.streamingTileMaps, this.gc.tileInfo.curStreamingTileArray);
                tileArray = this.gc.tileInfo.curMyTileArray;
            }
            // y + 1 must be a valid index into the chosen array; C# arrays throw on an index past
            // the top row.
            int wallTileBeforeOffsetTop = tileArray[x, y + 1].wallTileBeforeOffsetTop;
            // Each value compared here is one that SetupWalls can pass to setWallTop. A value not
            // listed writes nothing, unless nearDoor is 3.
            if (wallTileBeforeOffsetTop == 0)
            {
                // nearDoor 1 gives the east-facing form (wall 2, east side border). Any other
                // value gives the west-facing form (wall 3, west side border), including 3 before
                // its override at the end.
                if (nearDoor == 1)
                {
                    this.ti.setWall(x, y, 2);
                    this.ti.setWallTop(x, y + 1, 40);
                    this.ti.setWallBorderN(x, y + 1, borderType.ME);
                    this.ti.setWallBorderS(x, y + 1, borderType.ME);
                    this.ti.setWallBorderE(x, y + 1, borderType.None);
                    this.ti.setWallBorderW(x, y + 1, borderType.MS);
                    this.ti.setWallOverN(x, y + 1, borderType.None);
                    this.ti.setWallOverS(x, y + 1, borderType.E);
                    this.ti.setWallBorderSideE(x, y + 1, borderType.S);
                }
                else
                {
                    this.ti.setWall(x, y, 3);
                    this.ti.setWallTop(x, y + 1, 48);
                    this.ti.setWallBorderN(x, y + 1, borderType.MW);
                    this.ti.setWallBorderS(x, y + 1, borderType.MW);
                    this.ti.setWallBorderE(x, y + 1, borderType.MS);
                    this.ti.setWallBorderW(x, y + 1, borderType.None);
                    this.ti.setWallOverN(x, y + 1, borderType.None);
                    this.ti.setWallOverS(x, y + 1, borderType.W);
                    this.ti.setWallBorderSideW(x, y + 1, borderType.S);
                }
            }
            else if (wallTileBeforeOffsetTop == 2)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 6);
                this.ti.setWallBorderN(x, y + 1, borderType.All);
                this.ti.setWallBorderS(x, y + 1, borderType.All);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.All);
                this.ti.setWallBorderSideW(x, y + 1, borderType.S);
            }
            else if (wallTileBeforeOffsetTop == 3)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 7);
                this.ti.setWallBorderN(x, y + 1, borderType.All);
                this.ti.setWallBorderS(x, y + 1, borderType.All);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.All);
                this.ti.setWallBorderSideE(x, y + 1, borderType.S);
            }
            else if (wallTileBeforeOffsetTop == 20)
            {
                if (nearDoor == 1)
                {
                    this.ti.setWall(x, y, 2);
                    this.ti.setWallTop(x, y + 1, 40);
                    this.ti.setWallBorderN(x, y + 1, borderType.ME);
                    this.ti.setWallBorderS(x, y + 1, borderType.E);
                    this.ti.setWallBorderE(x, y + 1, borderType.None);
                    this.ti.setWallBorderW(x, y + 1, borderType.MS);
                    this.ti.setWallOverN(x, y + 1, borderType.None);
                    this.ti.setWallOverS(x, y + 1, borderType.E);
                    this.ti.setWallBorderSideE(x, y + 1, borderType.S);
                }
                else
                {
                    this.ti.setWall(x, y, 3);
                    this.ti.setWallTop(x, y + 1, 48);
                    this.ti.setWallBorderN(x, y + 1, borderType.MW);
                    this.ti.setWallBorderS(x, y + 1, borderType.W);
                    this.ti.setWallBorderE(x, y + 1, borderType.MS);
                    this.ti.setWallBorderW(x, y + 1, borderType.None);
                    this.ti.setWallOverN(x, y + 1, borderType.None);
                    this.ti.setWallOverS(x, y + 1, borderType.W);
                    this.ti.setWallBorderSideW(x, y + 1, borderType.S);
                }
            }
            else if (wallTileBeforeOffsetTop == 22)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 26);
                this.ti.setWallBorderN(x, y + 1, borderType.ME);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.MS);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.E);
                this.ti.setWallBorderSideE(x, y + 1, borderType.S);
            }
            else if (wallTileBeforeOffsetTop == 23)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 27);
                this.ti.setWallBorderN(x, y + 1, borderType.MW);
                this.ti.setWallBorderS(x, y + 1, borderType.None);
                this.ti.setWallBorderE(x, y + 1, borderType.MS);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.W);
                this.ti.setWallBorderSideW(x, y + 1, borderType.S);
            }
            else if (wallTileBeforeOffsetTop == 8)
            {
                if (nearDoor == 1)
                {
                    this.ti.setWall(x, y, 2);
                    this.ti.setWallTop(x, y + 1, 4);
                    this.ti.setWallBorderN(x, y + 1, borderType.E);
                    this.ti.setWallBorderS(x, y + 1, borderType.ME);
                    this.ti.setWallBorderE(x, y + 1, borderType.MN);
                    this.ti.setWallOverS(x, y + 1, borderType.E);
                    this.ti.setWallBorderSideE(x, y + 1, borderType.S);
                }
                else
                {
                    this.ti.setWall(x, y, 3);
                    this.ti.setWallTop(x, y + 1, 12);
                    this.ti.setWallBorderN(x, y + 1, borderType.W);
                    this.ti.setWallBorderS(x, y + 1, borderType.MW);
                    this.ti.setWallBorderW(x, y + 1, borderType.MN);
                    this.ti.setWallOverS(x, y + 1, borderType.W);
                    this.ti.setWallBorderSideW(x, y + 1, borderType.S);
                }
            }
            else if (wallTileBeforeOffsetTop == 28)
            {
                if (nearDoor == 1)
                {
                    this.ti.setWall(x, y, 2);
                    this.ti.setWallTop(x, y + 1, 24);
                    this.ti.setWallBorderN(x, y + 1, borderType.E);
                    this.ti.setWallBorderE(x, y + 1, borderType.MN);
                    this.ti.setWallOverS(x, y + 1, borderType.E);
                    this.ti.setWallBorderSideE(x, y + 1, borderType.S);
                }
                else
                {
                    this.ti.setWall(x, y, 3);
                    this.ti.setWallTop(x, y + 1, 32);
                    this.ti.setWallBorderN(x, y + 1, borderType.W);
                    this.ti.setWallBorderW(x, y + 1, borderType.MN);
                    this.ti.setWallOverS(x, y + 1, borderType.W);
                    this.ti.setWallBorderSideW(x, y + 1, borderType.S);
                }
            }
            else if (wallTileBeforeOffsetTop == 14)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 17);
                this.ti.setWallBorderN(x, y + 1, borderType.EW);
                this.ti.setWallBorderW(x, y + 1, borderType.MN);
                this.ti.setWallOverS(x, y + 1, borderType.All);
                this.ti.setWallBorderSideW(x, y + 1, borderType.S);
            }
            else if (wallTileBeforeOffsetTop == 15)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 16);
                this.ti.setWallBorderN(x, y + 1, borderType.EW);
                this.ti.setWallBorderE(x, y + 1, borderType.MN);
                this.ti.setWallOverS(x, y + 1, borderType.All);
                this.ti.setWallBorderSideE(x, y + 1, borderType.S);
            }
            else if (wallTileBeforeOffsetTop == 34)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 62);
                this.ti.setWallBorderN(x, y + 1, borderType.EW);
                this.ti.setWallBorderW(x, y + 1, borderType.MN);
                this.ti.setWallOverS(x, y + 1, borderType.All);
                this.ti.setWallBorderSideW(x, y + 1, borderType.S);
            }
            else if (wallTileBeforeOffsetTop == 35)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 63);
                this.ti.setWallBorderN(x, y + 1, borderType.EW);
                this.ti.setWallBorderE(x, y + 1, borderType.MN);
                this.ti.setWallOverS(x, y + 1, borderType.All);
                this.ti.setWallBorderSideE(x, y + 1, borderType.S);
            }
            else if (wallTileBeforeOffsetTop == 50)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 61);
                this.ti.setWallBorderN(x, y + 1, borderType.EW);
                this.ti.setWallBorderS(x, y + 1, borderType.EW);
                this.ti.setWallBorderW(x, y + 1, borderType.MN);
                this.ti.setWallOverS(x, y + 1, borderType.All);
                this.ti.setWallBorderSideW(x, y + 1, borderType.S);
            }
            else if (wallTileBeforeOffsetTop == 51)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 60);
                this.ti.setWallBorderN(x, y + 1, borderType.EW);
                this.ti.setWallBorderS(x, y + 1, borderType.EW);
                this.ti.setWallBorderE(x, y + 1, borderType.MN);
                this.ti.setWallOverS(x, y + 1, borderType.All);
                this.ti.setWallBorderSideE(x, y + 1, borderType.S);
            }
            // This runs after the cascade whatever top value was found, so nearDoor 3 always ends
            // with wall 1, top 40 and both side borders S, even when no earlier branch matched.
            if (nearDoor == 3)
            {
                this.ti.setWall(x, y, 1);
                this.ti.setWallTop(x, y + 1, 40);
                this.ti.setWallBorderN(x, y + 1, borderType.All);
                this.ti.setWallBorderS(x, y + 1, borderType.All);
                this.ti.setWallBorderE(x, y + 1, borderType.None);
                this.ti.setWallBorderW(x, y + 1, borderType.None);
                this.ti.setWallOverN(x, y + 1, borderType.None);
                this.ti.setWallOverS(x, y + 1, borderType.All);
                this.ti.setWallBorderSideE(x, y + 1, borderType.S);
                this.ti.setWallBorderSideW(x, y + 1, borderType.S);
            }
        }
    }
    /// <summary>
    /// Places shadow values on three cells around the wall at (x, y): east (x + 1, y), north-east
    /// (x + 1, y + 1) and north (x, y + 1); the wall cell itself is never written. The checks run
    /// in order, and later ones overwrite earlier writes to the same cell. A cell that no check
    /// matches keeps its previous shadow.
    /// </summary>
    public void SetupShadows(int x, int y)
    {
        // These use tileExistType.Shadow, so the tiles that count as neighbours here can differ
        // from those in SetupWalls.
        bool side = this.ti.WallExist(x + 1, y, tileExistType.Shadow);
        bool side2 = this.ti.WallExist(x - 1, y, tileExistType.Shadow);
        bool above = this.ti.WallExist(x, y + 1, tileExistType.Shadow);
        bool below = this.ti.WallExist(x, y - 1, tileExistType.Shadow);
        this.ti.WallExist(x - 1, y - 1, tileExistType.Shadow);
        // The naming differs from SetupWalls: here exist is south-east, exist2 is north-west and
        // exist3 is north-east.
        bool exist = this.ti.WallExist(x + 1, y - 1, tileExistType.Shadow);
        bool exist2 = this.ti.WallExist(x - 1, y + 1, tileExistType.Shadow);
        bool exist3 = this.ti.WallExist(x + 1, y + 1, tileExistType.Shadow);
        // The east cell gets 9 when east, south and south-east are all clear.
        if (!side && !below && !exist)
        {
            this.ti.setShadow(x + 1, y, 9);
            // The value becomes 28 instead when the wall's own wallTileBeforeOffset in
            // ti.tileArray at (x, y) is 1, 24, 25 or 28.
            if (this.ti.tileArray[x, y].wallTileBeforeOffset == 1 ||
                        this.ti.tileArray[x, y].wallTileBeforeOffset == 24 ||
                        this.ti.tileArray[x, y].wallTileBeforeOffset == 25 ||
                        this.ti.tileArray[x, y].wallTileBeforeOffset == 28)
            {
                this.ti.setShadow(x + 1, y, 28);
            }
        }
        // A wall below with nothing east gives 7 for the east cell. This cannot also match the
        // previous check, which needs below clear.
        if (!side && below)
        {
            this.ti.setShadow(x + 1, y, 7);
        }
        // The north-east cell gets 10 when east, north and north-east are all clear, or 29 under
        // the same wallTileBeforeOffset test used for the east cell.
        if (!exist3 && !side && !above)
        {
            this.ti.setShadow(x + 1, y + 1, 10);
            if (this.ti.tileArray[x, y].wallTileBeforeOffset == 1 ||
                this.ti.tileArray[x, y].wallTileBeforeOffset == 24 ||
                this.ti.tileArray[x, y].wallTileBeforeOffset == 25 ||
                this.ti.tileArray[x, y].wallTileBeforeOffset == 28)
            {
                this.ti.setShadow(x + 1, y + 1, 29);
            }
        }
        // This excludes the previous check, which needs exist3 clear. With east and exist3 both
        // clear but north filled, neither check writes the north-east cell.
        if (exist3 && !side)
        {
            this.ti.setShadow(x + 1, y + 1, 10);
        }
        // The north cell gets 5 when north is clear and west is filled.
        if (!above && side2)
        {
            this.ti.setShadow(x, y + 1, 5);
        }
        if (side && !above && !side2)
        {
            this.ti.setShadow(x, y + 1, 11);
        }
        // The north cell gets 11 when both west and north are clear.
        if (!side2 && !above)
        {
            this.ti.setShadow(x, y + 1, 11);
        }
        // A filled north-west diagonal with north clear replaces the 5 or 11 written above with
        // 12.
        if (exist2 && !above)
        {
            this.ti.setShadow(x, y + 1, 12);
        }
        // A filled south-east diagonal with east clear gives 12. This can only replace the 7 from
        // the wall-below check, because the 9 or 28 check needs the south-east diagonal clear.
        if (!side && exist)
        {
            this.ti.setShadow(x + 1, y, 12);
        }
        // With east filled, north clear and north-east filled, the north-east cell gets 30. None
        // of the earlier north-east checks can have written, because they need east clear.
        if (side && exist3 && !above)
        {
            this.ti.setShadow(x + 1, y + 1, 30);
        }
        // The final rule for the east cell applies when the east neighbour counts as
        // ShadowOtherWall, and it overrides every earlier east-cell value. For example, a SameType
        // wall below with no ShadowOtherWall south-east gives 32; no SameType wall below gives 34
        // whatever is south-east; a SameType wall below with a ShadowOtherWall south-east gives
        // 33.
        if (this.ti.WallExist(x + 1, y, tileExistType.ShadowOtherWall))
        {
            if (!this.ti.WallExist(x + 1, y - 1, tileExistType.ShadowOtherWall) && this.ti.WallExist(x, y - 1, tileExistType.SameType))
            {
                this.ti.setShadow(x + 1, y, 32);
            }
            else if (!this.ti.WallExist(x, y - 1, tileExistType.SameType))
            {
                this.ti.setShadow(x + 1, y, 34);
            }
            else
            {
                this.ti.setShadow(x + 1, y, 33);
            }
        }
    }

    /// <summary>
    /// Set once in Awake from the static controller. setupWallNearDoor reads streamingWorld and
    /// tileInfo from it.
    /// </summary>
    private GameController gc;

    /// <summary>
    /// Every neighbour check and setter in this class goes through this reference. Awake replaces
    /// any value assigned before it runs.
    /// </summary>
    public TileInfo ti;
}
