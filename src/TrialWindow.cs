/*
 * Purchase prompt for an expired trial, worded in Russian or English by the system language; its
 * button asks CrossCore to buy the full version.
 */
using UnityEngine;
using Brimeno;

public class TrialWindow:MonoBehaviour 
{
	public UIButton button;
	public SpriteText mainText;
	public SpriteText buttonText;

	// Use this for initialization
	void Awake () 
	{
		button.SetValueChangedDelegate(onButton);
		
		string lang = LangSelector.getSystemLang();

        if (lang == "ru")
        {
            mainText.text = "Время пробной версии истекло. Хотите купить полную версию?";
            buttonText.text = "Купить";
        }
        else
        {
            mainText.text = "Trial version expired. Do you want to purchase full version";
            buttonText.text = "Purchase Now";
        }
	}
	
	void onButton(IUIObject btn)
	{
		CrossCore.getInstance().buyFull();
	}

	// Update is called once per frame
	void Update () 
	{
		// Checked every frame: the window removes itself once CrossCore reports status 0 and no
		// longer reports a trial.
		if(CrossCore.getInstance().getStatus() == 0 && !CrossCore.getInstance().getTrial())
		{
			Destroy(gameObject);
		}
	}
}
