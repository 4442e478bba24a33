/*
 * On a click, puts the placeholder text back into the first UIInput found under this object's
 * parent.
 */
using UnityEngine;

public class SearchExit : MonoBehaviour
{
	private void OnClick()
	{
		transform.parent.GetComponentInChildren<UIInput>().text = "Type here...";
	}
}
