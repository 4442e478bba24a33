/*
 * For one specific build, Start moves the object to y = -270 and sets its y scale to 555; other
 * builds keep the transform.
 */
using UnityEngine;

public class ToolsBackgroundFix : MonoBehaviour 
{
	
	void Start () 
	{
		if(GAME.GetBuildType().GetBuildName() == "ChromeFree")
		{
			Vector3 p = transform.localPosition;
			Vector3 s = transform.localScale;
			
			p.y = -270f;
			s.y = 555f;
			
			transform.localPosition = p;
			transform.localScale = s;
		}
	}
}
