/*
 * Runs the paid roulette window: the player picks one of three silver bets, then Start spins the
 * physical wheel, charges the bet, waits for the wheel to stop and pays out the lot under the
 * pointer. The bet buttons set BaseBetType and SilverCount, highlight the chosen button and
 * refresh the lot sprites. TwistCircle disables the buttons during a spin and binds them again
 * after the server report and the reward. The lot comes from the wheel's z angle, one lot per 45
 * degrees.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class RouletteController:MonoBehaviour 
{
	public UIButton startbutton;
	public UIButton closeButton;
	public UIButton helpButton;
	public GameObject helpPrefab;
	private GameObject help;

	public UIButton SmolSilverB;
	public UIButton MidleSilverB;
	public UIButton BigsilverB;
	public SpriteText lotWinText;

	public GameObject circle;
	public float forces;
	
	private GameObject darkTexture;
	
	/// <summary>
	/// Holds the lot last paid by SendReward; TwistCircle then uses it to index rewardsLot.
	/// </summary>
	private int numberLot = 0;
	
	private BetType BaseBetType;
	
	/// <summary>
	/// Zero until a bet button is pressed; the start button stays hidden until then.
	/// </summary>
	private int SilverCount;
	
	/// <summary>
	/// Maps the chosen bet to a lowercase name; because the enum field defaults to Smol, it reads
	/// "smol" before any bet is chosen.
	/// </summary>
	public string GetBaseBetType
	{
		get{ 
			if(BaseBetType == BetType.Smol)
				return "smol";
			else if(BaseBetType == BetType.Midle)
				return "midle";
			else if(BaseBetType == BetType.Big)
				return "big";
			
			return null;
		}
	}

	public GameObject[] rewardsLot;
	
	private Color baseColor;
	public Color lightColor;
	
	private enum BetType
	{
		Smol = 0,
		Midle = 1,
		Big = 2
	}

	void Start () 
	{ 
		if(!DeviceManager.isScreenHD())
			{
			    this.gameObject.transform.localScale = new Vector3(0.54f,0.54f, 1);
			}
		
		lotWinText.Text = Localizator.getText("srart_textRullet");
		
		startbutton.SetValueChangedDelegate(this.OnStartButton);
		closeButton.SetValueChangedDelegate(this.OnCloseWindow);
		helpButton.SetValueChangedDelegate(this.OnHelpButton);
		
		// Binds the bet buttons and hides only the start button, leaving the close button and the
		// bets until a bet is chosen.
		InstalActionButton(true);
		HideStartbutton(true, false);
		
		// The small bet button's starting tint is kept as the unselected color for all three
		// buttons.
		baseColor = SmolSilverB.gameObject.renderer.material.color;
		
		circle.rigidbody.maxAngularVelocity = 15f;
		
		createDarkTexture();
	}

	void OnSmolsButton(IUIObject btn)
	{
		HideStartbutton (false, false);
		
		SmolSilverB.gameObject.renderer.material.color = lightColor;
		BigsilverB.gameObject.renderer.material.color = baseColor;
		MidleSilverB.gameObject.renderer.material.color = baseColor;
		BaseBetType = BetType.Smol;
		// Bets cost 5000, 10000 or 25000 silver for small, middle and big.
		SilverCount = 5000;
		CheckMoney();
		
		SetCheangeSpriteLot();
	}

	void OnMidleButton(IUIObject btn)
	{
		HideStartbutton (false, false);
		
		SmolSilverB.gameObject.renderer.material.color = baseColor;
		BigsilverB.gameObject.renderer.material.color = baseColor;
		MidleSilverB.gameObject.renderer.material.color = lightColor;
		BaseBetType = BetType.Midle;
		SilverCount =  10000;
		CheckMoney();
		
		SetCheangeSpriteLot();
	}

	void OnBigButton(IUIObject btn)
	{
		HideStartbutton (false, false);
		
		SmolSilverB.gameObject.renderer.material.color = baseColor;
		BigsilverB.gameObject.renderer.material.color = lightColor;
		MidleSilverB.gameObject.renderer.material.color = baseColor;
		BaseBetType = BetType.Big;
		SilverCount =  25000;
		CheckMoney();
		
		SetCheangeSpriteLot();
	}

	/// <summary>
	/// CheckMoney refreshes the message first. Silver is removed only when a spin starts; with too
	/// little silver the bank opens and nothing spins.
	/// </summary>
	void OnStartButton(IUIObject btn)
	{
		CheckMoney();
		if(Game.getMonetaryManager().TotalSilver >= SilverCount) 
		{
			StartCoroutine(TwistCircle());
			Game.getMonetaryManager().RemoveSilver(SilverCount);
		} 
		else 
		{
			Singleton<BankController>.GetSingleton(false).ShowBank();
		}
	}

	/// <summary>
	/// Each flag hides its button when true; the delegates are set again on every call.
	/// </summary>
	void HideStartbutton(bool start, bool close)
	{
		startbutton.gameObject.SetActive(!start);
		closeButton.gameObject.SetActive(!close);
		
		startbutton.SetValueChangedDelegate(this.OnStartButton);
		closeButton.SetValueChangedDelegate(this.OnCloseWindow);
	}
	
	void InstalActionButton(bool bind)
	{
		if(bind)
		{
			SmolSilverB.SetValueChangedDelegate(this.OnSmolsButton);
			MidleSilverB.SetValueChangedDelegate(this.OnMidleButton);
			BigsilverB.SetValueChangedDelegate(this.OnBigButton);
		}
		else
		{
			SmolSilverB.SetValueChangedDelegate(null);
			MidleSilverB.SetValueChangedDelegate(null);	
			BigsilverB.SetValueChangedDelegate(null);
		}
	}

	/// <summary>
	/// The help window sits in front of the wheel and closes itself; one at a time.
	/// </summary>
	void OnHelpButton(IUIObject btn)
	{
		if (!help)
			help = (GameObject)Instantiate(helpPrefab, transform.position + new Vector3(0f, 0f, -5f), Quaternion.identity);
	}

	/// <summary>
	/// The window destroys itself only after the Dismiss Forward transition ends, but the items
	/// queued on RouletteButton are emitted right away.
	/// </summary>
	void OnCloseWindow(IUIObject btn)
	{
		gameObject.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
		{
			Destroy(gameObject);
		});
		gameObject.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		
		Singleton<RouletteButton>.GetSingleton().CreatItems();
	}

	void createDarkTexture()
	{
		GameObject darkTexturePrefab = PrefabsHolder.getDarkTexturePrefab();
		if(darkTexturePrefab)
		{
			darkTexture = (GameObject)Instantiate(darkTexturePrefab);
			darkTexture.transform.parent = transform; 
			darkTexture.transform.localPosition = new Vector3(0f, 0f, 0.2f);
		}
	}
	
	void CheckMoney()
	{
		lotWinText.Text = " ";
		
		if(Game.getMonetaryManager().TotalSilver < SilverCount)
			lotWinText.Text = Localizator.getText("need_more");
		
		else
			lotWinText.Text =	" ";
	}

	/// <summary>
	/// Buttons are hidden and bets unbound first, so no second spin or bet change can start
	/// mid-spin. A torque of 450 to 699 spins the wheel freely for 3 to 4 seconds, then drag 1
	/// slows it until its angular velocity is exactly zero. Drag is reset afterwards so the next
	/// push is not damped.
	/// </summary>
	IEnumerator TwistCircle()
	{
		HideStartbutton(true, true);
		
		InstalActionButton(false);
		
		forces = UnityEngine.Random.Range (450, 700);
		circle.rigidbody.AddTorque(Vector3.back * forces);
		
		float timeWait = UnityEngine.Random.Range(0.0f, 1.0f);
		yield return new WaitForSeconds (3.0f + timeWait);
		
		circle.rigidbody.angularDrag = 1f;
		while (circle.rigidbody.angularVelocity != Vector3.zero)
			yield return new WaitForFixedUpdate();
		
		// The server is told the bet and the lot before the reward is applied locally.
		Singleton<GS>.GetSingleton().SendServerRullete(SilverCount.ToString(), getNumberLot().ToString());
		
		circle.rigidbody.angularDrag = 0f;
		
		HideStartbutton(false, false);

		SendReward();
		
		InstalActionButton(true);

		rewardsLot[numberLot].GetComponent<InfoLot>().AddCurentreward();
	}
	
	void Update()
	{
	
	}
	
	/// <summary>
	/// Cuts the z angle into 45-degree sectors numbered from 1: 100 degrees gives 100/45 = 2.22,
	/// truncated to 2, plus 1 = lot 3. Angles from 0 to under 45 give lot 1, and 315 to under 360
	/// give lot 8.
	/// </summary>
	int getNumberLot()
	{
		float tempAngel = circle.transform.localEulerAngles.z/45.0f;
		
		int tempNumberLot = (int)tempAngel;
		tempNumberLot++;
		
		return tempNumberLot;
	}

	void SendReward()
	{
		numberLot = getNumberLot();
		
		rewardsLot[numberLot].GetComponent<InfoLot>().SendInfoProguctOnLot(true);
	}

	void SetCheangeSpriteLot()
	{
		// Null slots in rewardsLot are skipped.
		foreach(var tempLot in rewardsLot)
		{
			if(tempLot != null)
				tempLot.GetComponent<InfoLot>().CheangSpriteReward();
		}
	}
}
