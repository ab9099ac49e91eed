// Online multiplayer from the main menu, with no matchmaking service, no platform lobby and no other host
// reachable: hosting is refused, joining ends as a lost connection, the game browser finds nothing.
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

public class MultiplayerTests
{
	static GameController Menu()
	{
		NetworkClient.ShutdownAll();
		NetworkServer.Reset();
		return GameStart.ToMainMenu();
	}

	/// <summary>What the player typed into a menu's input field (found by name, as the menu finds it).</summary>
	static void Type(string field, string text)
	{
		GameObject.Find(field).GetComponent<InputField>().text = text;
	}

	[Fact]
	public void HostingALanGameStartsTheHostSessionWithItsPlayerInTheFirstLevel()
	{
		GameController gc = Menu();
		Type("LANPlayerNameField", "Ann");
		Type("LANHostPortField", "7777");
		try
		{
			gc.menuGUI.PressedStartLANHostButton();
			for (int i = 0; i < 600 && !(gc.loadComplete && gc.playerAgent.name == "Playerr"); i++) Engine.Step();
			Assert.True(NetworkServer.active);
			Assert.True(gc.networkManagerB.IsClientConnected());
			Assert.Equal(7777, gc.networkManagerUWP.networkPort);
			Assert.True(gc.multiplayerMode);
			Assert.True(gc.serverPlayer);
			Assert.False(gc.menuGUI.titleScreen);
			Agent host = gc.playerAgent;
			Assert.Equal("Playerr", host.name);
			NetworkIdentity identity = host.GetComponent<NetworkIdentity>();
			Assert.True(identity.isServer && identity.isLocalPlayer);
			Assert.Same(host.gameObject, NetworkServer.FindLocalObject(identity.netId));
			Assert.True(gc.loadLevel.levelChunks.Count > 0);
			Assert.True(Vector2.Distance(host.transform.position, gc.startingPoint.transform.position) < 1f);
		}
		finally
		{
			NetworkClient.ShutdownAll();
			NetworkServer.Reset();
		}
	}

	[Fact]
	public void HostingAMatchWithoutTheMatchmakingServiceIsRefused()
	{
		GameController gc = Menu();
		Type("HostNameField", "Evening game");
		Type("HostPlayerNameField", "Ann");
		Type("HostPasswordField", "");
		gc.menuGUI.PressedStartHostMatch();
		Assert.True(gc.menuGUI.connecting.activeSelf);

		Engine.Run(5);
		Assert.Equal("CreateMatchFailed", gc.menuGUI.notificationType);
		Assert.True(gc.menuGUI.notification.activeSelf);
		Assert.False(gc.menuGUI.connecting.activeSelf);
		Assert.False(NetworkServer.active);
		Assert.True(gc.menuGUI.titleScreen);
		// Back on the menu as before: a solo game started next is not an online one.
		Assert.False(gc.multiplayerMode);
	}

	[Fact]
	public void AMatchPasswordIsNotPublishedInTheListedMatchName()
	{
		GameController gc = Menu();
		Type("HostNameField", "Evening game");
		Type("HostPlayerNameField", "Ann");
		Type("HostPasswordField", "secret");
		// Builds on UNet's matchmaking list the match under this name.
		gc.usingUNetMatchmaking = true;
		gc.menuGUI.PressedStartHostMatch();
		Engine.Run(5);
		// The name handed to the matchmaker is what every browsing player gets in the match list.
		string listedName = gc.networkManagerB.savedMatchName;
		Assert.StartsWith("Evening game^", listedName);
		Assert.DoesNotContain("secret", listedName);

		// Its password field only marks the match as protected: the browser then asks for the password.
		Assert.Equal("x", listedName.Split('^')[4]);
	}

	[Fact]
	public void AGameNameTooLongOrBlankIsRefusedBeforeConnecting()
	{
		GameController gc = Menu();
		Type("HostPlayerNameField", "Ann");
		Type("HostPasswordField", "");
		Type("HostNameField", "A game name far too long");
		gc.menuGUI.PressedStartHostMatch();
		Assert.Equal("GameNameTooLong", gc.menuGUI.notificationType);
		gc.menuGUI.CloseNotification();

		Type("HostNameField", "");
		gc.menuGUI.PressedStartHostMatch();
		Assert.Equal("GameNameBlank", gc.menuGUI.notificationType);
		Engine.Run(5);
		Assert.False(gc.menuGUI.connecting.activeSelf);
		Assert.False(NetworkServer.active);
		Assert.False(gc.multiplayerMode);
	}

	[Fact]
	public void JoiningAnotherAddressEndsAsALostConnection()
	{
		GameController gc = Menu();
		Type("LANPlayerNameField", "Ann");
		Type("LANClientAddressField", "otherhost.invalid");
		Type("LANClientPortField", "7777");
		gc.menuGUI.PressedStartLANClientButton();
		Assert.Equal("otherhost.invalid", gc.sessionDataBig.multIPAddress);

		Engine.Run(30);
		Assert.False(gc.networkManagerB.IsClientConnected());
		Assert.False(NetworkClient.active);
		// The match is never begun: the menu stays, waiting with "Connecting..." until cancelled.
		Assert.True(gc.menuGUI.titleScreen);
		Assert.True(gc.menuGUI.connecting.activeSelf);
	}

	[Fact]
	public void TheGameBrowserListsNoMatchesAndSaysWhy()
	{
		GameController gc = Menu();
		gc.menuGUI.PressedRefreshMatches();
		Engine.Run(5);
		Assert.Empty(gc.menuGUI.matchesGo);
		// Neither Steam nor GOG is signed in here, so no lobby list can be asked for.
		Assert.Equal(gc.nameDB.GetName("NotLoggedIntoSteam", "Interface"), gc.menuGUI.gameBrowserMessage.text);

		// Builds on UNet's matchmaking ask its service instead, which does not answer.
		gc.usingUNetMatchmaking = true;
		gc.menuGUI.PressedRefreshMatches();
		Assert.Equal(gc.nameDB.GetName("SearchingForGames", "Interface"), gc.menuGUI.gameBrowserMessage.text);
		Engine.Run(5);
		Assert.Empty(gc.menuGUI.matchesGo);
		Assert.Equal(gc.nameDB.GetName("ListMatchesFailed", "Interface"), gc.menuGUI.gameBrowserMessage.text);
	}
}
