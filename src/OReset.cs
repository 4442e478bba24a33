/*
 * On a ResetObjects message, starts a coroutine that calls DB.ResetSystems and then yields one
 * frame.
 */
using UnityEngine;
using System.Collections;

public class OReset : MonoBehaviour 
{
	
	private void OnEnable()
	{
		Messenger.AddListener("ResetObjects",OnObjectReset);
		
	}
	private void OnDisable()
	{
		Messenger.RemoveListener("ResetObjects",OnObjectReset);
	}
	
	private void OnObjectReset()
	{
		StartCoroutine(ResetSystems());
	}
	
	IEnumerator ResetSystems()
	{
		DB.ResetSystems();
		yield return null;
	}
}
