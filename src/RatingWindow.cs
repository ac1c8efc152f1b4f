/*
 * Shows a rating prompt from a prefab cached in a static field. CreateWindow loads the prefab
 * once, instantiates it at z -120, wires the buttons through Setup and plays the bring-in
 * transition. Both buttons play the dismiss transition and destroy the window from its callback;
 * the OK button also opens a fixed web address first.
 */
using System;
using UnityEngine;

public class RatingWindow : MonoBehaviour
{
	public UIButton okButton;

	public UIButton cancelButton;

	private static GameObject ratingWindowPrefab;

	public RatingWindow()
	{
	}

	public void Setup()
	{
		// Each button is wired only if it is assigned.
		if (this.okButton)
		{
			this.okButton.SetValueChangedDelegate((IUIObject ob) => {
				base.GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
					Application.OpenURL("http://itunes.apple.com/us/app/forgotten-castle/id458335519?mt=8#");
					UnityEngine.Object.Destroy(base.gameObject);
				});
				base.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
			});
		}
		if (this.cancelButton)
		{
			this.cancelButton.SetValueChangedDelegate((IUIObject cb) => {
				base.GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => UnityEngine.Object.Destroy(base.gameObject));
				base.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
			});
		}
	}

	public static void CreateWindow()
	{
		// Loaded on first use only; later windows reuse the cached prefab.
		if (!RatingWindow.ratingWindowPrefab)
		{
			RatingWindow.ratingWindowPrefab = Resources.Load("RatingWindow", typeof(GameObject)) as GameObject;
		}
		GameObject window = UnityEngine.Object.Instantiate(RatingWindow.ratingWindowPrefab, new Vector3(0f, 0f, -120f), Quaternion.identity) as GameObject;
		// If no window is created, no setup or transition runs.
		if (window)
		{
			window.GetComponent<RatingWindow>().Setup();
			window.GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}
	}
}
