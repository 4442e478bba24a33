/*
 * Loads and unloads named systems as additively streamed Unity levels on Messenger requests,
 * showing progress through a DynamicProgressBar. OnLoadSystem starts LoadSystem unless DB reports
 * the system is already loading. LoadSystem waits for streaming, loads the level asynchronously
 * and counts it. It then prepares the objects in one pass on mobile, or through PrepareSystem,
 * which spreads the work over frames. Both paths set the visibility, reactivity and processed
 * flags in DB and parent the system under ROOT, and OnUnloadSystem destroys the system object and
 * reverses the flags and the count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class OLoad : MonoBehaviour 
{

	private AsyncOperation async;
	private DynamicProgressBar progress = new DynamicProgressBar("Dynamic");

	public GameObject goProDialog;
	public GameObject systemsCountLoadWarning;

	public GameObject progressBarHolder;

	private bool levelAutoload = true;
	
	public GameObject ROOT;
	
	/// <summary>
	/// Transforms PrepareSystem handles per frame; because the check is count &gt; objectCountLoad,
	/// a value of 5 yields after every sixth transform.
	/// </summary>
	public int objectCountLoad = 5;
	
	
	private void OnEnable()
	{
		Messenger<string>.AddListener("LoadSystem",OnLoadSystem);
		Messenger<string>.AddListener("UnloadSystem",OnUnloadSystem);
		Messenger.AddListener("RefreshHierarchy",OnRefreshHierarchy);
	}
	
	private void OnDisable()
	{
		Messenger<string>.RemoveListener("LoadSystem",OnLoadSystem);
		Messenger<string>.RemoveListener("UnloadSystem",OnUnloadSystem);
		Messenger.RemoveListener("RefreshHierarchy",OnRefreshHierarchy);
	}
	
	private void Start()
	{
		progress.Init();
		
		ROOT = DB.GetSystemRoot();
	}

	private void OnRefreshHierarchy()
	{
	}
	

	private string ProcessSystemName(string s)
	{
		return s;
		
	}
	
	
	
	
	IEnumerator LoadSystem(string s)
	{
	
		
		if(DB.IsSystemAvailable(ProcessSystemName(s)))
		{
		
			// An already loaded system skips to the help broadcast and the flag reset at the end.
			if(DB.IsSystemLoaded(s))
			{
				if(DB.IsSystemVisible(s))
				{
				}
				else
				{
				}
			}
			else
			{
				progress.Reset();

				// The loading flag is cleared again at the end of this coroutine.
				DB.SetSystemLoadingStarted(s,true);

				while(!Application.CanStreamedLevelBeLoaded(DB.GetSystemName(s)))
				{	
					// The 0–1 stream progress becomes a whole percent by truncation, for example
					// 0.437 shows "43%".
					progress.UpdateLabel(((int)(Application.GetStreamProgressForLevel(DB.GetSystemName(s))*100)).ToString()+"%");
					
					yield return null;
				}
				
				if(Application.CanStreamedLevelBeLoaded(DB.GetSystemName(s)))
				{
	

					async = Application.LoadLevelAdditiveAsync(DB.GetSystemName(s));

					progress.Reset();
					progress.UpdateLabel("Loading...Please Wait");
						
					while(!async.isDone)
					{	
						progress.Update(async.progress);


						yield return 0;
						
						
					}
					
					DB.SetSystemLoadability(DB.GetSystemName(s),true);

					DB.systemsLoaded++;

					// With a limit of 3, the warning appears on the fourth loaded system and again
					// on every later load.
					if(DB.systemsLoaded > DB.systemsLoadCountWarning)
					{
						NGUITools.SetActive(systemsCountLoadWarning,true);
						Messenger.Broadcast("SystemsLoadCountWarning");
					}

					if( GAME.GetBuildType().IsMobile() )
					{
						// The hierarchy is found by the name s, and every transform gets a
						// MeshCollider when DB says the system has none.
						Transform[] allTransforms = GameObject.Find(s).GetComponentsInChildren<Transform>();
						
						if(!DB.SystemHasColliders(s))
						{
							foreach(Transform t in allTransforms)
							{
								t.gameObject.AddComponent<MeshCollider>();
							}
						}
						
						foreach(Transform t in allTransforms)
						{
							DB.GetSystemData(s,t);
				
							// Only transforms with a renderer are made solid, with notification
							// on.
							if(t.renderer)
							{		
								t.gameObject.MakeSolid(NotifyStateChange.on);
							}
						}
						DB.SetSystemVisibility(DB.GetSystemName(s),true);
						DB.SetSystemReactivity(DB.GetSystemName(s),true);
						DB.SetIsSystemProcessed(DB.GetSystemName(s),true);
						
						// ROOT is fetched again if Start left it null.
						if(ROOT != null)
						{
							GameObject.Find(DB.GetSystemName(s)).transform.parent = ROOT.transform;
						}
						else
						{
							ROOT = DB.GetSystemRoot();
							GameObject.Find(DB.GetSystemName(s)).transform.parent = ROOT.transform;
						}
						
						Messenger.Broadcast("RadiusControlModeReset");
					}
					else{


						// Yields until PrepareSystem is done, so the refresh broadcasts below
						// follow the preparation.
						yield return StartCoroutine(PrepareSystem(s));




					}
					


					Messenger<string>.Broadcast("RefreshDatabase",s);
					Messenger.Broadcast("NewSystemLoaded");


					progress.Hide();

				}
			}
		}
		else
		{
			// An unavailable system opens the dialog instead of loading.
			NGUITools.SetActive(goProDialog,true);
			Messenger.Broadcast("GoPro");
		}

		yield return 0;

		Messenger.Broadcast("ShowHelpControlInfo");

		// Reached on every path, including unavailable and already loaded systems.
		DB.SetSystemLoadingStarted(s,false);
	}



	
		
		
	IEnumerator PrepareSystem(string s)
	{
		// GetComponentsInChildren includes the root itself, so the array is never empty and the
		// division below is safe.
		Transform[] allTransforms = GameObject.Find(s).GetComponentsInChildren<Transform>();
		
		if(!DB.SystemHasColliders(s))
		{
			Debug.Log("System does not have colliders!");
		
			foreach(Transform t in allTransforms)
			{
				t.gameObject.AddComponent<MeshCollider>();
			}
		}
		
		// Every renderer is hidden and put on the Ignoreraycast layer first, so the system stays
		// unseen and unpickable until the reveal loop.
		foreach(Transform t in allTransforms)
		{
			if(t.renderer)
			{
				t.gameObject.layer = GAME.LayerCenter.Ignoreraycast;
				t.renderer.enabled = false;
			}
		}
		
		// One share per transform, for example 200 transforms gives 0.005 per step.
		float increment = 1f/(float)allTransforms.Length;
		
		progress.Reset();
		
		// All DB data is read before any object is revealed.
		foreach(Transform t in allTransforms)
		{
			DB.GetSystemData(s,t);
		}
		
		int count = 0;
		
		// Reveals each renderer, restoring the Default layer, and advances the bar for every
		// transform, renderer or not.
		foreach(Transform t in allTransforms)
		{
			
			if(t.renderer)
			{		
				t.gameObject.layer = GAME.LayerCenter.Default;
				t.renderer.enabled = true;
				progress.Update(increment);
				progress.UpdateLabel(t.gameObject.name);
			}
			else
			{
				progress.Update(increment);
				progress.UpdateLabel(t.gameObject.name);
			}
			
			count ++;
			
			if(count > objectCountLoad)
			{
				count = 0;
				yield return 0;
				
			}
		}
		
		
		
		yield return 0;
		DB.SetSystemVisibility(DB.GetSystemName(s),true);
		DB.SetSystemReactivity(DB.GetSystemName(s),true);
		DB.SetIsSystemProcessed(DB.GetSystemName(s),true);
		
		if(ROOT != null)
		{
			GameObject.Find(DB.GetSystemName(s)).transform.parent = ROOT.transform;
		}
		else
		{
			ROOT = DB.GetSystemRoot();
			GameObject.Find(DB.GetSystemName(s)).transform.parent = ROOT.transform;
		}
		
		Messenger.Broadcast("RadiusControlModeReset");


	}
	
	
	private void OnLoadSystem(string s)
	{
		if( !DB.IsSystemLoading(s) )
		{
			StartCoroutine(LoadSystem(s));
		}


	}
	
	private void OnUnloadSystem(string s)
	{
		Debug.Log("System to unload: "+s);


		// Any current selection is made solid without notification and cleared, whichever system
		// it belongs to.
		if(OSelection.currentSelection != null)
		{
			OSelection.currentSelection.MakeSolidNoNotify();
			OSelection.currentSelection = null;
		}

		Destroy(GameObject.Find(s));
		
		DB.UnloadSystemObjects(DB.GetSystemName(s));
		
		DB.SetSystemLoadability(DB.GetSystemName(s),false);
		
		DB.SetSystemVisibility(DB.GetSystemName(s),false);
		DB.SetSystemReactivity(DB.GetSystemName(s),false);
		DB.SetIsSystemProcessed(DB.GetSystemName(s),false);
		
		// Balances the increment made in LoadSystem.
		DB.systemsLoaded--;

		Messenger.Broadcast("RefreshHierarchy");
	}

}
