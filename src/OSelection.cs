/*
 * Turns taps into selection and camera focus, keeping the selected and highlighted objects in
 * static fields that other components read. OnTapHandler records each tap and raycasts for the
 * object under it. Update commits a single tap only after sglClickDuration passes without a second
 * tap. A second tap within that time goes to ChangeTarget, which also refocuses the camera.
 * Committing a new selection hides the previous one if its renderer is off, broadcasts
 * ObjectNameChange and marks the new object, and Messenger events can also set, reset or re-radius
 * the selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OSelection : MonoBehaviour 
{
	#region CLICKING 
	
	/// <summary>
	/// Seconds a tap waits for a second tap before it is handled as a single click.
	/// </summary>
	public float sglClickDuration;
	
	// Camera target
	public GameObject cameraTarget;
	
	public static GameObject currentSelection;
	
	public static GameObject currentHighlight;
	public static Color currentHighlightOriginalColor;
	
	/// <summary>
	/// When false, a single tap hides the tapped object instead of selecting it.
	/// </summary>
	public static bool selectObjectMode;

	public static GameObject SEARCHDUMMY;


	private bool sglClick;
	private bool dblClick;	
	private float startTime;
	
	#endregion
	
	#region RADIUS CONTROL
	// Radius control
	public static float currentRadius;
	public float maxRadius;
	public float minRadius;
	#endregion

	
	private void OnEnable()
	{
		FingerGestures.OnTap += OnTapHandler;
		Messenger<GameObject>.AddListener("ChangeTargetFocusTo",OnChangeTargetFocusTo);
		Messenger.AddListener("ResetObjects",OnObjectReset);
		Messenger<GameObject>.AddListener("SelectionChange",OnSelectionChange);
		Messenger.AddListener("RadiusReset",OnRadiusReset);
	}

	private void OnDisable()
	{
		FingerGestures.OnTap -= OnTapHandler;
		Messenger<GameObject>.RemoveListener("ChangeTargetFocusTo",OnChangeTargetFocusTo);
		Messenger.RemoveListener("ResetObjects",OnObjectReset);
		Messenger<GameObject>.RemoveListener("SelectionChange",OnSelectionChange);
		Messenger.RemoveListener("RadiusReset",OnRadiusReset);
	}
	private void Start()
	{
		SEARCHDUMMY = GameObject.Find("SEARCHDUMMY");

		if(cameraTarget == null)
		{
			cameraTarget = GameObject.Find("Camera Target");
			
			if(cameraTarget == null)
			{
				Debug.LogError("There is not object called camera target in the scene");
			}
		}
		
		// Starts at 0.4, while a RadiusReset message sets it to 1.
		currentRadius = 0.4f;
		
		selectObjectMode = true;
	}
	
	
	private void OnRadiusReset()
	{
		currentRadius = 1f;
	}
	private void OnRadiusChange(float radius)
	{
	}
	
	private void Update()
	{
		// HANDLE CLICK
		if (sglClick && Time.time - startTime > sglClickDuration)
		{
			sglClick = false;
			
			if(singleClickSelection != null)
			{	
				if(selectObjectMode)
				{
					if(singleClickSelection != currentSelection) 
					{
						// A previous selection with its renderer off is stored as Hidden in both
						// DB states and hidden again.
						if(currentSelection != null && currentSelection.renderer.enabled == false)
						{
							DB.SetObjectState(currentSelection.transform, OState.Hidden);
							DB.SetObjectMetaState(currentSelection.transform, OState.Hidden);
							currentSelection.MakeHidden();
						}
						else
						{
						
						}
						
						currentSelection = singleClickSelection;
						
						Messenger<GameObject>.Broadcast("ObjectNameChange", currentSelection);
		
						
						Messenger.Broadcast("RadiusControlModeReset");
						
						currentSelection.Mark();

						// LateObjectNameChange follows 0.3 s after ObjectNameChange.
						StartCoroutine(RefreshHierarchy());
						
					}
					else
					{
						// Tapping the selected object again only marks it again.
						currentSelection.Mark();
					}
					
				}
				else
				{
					
					singleClickSelection.MakeHidden();
					
				}
			}
				
		}
	}	
	
	System.Collections.IEnumerator RefreshHierarchy()
	{
		yield return new WaitForSeconds(0.3f);
		
		Messenger<GameObject>.Broadcast("LateObjectNameChange", currentSelection);
		
		
	}
	
	
	private GameObject singleClickSelection;
	
	private void OnTapHandler(Vector2 pos)
	{	 
		singleClickSelection = null;
		
		// Taps on a UI collider are ignored entirely.
		if(UICamera.lastHit.collider == null)
		{
			// A tap while one is pending makes a double click; with sglClickDuration 0.3, taps at
			// 0.0 s and 0.2 s qualify, while a tap at 0.5 s finds sglClick already cleared by
			// Update.
			if(sglClick == true)
			{
				dblClick = true;
			}
			
			sglClick = true;
			
			// Set on double clicks too, but both flags are cleared below, so Update never commits
			// it.
			singleClickSelection = SelectObject(pos);
			
			if(sglClick)
			{
				if(!dblClick)
				{
					startTime = Time.time;
				}
				else
				{
					// DO DOUBLE CLICK
					if(Time.time - startTime < sglClickDuration){
							 
						this.ChangeTarget(pos);
						
					}
					
					sglClick = false;
					dblClick = false;
				}
				
			}
		}
	}
	
	

	
	private void OnChangeTargetFocusTo(GameObject target)
	{
		// Each request adds another ChangeTarget component to the camera target.
		cameraTarget.AddComponent<ChangeTarget>().Init(target);
	}
	
	private void ChangeTarget(Vector2 pos)
	{
		GameObject targetObject = SelectObject(pos);

		
		if(targetObject == null)
		{
			Debug.Log("Nothing is hit!");
		}
		else
		{
						
			if(currentSelection != targetObject)
			{
				
				if(currentSelection != null && currentSelection.renderer.enabled == false)
				{
					DB.SetObjectState(currentSelection.transform, OState.Hidden);
					DB.SetObjectMetaState(currentSelection.transform, OState.Hidden);
					currentSelection.MakeHidden();
				}
				else
				{
				
				}
				
				currentSelection = targetObject;
				Messenger<GameObject>.Broadcast("ObjectNameChange", currentSelection);
				
			}

			// The focus moves even when the object was already selected.
			Messenger<GameObject>.Broadcast("ChangeTargetFocusTo",targetObject);

			currentSelection.Mark();
		}
	}

	private GameObject SelectObject(Vector2 pos)
	{
		// LOOK UP IN THE TABLE
		Ray ray  = Camera.main.ScreenPointToRay ((Vector3)pos);
		RaycastHit hit;
		
		if (!Physics.Raycast(ray,out hit)) 
		{
			return null;
		}		

		return hit.collider.gameObject;
	
	}
	
	/// <summary>
	/// Unlike a tap, this sets and marks go without broadcasting ObjectNameChange.
	/// </summary>
	private void OnSelectionChange(GameObject go)
	{
		if(currentSelection != null && currentSelection.renderer.enabled == false)
		{
			DB.SetObjectState(currentSelection.transform, OState.Hidden);
			DB.SetObjectMetaState(currentSelection.transform, OState.Hidden);
			currentSelection.MakeHidden();
		}
		else
		{
		
		}
		
		currentSelection = go;
		currentSelection.Mark();
	}
	
	
	private void OnObjectReset()
	{
		// Also returns single taps to selecting rather than hiding.
		currentSelection = null;
		selectObjectMode = true;
	}
}
