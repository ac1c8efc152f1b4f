using UnityEngine;

namespace Brimeno
{
	/// <summary>
	/// A billing back end: fills the catalogue and buys its products.
	/// </summary>
	public abstract class StoreManager : MonoBehaviour
	{
		public abstract void Init(StoreData data, string managerID, string xmlProducts);
		public abstract void buyProduct(StoreItem item);
	}
}
