/*
 * On Start, broadcasts LoadSystem so that "Skeletal System" loads first.
 */
using UnityEngine;

public class HierarchyControl : MonoBehaviour { 
	
	private void OnEnable(){

	}
	
	private void OnDisable(){

	}
	
	
	private void Start(){

		Messenger<string>.Broadcast("LoadSystem", "Skeletal System");
	}
}
