/*
 * Level-up window: shows the reached level and the gold granted per level, and wires buttons to
 * open the energy scene, close, or post the level to Facebook and close. Closing at level 3 or
 * above may first show a rate prompt or an email signup prompt, chosen by the player's mail flag.
 */
using UnityEngine;
using System;

public class LevelUpWindow : MonoBehaviour
{
	public SpriteText congratulationText;
	public SpriteText numberAddedGoldText;
	public UIButton btnPlusEnergy;
	public UIButton btnClose;
	public UIButton btnTellFriends;
		

	public void OnEnable()
	{
		// Loads the energy scene that matches the screen class; the energy timer stops there, as at the wood gate.
		btnPlusEnergy.SetValueChangedDelegate(btn => {
			Singleton<EnergyCounter>.GetSingleton().StopTimer();
			if(!DeviceManager.isScreenHD()){
				Application.LoadLevel("EnergyWood");
			}else if(DeviceManager.isScreenHD()){
				Application.LoadLevel("EnergyWoodHD");
			}
		});

		btnClose.SetValueChangedDelegate(btn => {
			CloseWindow();
		});

		btnTellFriends.SetValueChangedDelegate(btn2 => {
				// The message is a localized phrase, the player's level, then a second phrase
				// followed by the game link.
				string levelUpMessage = Localizator.getText("static_i_got_level") + " "+ GS.Player.GetLevel ().ToString() + " " + Localizator.getText("static_in_mystery_castle")+"http://link.example/game";				
				Debug.Log ("Facebook Level up ");
				Singleton<SocialController>.GetSingleton ().PostMessage (levelUpMessage, "Level Up", SocialController.SocialPlatform.FACEBOOK);
				CloseWindow();
	});

		// Both texts are optional and are only filled when assigned.
		if(congratulationText) {
			congratulationText.Text = String.Format(Localizator.getText("static_you_have_reached_level") +" {0}!", GS.Player.GetLevel());
		}

		if(numberAddedGoldText) {
			numberAddedGoldText.Text = GS.resourceParser.NumberGoldForLevel.ToString();
		}
	}
	
	public void CloseWindow()
	{
		// Mail flag 1 shows the rate prompt, whose confirm sets it to 2; flag 0 shows the email
		// prompt, whose confirm sets it to 1; any other value shows nothing.
		if ((GS.Player.GetLevel()>=3) && (GS.Player.GetPlayerMail()==1)) { 
			GameObject emailPrefab = (GameObject)Resources.Load("Main/Email", typeof(GameObject));
			GameObject emailView = Instantiate(emailPrefab) as GameObject;
			
			Utility.ShowUniversalDialog(String.Empty, Localizator.getText("RateGame"), emailView, delegate {
				Application.OpenURL ("https://itunes.apple.com/app/idYOUR_APP_ID");
				GS.Player.SetPlayerMail (2);
				}, delegate { });
		}
		if ((GS.Player.GetLevel() >= 3) && (GS.Player.GetPlayerMail()==0)) {
		
				GameObject emailPrefab = (GameObject)Resources.Load("Main/Email", typeof(GameObject));
				GameObject emailView = Instantiate(emailPrefab) as GameObject;
			
			Utility.ShowUniversalDialog(String.Empty, Localizator.getText("PleaseEnterMail"), emailView, delegate {
				print(" to mail");
				LocalSaver.save();
				string subject = "I%20want%20to%20subscribe";
				string body = "Send%20me%20news,%20game%20announcements%20and%20promotions%20from%20Melnonia%20Games!%20";
				// The percent-encoded body ends with a new line and the device UDID wrapped in
				// braces.
				Application.OpenURL("mailto:subscribe@newsletter.example?subject=" + subject + "&body=" + body + "%0A--%7B" + GS.UDID + "%7D%0A&attachment=%22Resources%5Cr1.png%22");
				GS.Player.SetPlayerMail(1);
				LocalSaver.save();
				}, delegate { });
		}	
		
		Destroy(gameObject);
	}
}
