/*
 * Fades every child UIWidget from transparent to opaque over duration seconds of scaled time, then
 * removes this component.
 */
using UnityEngine;

public class UnfadeWidget : MonoBehaviour {
	public float duration = 0.5f;
	private float mStart = 0f;
	
	private UIWidget[] mWidgets;
	
	private void Start(){
		mWidgets = GetComponentsInChildren<UIWidget> ();
		foreach (UIWidget widget in mWidgets){
			Color mColor = widget.color;
            mColor.a = 0f;
			widget.color = mColor;
		}
	}
	
	private void Update(){
		// mStart is progress from 0 to 1. With duration 0.5 it gains 2 per second, so it reaches 1
		// after about 0.5 s. Lerp clamps, so val lands on exactly 1 and the equality check fires.
		mStart += Time.deltaTime * ( 1f / duration);
		float val = Mathf.Lerp(0f, 1f, mStart);


		foreach(UIWidget widget in mWidgets){
			Color mColor = widget.color;
			mColor.a= val;
			widget.color = mColor;
		}
		if(val == 1f) Destroy (this);
	}
}
