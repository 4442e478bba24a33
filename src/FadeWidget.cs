/*
 * Fades every child UIWidget from opaque to transparent over duration seconds, then removes this
 * component.
 */
using UnityEngine;

public class FadeWidget : MonoBehaviour {
	public float duration = 0.5f;
	private float mStart = 0f;
	private UIWidget[] mWidgets;
	
	private void Start(){
		mStart = Time.realtimeSinceStartup;
		mWidgets = GetComponentsInChildren<UIWidget>();
	}
	
	private void Update(){
		// Uses real time, so the fade runs even when the game is paused. With duration 0.5 the
		// alpha is 0.5 after 0.25 s. A duration of 0 or less goes straight to transparent.
		float val = duration > 0f ? 1f -  Mathf.Clamp01((Time.realtimeSinceStartup - mStart) / duration) : 0f;
		
		foreach(UIWidget widget in mWidgets){
			Color mColor = widget.color;
			mColor.a= val;
			widget.color = mColor;
		}
		if(val == 0f) Destroy (this);
	}
}
