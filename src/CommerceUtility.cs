/*
 * Parses server commerce text, one entry per line, into triples of key, show flag and share.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text;


public static class CommerceUtility{
	
	public struct CommerceObject{
		public string key;
		public int show, partPercent;

		public CommerceObject(string key, int show, int partPercent){
			this.key = key;
			this.show = show;
			this.partPercent = partPercent;
		}
	}
	
	/// <summary>
	/// Reads the input line by line, not as XML: a line such as ad_amazon {"show":1, "part":30}
	/// splits into ad_amazon, 1 and 30, and an empty input gives an empty list.
	/// </summary>
	public static List<CommerceUtility.CommerceObject> parseXML(string commerceXML){
		byte[] byteArray = Encoding.UTF8.GetBytes (commerceXML);
		
		MemoryStream stream = new MemoryStream(byteArray);
		StreamReader reader = new StreamReader(stream);
		
		List<CommerceUtility.CommerceObject> commerceObjects = new List<CommerceUtility.CommerceObject>();
		
		while (!reader.EndOfStream) {
			string line = reader.ReadLine();
			string[] partDelimiters = new string[] { " {\"show\":", ", \"part\":", "}" } ;
			string[] orderDelimiters = new string[] { " {\"show\":", ", \"order\":", "}" } ;
			string[] parsed;
			
			// The text "part" is searched for anywhere in the line, key included; lines without it
			// are split on the "order" delimiters.
			if(line.IndexOf("part") == -1){
				parsed  = line.Split(orderDelimiters , StringSplitOptions.RemoveEmptyEntries);
			}else{
				parsed  = line.Split(partDelimiters , StringSplitOptions.RemoveEmptyEntries);
			}
			
			// Lines that don't give exactly three pieces are skipped; Convert.ToInt32 throws
			// FormatException when the second or third piece isn't an integer.
			if(parsed.Length == 3){
				int show = Convert.ToInt32(parsed[1]);
				int partPercent = Convert.ToInt32(parsed[2]);

				commerceObjects.Add(new CommerceObject(parsed[0], show, partPercent));
			}
			
		}
		
		return commerceObjects;
	}
}
