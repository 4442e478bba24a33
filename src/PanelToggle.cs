/*
 * Turns swipes that start on this object's collider into side-panel messages: a left swipe
 * broadcasts ShowSidepanel and a right swipe broadcasts HideSidepanel. Awake finds the camera
 * tagged NGUICamera. That camera projects the collider's world bounds to a screen rectangle for
 * the hit test.
 */
using UnityEngine;

public class PanelToggle : MonoBehaviour {
	public Camera NGUICamera;
	public TabButtonsControl TabPanel;
	
	private void Awake(){
		NGUICamera = GameObject.FindWithTag("NGUICamera").GetComponent<Camera>();
	}
	
	private void OnEnable(){
		FingerGestures.OnSwipe += OnSwipe;
	}
	
	private void OnDisable(){
		FingerGestures.OnSwipe -= OnSwipe;
	}
	
	private void OnClick(){
	}
	
	private void OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity){
		// Swipes that start outside the collider's screen rectangle, or go up or down, are
		// ignored.
		if(BoundsToScreenRect(gameObject.collider.bounds).Contains(startPos)){
			if(direction == FingerGestures.SwipeDirection.Left){
					Messenger.Broadcast("ShowSidepanel");
					Debug.Log ("Show");
			}else if(direction == FingerGestures.SwipeDirection.Right){
					Messenger.Broadcast("HideSidepanel");
					Debug.Log ("Hide");
			}
		}
		
	}
	
	/// <summary>
	/// Projects the top-left and bottom-right corners of the bounds at z = 0. It then builds a Rect
	/// whose origin is the bottom edge, since screen y grows upward.
	/// </summary>
	public Rect BoundsToScreenRect(Bounds bounds){
		Vector3 topLeft = NGUICamera.WorldToScreenPoint(new Vector3(bounds.min.x, bounds.max.y, 0f));
		Vector3 bottomRight = NGUICamera.WorldToScreenPoint(new Vector3(bounds.max.x, bounds.min.y, 0f));
		return new Rect(topLeft.x, bottomRight.y, bottomRight.x - topLeft.x, topLeft.y - bottomRight.y);
	}
}
