/*
 * On Start, shows the saved player name in the input field's label, if one is saved.
 */
using UnityEngine;

public class InputControl : MonoBehaviour {
	public GameObject InputField;

	private void Start(){
		if(PlayerPrefs.HasKey("Player Name")){
			InputField.GetComponent<UIInput>().label.text = PlayerPrefs.GetString("Player Name");
		}
	}
}
