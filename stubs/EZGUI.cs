// Stand-in for the EZGUI user-interface plug-in (buttons, labels, radio buttons, sliders, text fields,
// scroll lists, the UI manager): a small working replacement written from the game's callers. There is no
// touch screen here, so the host drives the controls through Tap, Slide and Commit; each answers null when
// the control took the input, else why it was refused.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }
	public INPUT_EVENT evt;
	public IUIObject targetObj;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate void EZValueChangedDelegate(IUIObject obj);
public delegate void EZKeyboardCommitDelegate(IKeyFocusable control);

public interface IUIObject
{
	GameObject gameObject { get; }
}

public interface IKeyFocusable
{
	string Content { get; }
}

public interface IUIListObject : IUIObject
{
	object Data { get; set; }
	int Index { get; set; }
}

// What labels and controls share: the colour iTween's ColorTo and FadeTo change.
public class UIColored : MonoBehaviour
{
	public Color color = Color.white;
}

public class SpriteText : UIColored
{
	public string Text { get; set; } = "";
}

public class UIControlBase : UIColored, IUIObject
{
	public bool controlIsEnabled = true;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	EZInputDelegate inputDelegate;

	public void SetInputDelegate(EZInputDelegate d)
	{
		inputDelegate = d;
	}

	// A finger pressed and lifted on the control: PRESS then TAP to the delegate, then the method a scene set.
	public virtual string Tap()
	{
		string refused = Refused();
		if (refused != null)
			return refused;
		Pressed(true);
		Send(POINTER_INFO.INPUT_EVENT.PRESS);
		Send(POINTER_INFO.INPUT_EVENT.TAP);
		Pressed(false);
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
		{
			for (Type t = scriptWithMethodToInvoke.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					m.Invoke(scriptWithMethodToInvoke, null);
					break;
				}
			}
		}
		return null;
	}

	protected virtual void Pressed(bool down)
	{
	}

	protected string Refused()
	{
		if (!controlIsEnabled)
			return "control disabled";
		if (UIManager.instance != null && UIManager.instance.blockInput)
			return "UI input locked";
		if (!gameObject.activeInHierarchy)
			return "object inactive";
		return null;
	}

	protected void Send(POINTER_INFO.INPUT_EVENT evt)
	{
		POINTER_INFO ptr = new POINTER_INFO { evt = evt, targetObj = this };
		if (inputDelegate != null)
			inputDelegate(ref ptr);
	}
}

public class UIButton : UIControlBase
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }
	public SpriteText spriteText;
	public CONTROL_STATE controlState;

	public string Text
	{
		get { return spriteText != null ? spriteText.Text : ""; }
		set { if (spriteText != null) spriteText.Text = value; }
	}

	protected override void Pressed(bool down)
	{
		controlState = down ? CONTROL_STATE.ACTIVE : CONTROL_STATE.NORMAL;
	}
}

public class UIRadioBtn : UIControlBase
{
	public bool Value;

	// The delegate sees the old value first, then the tapped button is on.
	public override string Tap()
	{
		string refused = base.Tap();
		if (refused == null)
			Value = true;
		return refused;
	}
}

public class RadioBtnGroup : MonoBehaviour
{
}

public class UISlider : UIControlBase
{
	public float Value;
	EZValueChangedDelegate valueChanged;

	public void SetValueChangedDelegate(EZValueChangedDelegate d)
	{
		valueChanged = d;
	}

	// The knob dragged to v (0..1) and let go.
	public string Slide(float v)
	{
		string refused = Refused();
		if (refused != null)
			return refused;
		Value = Mathf.Clamp01(v);
		if (valueChanged != null)
			valueChanged(this);
		Send(POINTER_INFO.INPUT_EVENT.MOVE_OFF);
		return null;
	}
}

public class UITextField : UIControlBase, IKeyFocusable
{
	public string Text { get; set; } = "";
	EZKeyboardCommitDelegate commitDelegate;

	public string Content
	{
		get { return Text; }
	}

	public void SetCommitDelegate(EZKeyboardCommitDelegate d)
	{
		commitDelegate = d;
	}

	// Text typed on the keyboard and committed.
	public string Commit(string text)
	{
		string refused = Refused();
		if (refused != null)
			return refused;
		Text = text;
		if (commitDelegate != null)
			commitDelegate(this);
		return null;
	}
}

public class UIListItem : UIButton, IUIListObject
{
	public object Data { get; set; }
	public int Index { get; set; }
}

public class UIScrollList : MonoBehaviour
{
	public float ScrollPosition;
	List<UIListItem> items = new List<UIListItem>();

	public int Count
	{
		get { return items.Count; }
	}

	public void ScrollListTo(float pos)
	{
		ScrollPosition = pos;
	}

	public IUIListObject CreateItem(GameObject prefab)
	{
		return CreateItem(prefab, null);
	}

	// A copy of the prefab becomes the list's last item.
	public IUIListObject CreateItem(GameObject prefab, string text)
	{
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.parent = transform;
		UIListItem item = go.GetComponent<UIListItem>();
		if (item == null)
			item = go.AddComponent<UIListItem>();
		if (text != null)
			item.Text = text;
		items.Add(item);
		return item;
	}

	public void ClearList(bool destroy)
	{
		if (destroy)
			foreach (UIListItem item in items)
				Destroy(item.gameObject);
		items.Clear();
	}
}

public class UIManager : MonoBehaviour
{
	public static UIManager instance;
	public bool blockInput;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(this);
			return;
		}
		instance = this;
	}

	public void LockInput()
	{
		blockInput = true;
	}

	public void UnlockInput()
	{
		blockInput = false;
	}
}
