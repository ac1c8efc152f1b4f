using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The game's client of its server's db handler. Every request is a form POST with an action field;
/// each coroutine leaves its answer in a field that the caller reads after yielding it.
/// Answers: a player is a JSON object (empty when unknown), gifts a JSON array of {small_id, item},
/// a wish list the comma string WishlistData splits, a count a plain number.
/// </summary>
public class DbHandler : Singleton<DbHandler>
{
	public PlayerData player;
	public int playerCountInSmallId;
	public WishlistData wishlist;
	public List<GiftData> giftList = new List<GiftData>();

	WWW Post(string action, WWWForm form)
	{
		form.AddField("action", action);
		return new WWW(UrlPath.get_db_handler_path(), form);
	}

	WWW Post(string action, string smallId)
	{
		WWWForm form = new WWWForm();
		form.AddField("small_id", smallId);
		return Post(action, form);
	}

	public IEnumerator getPlayerOnSmallIdCor(string smallId)
	{
		player = null;
		WWW www = Post("get_player", smallId);
		yield return www;
		if (www.error == null && www.text.Trim().Length > 0)
		{
			JsonElement p = JsonDocument.Parse(www.text).RootElement;
			player = new PlayerData(p.GetProperty("db_id").GetString(), p.GetProperty("fb_id").GetString(), p.GetProperty("small_id").GetString(),
				p.GetProperty("avatar").GetString(), p.GetProperty("name").GetString(), p.GetProperty("level").GetInt32(), p.GetProperty("exp").GetInt32(),
				p.GetProperty("silver").GetInt32(), p.GetProperty("gold").GetInt32(), p.GetProperty("time").GetInt64(), p.GetProperty("real_silver").GetInt32(),
				p.GetProperty("false_silver").GetInt32(), p.GetProperty("real_gold").GetInt32(), p.GetProperty("false_gold").GetInt32());
			player.setWishList(new WishlistData(smallId, p.GetProperty("wish_list").GetString()).getWishes());
			PlayerFriendsAPI.setFriendData(player);
		}
	}

	/// <summary>
	/// The rows of all the player's friends, one after the other (PlayerFriendsAPI keeps them).
	/// </summary>
	public IEnumerator getFriendsCor()
	{
		foreach (string smallId in new List<string>(GS.Player.FriendsList))
			yield return StartCoroutine(getPlayerOnSmallIdCor(smallId));
	}

	public IEnumerator getExistSmallIdCor(string smallId)
	{
		playerCountInSmallId = 0;
		WWW www = Post("count_small_id", smallId);
		yield return www;
		if (www.error == null)
			int.TryParse(www.text.Trim(), out playerCountInSmallId);
	}

	public IEnumerator getWishListCor(string smallId)
	{
		WWW www = Post("get_wish_list", smallId);
		yield return www;
		wishlist = new WishlistData(smallId, www.error == null ? www.text : "");
	}

	public IEnumerator getGiftsCor(string smallId)
	{
		WWW www = Post("get_gifts", smallId);
		yield return www;
		giftList = new List<GiftData>();
		if (www.error == null)
			foreach (JsonElement gift in JsonDocument.Parse(www.text).RootElement.EnumerateArray())
				giftList.Add(new GiftData(gift.GetProperty("small_id").GetString(), gift.GetProperty("item").GetString()));
	}

	public void setGift(string smallId, string item)
	{
		WWWForm form = new WWWForm();
		form.AddField("small_id", smallId);
		form.AddField("item", item);
		Post("set_gift", form);
	}

	public void removeGiftsOnSmallId(string smallId)
	{
		Post("remove_gifts", smallId);
	}

	public void setWishList(string smallId, List<string> wishes)
	{
		WWWForm form = new WWWForm();
		form.AddField("small_id", smallId);
		form.AddField("wish_list", wishes.asString());
		Post("set_wish_list", form);
	}

	public void writePlayer(PlayerData data)
	{
		WWWForm form = new WWWForm();
		form.AddField("db_id", data.getDbId());
		form.AddField("fb_id", data.getFbId());
		form.AddField("small_id", data.getSmallId());
		form.AddField("avatar", data.getAvatar());
		form.AddField("name", data.getName());
		form.AddField("level", data.getLevel());
		form.AddField("exp", data.getExp());
		form.AddField("silver", data.getTotalSilver());
		form.AddField("gold", data.getTotalGold());
		form.AddField("time", data.getTime().ToString());
		form.AddField("real_silver", data.getRealSilver());
		form.AddField("false_silver", data.getFalseSilver());
		form.AddField("real_gold", data.getRealGold());
		form.AddField("false_gold", data.getFalseGold());
		if (data.getWishList() != null)
			form.AddField("wish_list", data.getWishList().asString());
		Post("write_player", form);
	}
}
