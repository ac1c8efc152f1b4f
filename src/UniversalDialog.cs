using System;
using UnityEngine;

[AddComponentMenu ("FC/Other/Unversal Dialog")]
public class UniversalDialog : MonoBehaviour {

	public SpriteText dialogTitleText;
	
	public SpriteText dialogMessageText;

	public GameObject dialogObjectInstance;

	public Vector3 localPositionOfDialogObjectInstance = new Vector3(0f, 0f, -1f);
	
	private GameObject darkTex;

	public UIButton positiveButton;

	public UIButton negativeButton;

	public Action positiveButtonAction;

	public Action negativeButtonAction;

	/// <summary>
	/// Opens a modal dialog behind a dark backdrop placed one unit further back on z. Each button
	/// clears the modal state, runs its action, removes the backdrop and destroys the dialog.
	/// </summary>
	public void Setup(string dialogTitle, string dialogMessage, GameObject dialogObject, Action positiveButtonAction, Action negativeButtonAction)
	{

		darkTex = Utility.CreateDarkTexture(new Vector3(0f, 0f, transform.position.z + 1f));
		Utility.SetModalDialog();
		
		// Если задан текст заголовка - устанавливаем его
		if(dialogTitleText)
		{
			dialogTitleText.Text = dialogTitle;

		}

		// Если задан текст сообщения - устанавливаем его
		if(dialogMessageText)
		{
			dialogMessageText.Text = dialogMessage;
		}
		
		// Если в окно нужно добавить еще какой то объект (например, информацию о выпавшем шмотке или предложение о покупке игровых очков)
		if(dialogObject)
		{
			dialogObjectInstance = dialogObject;

			if(dialogObjectInstance)
			{
				dialogObjectInstance.transform.parent = transform;
				dialogObjectInstance.transform.localPosition = localPositionOfDialogObjectInstance;
			}

		}

		this.positiveButtonAction = positiveButtonAction;
		this.negativeButtonAction = negativeButtonAction;
		
		positiveButton.SetValueChangedDelegate( delegate(IUIObject btn)
		                                       	{

			SoundController.Instance.PlayButtonSound1();

			//если кнопку нажали в обучении и пошли далее, то переключаемся на следующую стадию
			if(Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.CLICK_ON_GLOVE)
			{
				Singleton<TutorialController>.GetSingleton().SetStage(TutorialStages.CLICK_ON_INVENTORY);
			}

			Utility.DisableModalDialog();
			
			// Для любого действия, привязанного кнопке, еще раз проверяем, что активные элементы перед выполнением
			if(this.positiveButtonAction != null)
			{
				this.positiveButtonAction();
			}
			
			// Удаляем текстуру затемнения
			if(darkTex)
			{
				Destroy(darkTex);
				darkTex = null;
			}

			// Purchase statistics are only sent when one of these named store or character objects
			// is in the scene and the tutorial is off.
			if(GameObject.Find("StorePapir") || GameObject.Find("you need") || GameObject.Find("AHildegard") || GameObject.Find("mSorceress")) {
				if (!TutorialController.TutorialEnabled() && dialogObjectInstance != null) {
					string objectName = dialogObjectInstance.name.ToString();
					// Drops the last 7 characters of the object name to get the item id. Names
					// shorter than 7 characters would throw here.
					string itemName = objectName.Substring(0, objectName.Length - 7);
					if (itemName != "SILVER_SPRITE" && itemName != "GOLD4") {
						if ( GameObject.Find("ToolsPanelHD") || GameObject.Find("ToolsPanel") ) {
							Singleton<GS>.GetSingleton().SendStatisticInfo("buy_item_search_" + itemName);
						} else {
							Singleton<GS>.GetSingleton().SendStatisticInfo("buy_item_" + itemName);
						}
					}
				}
			}

			// Удаляем окно
			Destroy(gameObject);
		});
		
		negativeButton.SetValueChangedDelegate( delegate(IUIObject btn)
		                                       	{
			SoundController.Instance.PlayButtonSound1();
			Utility.DisableModalDialog();
			
			// Для любого действия, привязанного кнопке, еще раз проверяем, что активные элементы перед выполнением
			if(this.negativeButtonAction != null)
			{
				this.negativeButtonAction();
			}
			
			// Удаляем текстуру затемнения
			if(darkTex)
			{
				Destroy(darkTex);
				darkTex = null;
			}
			
			// Удаляем окно
			Destroy(gameObject);
		});

	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.TransformPoint(localPositionOfDialogObjectInstance), 3f);
	}
	
}
