/*
 * In the editor, each time this object is selected, removes the MeshCollider from every object
 * under ROOT, itself included, that also has a renderer.
 */
using UnityEngine;

public class RemoveColliders : MonoBehaviour 
{
	public GameObject ROOT;
	
	void OnDrawGizmosSelected()
	{
		Transform[] subChildren = ROOT.GetComponentsInChildren<Transform>(); 
		foreach (Transform subChild in subChildren) 
		{
			if(subChild.renderer && subChild.gameObject.GetComponent<MeshCollider>()){
				DestroyImmediate(subChild.gameObject.GetComponent<MeshCollider>()); 
			}
		}
	}
}
