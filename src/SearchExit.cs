using System;
using UnityEngine;

public class SearchExit : MonoBehaviour
{
	private void OnClick()
	{
		base.transform.parent.GetComponentInChildren<UIInput>().text = "Type here...";
	}
}
