using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The game's own variant of UNet's NetworkTransform, put on playfield objects whose position the
/// server sends to clients. ObjectMultPlayfield switches it on and off with the object's state
/// (usingNetworkTransformMod); PlayfieldObject keeps a reference to it.
/// </summary>
public class NetworkTransformMod : NetworkTransform
{
}
