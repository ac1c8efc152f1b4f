// Stand-in for the EZ GUI library: the controls (button, state toggle, radio, panel tab, progress bar, text field, list item)
// and the UI manager that hands taps to them
using System;
using System.Reflection;
using UnityEngine;

public partial class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
	public string text = "";
	public SpriteText spriteText;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public bool controlIsEnabled = true;
	EZValueChangedDelegate changeDelegate;
	object data;

	public object Data
	{
		get { return data; }
		set { data = value; }
	}

	public string Text
	{
		get { return spriteText != null ? spriteText.Text : text; }
		set
		{
			text = value;
			if (spriteText != null)
				spriteText.Text = value;
		}
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate = del;
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate += del;
	}

	// Does what a tap on the control does.
	public void Press()
	{
		if (!controlIsEnabled)
			return;
		if (PressState())
			ValueChanged();
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			InvokeByName(scriptWithMethodToInvoke, methodToInvoke);
	}

	// Changes what a tap changes; false when that change has already called the delegate.
	protected virtual bool PressState()
	{
		return true;
	}

	protected void ValueChanged()
	{
		if (changeDelegate != null)
			changeDelegate(this);
	}

	static void InvokeByName(MonoBehaviour script, string method)
	{
		for (Type t = script.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(script, null);
				return;
			}
		}
	}
}

public partial class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE
	{
		NORMAL,
		DISABLED
	}


	public void SetControlState(CONTROL_STATE s)
	{
		controlIsEnabled = s != CONTROL_STATE.DISABLED;
	}
}

// A tap moves to the next state, after the last back to the first.
public partial class UIStateToggleBtn : AutoSpriteControlBase
{
	public string[] stateNames = { "Released", "Pressed" };
	int curState;

	public string StateName
	{
		get { return stateNames[curState]; }
	}

	public void SetToggleState(string stateName)
	{
		int s = Array.IndexOf(stateNames, stateName);
		if (s >= 0)
			curState = s;
	}

	protected override bool PressState()
	{
		curState = (curState + 1) % stateNames.Length;
		return true;
	}
}

// The radio buttons under one parent are a group: setting one true sets the others false first.
// Each button whose value changes calls its delegate.
public partial class UIRadioBtn : AutoSpriteControlBase
{
	bool btnValue;

	public bool Value
	{
		get { return btnValue; }
		set
		{
			if (value && transform.parent != null)
			{
				Transform group = transform.parent;
				for (int i = 0; i < group.childCount; i++)
				{
					UIRadioBtn other = group.GetChild(i).GetComponent<UIRadioBtn>();
					if (other != null && other != this)
						other.Value = false;
				}
			}
			if (btnValue == value)
				return;
			btnValue = value;
			OnValueSet();
			ValueChanged();
		}
	}

	protected virtual void OnValueSet()
	{
	}

	protected override bool PressState()
	{
		Value = true;
		return false;
	}
}

// The selected tab brings in its panel; a tab that loses the selection dismisses it.
public partial class UIPanelTab : UIRadioBtn
{
	public UIPanelBase panel;

	protected override void OnValueSet()
	{
		if (panel != null)
			panel.StartTransition(Value ? "Bring In Forward" : "Dismiss Forward");
	}
}

public partial class UIProgressBar : AutoSpriteControlBase
{
	public float Value;
}

public partial class UITextField : AutoSpriteControlBase
{
}

public partial class UIListItem : UIButton, IUIListObject
{
	int index;

	public int Index
	{
		get { return index; }
		set { index = value; }
	}
}

// A tap that ends on a control's collider (a ray from the main camera) presses that control.
public partial class UIManager : MonoBehaviour
{
	void Update()
	{
		RaycastHit hit;
		if (Input.GetMouseButtonUp(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
		{
			AutoSpriteControlBase control = hit.collider.GetComponent<AutoSpriteControlBase>();
			if (control != null)
				control.Press();
		}
	}
}
