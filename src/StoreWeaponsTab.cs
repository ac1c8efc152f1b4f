/*
 * Shows weapons in the store three to a page: the top row of views offers packs of 10 and the
 * bottom row packs of 100 of the same weapons. Next and previous buttons move through the pages
 * and wrap around at both ends. Each page load first clears all six views.
 */
using UnityEngine;
using System;

public class StoreWeaponsTab : MonoBehaviour
{
	public StoreWeaponsView v00;
	public StoreWeaponsView v01;
	public StoreWeaponsView v02;
	public StoreWeaponsView v10;
	public StoreWeaponsView v11;
	public StoreWeaponsView v12;

	public UIButton nextButton;
	public UIButton prevButton;

	int currentPage = 0;

	/// <summary>
	/// Index 0–2 is the top row and 3–5 the bottom row; LoadPage relies on this order.
	/// </summary>
	public StoreWeaponsView[] ViewArray {
		get {
			return new StoreWeaponsView[] {v00,v01,v02,v10,v11,v12};
		}
	}

	public void ResetAll ()
	{
		StoreWeaponsView[] arr = ViewArray;
		for (int i = 0; i < arr.Length; ++i)
			arr [i].ResetWeapon ();
	}

	public int GetWeaponsCount ()
	{
		if (GS.resourceParser == null || GS.resourceParser.Weapons == null)
			return 0;
		
		return GS.resourceParser.Weapons.Count;
	}

	/// <summary>
	/// Rounds up: 7 weapons give 7 / 3 + 1 = 3 pages.
	/// </summary>
	private int NumberPages {
		get {
			if(GS.resourceParser == null)
				return 0;

			if(GS.resourceParser.Weapons == null)
				return 0;

			if (GS.resourceParser.Weapons.Count % 3 == 0)
				return GS.resourceParser.Weapons.Count / 3;
			
			return GS.resourceParser.Weapons.Count / 3 + 1;
		}
	}

	/// <summary>
	/// With zero pages the first test gives -1, which the second raises to 0.
	/// </summary>
	private int ClampIndex(int page) {
		if (page >= NumberPages)
			page = NumberPages - 1;
		
		if (page < 0)
			page = 0;

		return page;
	}

	private void LoadPage(int page) {
		ResetAll ();
		
		if (GS.resourceParser != null && GS.resourceParser.Weapons != null)
		{
			StoreWeaponsView[] arr = ViewArray;
			page = ClampIndex(page);
			// The last page may be partial: page 2 of 7 weapons runs i from 6 to min(9, 7),
			// filling views 0 and 3 only.
			for (int i = 3 * page; i < Math.Min(3 * (page + 1), GetWeaponsCount ()); ++i) {
				arr [i - (3 * page)].Setup (GS.resourceParser.Weapons [i], 10);
				arr [i + 3 - (3 * page)].Setup (GS.resourceParser.Weapons [i], 100);
			}
		}

	}

	public void LoadNext() {
		if(GS.resourceParser == null)
			return;
		currentPage++;

		if (currentPage >= NumberPages)
			currentPage = 0;

		LoadPage(currentPage);
	}

	public void LoadPrev() {
		if(GS.resourceParser == null)
			return;

		currentPage--;
		
		if (currentPage < 0)
			currentPage = NumberPages - 1;
		
		LoadPage(currentPage);
	}

	public void LoadCurrent() {
		LoadPage(currentPage);
	}

	/// <summary>
	/// Rebuilds the current page each time the tab is enabled.
	/// </summary>
	void OnEnable(){
		LoadCurrent ();

		nextButton.SetValueChangedDelegate((IUIObject nb) => {
			LoadNext();
		});
		prevButton.SetValueChangedDelegate((IUIObject pb) => {
			LoadPrev();
		});
	}
}
