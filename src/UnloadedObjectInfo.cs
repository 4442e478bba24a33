/*
 * A serializable pair of a system name and an object name, so Unity can store it in a serialized
 * field; Init sets both.
 */
using System;
using UnityEngine;

[Serializable]
public class UnloadedObjectInfo
{
	
	public string SystemName;
	
	public string ObjectName;

	public void Init(string systemName, string objectName)
	{
		SystemName = systemName;
		ObjectName = objectName;
	}
}
