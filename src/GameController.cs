/*
 * Writes pending PlayerPrefs changes to disk when the application quits.
 */
using UnityEngine;
public class GameController : MonoBehaviour
{
	void OnApplicationQuit()
	{
		PlayerPrefs.Save();
	}
}
