using UnityEngine;

public class Singleton : MonoBehaviour {
	
	private static Singleton instance;
	
	// Singleton pattern
    public static Singleton Instance {
        get {
			//You can name it whatever you want of course.
			if (instance == null){
				instance = new GameObject("Singleton").AddComponent<Singleton>();
			}
			return instance;
        }
    }
    
    public void OnApplicationQuit() {
        instance = null;
    }
	
	public int health = 5;
}
