using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SocialTests : IDisposable
{
	static readonly HttpClient client = new HttpClient();
	readonly GameServer.Server server = new GameServer.Server();
	readonly string serverUrl = HelperWWW.ServerUrl;

	public SocialTests()
	{
		TestWorld.Fresh();
		HelperWWW.ServerUrl = server.Url;
		Utility.DisableModalDialog();
		Utility.DisableActiveDialog();
		// Each test is a new run of the game: the once-per-run flags start clear.
		foreach (Type t in new[] { typeof(SocialController), typeof(RemoteNotificationHandler) })
			t.GetField("mStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		typeof(TutorialController).GetField("created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Application.LoadLevel("MainRoom");
		new GameObject("TutorialController").AddComponent<TutorialController>();
	}

	public void Dispose()
	{
		HelperWWW.ServerUrl = serverUrl;
		server.Dispose();
	}

	string Db(params string[] fields)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		for (int i = 0; i < fields.Length; i += 2)
			form[fields[i]] = fields[i + 1];
		return client.PostAsync(server.Url + "/db_handler.php", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
	}

	void OtherPlayer(string code, string name, int level, string wishes = "")
	{
		Db("action", "write_player", "small_id", code, "name", name, "avatar", "AVA02", "level", level.ToString(), "gold", "40", "silver", "900", "wish_list", wishes);
	}

	static string Me
	{
		get { return LocalSaver.GetPlayerSmallId(); }
	}

	static SocialWindowController OpenHub(int rows = 0)
	{
		EngineHost.RunFrames(1);
		EngineHost.Tap(new Vector2(812, 184));
		Assert.True(EngineHost.RunUntil(() =>
		{
			SocialWindowController hub = Object.FindObjectOfType<SocialWindowController>();
			return hub != null && hub.transform.Find("DarkTexture(Clone)") != null && hub.friendListPanel.friendScroll.Count == rows
				&& hub.giftsPanel.titleText.Text != "";
		}, 10f));
		return Object.FindObjectOfType<SocialWindowController>();
	}

	static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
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
		Assert.Equal(new[] { "FRND01", "Arthur" }, new[] { row.name, row.friendName.Text });
		Assert.Equal("Gifts for you", hub.giftsPanel.titleText.Text);
		Assert.Equal("I0101(Clone)", hub.giftsPanel.GiftsScrollList.GetItem(0).gameObject.name);
		Assert.Equal("Player", hub.playerPanel.nametext.GetComponent<SpriteText>().Text);
		Assert.Equal("AVA01", hub.playerPanel.AvatarIcon.GetComponent<SpriteBase>().texture.name);
		Assert.Equal("I0102(Clone)", hub.playerWishListPanel.wishesObjects[0].transform.GetChild(1).name);
		Assert.Equal(Me, hub.sendCodePanel.myCode.Text);

		hub.closeBtn.Press();
		Assert.True(EngineHost.RunUntil(() => Find<SocialWindowController>() == null, 5f));
		Assert.Contains("\"name\":\"Player\"", Db("action", "get_player", "small_id", Me));
		Assert.Equal("I0102", Db("action", "get_wish_list", "small_id", Me));
		Assert.Equal("AVA01", Find<HUDv2>().avatarView.texture.name);
		Assert.True(PlayerPrefs.HasKey("PLAYER_STATE"));
	}
}
