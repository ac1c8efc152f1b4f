/// <summary>
/// What a stock controller knows of its current sale.
/// </summary>
public class StockInfoBase
{
}
