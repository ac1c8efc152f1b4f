/*
 * Exercises the social hub end to end: friend lists, adding and removing friends by code, and
 * gifts in both directions. It also covers the player's card, name, avatar and wish list, the
 * paging panels, the share buttons and the notification settings. Each test runs against its own
 * in-process server, whose URL the constructor installs and Dispose restores. Tests seed other
 * players and gifts through Db, open the hub with a tap and poll until the expected data arrives.
 * Some tests instantiate single windows from prefabs instead of reaching them through the hub.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static TestWorld;

public class SocialTests : IDisposable
{
	static readonly HttpClient client = new HttpClient();
	readonly GameServer.Server server = new GameServer.Server();
	readonly string serverUrl = HelperWWW.ServerUrl;

	/// <summary>
	/// No frame runs here; OpenHub and the tests that skip it run the first frame themselves.
	/// </summary>
	public SocialTests()
	{
		TestWorld.Fresh();
		HelperWWW.ServerUrl = server.Url;
		Application.LoadLevel("MainRoom");
		GS.Player.FirstTime = 0;
	}

	public void Dispose()
	{
		HelperWWW.ServerUrl = serverUrl;
		server.Dispose();
	}

	/// <summary>
	/// Same convention as Db, alternating field names and values, so Post("/update_push_notes.php",
	/// "action", "read_data", "id", udid) posts two fields; it blocks until the response body has
	/// been read.
	/// </summary>
	string Post(string path, params string[] fields)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		for (int i = 0; i < fields.Length; i += 2)
			form[fields[i]] = fields[i + 1];
		return client.PostAsync(server.Url + path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
	}

	string Db(params string[] fields)
	{
		return Post("/db_handler.php", fields);
	}

	void OtherPlayer(string code, string name, int level, string wishes = "")
	{
		// Every seeded player gets 40 gold and 900 silver, which the friend window test reads
		// back. The wishes travel as a single field such as I0101,I0102.
		Db("action", "write_player", "small_id", code, "name", name, "avatar", "AVA02", "level", level.ToString(), "gold", "40", "silver", "900", "wish_list", wishes);
	}

	static string Me
	{
		get { return LocalSaver.GetPlayerSmallId(); }
	}

	/// <summary>
	/// The wait also demands exactly rows friend rows. With the default of 0 it can pass before any
	/// friend row loads, so tests with friends pass their count. The frame before the tap lets the
	/// room start.
	/// </summary>
	static SocialWindowController OpenHub(int rows = 0)
	{
		EngineHost.RunFrames(1);
		EngineHost.Tap(new Vector2(932, 134));
		Assert.True(EngineHost.RunUntil(() =>
		{
			SocialWindowController hub = Find<SocialWindowController>();
			return hub != null && hub.transform.Find("DarkTexture(Clone)") != null && hub.friendListPanel.friendScroll.Count == rows
				&& hub.giftsPanel.titleText.Text != "";
		}, 10f));
		return Find<SocialWindowController>();
	}

	[Fact]
	public void TheHubOpensWithFriendsGiftsCardWishesAndCodeAndClosingSavesThePlayer()
	{
		OtherPlayer("FRND01", "Arthur", 7);
		Db("action", "set_gift", "small_id", Me, "item", "I0101");
		GS.Player.AddFriend("FRND01");
		GS.Player.WishList.Add("I0102");

		SocialWindowController hub = OpenHub(1);

		FriendInit row = hub.friendListPanel.friendScroll.GetItem(0).gameObject.GetComponent<FriendInit>();
		// Each friend row's GameObject is named after that friend's code.
		Assert.Equal(new[] { "FRND01", "Arthur" }, new[] { row.name, row.friendName.Text });
		Assert.Equal("Gifts for you", hub.giftsPanel.titleText.Text);
		Assert.Equal("I0101(Clone)", hub.giftsPanel.GiftsScrollList.GetItem(0).gameObject.name);
		Assert.Equal("Player", hub.playerPanel.nametext.GetComponent<SpriteText>().Text);
		Assert.Equal("AVA01", hub.playerPanel.AvatarIcon.GetComponent<SpriteBase>().texture.name);
		Assert.Equal("I0102(Clone)", hub.playerWishListPanel.wishesObjects[0].transform.GetChild(1).name);
		Assert.Equal(Me, hub.sendCodePanel.myCode.Text);

		OtherPlayer("FRND02", "Bedivere", 3);
		GS.Player.AddFriend("FRND02");
		// Reloading after a second friend is added keeps the first row and appends the new one.
		hub.friendListPanel.UpdateFriendsList();
		Assert.True(EngineHost.RunUntil(() => hub.friendListPanel.friendScroll.Count == 2, 5f));
		Assert.Equal(new[] { "FRND01", "FRND02" }, new[] { Row(hub, 0).name, Row(hub, 1).name });

		hub.closeBtn.Press();
		Assert.True(EngineHost.RunUntil(() => Find<SocialWindowController>() == null, 5f));
		// Closing the hub writes the player's name and wish list to the server and saves local
		// state under PLAYER_STATE.
		Assert.Contains("\"name\":\"Player\"", Db("action", "get_player", "small_id", Me));
		Assert.Equal("I0102", Db("action", "get_wish_list", "small_id", Me));
		Assert.Equal("AVA01", Find<HUDv2>().avatarView.texture.name);
		Assert.True(PlayerPrefs.HasKey("PLAYER_STATE"));
	}

	static FriendInit Row(SocialWindowController hub, int i)
	{
		return hub.friendListPanel.friendScroll.GetItem(i).gameObject.GetComponent<FriendInit>();
	}

	[Fact]
	public void WithoutTheServerTheHubReportsNoConnection()
	{
		// Points the game at a loopback port where every request fails.
		HelperWWW.ServerUrl = "http://127.0.0.1:1";
		EngineHost.RunFrames(1);
		EngineHost.Tap(new Vector2(932, 134));
		Assert.True(EngineHost.RunUntil(() => Find<TextInfoWindow>() != null, 5f));
		Assert.Equal("No connection to the server", Find<TextInfoWindow>().sText.Text);
		// The wait texture stays up behind the error and goes away only when the error window
		// closes, and no hub opens.
		Assert.NotNull(GameObject.Find("WaitTexture(Clone)"));

		Find<TextInfoWindow>().closeButton.Press();
		EngineHost.RunFrames(2);
		Assert.Null(GameObject.Find("WaitTexture(Clone)"));
		Assert.Null(Find<SocialWindowController>());
	}

	[Fact]
	public void AFriendIsAddedByCodeAndUnknownRepeatedOwnOrEmptyCodesAreRefused()
	{
		OtherPlayer("FRND01", "Arthur", 7);
		// Seeding the player's own code on the server makes its later refusal come from its being
		// the player's own code, not from its being unknown.
		OtherPlayer(Me, "Player", 1);
		SocialWindowController hub = OpenHub();
		AddFriend add = hub.addFriendPanel;
		UITextField code = add.transform.Find("codeField").GetComponent<UITextField>();

		// A lower-case code is accepted, and it is stored upper-case.
		code.Text = "frnd01";
		add.addFriendBtn.Press();
		// The test treats SpamFlag turning false as the end of the add request.
		Assert.True(EngineHost.RunUntil(() => !add.SpamFlag, 5f));
		Assert.Equal(new[] { "FRND01" }, GS.Player.FriendsList);
		Assert.Equal("FRND01", Row(hub, 0).name);

		// Refused in turn: a code already in the list, an unknown code, the player's own code and
		// an empty one. Each shows the same message and clears SpamFlag, and none adds a row.
		foreach (string refused in new[] { "frnd01", "NOBODY", Me, "" })
		{
			code.Text = refused;
			add.addFriendBtn.Press();
			Assert.True(EngineHost.RunUntil(() => Find<TextInfoWindow>() != null, 5f));
			Assert.Equal("Incorrect code", Find<TextInfoWindow>().sText.Text);
			Find<TextInfoWindow>().closeButton.Press();
			EngineHost.RunFrames(2);
			Assert.False(add.SpamFlag);
		}
		Assert.Equal(1, hub.friendListPanel.friendScroll.Count);
	}

	[Fact]
	public void RemovingAFriendAsksFirstAndOnlyYesRemovesTheRow()
	{
		OtherPlayer("FRND01", "Arthur", 7);
		OtherPlayer("FRND02", "Bedivere", 3);
		GS.Player.AddFriend("FRND01");
		GS.Player.AddFriend("FRND02");
		SocialWindowController hub = OpenHub(2);

		Row(hub, 1).removeFriend.Press();
		// The second press comes while the first question is open and opens no second dialog, so
		// the question names Bedivere. The hub's close button is then ignored while the question
		// is up.
		Row(hub, 0).removeFriend.Press();
		Assert.Single(Object.FindObjectsOfType<UniversalDialog>());
		Assert.Equal("Remove Bedivere from friends?", Find<UniversalDialog>().dialogMessageText.Text);
		hub.closeBtn.Press();
		Find<UniversalDialog>().negativeButton.Press();
		EngineHost.RunFrames(2);
		Assert.NotNull(Find<SocialWindowController>());
		Assert.Equal(2, hub.friendListPanel.friendScroll.Count);

		Row(hub, 1).removeFriend.Press();
		Find<UniversalDialog>().positiveButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(new[] { "FRND01" }, GS.Player.FriendsList);
		Assert.Equal("FRND01", Row(hub, 0).name);
		Assert.Equal(1, hub.friendListPanel.friendScroll.Count);
	}

	[Fact]
	public void AFriendRemovedWhileTheListLoadsLeavesTheOtherFriendsComing()
	{
		foreach (string code in new[] { "FRND01", "FRND02", "FRND03" })
		{
			OtherPlayer(code, "Knight " + code, 3);
			GS.Player.AddFriend(code);
		}
		EngineHost.RunFrames(1);
		EngineHost.Tap(new Vector2(932, 134));
		// Waiting for only the first row lets the removal happen while the other two friends are
		// still loading.
		Assert.True(EngineHost.RunUntil(() => Find<SocialWindowController>() != null && Find<SocialWindowController>().friendListPanel.friendScroll.Count == 1, 10f));
		SocialWindowController hub = Find<SocialWindowController>();

		Row(hub, 0).removeFriend.Press();
		Find<UniversalDialog>().positiveButton.Press();
		Assert.True(EngineHost.RunUntil(() => hub.friendListPanel.friendScroll.Count == 2, 5f));
		Assert.Equal(new[] { "FRND02", "FRND03" }, new[] { Row(hub, 0).name, Row(hub, 1).name });
	}

	[Fact]
	public void AFriendsWindowShowsLevelMoneyAndWishesAndGivesAWishedItem()
	{
		OtherPlayer("FRND01", "Arthur", 7, "I0101,I0102");
		GS.Player.AddFriend("FRND01");
		GS.Player.AddInventoryItem("I0102");
		SocialWindowController hub = OpenHub(1);

		Row(hub, 0).showFriendBtn.Press();
		Assert.True(EngineHost.RunUntil(() => Find<FriendDataWindow>() != null, 5f));
		FriendDataWindow window = Find<FriendDataWindow>();
		Assert.Equal(new[] { "Arthur", "7", "40", "900" }, new[] { window.friendName.Text, window.friendLevel.Text, window.friendGold.Text, window.friendSilver.Text });
		FriendWish.WishInfo[] wishes = window.friendWishes.wishesInfo;
		// Three wish slots: I0101, which is not held; I0102, held once; and an empty third slot.
		Assert.Equal(new[] { "You have 0", "You have 1", "" }, wishes.Take(3).Select(w => w.youHaveText.Text));
		Assert.Equal("I0102(Clone)", wishes[1].itemImage.name);

		// Gifting the unheld I0101 sends nothing; only the I0102 gift reaches the server, as the
		// exact list below shows.
		wishes[0].giftButton.Press();
		wishes[1].giftButton.Press();
		Assert.True(EngineHost.RunUntil(() => GS.Player.GetItemsCount("I0102") == 0, 5f));
		Assert.Equal("You have 0", wishes[1].youHaveText.Text);
		Assert.Equal("[{\"small_id\":\"FRND01\",\"item\":\"I0102\"}]", Db("action", "get_gifts", "small_id", "FRND01"));

		window.closeBtn.Press();
		EngineHost.RunFrames(1);
		Assert.Null(Find<FriendDataWindow>());
	}

	[Fact]
	public void TakenGiftsAreClearedOnTheServerAndReachTheInventoryThroughANoticeOnceTheHubCloses()
	{
		foreach (string item in new[] { "I0101", "I0101", "I0102" })
			Db("action", "set_gift", "small_id", Me, "item", item);
		SocialWindowController hub = OpenHub();
		// Three gifts give three rows, with the repeated I0101 counted twice.
		Assert.Equal(3, hub.giftsPanel.GiftsScrollList.Count);

		hub.giftsPanel.takeBtn.Press();
		Assert.True(EngineHost.RunUntil(() => hub.giftsPanel.titleText.Text == "You have 3 gifts", 5f));
		Assert.Equal(0, hub.giftsPanel.GiftsScrollList.Count);
		Assert.True(EngineHost.RunUntil(() => Db("action", "get_gifts", "small_id", Me) == "[]", 5f));

		hub.closeBtn.Press();
		Assert.True(EngineHost.RunUntil(() => Find<NotifyGiftDialog>() != null, 5f));
		// Two notices cover three gifts because the two I0101 gifts share one notice; after both,
		// the counts are 2 and 1 and no dialog remains.
		TapOn(Find<NotifyGiftDialog>().okButton);
		TapOn(Find<NotifyGiftDialog>().okButton);
		Assert.Equal(new[] { 2, 1 }, new[] { GS.Player.GetItemsCount("I0101"), GS.Player.GetItemsCount("I0102") });
		Assert.False(Utility.ExistActiveDialog || Utility.ExistModalDialog);
	}

	[Fact]
	public void AGiftToAFriendRowIsConfirmedThenSent()
	{
		OtherPlayer("FRND01", "Arthur", 7);
		GS.Player.AddFriend("FRND01");
		GS.Player.AddInventoryItem("I0101");
		// Built straight from its resource instead of through the collections screen.
		GameObject window = (GameObject)Object.Instantiate(Resources.Load("Dialogs/Common/Translate/SendItemWindow"));
		SendItemWindow send = window.GetComponent<SendItemWindow>();
		send.Setup(GS.resourceParser.GetObjectInfoForPrefabId("I0101"));
		Assert.True(EngineHost.RunUntil(() => send.receiverScroll.Count == 1, 5f));
		FriendReceiver row = send.receiverScroll.GetItem(0).gameObject.GetComponent<FriendReceiver>();
		Assert.Equal(new[] { "Arthur", "7" }, new[] { row.receiverName.Text, row.receiverLevel.Text });

		row.receiverItem.Press();
		Assert.Equal("Send a gift to Arthur?", Find<UniversalDialog>().dialogMessageText.Text);
		Find<UniversalDialog>().positiveButton.Press();
		Assert.True(EngineHost.RunUntil(() => GS.Player.GetItemsCount("I0101") == 0, 5f));
		Assert.Contains("I0101", Db("action", "get_gifts", "small_id", "FRND01"));

		send.okButton.Press();
		EngineHost.RunFrames(2);
		// Unity's == reports a destroyed object as null, so this checks that the ok button
		// destroyed the window.
		Assert.True(window == null);
	}

	[Fact]
	public void TheGiftNoticeShowsTheItemAndOkDropsItsCopies()
	{
		EngineHost.RunFrames(1);
		GameObject dialog = (GameObject)Object.Instantiate(PrefabsHolder.GetNotifyGiftDialogPrefab());
		NotifyGiftDialog notice = dialog.GetComponent<NotifyGiftDialog>();
		notice.Setup(new UserInfo.GiftInfo { prefabId = "I0101", count = 2 });
		Assert.Equal("You receive " + Localizator.getText("I0101_name") + " From a friend", notice.messageText.Text);
		Assert.True(Utility.ExistModalDialog);

		notice.okButton.Press();
		EngineHost.RunFrames(1);
		// A gift count of 2 puts two collection objects in the scene and two items in the
		// inventory.
		Assert.Equal(2, Object.FindObjectsOfType<CollectionObject>().Length);
		Assert.Equal(2, GS.Player.GetItemsCount("I0101"));
		Assert.False(Utility.ExistModalDialog);
		Assert.True(dialog == null);
	}

	[Fact]
	public void TheNameWindowTakesANameOfOneToThirteenCharacters()
	{
		SocialWindowController hub = OpenHub();
		// A tap at a fixed screen point; the wait below requires it to open the name window.
		EngineHost.Tap(new Vector2(412, 484));
		Assert.True(EngineHost.RunUntil(() => Find<SetNameWindow>() != null, 2f));
		EngineHost.RunFrames(1);
		SetNameWindow window = Find<SetNameWindow>();
		Assert.Equal("Player", window.NameText.Text);

		// An empty name and the 14-character "Fourteen chars" are both refused, with the field
		// falling back to its prompt text; the close button acts as submit.
		foreach (string refused in new[] { "", "Fourteen chars" })
		{
			window.NameText.Text = refused;
			window.closeBtn.Press();
			Assert.Equal("Enter the code", window.NameText.Text);
		}
		window.NameText.Text = "Merlin";
		window.closeBtn.Press();
		EngineHost.RunFrames(1);
		Assert.Null(Find<SetNameWindow>());
		Assert.Equal("Merlin", GS.Player.getName());
		Assert.Equal("Merlin", hub.playerPanel.nametext.GetComponent<SpriteText>().Text);
	}

	[Fact]
	public void TheAvatarPickerPutsTheChosenAvatarOnTheCardTheServerAndTheHud()
	{
		SocialWindowController hub = OpenHub();
		EngineHost.Tap(new Vector2(337, 484));
		Assert.True(EngineHost.RunUntil(() => Find<Avatars>() != null, 2f));
		EngineHost.RunFrames(1);
		Avatars picker = Find<Avatars>();
		// The first toggle starts on, matching the default AVA01 shown on the card.
		Assert.True(picker.ava1.Value);

		picker.ava3.Press();
		picker.okButton.Press();
		EngineHost.RunFrames(1);
		Assert.Null(Find<Avatars>());
		Assert.Equal("AVA03", GS.Player.getAvatar());
		Assert.Equal("AVA03", hub.playerPanel.AvatarIcon.GetComponent<SpriteBase>().texture.name);
		Assert.True(EngineHost.RunUntil(() => Db("action", "get_player", "small_id", Me).Contains("AVA03"), 5f));

		hub.closeBtn.Press();
		EngineHost.RunFrames(2);
		Assert.Equal("AVA03", Find<HUDv2>().avatarView.texture.name);
	}

	[Fact]
	public void DeletingAnOwnWishRedrawsTheListAndSavesItOnTheServer()
	{
		GS.Player.WishList.AddRange(new[] { "I0101", "I0102" });
		SocialWindowController hub = OpenHub();
		WishlistObject[] slots = hub.playerWishListPanel.wishesObjects;

		slots[0].delButton.Press();
		EngineHost.RunFrames(1);
		Assert.Equal(new[] { "I0102" }, GS.Player.WishList);
		// Deleting slot 0 shifts I0102 into it and leaves slot 1 with a single child.
		Assert.Equal("I0102(Clone)", slots[0].transform.GetChild(1).name);
		Assert.Equal(1, slots[1].transform.childCount);
		Assert.True(EngineHost.RunUntil(() => Db("action", "get_wish_list", "small_id", Me) == "I0102", 5f));
	}

	[Fact]
	public void TheFriendsWishListTopAndGiftPagesPageThroughFriends()
	{
		// Thirteen friends, FRND01 to FRND13, each named Knight plus its number, with a level
		// equal to that number, and all wishing for I0101.
		for (int i = 1; i <= 13; i++)
		{
			OtherPlayer("FRND" + i.ToString("00"), "Knight" + i, i, "I0101");
			GS.Player.AddFriend("FRND" + i.ToString("00"));
		}
		OpenHub(13);
		// A second social panel is instantiated so its wish, top and gift pages can be reached
		// directly.
		GameObject panel = (GameObject)Object.Instantiate(PrefabsHolder.GetSocialPanelPrefab());

		FriendWishListPanel wishes = panel.GetComponentInChildren<FriendWishListPanel>();
		Func<string[]> shown = () => wishes.wishViews.Select(v => v.friendName.Text).ToArray();
		// Two friends per wish page, highest number first. From the second page, the first prev
		// goes back to the first page and the second wraps to the last, which holds only Knight1
		// and an empty view.
		Assert.Equal(new[] { "Knight13", "Knight12" }, shown());
		Assert.Equal("I0101(Clone)", wishes.wishViews[0].wishesInfo[0].itemImage.name);
		wishes.nextButton.Press();
		Assert.Equal(new[] { "Knight11", "Knight10" }, shown());
		wishes.prevButton.Press();
		wishes.prevButton.Press();
		Assert.Equal(new[] { "Knight1", "" }, shown());

		SocialTopPanel top = panel.GetComponentInChildren<SocialTopPanel>();
		// The top three have their own views and the other ten friends fill tops. With no friends
		// beyond those, next leaves Knight10 in the first slot.
		Assert.Equal(new[] { "Knight13", "Knight12", "Knight11" }, new[] { top.top_1, top.top_2, top.top_3 }.Select(v => v.nameText.Text));
		Assert.Equal(Enumerable.Range(1, 10).Reverse().Select(i => "Knight" + i), top.tops.Select(v => v.nameText.Text));
		top.nextButton.Press();
		Assert.Equal("Knight10", top.tops[0].nameText.Text);

		FriendsPanel gift = ((GameObject)Object.Instantiate(PrefabsHolder.GetFriendsPanelPrefab())).GetComponent<FriendsPanel>();
		gift.Setup(GS.resourceParser.GetObjectInfoForPrefabId("I0101"));
		// In the gift grid, the sixth view of the first page shows Knight8. Prev from the first
		// page wraps to a last page that holds only Knight1.
		Assert.Equal("Knight8", gift.friendsViews[5].friendName.Text);
		gift.prevButton.Press();
		Assert.Equal(new[] { "Knight1", "" }, gift.friendsViews.Take(2).Select(v => v.friendName.Text));
	}

	[Fact]
	public void SharingTheCodeAndInvitingPostToFacebookWhichIsNotLoggedIn()
	{
		// The social networking controller is added to the scene before any share button is
		// pressed.
		new GameObject("SocialNetworkingController").AddComponent<Brimeno.SocialNetworkingController>();
		SocialWindowController hub = OpenHub();
		GameObject panel = (GameObject)Object.Instantiate(PrefabsHolder.GetSocialPanelPrefab());
		InvitePanel invite = panel.GetComponentInChildren<InvitePanel>();
		// Console output is captured so the Facebook error responses can be counted. It is
		// restored in finally so later tests write to the real console.
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			hub.sendCodePanel.FacebookBtn.Press();
			hub.sendCodePanel.Twitter.Press();
			hub.sendCodePanel.Mail.Press();
			invite.facebookBtn.Press();
			invite.mailBtn.Press();
		}
		finally
		{
			Console.SetOut(console);
		}
		// The two Facebook presses each log a not-logged-in error. The other three presses each
		// open a URL, in press order: Twitter, then the mail carrying the player's code, then the
		// invite mail.
		Assert.Equal(2, log.ToString().Split("Error Response:\nnot logged in").Length - 1);
		Assert.Equal(3, EngineHost.OpenedUrls.Count);
		Assert.StartsWith("https://twitter.com/", EngineHost.OpenedUrls[0]);
		Assert.Contains("Enter%20my%20code%20" + Me + "%20", EngineHost.OpenedUrls[1]);
		Assert.StartsWith("mailto:?subject=Check%20this%20game", EngineHost.OpenedUrls[2]);
	}

	[Fact]
	public void TheBrowserShareSendsTheCallersLinkCaptionAndMessage()
	{
		Brimeno.Social.FacebookSimpleManager simple = new GameObject("FacebookSimpleManager").AddComponent<Brimeno.Social.FacebookSimpleManager>();
		simple.Init("Castle", "");
		simple.PostMessage("My castle", "Come in", "http://castle.example/");
		string url = Assert.Single(EngineHost.OpenedUrls);
		// The link is percent-encoded, and spaces in the caption and description become +, as form
		// encoding writes them.
		Assert.Contains("&link=http%3A%2F%2Fcastle.example%2F&", url);
		Assert.Contains("&caption=My+castle&description=Come+in&", url);
	}

	[Fact]
	public void AMalformedMailAddressIsRefused()
	{
		GameObject window = (GameObject)Object.Instantiate(Resources.Load("Dialogs/Common/Translate/MailWindow"));
		MailWindow mail = window.GetComponent<MailWindow>();
		UITextField field = window.transform.Find("mailField").GetComponent<UITextField>();
		EngineHost.RunFrames(1);

		field.Text = "knight@castle";
		// The bad address is reported in the window's own text, and no confirmation dialog opens.
		mail.okButton.Press();
		Assert.Equal("The e-mail is incorrect", mail.textMail.Text);
		Assert.Null(Find<UniversalDialog>());
	}

	[Fact]
	public void TheNotesFlagsComeFromTheServerAtStartAndTheSettingsTogglesFlipThem()
	{
		// Sound and music flags are static and outlive the test, so they are set up front and
		// reset at the end.
		SoundController.soundEnabled = true;
		MusicController.musicEnabled = true;
		RemoteNotificationHandler notes = Find<RemoteNotificationHandler>();
		Assert.True(notes.GetEnergyNotificationsEnabled());
		// The notification flags start on and turn off once the server's data arrives.
		Assert.True(EngineHost.RunUntil(() => !notes.GetEnergyNotificationsEnabled() && !notes.GetLeaveNotificationsEnabled(), 5f));

		SettingsWindow settings = ((GameObject)Object.Instantiate(PrefabsHolder.GetSettingsWindowPrefab())).GetComponent<SettingsWindow>();
		settings.SetupSettingsPanel();
		UIStateToggleBtn[] toggles = { settings.soundToggle, settings.musicToggle, settings.energyNotesToggle, settings.leaveNotesToggle };
		Assert.Equal(new[] { "Pressed", "Pressed", "Released", "Released" }, toggles.Select(t => t.StateName));

		// Pressing the sound, music and energy-notes toggles flips each of them, leaving
		// leave-notes off.
		foreach (UIStateToggleBtn toggle in toggles.Take(3))
			toggle.Press();
		Assert.Equal(new[] { false, false, true, false }, new[] { SoundController.soundEnabled, MusicController.musicEnabled, notes.GetEnergyNotificationsEnabled(), notes.GetLeaveNotificationsEnabled() });
		EngineHost.RunFrames(5);
		// After a few frames, the server's stored notes for this device read back as <notes/>.
		Assert.Equal("<notes/>", Post("/update_push_notes.php", "action", "read_data", "id", GS.UDID));
		SoundController.soundEnabled = MusicController.musicEnabled = true;
	}
}
