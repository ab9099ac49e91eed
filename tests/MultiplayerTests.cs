// Online multiplayer from the main menu, with no matchmaking service, no platform lobby and no other host
// reachable: hosting is refused, joining ends as a lost connection, the game browser finds nothing.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu windows' parts that host/scene.txt does not build yet, added by path as the editor has them.</summary>
public static class MenuParts
{
	public static GameObject Add(string path, params Type[] components)
	{
		string[] names = path.Split('/');
		GameObject go = GameObject.Find(names[0]) ?? new GameObject(names[0]);
		for (int i = 1; i < names.Length; i++)
		{
			Transform t = go.transform.Find(names[i]);
			if (t == null)
			{
				t = new GameObject(names[i]).AddComponent<RectTransform>();
				t.SetParent(go.transform, false);
			}
			go = t.gameObject;
		}
		foreach (Type c in components)
			if (go.GetComponent(c) == null) go.AddComponent(c);
		return go;
	}

	/// <summary>What the player typed into a menu's input field (found by name, as the menu finds it).</summary>
	public static void Type(string field, string text)
	{
		Add("MainGUI/MainMenu/Fields/" + field, typeof(InputField)).GetComponent<InputField>().text = text;
	}

	/// <summary>The "Connecting..." box, the notification box and the yes/no box with their text and buttons, closed until the menu opens them.</summary>
	public static void Boxes()
	{
		GameController.gameController.menuGUI.connecting.SetActive(false);
		GameController.gameController.menuGUI.notification.SetActive(false);
		Add("MainGUI/MainMenu/Connecting/Text", typeof(Text));
		Add("MainGUI/MainMenu/Connecting/CancelConnectingButton", typeof(Button));
		Add("MainGUI/MainMenu/Notification/Text", typeof(Text));
		Add("MainGUI/MainMenu/Notification/OKButton", typeof(Button));
		Add("MainGUI/MainMenu/YesNoScreen/Text", typeof(Text));
		Add("MainGUI/MainMenu/YesNoScreen/NoButton", typeof(Button));
	}

	/// <summary>Exceptions logged (by the engine's frame loop) while running frames, from the given class.</summary>
	public static List<string> ExceptionsWhile(string fromClass, Action run)
	{
		List<string> thrown = new List<string>();
		Application.LogCallback log = (text, stack, type) => { if (type == LogType.Exception && text.Contains(fromClass)) thrown.Add(text); };
		Application.logMessageReceived += log;
		try { run(); }
		finally { Application.logMessageReceived -= log; }
		return thrown;
	}
}

public class MultiplayerTests
{
	static GameController Menu()
	{
		NetworkClient.ShutdownAll();
		NetworkServer.Reset();
		GameController gc = GameStart.ToMainMenu();
		MenuParts.Boxes();
		return gc;
	}

	[Fact]
	public void HostingALanGameStartsTheHostSessionWithItsPlayerInTheFirstLevel()
	{
		GameController gc = Menu();
		// The NetworkManager's player prefab as the editor sets it: the game's agent.
		gc.networkManagerUWP.playerPrefab = gc.spawnerMain.agentPrefab;
		MenuParts.Add("MainGUI/MainMenu/MultCustomContentText", typeof(Text));
		MenuParts.Add("MainGUI/MainMenu/MultiplayerMenu/ScrollView/Content/MultiplayerLANButton", typeof(Button));
		MenuParts.Type("LANPlayerNameField", "Ann");
		MenuParts.Type("LANHostPortField", "7777");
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
		MenuParts.Type("HostNameField", "Evening game");
		MenuParts.Type("HostPlayerNameField", "Ann");
		MenuParts.Type("HostPasswordField", "");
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
	public void AGameNameTooLongOrBlankIsRefusedBeforeConnecting()
	{
		GameController gc = Menu();
		MenuParts.Type("HostPlayerNameField", "Ann");
		MenuParts.Type("HostPasswordField", "");
		MenuParts.Type("HostNameField", "A game name far too long");
		gc.menuGUI.PressedStartHostMatch();
		Assert.Equal("GameNameTooLong", gc.menuGUI.notificationType);
		gc.menuGUI.CloseNotification();

		MenuParts.Type("HostNameField", "");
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
		MenuParts.Type("LANPlayerNameField", "Ann");
		MenuParts.Type("LANClientAddressField", "otherhost.invalid");
		MenuParts.Type("LANClientPortField", "7777");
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
