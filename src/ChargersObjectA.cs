/// <summary>
/// Reads the A charger id and NeedChargersA.
/// </summary>
public class ChargersObjectA : ChargersObject
{
	protected override string GetCharger()
	{
		return chargerInfo.ChargersA;
	}

	protected override int GetNeed()
	{
		return chargerInfo.NeedChargersA;
	}
}
