/*
 * Loads the RouletteProduct XML text asset from Resources on start. Each lot element under a
 * top-level Products element becomes a RouletteProduct, built from its iD, reward and count
 * attributes and added to a private list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class BaseRouletteProduct : MonoBehaviour {
	
	private List<RouletteProduct> rProduct;
			
	void Start () 
	{
		rProduct = new List<RouletteProduct>();
		parseXml();
	}
	
	void parseXml()
	{
		TextAsset xml = (TextAsset)Resources.Load("Addons/RouletteProduct", typeof(TextAsset));
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(xml.text);			
		foreach(XmlNode node in doc.ChildNodes)
		{			
			if (node.Name == "Products")
			{
				foreach(XmlNode xmlNodePerk in node.ChildNodes)
				{
					if (xmlNodePerk.Name == "lot")
					{
						// Attribute names are case-sensitive, so a lot must spell iD, reward and
						// count exactly. A count that is not numeric text makes Convert.ToInt32
						// throw.
						string id = xmlNodePerk.Attributes["iD"].Value;
						string reward = xmlNodePerk.Attributes["reward"].Value;
						int count= System.Convert.ToInt32(xmlNodePerk.Attributes["count"].Value);
						RouletteProduct bPerk = new RouletteProduct(id, reward,count);
						rProduct.Add(bPerk);
					}
				}				
			}
		}
	}
	
	void Update () 
	{
	
	}
}
