using UnityEngine;
using UnityEngine.Networking;

using Rewired;
using UnityEngine.UI;
//Multiplayer
//This script is for stuff that doesn't fit into anywhere else for a multiplayer game
//Mostly in this script
//SendChatMessage on the server
//Attack
//Commands to the server
[NetworkSettings(channel = 0, sendInterval = 0.1f)]
public class Multiplayer : NetworkBehaviour
{
    GameController gc;

    // Use this for initialization
    void Awake ()
    {
        // Cached once, so GameController.gameController must already be assigned when this Awake
        // runs; otherwise gc stays null.
        gc = GameController.gameController;
    }

    //Start hosting a session, ran from the Start Server button
    public void StartHost()
    {
        // Both buttons go through the scene's NetworkManager singleton. Hosting runs the server
        // and a local client together.
        NetworkManager.singleton.StartHost();
    }

    //Connect to a server, ran from the Join Server button
    public void StartClient()
    {
        NetworkManager.singleton.StartClient();
    }

    //CommandSendChatMessage
    //Called on the networked chat's Chat.cs script, on the client
    //Retrieves the chat message written on the client and sends it to the server
    [Command]
    public void CmdSendChatMessage(string myMessage)
    {
        //Adds the sent message that was sent from the client and runs it on the server
        gc.chatLog.AddChatlogText(myMessage, true);
    }
    
    /// <summary>
    /// UNet runs Cmd methods on the server when they are called by the client with authority over
    /// this object, and it requires the Cmd name prefix.
    /// </summary>
    [Command]
    void CmdAttack()
    {
    }

    [Command]
    void CmdSpecialAbility()
    {
    }

    void Interact()
    {
    }

    void SpawnBullet()
    {

    }

    void SpawnItem()
    {

    }

    void SpawnObjectReal()
    {
    }

    void SpawnAgent()
    {

    }

    void SpawnExplosion()
    {

    }

    void SpawnFire()
    {

    }

    void SpawnGas()
    {

    }

    // Update is called once per frame
    void Update () {

    }

    void UNetVersion()
    {

    }
}
