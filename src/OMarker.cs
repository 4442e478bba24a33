/*
 * On each MarkObject message, stops the previous Marker through its run flag and adds a new Marker
 * to the given object.
 */
using UnityEngine;

public class OMarker : MonoBehaviour 
{
	private Marker marker;
	
	private void OnEnable()
	{
		Messenger<GameObject>.AddListener("MarkObject",OnMarkObject);
		
	}
	
	private void OnDisable()
	{
		Messenger<GameObject>.RemoveListener("MarkObject",OnMarkObject);	
	}
	
	private void OnMarkObject(GameObject go)
	{
		if(marker)
		{
			marker.run = false;
		}
		
		
		marker = go.AddComponent<Marker>();
	}
	
}
