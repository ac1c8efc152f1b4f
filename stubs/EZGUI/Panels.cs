// Stand-in for the EZ GUI library: panels and their transitions
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public partial class EZTransition
{
	public string name;
	public AnimParams[] animParams = new AnimParams[0];
}

// An element of a transition: a translation that ends with the panel at vec (its local position).
[Serializable]
public partial class AnimParams
{
	public Vector3 vec;
}

[Serializable]
public partial class EZTransitionList
{
	public EZTransition[] list = new EZTransition[0];

	public void CopyTo(EZTransitionList target)
	{
		target.list = (EZTransition[])list.Clone();
	}
}

public partial class UIPanelBase : MonoBehaviour
{
	public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);

	public EZTransitionList transitions = new EZTransitionList();
	public bool deactivateAllOnDismiss;
	TransitionCompleteDelegate tempTransitionDelegate;

	public EZTransitionList Transitions
	{
		get { return transitions; }
	}

	// The delegate runs once, when the next transition ends.
	public void AddTempTransitionDelegate(TransitionCompleteDelegate del)
	{
		tempTransitionDelegate += del;
	}

	// Any name starts a transition; it ends on the next frame, with the panel where its elements bring it.
	// "Bring In..." activates the panel; "Dismiss..." deactivates it only when the panel asks to be.
	public void StartTransition(string transName)
	{
		EZTransition trans = Array.Find(transitions.list, t => t.name == transName) ?? new EZTransition { name = transName };
		EZTransitionRunner.Run(EndTransition(trans));
	}

	IEnumerator EndTransition(EZTransition trans)
	{
		yield return null;
		if (this == null)
			yield break;
		if (trans.name.StartsWith("Bring In"))
			gameObject.SetActive(true);
		foreach (AnimParams element in trans.animParams)
			transform.localPosition = element.vec;
		if (trans.name.StartsWith("Dismiss") && deactivateAllOnDismiss)
			gameObject.SetActive(false);
		TransitionCompleteDelegate del = tempTransitionDelegate;
		tempTransitionDelegate = null;
		if (del != null)
			del(this, trans);
	}
}

public partial class UIPanel : UIPanelBase
{
}

// Transitions end on this object, which stays active while the panels come and go.
partial class EZTransitionRunner : MonoBehaviour
{
	static EZTransitionRunner runner;

	public static void Run(IEnumerator routine)
	{
		if (runner == null)
		{
			GameObject go = new GameObject("EZTransitionRunner");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<EZTransitionRunner>();
		}
		runner.StartCoroutine(routine);
	}
}
