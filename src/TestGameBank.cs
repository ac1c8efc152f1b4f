using UnityEngine;
using Brimeno;

/// <summary>
/// Test Game bank. TestGameBank class.
/// </summary>
public class TestGameBank : MonoBehaviour, IGameBankManager
{

	/// <summary>
	/// test game bank
	/// </summary>
	public TestGameBank ()
	{	
	}
	
	/// <summary>
	/// Запуск игрового банка
	/// </summary>
	void Start ()
	{
		// Keeps this object alive across scene loads, since the store controller holds a reference
		// to it.
		DontDestroyOnLoad (gameObject);
		Init ();
	}

	/// <summary>
	/// Инициализация магазина
	/// </summary>
	public void Init ()
	{
		StoreController.getInstance ().setGameBank (this);
	}

	/// <summary>
	/// пишем в лог об успешной покупке товара
	/// </summary>
	public void SucceededPurchase (StoreItem item, int count)
	{
		// A count of -1 means "use the item's own count" instead of an explicit amount.
		if (count == -1) {
			count = item.getCount ();
		}
		Debug.Log ("SucceededPurchase " + item.getProductName () + "Count = " + count);
	}

}
