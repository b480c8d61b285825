// Stand-in for EZ GUI's control base (SpriteRoot, AutoSpriteControlBase, IUIObject, POINTER_INFO, delegates): controls keep their state; Tap() does what a finger tap does.
using System.Reflection;
using UnityEngine;

public delegate void EZValueChangedDelegate(IUIObject obj);
public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public interface IUIObject
{
	GameObject gameObject { get; }
}

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }
	public INPUT_EVENT evt;
	public IUIObject targetObj;
}

public abstract class SpriteRoot : MonoBehaviour
{
	public float width, height;
	bool hidden;

	public Vector2 PixelSize => new Vector2(width, height);
	public void SetSize(float w, float h) { width = w; height = h; }
	public virtual void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() => hidden;
}

public abstract class AutoSpriteControlBase : SpriteRoot, IUIObject
{
	public string text = "";
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	protected bool m_controlIsEnabled = true;
	protected EZValueChangedDelegate changeDelegate;
	EZInputDelegate inputDelegate;

	public object Data { get; set; }
	public virtual string Text { get => text; set => text = value; }
	public virtual bool controlIsEnabled { get => m_controlIsEnabled; set => m_controlIsEnabled = value; }

	public void SetValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate = del; }
	public void AddValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate += del; }
	public void RemoveValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate -= del; }
	public void SetInputDelegate(EZInputDelegate del) { inputDelegate = del; }
	public void AddInputDelegate(EZInputDelegate del) { inputDelegate += del; }

	protected bool Usable => this && gameObject.activeInHierarchy && !IsHidden() && m_controlIsEnabled;

	// What a tap changes on this kind of control; true when the value-changed delegates should then be called.
	protected virtual bool OnTap() => true;

	public bool Tap()
	{
		if (!Usable) return false;
		SendInput(POINTER_INFO.INPUT_EVENT.PRESS);
		bool changed = OnTap();
		SendInput(POINTER_INFO.INPUT_EVENT.TAP);
		if (changed) changeDelegate?.Invoke(this);
		if (scriptWithMethodToInvoke && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.GetType().GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null)?.Invoke(scriptWithMethodToInvoke, null);
		return true;
	}

	void SendInput(POINTER_INFO.INPUT_EVENT evt)
	{
		if (inputDelegate == null) return;
		POINTER_INFO ptr = new POINTER_INFO { evt = evt, targetObj = this };
		inputDelegate(ref ptr);
	}
}
