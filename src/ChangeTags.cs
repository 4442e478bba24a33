/*
 * In the editor, whenever this object is selected, sets the tag on every transform under ROOT that
 * has no renderer, ROOT included.
 */
using UnityEngine;

public class ChangeTags : MonoBehaviour {

	public GameObject ROOT;
	public string tag;
	
	void OnDrawGizmosSelected()
	{
		Transform[] subChildren = ROOT.GetComponentsInChildren<Transform>(); 
		foreach (Transform subChild in subChildren) 
		{
			if(!subChild.renderer){
				subChild.gameObject.tag = tag;
			}
		}
	}
}
