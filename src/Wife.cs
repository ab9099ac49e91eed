using UnityEngine;

/// <summary>
/// Agent subclass that adds only WifeVar; Start and Update do nothing.
/// </summary>
public class Wife : Agent
{
    public int WifeVar;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
