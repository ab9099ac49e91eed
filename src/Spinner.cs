/*
 * Sets rotation about Z to 90 degrees per elapsed second, replacing any other rotation.
 */
using UnityEngine;

public class Spinner : MonoBehaviour
{
	void Update () {
        transform.rotation = Quaternion.AngleAxis(90 * Time.time, Vector3.forward);
	}
}
