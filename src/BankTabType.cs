
/// <summary>
/// Tabs of the bank window: gold and silver.
/// </summary>
public enum BankTabType
{
	GoldTab,
	SilverTab
}
