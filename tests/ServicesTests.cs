// Online services the game talks to, none of which is reachable here: Twitch chat voting and the feedback form.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void ATwitchVoteRunsWithTwitchUnreached()
	{
		GameController gc = GameStart.ToMainMenu();
		gc.sessionDataBig.twitchOn = true;
		gc.sessionDataBig.twitchChannel = "somechannel";
		gc.sessionDataBig.twitchVoteDuration = 2;
		TwitchFunctions twitch = gc.twitchFunctions;
		var thrown = Level.Logged(LogType.Exception, () =>
		{
			twitch.NewVote(3);
			twitch.CreateVoteText("1 - Hobo | 2 - Soldier | 3 - Thief");
			Assert.True(twitch.twitchVote.activeSelf);
			Assert.Equal("2", twitch.twitchCountText.text);
			Engine.Run(200);
			Assert.Equal("", twitch.twitchCountText.text);
			twitch.ShowWinner("Soldier", "Agent", 1);
			Engine.Run(30);
		});
		Assert.Empty(thrown.FindAll(t => t.Contains("TwitchFunctions")));
		Assert.Contains(gc.nameDB.GetName("Soldier", "Agent"), twitch.twitchVoteText.text);
	}

	/// <summary>Opens the feedback form from the main menu and types the message.</summary>
	static FeedbackForm OpenFeedback(GameController gc, string message)
	{
		gc.menuGUI.OpenFeedbackForm();
		gc.menuGUI.feedbackForm.feedbackText.text = message;
		return gc.menuGUI.feedbackForm;
	}

	[Fact]
	public void SendingFeedbackWithNoNetworkFailsAndSaysSo()
	{
		GameController gc = GameStart.ToMainMenu();
		FeedbackForm form = OpenFeedback(gc, "The door on level 2 will not open.");
		gc.menuGUI.PressedSendFeedbackButton();
		Engine.Run(5);
		Assert.Equal("An error has occurred", form.transform.Find("FeedbackStatus").GetComponent<Text>().text);
		Assert.False(form.isRunning);
		// Both buttons are free again for another try, and the message is kept.
		Assert.True(form.sendButton.interactable);
		Assert.True(form.closeButton.interactable);
		Assert.Equal("The door on level 2 will not open.", form.feedbackText.text);
	}

	[Fact]
	public void AnEmptyFeedbackMessageIsNotSent()
	{
		GameController gc = GameStart.ToMainMenu();
		FeedbackForm form = OpenFeedback(gc, "");
		gc.menuGUI.PressedSendFeedbackButton();
		Engine.Run(5);
		Assert.Equal("Message field must be filled in", form.transform.Find("FeedbackStatus").GetComponent<Text>().text);
		Assert.True(form.sendButton.interactable);
	}
}
