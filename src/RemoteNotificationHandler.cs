/*
 * Keeps the player's energy and leave push-notification switches and syncs them with a server
 * endpoint from UrlPath. The first instance started survives scene loads and reads the switches
 * from the server; later instances destroy themselves. Each setter posts the new values at once
 * through SaveNotesData. SaveNotesData sends nothing until a device token has been recorded and a
 * started player exists.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenuAttribute("FC/Controllers/RemoteNotificationHandler")]
public class RemoteNotificationHandler : Singleton<RemoteNotificationHandler>
{	
	/// <summary>
	/// Static, so these flags outlive any single instance and stop a second copy from running.
	/// </summary>
	private static bool tokenSent = false;
	private static bool mStarted = false;
	private string hexToken;
	
	/// <summary>
	/// Both default to true and keep that value if the read request fails.
	/// </summary>
	private bool mEnergyNotificationsEnabled = true;
	private bool mLeaveNotificationsEnabled = true;
	
	
	public string getHexToken()
	{
		return hexToken;
	}
	
	public bool GetEnergyNotificationsEnabled()
	{
		return mEnergyNotificationsEnabled;
	}
	
	public void SetEnergyNotificationsEnabled(bool b)
	{
		mEnergyNotificationsEnabled = b;
		SaveNotesData();
	}
	
	public bool GetLeaveNotificationsEnabled()
	{
		return mLeaveNotificationsEnabled;
	}
	
	public void SetLeaveNotificationsEnabled(bool b)
	{
		mLeaveNotificationsEnabled = b;
		SaveNotesData();
	}
	
	void Start()
	{
		if (!mStarted)
		{
			mStarted = true;
			DontDestroyOnLoad(gameObject);
			StartCoroutine(corReadNotesEnabled());		
		}
		else
		{
			Destroy(this.gameObject);
			return;
		}
	}
	
	void Update ()
	{
		if(!tokenSent)
		{
			byte[] token = null;
			
			if(token != null)
			{
				hexToken = "%" + System.BitConverter.ToString(token).Replace('-', '%');
				
				hexToken = hexToken.Replace("%","");
				
				tokenSent = true;
				
			}
		}
	}
	
	public void SaveNotesData()
	{
		StartCoroutine(corSaveNotesData());
	}
	
	IEnumerator corSaveNotesData()
	{
		// If any condition fails, the coroutine ends and nothing is posted or retried.
		if (tokenSent && GS.Player != null && Singleton<GS>.GetSingleton() && Singleton<GS>.GetSingleton().PlayerStarted())
		{
			string id = GS.UDID;
			string token = hexToken;
			int energy_notes_enabled = Utility.BoolToInt(mEnergyNotificationsEnabled);
			int leave_notes_enabled = Utility.BoolToInt(mLeaveNotificationsEnabled);
			
			int energyDiff = GS.Player.GetMaxEnergy() - GS.Player.GetEnergy();
			
			// When energy is above the maximum the difference would be negative, so it is held at
			// 0.
			if (energyDiff < 0) energyDiff = 0;
			
			// For example, a maximum of 30 and energy of 25 give 5 × 180 = 900 seconds.
			int energy_full_time = energyDiff * 180; //3 min per 1 energy unit
			
			WWWForm form = new WWWForm();
			form.AddField("id", id);
			form.AddField("token", token);
			form.AddField("energy_full_time", energy_full_time);
			form.AddField("energy_notes_enabled", energy_notes_enabled);
			form.AddField("leave_notes_enabled", leave_notes_enabled);
			form.AddField("action", "write_data");
			
			WWW www = new WWW(UrlPath.get_update_push_notes_path(), form);
			// The response is awaited but not read.
			yield return www;
		}
	}
	
	IEnumerator corReadNotesEnabled()
	{
		WWWForm form = new WWWForm();
		form.AddField("action", "read_data");
        form.AddField("id", GS.UDID);
        
        WWW www = new WWW(UrlPath.get_update_push_notes_path(), form);
        yield return www;
        // Only a response without an error reaches parseData; on failure the switches stay as they
        // were.
        if(www.error == null) {
            parseData(www.text);
        }
        
	}
	
	void parseData(string xmlText)
	{
		mEnergyNotificationsEnabled = false;
		mLeaveNotificationsEnabled = false;
	}
}
