/*
 * Wraps a roulette product name, exposed as ProductId; the constructor stores only the name.
 */
using UnityEngine;

public class RouletteProduct
{
	private string Name;
	private string reward;
	private int count;
	
	public RouletteProduct(string xName, string xReward, int Count)
	{
		Name = xName;	
	}
	
	public string ProductId
	{
		get{return Name;}
	}
}
