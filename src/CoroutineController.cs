/*
 * Each show method starts Later, which waits the delay and then opens the dialog at the given
 * position. Both congratulation dialogs go through ShowCongratulation.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Opens dialogs after a delay, for windows that close themselves meanwhile.
/// </summary>
public class CoroutineController : Singleton<CoroutineController>
{
	public void showMsgBox(Vector3 position, string text, Action okAction, float delay)
	{
		StartCoroutine(Later(delay, () => Utility.ShowMsgBox(text, okAction, position)));
	}

	public void showOpenCriptCongrDialog(Vector3 position, float delay)
	{
		StartCoroutine(Later(delay, () => ShowCongratulation(PrefabsHolder.getOpenCriptCongratulationsPrefab(), position)));
	}

	public void showOpenPortalCongrDialog(Vector3 position, float delay)
	{
		StartCoroutine(Later(delay, () => ShowCongratulation(PrefabsHolder.getOpenPortalCongratulationsPrefab(), position)));
	}

	void ShowCongratulation(GameObject prefab, Vector3 position)
	{
		GameObject dialog = Instantiate(prefab, position, Quaternion.identity) as GameObject;
		// Both congratulation prefabs are expected to carry an OpenPortalCongratulationsDialog
		// component.
		dialog.GetComponent<OpenPortalCongratulationsDialog>().show();
	}

	IEnumerator Later(float delay, Action action)
	{
		// WaitForSeconds counts scaled game time, so a timeScale of 0 holds the dialog back.
		yield return new WaitForSeconds(delay);
		action();
	}
}
