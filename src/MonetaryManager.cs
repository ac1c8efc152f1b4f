/// <summary>
/// The player's gold and silver, kept apart as real (bought) and false (given) money as PlayerData has them.
/// Every change reaches the PlayerGoldChangedHandler / PlayerSilverChangedHandler components.
/// </summary>
public class MonetaryManager
{
	PlayerState state;

	public MonetaryManager(PlayerState state)
	{
		this.state = state;
	}

	public int TotalGold
	{
		get { return state.realGold + state.falseGold; }
	}

	public int TotalSilver
	{
		get { return state.realSilver + state.falseSilver; }
	}

	public void AddGold(int gold)
	{
		AddGold(gold, false);
	}

	public void AddGold(int gold, bool real)
	{
		int old = TotalGold;
		if (real)
			state.realGold += gold;
		else
			state.falseGold += gold;
		GoldChanged(old, gold);
	}

	public void AddSilver(int silver)
	{
		AddSilver(silver, false, false);
	}

	/// <summary>
	/// The last flag is passed by the callers but they show no meaning for it.
	/// </summary>
	public void AddSilver(int silver, bool real, bool flag)
	{
		int old = TotalSilver;
		if (real)
			state.realSilver += silver;
		else
			state.falseSilver += silver;
		SilverChanged(old, silver);
	}

	/// <summary>
	/// Takes false gold first, then real gold. Returns how much came from each: { real, false }.
	/// </summary>
	public int[] RemoveGold(int gold)
	{
		int old = TotalGold;
		int[] taken = Take(ref state.realGold, ref state.falseGold, gold);
		GoldChanged(old, -gold);
		return taken;
	}

	/// <summary>
	/// Takes false silver first, then real silver. Returns how much came from each: { real, false }.
	/// </summary>
	public int[] RemoveSilver(int silver)
	{
		int old = TotalSilver;
		int[] taken = Take(ref state.realSilver, ref state.falseSilver, silver);
		SilverChanged(old, -silver);
		return taken;
	}

	public void setFalseSilver(int silver, bool flag)
	{
		int old = TotalSilver;
		state.falseSilver = silver;
		SilverChanged(old, TotalSilver - old);
	}

	static int[] Take(ref int real, ref int given, int amount)
	{
		int fromFalse = System.Math.Min(amount, given);
		given -= fromFalse;
		real -= amount - fromFalse;
		return new int[] { amount - fromFalse, fromFalse };
	}

	void GoldChanged(int old, int added)
	{
		foreach (PlayerGoldChangedHandler handler in GS.FindObjs<PlayerGoldChangedHandler>())
			handler.OnPlayerGoldChanged(old, TotalGold, added);
	}

	void SilverChanged(int old, int added)
	{
		foreach (PlayerSilverChangedHandler handler in GS.FindObjs<PlayerSilverChangedHandler>())
			handler.OnPlayerSilverChanged(old, TotalSilver, added);
	}
}
