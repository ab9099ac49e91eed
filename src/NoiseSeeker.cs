/*
 * Searches for a path from this object to a noise on behalf of the parent Agent and reports the
 * result on that noise.
 */
using UnityEngine;

public class NoiseSeeker : MonoBehaviour
{

	Pathfinding.Seeker seeker;
	Pathfinding.Path path;
	Noise noise;
	Agent agent;

	void Awake ()
	{
		seeker = GetComponent <Pathfinding.Seeker> ();
		agent = transform.parent.GetComponent <Agent> ();
	}

	public void Seek (Noise myNoise)
	{
		noise = myNoise;
		seeker.StartPath (transform.position, noise.tr.position, OnPathComplete);
	}

	/// <summary>
	/// Success records the agent as a listener and restarts the noise's 1.1 s lifetime; failures
	/// are counted too.
	/// </summary>
	public void OnPathComplete (Pathfinding.Path p)
	{
		if (!p.error) {
			noise.numPathsMade++;
			noise.agentsHeard.Add (agent);
			noise.timeLeft = 1.1f;
		} else {
			noise.numPathsMade++;
		}

		if (noise.numPathsMade == noise.numAgentsHeard) {
			noise.state = 0;
		}
	}
}
