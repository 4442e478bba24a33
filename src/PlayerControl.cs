using UnityEngine;

/// <summary>
/// Holds the player's name. On a first start it saves a default name under "Player Name", so that
/// the menu's name input (GUIControl) has a saved name to change.
/// </summary>
public class PlayerControl : MonoBehaviour
{
	public static string Name;

	public string defaultName = "Player";

	private void Awake()
	{
		if (!PlayerPrefs.HasKey("Player Name"))
		{
			PlayerPrefs.SetString("Player Name", defaultName);
		}
		Name = PlayerPrefs.GetString("Player Name");
	}
}
