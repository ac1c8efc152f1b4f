using UnityEngine; 

namespace Brimeno
{
	/// <summary>
	/// вспомогательные функции  и классы для работы с магазином
	/// </summary>
	public static class StoreUtility
	{
		
		/// <summary>
		/// Загружает xml магазина из ресурсов
		/// </summary>
		public static string getStoreXML ()
		{
			string filestr = "Cross/Store/xml/store_";
			filestr += "gp";
			// Loads "Cross/Store/xml/store_gp" from a Resources folder; if no such text asset
			// exists, the cast yields null and reading text throws.
			TextAsset asset = (TextAsset)Resources.Load (filestr);
			return asset.text;
			
		}
	
		/// <summary>
		/// The type of the consumable money.
		/// </summary>
		public enum ConsumableMoneyType
		{
			SILVER_MONEY,
			GOLD_MONEY,
			NONE
		}

		/// <summary>
		/// Тип покупаемого товара
		/// </summary>
		public enum TYPE_PURCHARE
		{
			/// <summary>
			/// The consumeble.Потребляемый
			/// </summary>
			CONSUMEBLE,
			/// <summary>
			/// The inconsumeble. Не потребляемый
			/// </summary>
			INCONSUMEBLE
		}

	}

}
