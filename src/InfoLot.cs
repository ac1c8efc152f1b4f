using UnityEngine;

/// <summary>
/// One segment of the silver wheel. For each bet (small, middle, big) it holds a reward code (as RouletteButton.Addreward
/// reads them, e.g. "Silver7000", "Gold10", "T000103") and the view showing it.
/// </summary>
public class InfoLot : MonoBehaviour
{
	public string[] rewards = new string[3];
	public GameObject[] rewardViews = new GameObject[3];

	private int Bet()
	{
		string bet = GS.FindObj<RouletteController>().GetBaseBetType;
		return bet == "big" ? 2 : bet == "midle" ? 1 : 0;
	}

	/// <summary>
	/// Shows the view of the reward for the bet chosen now.
	/// </summary>
	public void CheangSpriteReward()
	{
		int bet = Bet();
		for (int i = 0; i < rewardViews.Length; i++)
		{
			if (rewardViews[i])
				rewardViews[i].SetActive(i == bet);
		}
	}

	/// <summary>
	/// Tells the wheel's text what this segment gives (won: true when the wheel stopped on it).
	/// </summary>
	public void SendInfoProguctOnLot(bool won)
	{
		RouletteController wheel = GS.FindObj<RouletteController>();
		wheel.lotWinText.Text = (won ? Localizator.getText("won_lot") + ": " : string.Empty) + RewardText(rewards[Bet()]);
	}

	private static string RewardText(string code)
	{
		if (code.StartsWith("Gold"))
			return code.Substring(4) + " " + Localizator.getText("Golds");
		if (code.StartsWith("Silver"))
			return code.Substring(6) + " " + Localizator.getText("Silvers");
		return code.Substring(code.Length - 2) + " " + Localizator.getText(code.Substring(0, code.Length - 2) + "_name");
	}

	public void AddCurentreward()
	{
		Singleton<RouletteButton>.GetSingleton().Addreward(new string[] { rewards[Bet()] });
	}
}
