/*
 * Drives the main room's social screens with simulated taps and button presses against an
 * in-process game server. It checks both what the screens show and what the server ends up
 * storing. Each test gets a fresh world, a new server whose URL replaces the game's server URL,
 * and a loaded main room. Dispose restores the URL and stops the server. Tests seed server records
 * through Db and the local player directly, then poll with RunUntil, because the screens reach the
 * server asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static TestWorld;

public class SocialScreensTests : IDisposable
{
	/// <summary>
	/// Shared by every instance, since xUnit builds a new test-class instance for each test; it
	/// posts to the server directly, bypassing the game.
	/// </summary>
	static readonly HttpClient client = new HttpClient();
	readonly GameServer.Server server = new GameServer.Server();
	/// <summary>
	/// Field initializers run before the constructor body, so this captures the game's URL before
	/// the constructor overwrites it, which lets Dispose restore it.
	/// </summary>
	readonly string serverUrl = HelperWWW.ServerUrl;

	public SocialScreensTests()
	{
		TestWorld.Fresh();
		HelperWWW.ServerUrl = server.Url;
		Application.LoadLevel("MainRoom");
		GS.Player.FirstTime = 0;
		// One frame lets the loaded room's objects start before a test taps anything.
		EngineHost.RunFrames(1);
	}

	public void Dispose()
	{
		HelperWWW.ServerUrl = serverUrl;
		server.Dispose();
	}

	/// <summary>
	/// Takes alternating names and values, so Db("action", "get_gifts", "small_id", "FRND01") posts
	/// action=get_gifts and small_id=FRND01. An odd count throws on the missing value, and a
	/// repeated name keeps its last value. Blocks on Result and returns the response body as text.
	/// </summary>
	string Db(params string[] fields)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		for (int i = 0; i < fields.Length; i += 2)
			form[fields[i]] = fields[i + 1];
		return client.PostAsync(server.Url + "/db_handler.php", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
	}

	// A friend on the server, Arthur (FRND01), and a piece of I0101 in the inventory.
	void FriendAndPiece(string wishes = "")
	{
		Db("action", "write_player", "small_id", "FRND01", "name", "Arthur", "avatar", "AVA02", "level", "7", "wish_list", wishes);
		GS.Player.AddFriend("FRND01");
		GS.Player.AddInventoryItem("I0101");
	}

	/// <summary>
	/// Transform.Find returns null for a missing child name, so a wrong button name fails here with
	/// a NullReferenceException instead of a press.
	/// </summary>
	static void Press(Component parent, string button)
	{
		parent.transform.Find(button).GetComponent<UIButton>().Press();
	}

	static void Tap(Vector3 world)
	{
		// Treats world x and y as offsets from the screen centre: on a 1024 by 768 screen, world
		// (100, -50) becomes the screen point (612, 334); three frames then let the tap be
		// handled.
		EngineHost.Tap(new Vector2(world.x + Screen.width / 2f, world.y + Screen.height / 2f));
		EngineHost.RunFrames(3);
	}

	static SocialWindowController OpenHub()
	{
		// A tap at a fixed screen point. The wait below passes only once that tap has brought up
		// the hub with its backdrop child and a non-empty gifts title, the last showing that the
		// gift data has arrived.
		EngineHost.Tap(new Vector2(932, 134));
		Assert.True(EngineHost.RunUntil(() => Find<SocialWindowController>() != null && Find<SocialWindowController>().transform.Find("DarkTexture(Clone)") != null
			&& Find<SocialWindowController>().giftsPanel.titleText.Text != "", 10f));
		return Find<SocialWindowController>();
	}

	static CollectionsPanel OpenCollections()
	{
		CollectionsPanelController.Instance.collectionButton.Press();
		EngineHost.RunFrames(2);
		return Find<CollectionsPanel>();
	}

	[Fact]
	public void TheSocialButtonOpensThePanelWithTheFriendsTopAndWishesWhoseGiftReachesTheServer()
	{
		// The friend wishes for I0101, the very piece the player holds, so the wish panel can
		// offer a gift for it.
		FriendAndPiece("I0101");
		TapOn(GameObject.Find("SocialPanelButton").transform);
		Assert.True(EngineHost.RunUntil(() => Find<SocialTopPanel>() != null, 5f));
		Assert.Equal("Arthur", Find<SocialTopPanel>().top_1.nameText.Text);
		FriendWishListView wishes = Find<FriendWishListPanel>().wishViews[0];
		Assert.Equal("Arthur", wishes.friendName.Text);
		Assert.True(Utility.ExistActiveDialog);

		wishes.wishesInfo[0].giftButton.Press();
		// The gift leaves asynchronously, so the server is polled until the friend's gift list
		// names the piece.
		Assert.True(EngineHost.RunUntil(() => Db("action", "get_gifts", "small_id", "FRND01").Contains("I0101"), 5f));
		Assert.Equal(0, GS.Player.GetItemsCount("I0101"));

		Find<InvitePanel>().closeButton.Press();
		EngineHost.RunFrames(2);
		Assert.Null(Find<InvitePanel>());
		Assert.Null(GameObject.Find("DarkTexture(Clone)"));
		Assert.False(Utility.ExistActiveDialog);
	}

	[Fact]
	public void AHeldPiecesGiftButtonOpensTheGridWhereATapOnAFriendSendsItToTheServer()
	{
		FriendAndPiece();
		CollectionsPanel collections = OpenCollections();
		// The v2 slot's buttons must open neither the friends grid nor the send window, unlike the
		// v0 slot below.
		Press(collections.v2, "giftButton");
		Press(collections.v2, "sendButton");
		EngineHost.RunFrames(2);
		Assert.Null(Find<FriendsPanel>());
		Assert.Null(Find<SendItemWindow>());

		Press(collections.v0, "giftButton");
		Assert.True(EngineHost.RunUntil(() => Find<FriendsPanel>() != null, 5f));
		FriendView arthur = Find<FriendsPanel>().friendsViews[0];
		Assert.Equal("Arthur", arthur.friendName.Text);
		Tap(arthur.transform.position);
		Assert.True(EngineHost.RunUntil(() => Find<FriendsPanel>() == null, 5f));
		Assert.Equal(0, GS.Player.GetItemsCount("I0101"));
		Assert.False(Utility.ExistModalDialog);
		// Exact equality proves the tap sent the piece once, with no second gift stored on the
		// server.
		Assert.True(EngineHost.RunUntil(() => Db("action", "get_gifts", "small_id", "FRND01") == "[{\"small_id\":\"FRND01\",\"item\":\"I0101\"}]", 5f));
	}

	[Fact]
	public void AHeldPiecesSendButtonListsTheFriendsAsReceivers()
	{
		FriendAndPiece();
		Press(OpenCollections().v0, "sendButton");
		Assert.True(EngineHost.RunUntil(() => Find<SendItemWindow>() != null && Find<SendItemWindow>().receiverScroll.Count == 1, 5f));
		Find<FriendReceiver>().receiverItem.Press();
		Find<UniversalDialog>().positiveButton.Press();
		Assert.True(EngineHost.RunUntil(() => GS.Player.GetItemsCount("I0101") == 0, 5f));
		Assert.Contains("I0101", Db("action", "get_gifts", "small_id", "FRND01"));

		Find<SendItemWindow>().okButton.Press();
		EngineHost.RunFrames(2);
		Assert.Null(Find<SendItemWindow>());
		Assert.False(Utility.ExistModalDialog);
	}

	[Fact]
	public void APiecesWishButtonAddsItToTheWishAreaAndTheServerAndADeleteThereRedrawsThatArea()
	{
		CollectionsPanel collections = OpenCollections();
		Press(collections.v1, "wishButton");
		// The second press must not add a duplicate: the wish list still holds a single entry.
		Press(collections.v1, "wishButton");
		Assert.Equal(new[] { "I0102" }, GS.Player.WishList);
		WishlistObject slot = collections.GetComponentInChildren<WishlistArea>().wishesObjects[0];
		Assert.Equal("I0102(Clone)", slot.transform.GetChild(1).name);
		Assert.True(EngineHost.RunUntil(() => Db("action", "get_wish_list", "small_id", LocalSaver.GetPlayerSmallId()) == "I0102", 5f));

		slot.delButton.Press();
		EngineHost.RunFrames(1);
		Assert.Empty(GS.Player.WishList);
		// After the delete the slot is left with one child, the cloned piece image gone.
		Assert.Equal(1, slot.transform.childCount);
	}

	[Fact]
	public void TwoTapsOnTheCardsMailButtonOpenOneMailWindowThatPaysItsGoldOnce()
	{
		Transform mailButton = OpenHub().playerPanel.transform.Find("mailButton");
		Tap(mailButton.position);
		Tap(mailButton.position);
		Assert.Single(Object.FindObjectsOfType<MailWindow>());
		MailWindow mail = Find<MailWindow>();
		mail.transform.Find("mailField").GetComponent<UITextField>().Text = "knight@castle.test";
		mail.okButton.Press();
		Assert.Equal("Thank you for your trust! get 5 gold", Find<UniversalDialog>().dialogMessageText.Text);
		Find<UniversalDialog>().positiveButton.Press();
		EngineHost.RunFrames(2);
		Assert.Null(Find<MailWindow>());
		Assert.Equal(5, Game.getMonetaryManager().TotalGold);

		// After the reward the button opens no window again, so the 5 gold is paid only once.
		Tap(mailButton.position);
		Assert.Null(Find<MailWindow>());
	}

	[Fact]
	public void TakenGiftsShowOneNoticeAtATimeAndTheRoomTakesTapsAfterTheLast()
	{
		Db("action", "set_gift", "small_id", LocalSaver.GetPlayerSmallId(), "item", "I0101");
		Db("action", "set_gift", "small_id", LocalSaver.GetPlayerSmallId(), "item", "I0102");
		SocialWindowController hub = OpenHub();
		hub.giftsPanel.takeBtn.Press();
		Assert.True(EngineHost.RunUntil(() => hub.giftsPanel.titleText.Text == "You have 2 gifts", 5f));
		hub.closeBtn.Press();
		Assert.True(EngineHost.RunUntil(() => Find<NotifyGiftDialog>() != null, 5f));
		Assert.Single(Object.FindObjectsOfType<NotifyGiftDialog>());
		Transform mainWindow = Find<MainWindow>().transform;

		TapOn(Find<NotifyGiftDialog>().okButton);
		// While the second notice is up, a tap on the castle leaves the main window above y = 0.
		// Only after the last notice does the same tap bring it down to y = 0.
		TapOn(Find<CastleTap>());
		Assert.True(mainWindow.position.y > 0);
		TapOn(Find<NotifyGiftDialog>().okButton);
		Assert.Null(Find<NotifyGiftDialog>());
		TapOn(Find<CastleTap>());
		Assert.Equal(0f, mainWindow.position.y);
	}

	[Fact]
	public void TheHudShowsThePlayersAvatarInTheFirstMainRoom()
	{
		// Resources.Load returns the cached asset, so Assert.Same checks that the HUD holds the
		// very texture of the player's avatar.
		Assert.Same(Resources.Load("Social/avatars/" + GS.Player.getAvatar(), typeof(Texture2D)), Find<HUDv2>().avatarView.texture);
	}

	[Fact]
	public void AGiftOfEveryCollectionPieceShowsInTheHubsList()
	{
		string[] pieces = { "I0101", "I0102", "I0103", "I0104", "I0201", "I0202", "I0203", "I0204" };
		foreach (string piece in pieces)
			Db("action", "set_gift", "small_id", LocalSaver.GetPlayerSmallId(), "item", piece);
		SocialWindowController hub = OpenHub();
		// The hub must list one clone per posted gift, in the order the gifts were posted.
		Assert.Equal(pieces.Select(p => p + "(Clone)"), Enumerable.Range(0, hub.giftsPanel.GiftsScrollList.Count).Select(i => hub.giftsPanel.GiftsScrollList.GetItem(i).gameObject.name));
	}

	[Fact]
	public void TwoTapsOnTheAvatarOpenOnePickerAndTheBackdropComesBack()
	{
		SocialWindowController hub = OpenHub();
		Transform dark = hub.transform.Find("DarkTexture(Clone)");
		float z = dark.localPosition.z;
		Tap(hub.playerPanel.AvatarIcon.transform.position);
		Tap(hub.playerPanel.AvatarIcon.transform.position);
		Assert.Single(Object.FindObjectsOfType<Avatars>());
		// While the picker is open, the backdrop sits 10 units lower in local z. Closing the
		// picker restores the recorded depth, compared to three decimals.
		Assert.Equal(z - 10f, dark.localPosition.z, 3);

		Find<Avatars>().okButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(z, dark.localPosition.z, 3);
		Tap(hub.playerPanel.AvatarIcon.transform.position);
		Assert.NotNull(Find<Avatars>());
	}

	[Fact]
	public void ATapBehindTheOpenHubOpensNothing()
	{
		OpenHub();
		EngineHost.Tap(new Vector2(932, 134));
		// Two seconds give any delayed load time to appear; neither a second hub nor the wait
		// texture may show up.
		EngineHost.RunSeconds(2f);
		Assert.Single(Object.FindObjectsOfType<SocialWindowController>());
		Assert.Null(GameObject.Find("WaitTexture(Clone)"));
	}
}
