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

	static void Tap(string textId)
	{
		TapOn(Object.FindObjectsOfType<BoxCollider>().Single(c => c.name == textId));
	}

	/// <summary>
	/// The castle, the room in its main window, play; then the room's search as far as the steps give.
	/// </summary>
	static void Play(string roomId, params System.Action[] steps)
	{
		TapOn(Find<CastleTap>());
		EngineHost.RunSeconds(0.4f);
		TapOn(Object.FindObjectsOfType<LockRoom>().Single(room => room.id == roomId));
		Find<EnterRoomWindow>().playButton.Press();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == roomId, 3f));
		EngineHost.RunSeconds(0.6f);
		foreach (System.Action step in steps)
			step();
		string[] rows = Find<SearchList>().rows.Select(row => row.name).ToArray();
		foreach (BoxCollider thing in Object.FindObjectsOfType<BoxCollider>().Where(c => rows.Contains(c.name)).ToArray())
			TapOn(thing);
		Find<ResultRoomWindow>().okButton.Press();
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainRoom", 3f));
	}

	[Fact]
	public void ANewPlayerWalksTheWholeTutorialFromTheStart()
	{
		TestWorld.Fresh();
		Application.LoadLevel("Loader");
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "MainRoom", 30f));
		TutorialController tutorial = Find<TutorialController>();
		Ok();
		Ok();
		Play("r1", () => TapOn(Find<FingerWindow>()), () => Ok(), () => Tap("00003047"), () => Ok(2.1f),
			() => GameObject.Find("T0001").GetComponent<UIButton>().Press(), () => Tap("00003048"), () => Ok(3.1f));

		Ok();
		Press(Find<GUIController>().storeButton);
		MStoreBonusView glove = Object.FindObjectsOfType<MStoreBonusView>().Single(v => v.buyButton && v.itemName.Text == Localizator.getText("B00001_name"));
		Press(glove.buyButton);
		Press(Find<UniversalDialog>().positiveButton);
		Press(StoreInventoryController.Instance.store.GetComponent<MStore>().switchToInventory);
		Press(GameObject.Find("v00").GetComponentInChildren<UIButton>());
		Press(StoreInventoryController.Instance.inventory.GetComponent<MInventory>().closeButton);
		Assert.Equal(TutorialStages.SHOW_TUTORIAL8_WINDOW, tutorial.GetStage());

		Ok();
		Ok();
		EngineHost.RunSeconds(1f);
		TapOn(Find<NPCCharacter>());
		Ok();
		Ok();
		Press(Singleton<QuestController>.GetSingleton().questIcon);
		Press(Find<QuestInfoPanel>().okButton);
		Play("r2");
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(TutorialStages.SHOW_QUEST_COMPLETED_ICONS, tutorial.GetStage());
		Press(Singleton<QuestController>.GetSingleton().questIcon);
		Press(Find<QuestCompletedPanel>().getRewardButton);
		Ok();
		Assert.Equal(TutorialStages.TUTORIAL_COMPLETED, tutorial.GetStage());
		Assert.False(Utility.ExistActiveDialog || Utility.ExistModalDialog);
	}
}
