/*
 * Shows a static progress message, waits one frame for each transform under the prefab, its root
 * included, then hides the message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrepareObject : MonoBehaviour 
{
	public GameObject prefabToPrepare;
	void OnEnable(){ StartCoroutine(StartPrepare()); }
	void OnDisable(){}
	void Prepare()
	{
	}
	
	IEnumerator StartPrepare()
	{
		Messenger<string>.Broadcast("ShowStaticProgress", "Please wait...preparing model...");
		Transform[] objects = prefabToPrepare.GetComponentsInChildren<Transform>();
		
		foreach(Transform t in objects)
		{
			yield return null;
		}
		Messenger.Broadcast("HideStaticProgress");
	}
}
