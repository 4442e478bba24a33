// Stand-in for the NGUI plug-in's event side (UICamera, UIEventListener, UICheckbox, UISlider,
// UIPopupList, UIInput, NGUITools): the host's clicks, presses, hovers and typing enter through
// UICamera and reach the widgets as NGUI's messages.
using UnityEngine;

/// <summary>Where the host's input on widgets enters: messages go to the widget's object.</summary>
public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
	public static RaycastHit lastHit;
	public static GameObject selectedObject;

	/// <summary>A press of the mouse on the 3D view hits no widget.</summary>
	void Update()
	{
		if (Input.GetMouseButtonDown(0)) lastHit = new RaycastHit();
	}

	public static void Press(GameObject go, bool pressed)
	{
		if (pressed) lastHit = HitOn(go);
		go.SendMessage("OnPress", pressed);
	}

	public static void Select(GameObject go)
	{
		if (selectedObject == go) return;
		if (selectedObject != null) selectedObject.SendMessage("OnSelect", false);
		selectedObject = go;
		if (go != null) go.SendMessage("OnSelect", true);
	}

	/// <summary>OnPress(true), OnSelect(true), OnPress(false), OnClick, as NGUI sends them.</summary>
	public static void Click(GameObject go)
	{
		Press(go, true);
		Select(go);
		Press(go, false);
		go.SendMessage("OnClick");
	}

	public static void Hover(GameObject go)
	{
		if (hoveredObject == go) return;
		if (hoveredObject != null)
		{
			hoveredObject.SendMessage("OnHover", false);
			hoveredObject.SendMessage("OnTooltip", false);
		}
		hoveredObject = go;
		if (go != null)
		{
			go.SendMessage("OnHover", true);
			go.SendMessage("OnTooltip", true);
		}
	}

	/// <summary>Typed characters reach the selected input; '\n' is Enter.</summary>
	public static void Type(string characters)
	{
		var input = selectedObject == null ? null : selectedObject.GetComponent<UIInput>();
		if (input == null) return;
		foreach (char c in characters)
		{
			if (c == '\n') input.Submit();
			else input.Append(c);
		}
	}

	/// <summary>The widget's collider as the camera that draws it sees it.</summary>
	static RaycastHit HitOn(GameObject go)
	{
		RaycastHit hit;
		var cam = FindCamera(go);
		var c = go.collider;
		if (cam == null || c == null) return new RaycastHit();
		Physics.Raycast(cam.ScreenPointToRay(cam.WorldToScreenPoint(c.bounds.center)), out hit);
		return hit;
	}

	/// <summary>The camera that draws the object: the nearest one above it.</summary>
	public static Camera FindCamera(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			Camera cam = t.GetComponentInChildren<Camera>();
			if (cam != null) return cam;
		}
		return null;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public VoidDelegate onSubmit;
	public BoolDelegate onPress;
	public BoolDelegate onSelect;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>A click toggles it; each change sends OnActivate with the new state. Until isChecked
/// is set it reads startsChecked, which is applied at its first frame.</summary>
public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	[SerializeField] bool mChecked;
	bool mSet;

	public bool isChecked
	{
		get { return mSet ? mChecked : startsChecked; }
		set
		{
			mSet = true;
			if (mChecked == value) return;
			mChecked = value;
			SendMessage("OnActivate", value);
		}
	}

	void Update()
	{
		if (!mSet) isChecked = startsChecked;
	}

	void OnClick() { isChecked = !isChecked; }
}

/// <summary>Its value is 0 to 1; each change sends OnSliderChange.</summary>
public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			SendMessage("OnSliderChange", v);
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	[SerializeField] string mSelection = "";

	public string selection { get { return mSelection; } set { mSelection = value; } }
}

/// <summary>A text field: typing sends OnInputChanged, Enter sends OnSubmit with the text.</summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			label.text = mText;
		}
	}

	public bool selected
	{
		get { return UICamera.selectedObject == gameObject; }
		set
		{
			if (value) UICamera.Select(gameObject);
			else if (selected) UICamera.Select(null);
		}
	}

	internal void Append(char c)
	{
		text = mText + c;
		SendMessage("OnInputChanged");
	}

	internal void Submit() { SendMessage("OnSubmit", mText); }
}

public static class NGUITools
{
	/// <summary>An instance of the prefab under the parent, at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.name = prefab.name;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	/// <summary>True activates the object and everything below it; null does nothing.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) foreach (Transform child in go.GetComponentsInChildren<Transform>(true)) child.gameObject.SetActive(true);
		else go.SetActive(false);
	}
}
