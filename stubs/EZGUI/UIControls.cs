// Stand-in for EZ GUI's controls (UIButton, UIListButton, UIStateToggleBtn, UIRadioBtn, UITextField, UIProgressBar, UISlider): each holds its state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }
	public AudioSource soundOnClick;
	public CONTROL_STATE controlState { get; private set; }

	public override bool controlIsEnabled
	{
		get => m_controlIsEnabled;
		set { m_controlIsEnabled = value; SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED); }
	}

	// As in EZ GUI, the state is the look of the button; only controlIsEnabled refuses taps.
	public void SetControlState(CONTROL_STATE s) { controlState = s; }
}

public interface IUIListObject : IUIObject
{
	int Index { get; set; }
}

public class UIListButton : UIButton, IUIListObject
{
	public int Index { get; set; }
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
	// State names as set in the Inspector; a name set by code that is not listed is added.
	public List<string> states = new List<string>();
	public AudioSource soundToPlay;
	int cur;

	public int StateNum => cur;
	public string StateName => cur < states.Count ? states[cur] : null;

	public void SetToggleState(int s) { if (s >= 0) cur = s; }

	public void SetToggleState(string stateName)
	{
		if (!states.Contains(stateName)) states.Add(stateName);
		cur = states.IndexOf(stateName);
	}

	public void ToggleState() { if (states.Count > 0) cur = (cur + 1) % states.Count; }

	protected override bool OnTap() { ToggleState(); return true; }
}

public class UIRadioBtn : AutoSpriteControlBase
{
	static readonly List<UIRadioBtn> grouped = new List<UIRadioBtn>();
	public int radioGroup;
	public bool useParentForGrouping = true;
	bool state, byId;

	public bool Value
	{
		get => state;
		set
		{
			bool prev = state;
			state = value;
			if (value) PopOthers();
			if (prev != state) changeDelegate?.Invoke(this);
		}
	}

	// A group set by id spans parents; otherwise the group is the radios of the same parent and radioGroup.
	public void SetGroup(int groupID)
	{
		radioGroup = groupID;
		byId = true;
		grouped.RemoveAll(b => !b);
		if (!grouped.Contains(this)) grouped.Add(this);
		if (state) PopOthers();
	}

	void PopOthers()
	{
		var group = new List<UIRadioBtn>();
		if (byId) group.AddRange(grouped.FindAll(b => b && b.radioGroup == radioGroup));
		else if (transform.parent != null)
			foreach (Transform t in transform.parent)
			{
				var b = t.GetComponent<UIRadioBtn>();
				if (b && !b.byId && b.radioGroup == radioGroup) group.Add(b);
			}
		foreach (var b in group)
			if (b != this && b.state) b.Value = false;
	}

	protected override bool OnTap() { Value = true; return false; }
}

public class UITextField : AutoSpriteControlBase
{
	public delegate void FocusDelegate(UITextField field);
	FocusDelegate focusDelegate;

	public void SetFocusDelegate(FocusDelegate del) { focusDelegate = del; }

	protected override bool OnTap() { focusDelegate?.Invoke(this); return false; }

	// Host/test input: focus the field, type the text, then the value-changed delegates run.
	public void TypeText(string s)
	{
		if (!Usable) return;
		focusDelegate?.Invoke(this);
		Text = s;
		changeDelegate?.Invoke(this);
	}
}

public class UIProgressBar : AutoSpriteControlBase
{
	public float Value { get; set; }
}

public class UISlider : AutoSpriteControlBase { }
