namespace Framework
{
	/// <summary>
	/// A pack of one stuff kind for sale: count items for price in silver or gold.
	/// </summary>
	public class StuffProduct
	{
		private string stuffId;
		private int count;
		private int price;
		private ProductMoneyType moneyType;

		public StuffProduct(string pStuffId, int pCount, int pPrice, ProductMoneyType pMoneyType)
		{
			stuffId = pStuffId;
			count = pCount;
			price = pPrice;
			moneyType = pMoneyType;
		}

		public string getStuffId()
		{
			return stuffId;
		}

		public int getCount()
		{
			return count;
		}

		public int getPrice()
		{
			return price;
		}

		public ProductMoneyType getMoneyType()
		{
			return moneyType;
		}

		public bool isGold()
		{
			return moneyType == ProductMoneyType.gold;
		}

		public bool isSilver()
		{
			return moneyType == ProductMoneyType.silver;
		}
	}
}
