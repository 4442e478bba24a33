using UnityEngine;

public class load2 : MonoBehaviour {
	
	public GameObject Root;
	
	void OnClick()
	{
		OSelection.currentSelection.MakeTransparent();//USed mostly for skeletal
	}
}
