/*
 * Component that holds a system name and an object name, both set through Init.
 */
using UnityEngine;

public class SearchNoLoadedObject : MonoBehaviour
{
	
	public string SystemName;
	
	public string ObjectName;

	public void Init(string systemName, string objectName)
	{
		SystemName = systemName;
		ObjectName = objectName;
	}
}
