/*
 * Walks a new player through the whole tutorial in the engine host, from the Loader scene to its
 * completed stage. The helpers press buttons, confirm tutorial windows and tap lesson arrows, then
 * run the host for a set time so the next window or arrow can appear. The test's chain of calls
 * must follow the tutorial's stage order, and stage asserts check it at three points.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestWorld;

public class TutorialWalkTests
{
	static void Press(UIButton button)
	{
		button.Press();
		EngineHost.RunSeconds(0.6f);
	}

	static void Ok(float wait = 0.6f)
	{
		EngineHost.RunSeconds(wait);
		Find<TutorialWindow>().okButton.Press();
	}

	/// <summary>
	/// A tap where the lesson's arrow is: its tap-here arrow, or its look-here one.
	/// </summary>
	static void Arrow(string kind = "Arrow")
	{
		EngineHost.RunSeconds(1.1f);
		// Single throws when no arrow, or more than one, matches, so the test fails there.
		TapOn(Object.FindObjectsOfType<Transform>().Single(t => t.name.EndsWith(kind + "(Clone)")));
	}

	/// <summary>
	/// The castle, the room in its main window, play, at their arrows; then the room's search as far as the steps give.
	/// </summary>
	static void Play(string roomId, params System.Action[] steps)
	{
		Arrow();
		Arrow();
		Arrow();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == roomId, 3f));
		EngineHost.RunSeconds(0.6f);
		foreach (System.Action step in steps)
			step();
		// Every collider named like a search row gets tapped, which finds all of the room's items.
		string[] rows = Find<SearchList>().rows.Select(row => row.name).ToArray();
		foreach (BoxCollider thing in Object.FindObjectsOfType<BoxCollider>().Where(c => rows.Contains(c.name)).ToArray())
			TapOn(thing);
		Find<ResultRoomWindow>().okButton.Press();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainRoom", 3f));
	}

	[Fact]
	public void ANewPlayerWalksTheWholeTutorialFromTheStart()
	{
		// Cleared run flags make the Loader start as a new player's first run.
		TestWorld.Fresh();
		Application.LoadLevel("Loader");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainRoom", 30f));
		TutorialController tutorial = Find<TutorialController>();
		Ok();
		Assert.False(StoreInventoryController.Instance.storeButton.gameObject.activeSelf);
		Ok();
		Play("r1", () => TapOn(Find<FingerWindow>()), () => Ok(), () => Arrow(), () => Ok(2.1f), () => Arrow(),
			() => Arrow("LookHere"), () => Ok(3.1f));

		Ok();
		Arrow();
		Arrow();
		Press(Find<UniversalDialog>().positiveButton);
		Arrow();
		Arrow();
		Arrow();
		Assert.Equal(TutorialStages.SHOW_TUTORIAL8_WINDOW, tutorial.GetStage());

		Ok();
		Ok();
		Arrow();
		Ok();
		Ok();
		Arrow();
		Arrow();
		Play("r2");
		Assert.Equal(TutorialStages.SHOW_QUEST_COMPLETED_ICONS, tutorial.GetStage());
		Arrow();
		Arrow();
		Ok();
		Assert.Equal(TutorialStages.TUTORIAL_COMPLETED, tutorial.GetStage());
		Assert.False(Utility.ExistActiveDialog || Utility.ExistModalDialog);
	}
}
