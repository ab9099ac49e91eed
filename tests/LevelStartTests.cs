using UnityEngine;
using Xunit;

/// <summary>What a level start and a level change show: the loading screen, the quest markers.</summary>
public class LevelStartTests
{
	[Fact]
	public void LeavingTheHomeBaseShowsTheNextFloorOnTheLoadingScreen()
	{
		Level.Start();
		GameController gc = Level.gc;
		ProTip proTip = gc.proTip;
		gc.loadLevel.NextLevel();
		bool shown = false;
		for (int i = 0; i < 600 && gc.loadComplete && !shown; i++)
		{
			Engine.Step();
			shown = proTip && proTip.myText.text.Contains("0%") && proTip.GetComponent<Canvas>().sortingOrder == 9;
		}
		Assert.True(shown);
	}

	[Fact]
	public void AQuestTargetsMarkerIsLabelledWithItsQuest()
	{
		Level.Start();
		ChunkData data = new ChunkData();
		data.chunkName = "QuestChunk";
		data.description = "Generic";
		data.functionType = "";
		data.spawnerList.Add(new SpawnerBasic { spawnerName = "Hobo", spawnerType = "Agent", myPosX = 192f, myPosY = 192f, myScaleX = 1, myScaleY = 1, important = true });
		Level.gc.chunkLoadBasic.chunkListBasic.Add(data);
		Level.Next();
		Level.Seconds(1f);
		QuestMarkerText[] labels = Object.FindObjectsOfType<QuestMarkerText>();
		Assert.NotEmpty(labels);
		// Each names its quest's kind (a Kill quest's "KillMarker").
		Assert.All(labels, l => Assert.EndsWith("Marker", l.NetworkcurrentText));
	}

	// The agents flee and avoid what is in the level's danger list; a pooled danger joins it when spawned.
	[Fact]
	public void ADangerousAgentsDangerIsInTheLevelsDangers()
	{
		Level.Start();
		Agent robot = Level.Spawn("Robot", new Vector2(3f, 0f));
		Danger danger = robot.GetComponentInChildren<Danger>();
		Assert.NotNull(danger);
		Assert.Contains(danger, Level.gc.dangerList);
	}
}
