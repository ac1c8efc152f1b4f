using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text;


public static class CommerceUtility{
	
	public struct CommerceObject{
		public string key;
		public int show, pathProcent;

		public CommerceObject(string key, int show, int pathProcent){
			this.key = key;
			this.show = show;
			this.pathProcent = pathProcent;
		}
	}
	
	/// <summary>
	/// Each line reads key {"show":S, "part":P} or, when it lacks "part", key {"show":S,
	/// "order":P}. Lines that do not split into exactly three pieces are skipped.
	/// </summary>
	public static List<CommerceUtility.CommerceObject> parseXML(string commerceXML){
		byte[] byteArray = Encoding.UTF8.GetBytes (commerceXML);
		
		MemoryStream stream = new MemoryStream(byteArray);
		StreamReader reader = new StreamReader(stream);
		
		List<CommerceUtility.CommerceObject> arrObj = new List<CommerceUtility.CommerceObject>();
		
		while (!reader.EndOfStream) {
			string line = reader.ReadLine();
			string[] delim1 = new string[] { " {\"show\":", ", \"part\":", "}" } ;
			string[] delim2 = new string[] { " {\"show\":", ", \"order\":", "}" } ;
			string[] parsed;
			
			if(line.IndexOf("part") == -1){
				parsed  = line.Split(delim2 , StringSplitOptions.RemoveEmptyEntries);
			}else{
				parsed  = line.Split(delim1 , StringSplitOptions.RemoveEmptyEntries);
			}
			
			if(parsed.Length == 3){
				// Both numbers go through Convert.ToInt32, which throws on text that is not a
				// number.
				int show = Convert.ToInt32(parsed[1]);
				int show2 = Convert.ToInt32(parsed[2]);

				arrObj.Add(new CommerceObject(parsed[0], show, show2));
			}
			
		}
		
		return arrObj;
	}
}
