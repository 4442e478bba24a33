/*
 * Holds two lists that SearchControl.UpdateGrid reads as pairs at the same index; Start replaces
 * both lists with empty ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class SearchDummyObjectControl : MonoBehaviour
{
	
	public List<string> systemName;
	
	public List<string> objectName;

	private void Start()
	{
		systemName = new List<string>();
		objectName = new List<string>();
	}

	/// <summary>
	/// Only logs a fixed message.
	/// </summary>
	public void p()
	{
		Debug.Log("Pring");
	}
}
