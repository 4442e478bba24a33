/*
 * Polls the pointer on editor, web and desktop builds and tracks which collider is under it in the
 * shared OSelection.currentHighlight. It broadcasts HighlightChange with the new and the previous
 * object whenever that changes. The other Messenger handlers do nothing or only log the names of
 * group members.
 */
using UnityEngine;
using System.Collections.Generic;

public class OHover : MonoBehaviour 
{
	GameObject hovered;
	private bool allowChange = true;
	
	List<Transform> highlightedObjects = new List<Transform>();
	
	public static Color highlightColor = new Color(2f,1f,0.3f);

	private void OnEnable()
	{
		// TRIGGER
		Messenger<GameObject>.AddListener("HighlightObject",OnObjectHighlight);
		Messenger<GameObject>.AddListener("HighlightRemoveObject",OnObjectRemoveHighlight);
		Messenger<List<GameObject>>.AddListener("HighlightGroup",OnGroupHighlight);
		Messenger<GameObject,GameObject>.AddListener("HighlightChange",OnHighlightChange);
	}
	
	private void OnDisable()
	{
		// TRIGGER
		Messenger<GameObject>.RemoveListener("HighlightObject",OnObjectHighlight);
		Messenger<GameObject>.RemoveListener("HighlightRemoveObject",OnObjectRemoveHighlight);
		Messenger<List<GameObject>>.RemoveListener("HighlightGroup",OnGroupHighlight);
		Messenger<GameObject,GameObject>.RemoveListener("HighlightChange",OnHighlightChange);
	}
	

	private void Start()
	{
		// On other platforms CheckHover never runs, so hover highlighting is off.
		if (Application.isEditor || Application.isWebPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.NaCl )
		{
			// Polls every 0.1 s, starting after 2 s.
			InvokeRepeating("CheckHover", 2f, 0.1f);
		}
	}
	
	private void OnObjectHighlight(GameObject go)
	{
	}
	
	private void OnObjectRemoveHighlight(GameObject go)
	{


	}
	
	private void OnGroupHighlight(List<GameObject> go)
	{
		foreach(GameObject g in go)
		{
			Debug.Log("Highlight: "+g.name);
		}
	}
	
	
	private void CheckHover()
	{
		// While the pointer is over a UI element no raycast is done and the current highlight is
		// kept.
		if( UICamera.hoveredObject == null )
		{	
			Ray ray  = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray,out hit))
			{
				// Broadcasts only on a change, and updates currentHighlight after the broadcast,
				// so listeners still read the old value during the event.
				if( hit.collider.gameObject != OSelection.currentHighlight)
				{
					Messenger<GameObject,GameObject>.Broadcast("HighlightChange",hit.collider.gameObject,OSelection.currentHighlight);
					OSelection.currentHighlight = hit.collider.gameObject;
				}
			}
			else
			{
				// Moving off every collider sends null as the new object, once.
				if( OSelection.currentHighlight != null)
				{
					Messenger<GameObject,GameObject>.Broadcast("HighlightChange",null, OSelection.currentHighlight);
					OSelection.currentHighlight = null;
				}
			}
		}


	}
	
	
	// Highlight control
	private void OnHighlightChange(GameObject goToAddHighlight, GameObject goToRemoveHighlight)
	{


	}
}
