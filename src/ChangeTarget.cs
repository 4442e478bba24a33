/*
 * Moves the object this component sits on onto a given object: Init stores the object and starts
 * Transit, which runs the move and then removes this component. During the move, smooth zoom is
 * off, and with assisted zoom the distance eases toward a value fitted to the object's collider.
 * Once the position equals the object's position minus the pan offset, it broadcasts
 * LateObjectNameChange with the current selection.
 */
using UnityEngine;
using System.Collections;

public class ChangeTarget : MonoBehaviour {

	public TBDragOrbit orbitCam;

	private float mStart;
	private GameObject mTarget;
	private Vector3 tPosition;
	private bool mStartTransition;
	private bool panReset;
	private bool targetChanged;

	public float duration = 1.0f;
	

	private float minCalculatedDistance;
	private float maxCalculatedDistance;
	
	void Awake()
	{
		orbitCam = GameObject.FindWithTag("MainCamera").GetComponent<TBDragOrbit>();
	}
	
	public void Init(GameObject target)
	{
		minCalculatedDistance = 1.0f;
		maxCalculatedDistance = orbitCam.maxDistance;
		mTarget = target;
		StartCoroutine(Transit());	
	}
	
	/// <summary>
	/// Waiting on StartTransition keeps Destroy from removing the component while the move is still
	/// running.
	/// </summary>
	IEnumerator Transit()
	{
		yield return StartCoroutine(StartTransition());	
		
		Destroy (this);
	}


	
	IEnumerator StartTransition()
	{
		orbitCam.smoothZoom = false;
		//first we have to wait for the gameobject to update its data
		yield return new WaitForEndOfFrame();
		
		float calculatedDistance = CalculateTransitionDistance(mTarget.transform);
		mStart = 0.0f;
		
		while(!targetChanged)
		{
			
			// mStart grows by deltaTime/duration, and the double SmoothStep gives an eased blend.
			// Lerp restarts from the current position each frame, so the blend reaches 1 after
			// duration seconds. At that point the equality check below can hold, and Unity's
			// Vector3 == allows a small tolerance.
			mStart+= Time.deltaTime * (1.0f/duration);
			transform.position = Vector3.Lerp(transform.position,mTarget.transform.position - orbitCam.IdealPanOffset,Mathf.SmoothStep(0,1,Mathf.SmoothStep(0,1,mStart)));
			if(orbitCam.assistedZoom)
			{
				orbitCam.IdealDistance = Mathf.Lerp(orbitCam.IdealDistance, calculatedDistance, Mathf.SmoothStep(0,1,Mathf.SmoothStep(0,1,mStart)));
			}
			if(transform.position == mTarget.transform.position - orbitCam.IdealPanOffset)
			{
				Messenger<GameObject>.Broadcast("LateObjectNameChange", OSelection.currentSelection);
				targetChanged = true;
			}
			
			yield return null;
		}
		
		orbitCam.smoothZoom = true;
	}

	
	/// <summary>
	/// Takes the largest collider extent times 2.5, clamped to between 1 and orbitCam.maxDistance.
	/// A 2 by 0.5 by 1 box gives 5; a 0.2 box gives 0.5, which becomes 1. The target needs a
	/// collider.
	/// </summary>
	float CalculateTransitionDistance(Transform t)
	{
			
		float distance;
		
		float collHeight = t.collider.bounds.max.y -t.collider.bounds.min.y;
		float collWidth = t.collider.bounds.max.x -t.collider.bounds.min.x;
		float collDepth = t.collider.bounds.max.z -t.collider.bounds.min.z;
		
		float Max = Mathf.Max(collHeight,collWidth);
		Max = Mathf.Max(Max,collDepth);
		
		distance = Max + Max * 1.5f;
		
		if(distance > maxCalculatedDistance)
			return maxCalculatedDistance;
		else if(distance < minCalculatedDistance)
			return minCalculatedDistance;
		else
			return distance;
		
	}
}
