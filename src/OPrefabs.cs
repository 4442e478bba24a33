/*
 * Component with empty Start and Update and no behaviour.
 */
using UnityEngine;

public class OPrefabs : MonoBehaviour 
{
	
	private void Start () 
	{
	}
	

	private void Update ()
	{
	}
}
