/*
 * Sizes this NGUI panel's clip area to the screen height, capped at the UI root's maximum height,
 * at Start and again after each "ReAdjustClipping" message. After each resize the draggable panel
 * is reset to fit the new area.
 */
using UnityEngine;
using System.Collections;

public class AdjustClipping : MonoBehaviour {
    
    public int width_clip;
    public int height_clip_correction;
	// Use this for initialization
	void OnEnable () {
		Messenger.AddListener("ReAdjustClipping", OnClippingAdjust);
	}
	void OnDisable()
	{
		Messenger.RemoveListener("ReAdjustClipping", OnClippingAdjust);
	}
	void Start () {
		SetClipping();
	}	

	void OnClippingAdjust()
	{
		StartCoroutine(ResetClipping());
	}
	private void SetClipping()
	{
		int maxHeight = GameObject.Find("UI Root (2D)").GetComponent<UIRoot>().maximumHeight;
		Vector4 clipping = GetComponent<UIPanel>().clipRange;
		if (Screen.height > maxHeight)
        {
			// Example: with maximumHeight 768 on a 1080-pixel screen the clip height is 768 minus
			// height_clip_correction; on a 600-pixel screen it is 600 minus the correction.
			clipping = new Vector4(0, 0, width_clip, maxHeight-height_clip_correction);
		}
		else
		{
			clipping = new Vector4(0, 0, width_clip,Screen.height-height_clip_correction);
		}
		GetComponent<UIPanel>().clipRange = clipping;
		GetComponent<UIDraggablePanel>().ResetPosition();
	}
	IEnumerator ResetClipping()
	{
		Debug.Log("Object: "+gameObject.name+" "+GetComponent<UIPanel>().clipRange.ToString());
		// The half-second delay lets a resolution change requested just before the message apply
		// before Screen.height is read again.
		yield return new WaitForSeconds(0.5f);
		SetClipping();
		Debug.Log("Object: "+gameObject.name+" "+GetComponent<UIPanel>().clipRange.ToString());
	}
}
