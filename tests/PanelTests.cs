/*
 * Checks that the store, inventory, collections, bank and quit panels, once shown, come in at
 * their on-screen spot and take real screen taps. Its Tap helper differs from a button press: it
 * projects the target to the screen, fails if that point is off screen, then taps it and runs
 * three frames.
 */
using UnityEngine;
using Xunit;

public class PanelTests
{
	static void MainRoom(bool throughLoader = false)
	{
		TestWorld.Fresh();
		TestWorld.MainRoom(throughLoader);
		EngineHost.RunFrames(1);
	}

	static void Tap(Component c)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(c.transform.position);
		// A point off screen fails with the projected position in the message, since a tap there
		// would miss without notice.
		Assert.True(p.x >= 0 && p.x < Screen.width && p.y >= 0 && p.y < Screen.height, "off screen: " + p);
		EngineHost.Tap(new Vector2(p.x, p.y));
		EngineHost.RunFrames(3);
	}

	[Fact]
	public void TheReopenedStoreComesInOnScreenWhereItsSlotsTakeTaps()
	{
		MainRoom();
		GS.Player.AddInventoryItem("C00001");
		StoreInventoryController c = StoreInventoryController.Instance;
		c.storeButton.Press();
		EngineHost.RunFrames(3);
		c.store.GetComponent<MStore>().closeButton.Press();
		EngineHost.RunFrames(3);
		c.storeButton.Press();
		EngineHost.RunFrames(3);
		// The reopened store must come back to 44,-26,-25, the same spot the inventory and
		// collections panels are checked against.
		Assert.Equal(new Vector3(44, -26, -25), c.store.transform.position);

		c.store.GetComponent<MStore>().switchToInventory.Press();
		EngineHost.RunFrames(3);
		Assert.Equal(new Vector3(44, -26, -25), c.inventory.transform.position);
		// The energy tab's first slot is tapped on screen, so its hint only shows if the inventory
		// really sits where asserted.
		Tap(c.inventory.GetComponent<MInventory>().energyTab.panel.GetComponent<InventoryEnergyTab>().v00);
		Assert.Equal("Gives 10 energy.", Object.FindObjectOfType<HintWindow>().itemDescription.Text);
	}

	[Fact]
	public void TheCollectionsPanelOpensAgainAfterClosing()
	{
		MainRoom();
		CollectionsPanelController controller = CollectionsPanelController.Instance;
		controller.collectionButton.Press();
		EngineHost.RunFrames(2);
		controller.closeButton.Press();
		EngineHost.RunFrames(2);
		// Once closed, the collections panel is away from its shown spot, and reopening brings it
		// back.
		Assert.NotEqual(new Vector3(44, -26, -25), controller.collectionsPanel.transform.position);

		controller.collectionButton.Press();
		EngineHost.RunFrames(2);
		Assert.True(controller.IsVisible);
		Assert.Equal(new Vector3(44, -26, -25), controller.collectionsPanel.transform.position);
	}

	[Fact]
	public void TheBankAndTheQuitWindowComeInWhereTapsPressTheirButtons()
	{
		MainRoom(true);
		BankController bank = Singleton<BankController>.GetSingleton();
		// The bank is shown by a direct call, and two frames let it come in before its close
		// button is tapped on screen.
		bank.ShowBank();
		EngineHost.RunFrames(2);
		Tap(Object.FindObjectOfType<BankPanel>().closeButton);
		Assert.False(bank.IsVisible);

		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.RunFrames(2);
		Tap(Object.FindObjectOfType<QuitWindowPanel>().quitButton);
		Assert.True(EngineHost.QuitRequested);
	}
}
