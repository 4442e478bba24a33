/*
 * Logs a message when the component is enabled or disabled; its Start does nothing.
 */
using UnityEngine;

public class HierarchyTabControl : MonoBehaviour
{
	private void OnEnable()
	{
		Debug.Log("Hierarchy Tab Activated and Enabled!");
	}

	private void OnDisable()
	{
		Debug.Log("Hierarchy Tab Deactivated and Disabled!");
	}

	private void Start()
	{
	}
}
