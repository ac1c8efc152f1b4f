/*
 * Avatar picker window. Each of the six radio buttons records its id, AVA01 to AVA06, in avaId,
 * and Start preselects the button for the player's current avatar. Close and OK both clear
 * SocialPlayer.instpanel, refresh the shown avatar, move the dark texture forward by 10 and
 * destroy the window, which undoes the -10 applied when the picker opened. Only OK stores avaId on
 * the player and writes the player data through DbHandler.
 */
using UnityEngine;

public class Avatars : MonoBehaviour {

	public UIRadioBtn ava1 = null;
	public UIRadioBtn ava2 = null;
	public UIRadioBtn ava3 = null;
	public UIRadioBtn ava4 = null;
    public UIRadioBtn ava5 = null;
    public UIRadioBtn ava6 = null;
	
	public UIButton closeBtn = null;
	public UIButton okButton = null;
	
	/// <summary>
	/// This is the default choice. Whichever radio button last changed value overwrites it, and it
	/// is saved only when OK is pressed.
	/// </summary>
	public string avaId = "AVA01";
	
	private void Start(){
		ActivateBtn();
	}
	
	private void OnEnable(){
	 		// Each change handler ignores the value it receives and records its own fixed id.
	 		ava1.SetValueChangedDelegate((tp)=>{avaId = "AVA01";});
	                                  
			ava2.SetValueChangedDelegate((tp)=>{avaId = "AVA02";});
	                                  
			ava3.SetValueChangedDelegate((tp)=>{avaId = "AVA03";});
	                                  
			ava4.SetValueChangedDelegate((tp)=>{avaId = "AVA04";});
            ava5.SetValueChangedDelegate((tp) => { avaId = "AVA05"; });
            ava6.SetValueChangedDelegate((tp) => { avaId = "AVA06"; });

	        closeBtn.SetValueChangedDelegate((btn)=>
			                                 {
			                                    Singleton<SocialWindowController>.GetSingleton().DarkTextureMove(10f);
			                                    Singleton<SocialPlayer>.GetSingleton().instpanel = false;
				                                Singleton<SocialPlayer>.GetSingleton().UpdateAvatar();
			                                    Destroy(gameObject);
			                                 });
	
	        okButton.SetValueChangedDelegate((btn)=>
			                                 {
			                                    // Here avaId is stored on the player, and then the
			                                    // whole player record is written. Close skips both
			                                    // steps, so a choice made before Close is discarded.
			                                    GS.Player.setAvatar(avaId);
                                                 Singleton<DbHandler>.GetSingleton().writePlayer(GS.Player.getPlayerData());
			                                    Singleton<SocialPlayer>.GetSingleton().instpanel = false;
			                                    Singleton<SocialPlayer>.GetSingleton().UpdateAvatar();
			                                    Singleton<SocialWindowController>.GetSingleton().DarkTextureMove(10f);
			                                    Destroy(gameObject);
			                                 });
	}

	public void ActivateBtn(){
		switch (GS.Player.getAvatar())
		{
			case "AVA01":
				ava1.Value=true;
				break;	
					
			case "AVA02":
				ava2.Value=true;
				break;	

			case "AVA03":
				ava3.Value=true;
				break;	

			case "AVA04":
				ava4.Value=true;
				break;	

            case "AVA05":
                ava5.Value = true;
                break;	

            case "AVA06":
                ava6.Value = true;
                break;	

			// Any stored id other than AVA01 to AVA06 falls back to the first button.
			default:
				ava1.Value=true;
				break;
		}
	}
}
