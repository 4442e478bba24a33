/*
 * While this object is selected in the editor, enables or disables every renderer under ROOT,
 * itself included: off set to true hides them, and false shows them.
 */
using UnityEngine;

public class TurnOffRenderers : MonoBehaviour 
{
	public GameObject ROOT;
	public bool off;
	
	void OnDrawGizmosSelected()
	{
		Transform[] subChildren = ROOT.GetComponentsInChildren<Transform>(); 
		foreach (Transform subChild in subChildren) 
		{
			if(subChild.renderer){
				subChild.renderer.enabled = !off; 
				
			}
		}
	}
}
