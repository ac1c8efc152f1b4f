// Stand-in for the game's server, social part: the connectivity probe, the db handler (players, wish lists,
// gifts) and the push-note settings, kept in memory. Small ids match case-insensitively, as in the server's database.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text.Json;

namespace GameServer
{
	public partial class Server
	{
		static readonly string[] textFields = { "db_id", "fb_id", "small_id", "avatar", "name" };
		static readonly string[] numberFields = { "level", "exp", "silver", "gold", "time", "real_silver", "false_silver", "real_gold", "false_gold" };
		static readonly string[] noteFields = { "token", "energy_full_time", "energy_notes_enabled", "leave_notes_enabled" };

		readonly Dictionary<string, Dictionary<string, string>> players = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, string> wishLists = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		readonly List<KeyValuePair<string, string>> gifts = new List<KeyValuePair<string, string>>();
		readonly Dictionary<string, Dictionary<string, string>> notes = new Dictionary<string, Dictionary<string, string>>();

		partial void AddSocialRoutes()
		{
			Route("/phpmyadmin/index.php", r => "");
			Route("/db_handler.php", DbActions);
			Route("/update_push_notes.php", PushNotes);
		}

		Response DbActions(Request r)
		{
			string id = r["small_id"] ?? "";
			switch (r["action"])
			{
				case "write_player":
					Dictionary<string, string> row = new Dictionary<string, string>();
					foreach (string f in textFields.Concat(numberFields))
						row[f] = r[f] ?? (Array.IndexOf(textFields, f) >= 0 ? "" : "0");
					players[id] = row;
					if (r["wish_list"] != null)
						wishLists[id] = r["wish_list"];
					return "";
				case "get_player":
					Dictionary<string, string> p;
					if (!players.TryGetValue(id, out p))
						return "";
					Dictionary<string, object> json = new Dictionary<string, object>();
					foreach (string f in textFields)
						json[f] = p[f];
					foreach (string f in numberFields)
						json[f] = long.Parse(p[f]);
					json["wish_list"] = WishList(id);
					return JsonSerializer.Serialize(json);
				case "count_small_id":
					return players.ContainsKey(id) ? "1" : "0";
				case "get_wish_list":
					return WishList(id);
				case "set_wish_list":
					wishLists[id] = r["wish_list"] ?? "";
					return "";
				case "set_gift":
					gifts.Add(new KeyValuePair<string, string>(id, r["item"]));
					return "";
				case "get_gifts":
					return JsonSerializer.Serialize(gifts.Where(g => string.Equals(g.Key, id, StringComparison.OrdinalIgnoreCase))
						.Select(g => new Dictionary<string, string> { { "small_id", g.Key }, { "item", g.Value } }));
				case "remove_gifts":
					gifts.RemoveAll(g => string.Equals(g.Key, id, StringComparison.OrdinalIgnoreCase));
					return "";
			}
			return new Response { Status = 400 };
		}

		string WishList(string id)
		{
			string list;
			return wishLists.TryGetValue(id, out list) ? list : "";
		}

		Response PushNotes(Request r)
		{
			string id = r["id"] ?? "";
			Dictionary<string, string> n;
			switch (r["action"])
			{
				case "write_data":
					notes[id] = noteFields.ToDictionary(f => f, f => r[f] ?? "");
					return "";
				case "read_data":
					string attributes = notes.TryGetValue(id, out n) ? string.Concat(n.Select(f => " " + f.Key + "=\"" + SecurityElement.Escape(f.Value) + "\"")) : "";
					return "<notes" + attributes + "/>";
			}
			return new Response { Status = 400 };
		}
	}
}
