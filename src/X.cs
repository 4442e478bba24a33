/*
 * On click, hides every rendered object under testGroup1, sets each one's meta state to None, and
 * logs the group state from DB before and after.
 */
using UnityEngine;

public class X : MonoBehaviour {

	public GameObject testGroup1;

	void OnClick()
	{
		// Unity's object truth test also treats a destroyed object as missing.
		if(testGroup1)
		{
			Renderer[] children = testGroup1.GetComponentsInChildren<Renderer>();
			OState state = DB.GetGroupState(testGroup1);
			Debug.Log("Group state: " + state.ToString());
			
			foreach(Renderer r in children)
			{
				r.gameObject.MakeHidden();
				DB.SetObjectMetaState(r.transform, OState.None); 
			}
			state = DB.GetGroupState(testGroup1);
			Debug.Log("Group state (after making them transparent): " + state.ToString());
		}else
		{
			Debug.LogError("GameObjects are missing!");
		}
	}
}
