/*
 * Shows a button that opens an action bank window, but only once the player exists and the game
 * state's action bank flag allows it; Start binds the click and begins polling.
 */
using UnityEngine;
using System.Collections;

public class ActionBankButton : Singleton<ActionBankButton> {

	public UIButton startbutton;
        public GameObject ActionWindow;


	// Use this for initialization
	void Start () 
	{
            startbutton.SetValueChangedDelegate(OnStartButton);
            StartCoroutine(Check());
        }

        private void OnStartButton(IUIObject btn)
        {
            GameObject abw = Instantiate(ActionWindow) as GameObject;
            if (!DeviceManager.isScreenHD())
            {
                abw.transform.localScale = new Vector3(0.54f, 0.54f, 1.0f);
            }
            abw.transform.parent = transform;
        }
        IEnumerator CheckExp()
        {
            yield return new WaitForSeconds(0.2f);
            if( GS.Player.GetExp() < 20)
                Destroy(gameObject);
        }
	IEnumerator Check()
	{
            // Polls every 0.2 s, restarting itself until GS.Player is set, then shows or hides the
            // button once from the GS action bank flag.
            yield return new WaitForSeconds(0.2F);
            if( GS.Player != null)
                startbutton.gameObject.SetActive(Singleton<GS>.GetSingleton().GetActionBank);
            else
                StartCoroutine(Check());
	}
}
