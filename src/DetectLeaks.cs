/*
 * Each OnGUI call counts every loaded Unity object by type name and draws one label per type, with
 * the highest count first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DetectLeaks : MonoBehaviour
{
    void OnGUI()
    {
        // Counts are rebuilt from scratch on every GUI event, so the cost grows with the scene's
        // object count.
        UnityEngine.Object[] objects = UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.Object));

        var stats = new Dictionary<string, int>();
        foreach (UnityEngine.Object obj in objects)
        {
            string key = obj.GetType().ToString();
            if (stats.ContainsKey(key))
                stats[key] = stats[key] + 1;
            else
                stats[key] = 1;
        }

        var sortedStats = new List<KeyValuePair<string, int>>(stats);
        sortedStats.Sort(delegate (KeyValuePair<string, int> firstPair, KeyValuePair<string, int> nextPair)
        {
            // Comparing the second value to the first sorts in descending order; for example,
            // counts 3, 9, 5 become 9, 5, 3.
            return nextPair.Value.CompareTo(firstPair.Value);
        }
        );
        foreach (KeyValuePair<string, int> typeCountPair in sortedStats)
            GUILayout.Label(typeCountPair.Key + ": " + typeCountPair.Value);
    }
}
