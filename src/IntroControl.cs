/*
 * Loads a level in the background after a two-second pause and shows its progress on a slider. It
 * waits frame by frame until the level can be loaded, then copies AsyncOperation.progress to the
 * slider each frame until loading is done.
 */
using UnityEngine;
using System.Collections;

public class IntroControl : MonoBehaviour {
	
	public string LevelToLoad;
	private AsyncOperation async;
    public UISlider progress;
	// Use this for initialization
	void Start () {
        progress.sliderValue = 0.0f;		
		StartCoroutine(LoadAsync());
	}
	
	IEnumerator Wait()
    {
        yield return new WaitForSeconds(2);
    }
	
	IEnumerator LoadAsync()
	{
		yield return new WaitForSeconds(2);
		
		while(!Application.CanStreamedLevelBeLoaded(LevelToLoad))
        {
            Debug.Log("cannot load");
			yield return null;
        }
		async = Application.LoadLevelAsync(LevelToLoad);
		while(!async.isDone)
		{
            progress.sliderValue = async.progress;
			yield return 0;
		}
	}
}
