/*
 * Raycasts from the mouse position through the main camera and logs the first collider hit, or
 * that nothing was hit.
 */
using UnityEngine;

public class NGUICameraHover : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		if (Application.isEditor || Application.isWebPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.NaCl )
			InvokeRepeating("CheckHover", 2f, 0.1f);
	}
	
	void CheckHover()
	{
		Vector3 pos = Input.mousePosition;
		Ray ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit hit;
		
		if (!Physics.Raycast(ray, out hit))
		{
			Debug.Log("hover: nothing");
		}
		else
		{
			Debug.Log("hover: "+hit.collider.name);
		}
	}
}
