using System.Collections.Generic;
using UnityEngine;
using Brimeno.Store;

namespace Brimeno
{
	/// <summary>
	/// Persistent in-app store host. It adds the billing managers for the store and platform, which fill one
	/// catalogue, routes each purchase to the manager of its item and hands a paid purchase to the game's bank.
	/// </summary>
	public class StoreController : MonoBehaviour
	{
		static StoreController instance = null;

		public static StoreController getInstance()
		{
			return instance;
		}

		public bool isInit;

		private StoreData data = new StoreData();
		private Dictionary<string, StoreManager> managers = new Dictionary<string, StoreManager>();
		private IGameBankManager gameBank;

		void Start()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			Init();
		}

		private void Init()
		{
			string xml = StoreUtility.getStoreXML();
			if (DeviceManager.getCurrentPlatform() == "WIN8")
				addManager<WindowsStoreManager>("windows", xml);
			else if (DeviceManager.getCurrentStore() == "NOOK")
				addManager<FortumoManager>("fortumo", xml);
			else
				addManager<OpenIABManager>("openIAB", xml);
			if (DeviceManager.getCurrentPlatform() == "WP8")
				addManager<FortumoSMSManager>("fortumoSMS", xml);
			isInit = true;
		}

		private void addManager<T>(string managerID, string xml) where T : StoreManager
		{
			StoreManager manager = gameObject.AddComponent<T>();
			managers[managerID] = manager;
			manager.Init(data, managerID, xml);
		}

		public void setGameBank(IGameBankManager bank)
		{
			gameBank = bank;
		}

		public StoreItem getProductInfo(string name)
		{
			return data.getProduct(name);
		}

		public void buyProduct(StoreItem item)
		{
			StoreManager manager;
			if (item != null && managers.TryGetValue(item.getManagerID(), out manager))
				manager.buyProduct(item);
		}

		public void purchaseSucceeded(StoreItem item, int count)
		{
			if (gameBank != null && item != null)
				gameBank.SucceededPurchase(item, count);
		}
	}
}
