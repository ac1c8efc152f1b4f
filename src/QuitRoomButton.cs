using System;
using UnityEngine;

public class QuitRoomButton : MonoBehaviour
{
	//ссылка на кнопку
	private UIButton	btn;
	
	//флаг того, работал ли таймер
	private bool searchTimerState;
	
	private bool clicked = false;

	//позиция для темной текстуры

	private Vector3 DARK_TEXTURE_POSITION = new Vector3(0f, 0f, -101f);

	private void OnEnable()
	{
		btn = GetComponent<UIButton>();
		btn.SetValueChangedDelegate(ExitFromRoom);
	}
	
	private void ExitFromRoom(IUIObject b)
	{
		// The clicked flag and the modal check keep a second press from opening another confirm
		// dialog. The cancel path clears clicked again. A match-3 room shows no dialog, so it sets nothing.
		if (!TutorialController.TutorialEnabled() && !clicked && Utility.gm == GameMode.Search && !Utility.ExistModalDialog && !(GS.currentEnterWindowInfo != null && GS.currentEnterWindowInfo.IsMatch3))
		{
			
			Utility.SetModalDialog();
			
			clicked = true;
			
			//пауза, включаем темный фон
			GameObject dt = Utility.CreateDarkTexture(DARK_TEXTURE_POSITION);
			
			if(GS.currentEnterWindowInfo != null)
			{
				if(!GS.currentEnterWindowInfo.IsMatch3)
				{
					// The search timer is stopped while the dialog is open and started again on
					// cancel.
					Singleton<SearchRoomTimer>.GetSingleton(false).DisableTimer();
					GameObject confirm = Utility.ShowUniversalDialog(Localizator.getText("ExitFromSearchTitle"),
					                                  				 Localizator.getText("ExitFromSearchBody"),
																	 null,
					                                  				 delegate() { Utility.DisableModalDialog();
							
							UnityEngine.Object.Destroy(dt);
							
							Singleton<SearchController>.GetSingleton(false).ExitSearchWithFail();
							Utility.RemoveFromStack();
								},
					                                  				 delegate() { Utility.DisableModalDialog();
							
							Singleton<SearchRoomTimer>.GetSingleton(true).EnableTimer();
							UnityEngine.Object.Destroy(dt);
							clicked = false;
							
							Utility.RemoveFromStack();
								});
					Utility.AddToStack(confirm);
				}
			}
			else
			{
				// Without any enter-window info, the search is left right away with no
				// confirmation. Here the dark texture and the modal state set above are left as
				// they are.
				Singleton<SearchController>.GetSingleton(false).ExitSearchWithFail();
			}
		}
	}
}
