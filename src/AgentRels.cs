/*
 * Holds seven integer lists, one per relationship level from aligned to hostile, marked
 * serializable; WorldDataAgent stores these in its relsList.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AgentRels
{
    public List<int> alignedList = new List<int>();
    public List<int> loyalList = new List<int>();
    public List<int> friendlyList = new List<int>();
    public List<int> submissiveList = new List<int>();
    public List<int> neutralList = new List<int>();
    public List<int> annoyedList = new List<int>();
    public List<int> hostileList = new List<int>();
}
