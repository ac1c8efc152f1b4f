/*
 * Static helpers for localized text: placeholder substitution, plus localized names for a room id
 * and for a room time mode.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TextUtils
{
	public TextUtils ()
	{
	}
	
	
	/// <summary>
	/// Only r8 has a name; every other id gives an empty string.
	/// </summary>
	public static string getRoomNameforRoomId(string roomId)
	{
		if(roomId == "r8"){
			return Localizator.getText("static_sorceress_room");
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Keys are replaced one after another, so a value that contains a key replaced later is itself
	/// rewritten.
	/// </summary>
	public static string replaceVars(string source, Dictionary<string, string> dict)
	{
		foreach (KeyValuePair<string, string> pair in dict) {
			source = 	source.Replace(pair.Key, pair.Value);
		}
		return source;
	}
	
	public static string replaceVars(string source, string keyVar, string val)
	{
		return source.Replace(keyVar, val);		
	}
	
	
	/// <summary>
	/// DayText and any mode not listed both map to the static_text key.
	/// </summary>
	public static string getTimeModeStringLoc(RoomModeState mode)
	{
		if(mode == RoomModeState.DayText){
			return Localizator.getText("static_text");
		}else if(mode == RoomModeState.NightText){
			return Localizator.getText("static_night");
		}else if(mode == RoomModeState.DayFigure){
			return Localizator.getText("static_shadow");
		}else{
			return Localizator.getText("static_text");
		}
		
	}
}
