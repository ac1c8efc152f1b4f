// Stand-in for the game's server, ads and promo part: the ad networks' settings (the commerce list), the
// promo banner list, the banner images and the banner click counts, all kept in memory.
using System.Collections.Generic;
using System.Xml.Linq;

namespace GameServer
{
	public class PromoBanner
	{
		public string Id, Url, Text, Params;
		public int Priority;
	}

	public partial class Server
	{
		/// <summary>Per ad network: its show step and its weight ("part").</summary>
		public readonly Dictionary<string, int[]> Commerce = new Dictionary<string, int[]>
		{
			{ "ad_amazon", new[] { 2, 1 } },
			{ "ad_applovin", new[] { 2, 1 } },
			{ "ad_chartboost", new[] { 2, 1 } }
		};
		public readonly List<PromoBanner> Banners = new List<PromoBanner>();
		/// <summary>The banner images by name ("game1.png", "game1@1x.png", "game1@2x.png").</summary>
		public readonly Dictionary<string, byte[]> Images = new Dictionary<string, byte[]>();
		public readonly Dictionary<string, int> Clicks = new Dictionary<string, int>();

		partial void AddPromoRoutes()
		{
			for (int i = 1; i <= 5; i++)
				AddBanner("game" + i, "Game " + i + ": another castle of hidden things", "3,10,5");
			Route("/", r => "ok");
			Route("/commerce", r =>
			{
				string list = "";
				foreach (KeyValuePair<string, int[]> c in Commerce)
					list += c.Key + " {\"show\":" + c.Value[0] + ", \"part\":" + c.Value[1] + "}\n";
				return list;
			});
			Route("/banners", r =>
			{
				XElement result = new XElement("result");
				foreach (PromoBanner b in Banners)
					result.Add(new XElement("banner", new XAttribute("image", Url + "/promo/image?name=" + b.Id + ".png"), new XAttribute("url", b.Url),
						new XAttribute("id", b.Id), new XAttribute("priority", b.Priority), new XAttribute("params", b.Params), new XAttribute("text", b.Text)));
				return result.ToString();
			});
			Route("/promo/image", r =>
			{
				byte[] png;
				if (!Images.TryGetValue(r["name"] ?? "", out png))
					return new Response { Status = 404 };
				return new Response { ContentType = "image/png", Body = png };
			});
			Route("/banner_click", r =>
			{
				int n;
				Clicks.TryGetValue(r["id"], out n);
				Clicks[r["id"]] = n + 1;
				return "ok";
			});
		}

		/// <summary>Adds a banner with its three images: 40x20 (.png), 20x10 (@1x) and 80x40 (@2x).</summary>
		public void AddBanner(string id, string text, string intervals)
		{
			Banners.Add(new PromoBanner { Id = id, Url = "http://store.example/details?id=" + id, Text = text, Params = intervals, Priority = Banners.Count + 1 });
			Images[id + ".png"] = new UnityEngine.Texture2D(40, 20).EncodeToPNG();
			Images[id + "@1x.png"] = new UnityEngine.Texture2D(20, 10).EncodeToPNG();
			Images[id + "@2x.png"] = new UnityEngine.Texture2D(80, 40).EncodeToPNG();
		}
	}
}
