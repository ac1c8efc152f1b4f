/// <summary>
/// Reads the B charger id and NeedChargersB.
/// </summary>
public class ChargersObjectB : ChargersObject
{
	protected override string GetCharger()
	{
		return chargerInfo.ChargersB;
	}

	protected override int GetNeed()
	{
		return chargerInfo.NeedChargersB;
	}
}
