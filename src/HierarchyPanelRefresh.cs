/*
 * Broadcasts RefreshHierarchyPanel each time this object is enabled, which HControl handles in
 * OnRefresh.
 */
using UnityEngine;

public class HierarchyPanelRefresh : MonoBehaviour
{
	private void OnEnable()
	{
		Debug.Log("Refresh");
		Messenger.Broadcast("RefreshHierarchyPanel");
	}
}
