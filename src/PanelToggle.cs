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
	
	public Rect BoundsToScreenRect(Bounds bounds){
		Vector3 cen = NGUICamera.WorldToScreenPoint(new Vector3(bounds.min.x, bounds.max.y, 0f));
		Vector3 extents = NGUICamera.WorldToScreenPoint(new Vector3(bounds.max.x, bounds.min.y, 0f));
		return new Rect(cen.x, extents.y, extents.x - cen.x, cen.y - extents.y);
	}
}
