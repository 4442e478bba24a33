/*
 * Shows the fixed text Hovered while the control is hovered and clears the tooltip when hover
 * ends.
 */
using UnityEngine;

public class Tooltip : MonoBehaviour 
{
	void OnTooltip(bool s)
	{
		if(s){
			UITooltip.ShowText("Hovered");
		}
		else{
			UITooltip.ShowText(string.Empty);
		}
	}
}
