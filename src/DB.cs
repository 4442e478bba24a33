/*
 * Keeps a registry of anatomy systems in aSystems, each with per-object and per-group data
 * dictionaries keyed by Transform, plus a name-to-slot index. Static methods reach the one scene
 * instance through I, which looks up a GameObject named "Database". Start marks the systems the
 * build allows and fills the index. Per-object methods find a system by the object's tag, so a
 * system's name is also its tag. Visibility methods pick systems by their visible and loaded
 * flags, then change renderers, layers, materials and stored state; some broadcast
 * "ObjectStateChange".
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExtensionMethods;

public class DB : MonoBehaviour 
{
    public int coroutineStep = 3;

	public string SystemName = "Default";
    /// <summary>
    /// Maps a system name to its position in aSystems. It is filled in Start, so name lookups made
    /// before Start find nothing: ContainsKey checks log an error, and direct indexing throws
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<string, int> index = new Dictionary<string, int>();

	public string systemObjectNameDataPath = "DataSystemObjectNames";

    public static int systemsLoaded = 0;
	public static int systemsLoadCountWarning = 3;

    /// <summary>
    /// Empty scene object created in Awake and handed out by GetSystemRoot.
    /// </summary>
    GameObject RootSystemHolder;
	public AnatomySystems[] aSystems;

	private SearchDummyObjectControl SearchDummy;

	private static DB _i;

    /// <summary>
    /// Caches the DB component on first use. If no "Database" object exists, the error is logged
    /// and the second Find returns null, so GetComponent then throws NullReferenceException.
    /// </summary>
    public static DB I {
        get {
            if(_i == null){
                 // Uses Unity's implicit bool conversion of Object, so a missing object compares
                 // equal to false.
                 if(GameObject.Find("Database") == false){
                    Debug.LogError("No GameObject named 'Database' found! Thisobject is needed in order this script to attach itself to it");
                }
                _i = GameObject.Find("Database").GetComponent<DB>();
            }

            return _i;
        }
    }

	void Awake()
	{
        
		// Only a null name is rejected; any other value, including a default "Default", gets a
		// root object.
		if(SystemName != null)
		{
			RootSystemHolder = new GameObject(SystemName);
		} else {
			Debug.LogError("RootSystemHolder name not set!");
		}
	}

	/// <summary>
	/// Subscriptions are paired with removals in OnDisable, so a disabled DB no longer receives
	/// refresh or state-change messages.
	/// </summary>
	void OnEnable()
	{
		Messenger<string>.AddListener("RefreshDatabase", OnDatabaseRefresh);
        Messenger<GameObject>.AddListener("ObjectStateChange", OnObjectStateChange);
	}

	void OnDisable()
	{
		Messenger<string>.RemoveListener("RefreshDatabase", OnDatabaseRefresh);
		Messenger<GameObject>.RemoveListener("ObjectStateChange", OnObjectStateChange);
	}

	void Start () 
	{
		// Availability is set from the build type's list before the index is built; both loops
		// cover the whole array. A repeated system name makes index.Add throw ArgumentException.
		AvailableSystems(GAME.GetBuildType().GetAvailableSystems());

		for ( int i = 0; i < aSystems.Length; i++ )
		{
			index.Add(aSystems[i].name, i);
		}

	}

    /// <summary>
    /// Checks only the first Renderer found in o or its children, so the object needs at least one
    /// renderer somewhere in its hierarchy.
    /// </summary>
    public static bool BelongsToSystem(GameObject o, string tag)
    {
        Debug.Log("Object name: " + o.name);
        Renderer r = o.GetComponentInChildren<Renderer>();

        if (r.gameObject.tag == tag)
        {
            Debug.Log(r.gameObject.tag);
            return true;
        }
        else
        {
            Debug.Log(r.gameObject.tag);
            return false;
        }

       
    }

	public static string GetRootSystemName()
	{
		return I.SystemName;
	}


   private void OnObjectStateChange(GameObject go)
   {

	}
	

	public static GameObject GetSystemRoot()
	{
		return I.RootSystemHolder;
	}

    /// <summary>
    /// Handles one transform per frame, because each yield resumes on the next frame.
    /// </summary>
    IEnumerator OutOfRadius(List < Transform > list )
    {
        foreach (Transform t in list)
        {
            GameObjectStatesExtensions.OutOfRadius(t.gameObject);
            yield return null;
        }
    }

    IEnumerator InRadius(List<Transform> list)
    {
        foreach (Transform t in list)
        {
            GameObjectStatesExtensions.InRadius(t.gameObject);
            yield return null;
        }
    }

    /// <summary>
    /// Exits when nothing is selected. Otherwise every collider overlapping a sphere of the given
    /// radius around the selection is handled in a single frame.
    /// </summary>
    IEnumerator ShowObjectsInRadius(float radius)
    {
        if (OSelection.currentSelection == null) yield break;
        Collider[] colliders = Physics.OverlapSphere(OSelection.currentSelection.transform.position, radius);
        foreach (Collider c in colliders)
        {
            GameObjectStatesExtensions.InRadius(c.gameObject);
        }
        yield return null;
    }

	/// <summary>
	/// Goes over every stored object of each loaded, visible system in one frame; group entries are
	/// not touched.
	/// </summary>
	IEnumerator HideAllObjects()
	{
		for (int i = 0; i < GetSystemCount(); i++)
		{
			if (IsSystemLoaded(i))
			{
                if (IsSystemVisible(i))
                {
                    foreach (KeyValuePair<Transform, ObjectData> n in I.aSystems[i].systemObjectData)
                    {
                        GameObjectStatesExtensions.OutOfRadius(n.Key.gameObject);
                    }
                }
			}
		}
        yield return null;
    }

    /// <summary>
    /// Unlike HideAll, also records each object as Hidden and broadcasts the change. Objects are
    /// found by tag, so every tagged object must have a renderer.
    /// </summary>
    public static void HideAllFromView()
    {
        for (int i = 0; i < GetSystemCount(); i++)
        {
            if (IsSystemVisible(i))
            {
                if (IsSystemLoaded(i))
                {
                    string tag = GetSystemTag(i);


                    GameObject[] obj = GameObject.FindGameObjectsWithTag(tag);

                    foreach (GameObject o in obj)
                    {
                        o.renderer.enabled = false;
                        //for Collision
                        o.layer = GAME.LayerCenter.Ignoreraycast;
                        // Only changes state for transforms registered in systemObjectData; other
                        // tagged objects are still hidden, but no state is stored for them.
                        SetObjectState(o.transform, OState.Hidden, true);
                    }
                }
            }
        }
    }

	/// <summary>
	/// Stops rendering and raycast hits but leaves stored state alone and sends no messages.
	/// </summary>
	public static void HideAll()
	{
		for (int i = 0; i < GetSystemCount(); i++)
		{
			if (IsSystemVisible(i))
			{
				if (IsSystemLoaded(i))
				{
					string tag = GetSystemTag(i);

					
					GameObject[] obj = GameObject.FindGameObjectsWithTag(tag);

					foreach (GameObject o in obj)
					{
						o.renderer.enabled = false;
                        //for Collision
						o.layer = GAME.LayerCenter.Ignoreraycast;
					}
				}
			}
		}
	}

    /// <summary>
    /// Applies InRadius to every registered object of the visible, loaded systems, then makes the
    /// current selection solid again.
    /// </summary>
    public static void ShowAllObjects()
    {
		for (int i = 0; i < GetSystemCount(); i++)
		{
			if (IsSystemVisible(i))
			{
				if (IsSystemLoaded(i))
				{
                    var d = I.aSystems[i].systemObjectData;
                    foreach (KeyValuePair<Transform, ObjectData> item in d)
                    {
                        GameObjectStatesExtensions.InRadius(item.Key.gameObject);
                    }
				}
			}
		}

        if (OSelection.currentSelection != null)
        {
            OSelection.currentSelection.gameObject.MakeSolid(NotifyStateChange.on);
        }

    }

    /// <summary>
    /// Yielding on each nested coroutine makes the show step start only after the hide step has
    /// finished.
    /// </summary>
    IEnumerator HandleRadiusChange(float radius)
    {
        //Needs to hide objects if they are outside rad 
        //Needs to show objects if they are inside raduis
        yield return I.StartCoroutine(I.HideAllObjects());
        yield return I.StartCoroutine(I.ShowObjectsInRadius(radius));
    }

    /// <summary>
    /// Values of 1 or more show everything and values of 0 or less hide everything. A value in
    /// between, e.g. 0.4, is passed unchanged to OverlapSphere as a world-space radius of 0.4.
    /// </summary>
    public static void RadiusChange(float radius)
    {
        if (radius >= 1f)
        {
            ShowAllObjects();
        }
        else if (radius <= 0f)
        {
            // Hide All
            I.StartCoroutine(I.HideAllObjects());

            // StartCoroutine runs HideAllObjects up to its single yield at once, so the hiding is
            // done before the selection is made solid here.
            if (OSelection.currentSelection != null)
            {
            // Display currently selected if exists
            OSelection.currentSelection.gameObject.MakeSolid(NotifyStateChange.on);
            }
        }
        else
        {
            I.StartCoroutine(I.HandleRadiusChange(radius));
        }
	}
    

	/// <summary>
	/// Does not check the loaded flag. An object is included if its stored state is anything but
	/// Hidden, so Solid, Transparent and None all count.
	/// </summary>
	public static List<Transform> GetVisibleObjectsInScene()
	{
		var list = new List<Transform>();

        for (int i = 0; i < GetSystemCount(); i++)
        {
			if (IsSystemVisible(i))
			{
                var objectdata = (from item in I.aSystems[i].systemObjectData
                                         where item.Value.ObjectState != OState.Hidden 
                                         select item.Key).ToList();
                list.AddRange(objectdata);
			}
		}

        return list;
	}

	/// <summary>
	/// Does a case-insensitive substring match on object names, then on group names. A transform is
	/// stored either as an object or as a group, so a system adds no transform twice.
	/// </summary>
	public static List<Transform> GetObjectsFromSearchQuery(string query)
	{
		var list = new List<Transform>();

        for (int i = 0; i < GetSystemCount(); i++)
        {
			if (IsSystemVisible(i))
			{
				if (IsSystemLoaded(i))
				{
                    var objectdata = (from item in I.aSystems[i].systemObjectData
                                 where item.Key.name.Contains(query, System.StringComparison.OrdinalIgnoreCase)
                                 select item.Key).ToList();
                    list.AddRange(objectdata);

                    var groupdata = (from item in I.aSystems[i].systemGroupData
                                     where item.Key.name.Contains(query, System.StringComparison.OrdinalIgnoreCase)
                                     select item.Key).ToList();

                    list.AddRange(groupdata);
				}
			}
		}
        return list;
	}

    /// <summary>
    /// Combines the stored states of all renderer children. For example, [Solid, Hidden] gives
    /// Transparent. With no renderers, TrueForAll is true on the empty list, so the result is
    /// Solid. Children that are not registered report None, which makes the result Transparent.
    /// </summary>
    public static OState GetGroupState(GameObject g)
    {
        OState groupState = OState.None;
        Renderer[] r = g.GetComponentsInChildren<Renderer>();

        List<OState> objectStateList = new List<OState>();
        foreach (Renderer i in r)
        {
           objectStateList.Add(GetObjectState(i.transform));
        }

        if (objectStateList.TrueForAll(item => item == OState.Solid))
        {
            groupState = OState.Solid;
 
        }
        else if (objectStateList.TrueForAll(item => item == OState.Hidden))
        {
            groupState = OState.Hidden;
        }
        else {
            groupState = OState.Transparent;
		}

		return groupState;
    }

	public static int GetSystemCount()
	{
		return I.aSystems.Length;
	}

	/// <summary>
	/// Goes over loaded systems whether or not they are visible. It restores rendering and the
	/// default layer, sets alpha to 1 on both the stored material and the renderer's material, sets
	/// the Diffuse shader, and sets state Solid (with notify) and meta state None.
	/// </summary>
	public static void ResetSystems () 
	{
		for (int i = 0; i < GetSystemCount(); i++)
		{
			if (IsSystemLoaded(i))
			{
				string tag = GetSystemTag(i);

				GameObject[] obj = GameObject.FindGameObjectsWithTag(tag);

				foreach (GameObject o in obj)
				{
                    o.renderer.enabled = true;


                    //for Collision
                    o.layer = GAME.LayerCenter.Default;

					// Unregistered objects get Color.black here, so they end up opaque black.
					Color c = GetObjectColor(o.transform);
					c.a = 1f;
					SetObjectColor(o.transform, c);
					o.renderer.material.color = c;

					o.renderer.material.shader = Shader.Find("Diffuse");

                    DB.SetObjectState(o.transform, OState.Solid, true);

					DB.SetObjectMetaState(o.transform, OState.None);
				}
			}
		}

        if (OSelection.currentSelection != null)
        {
            OSelection.currentSelection.gameObject.MakeSolid(NotifyStateChange.on);
        }
	}

	/// <summary>
	/// Only affects renderers that are already enabled, so hidden objects stay hidden. For example,
	/// a color of (1, 0.8, 0.7, 1) becomes (1, 0.8, 0.7, 0.3). The two-argument SetObjectState
	/// always broadcasts.
	/// </summary>
	public static void MakeSystemTransparent(string tag)
	{
        Debug.Log("About to make system: " + tag + " transparent");

		if (IsSystemLoaded(tag))
		{


			GameObject[] obj = GameObject.FindGameObjectsWithTag(tag);

			foreach (GameObject o in obj)
			{
                if (o.renderer.enabled)
                {
                    o.renderer.material.shader = Shader.Find("Transparent/Diffuse");

                    Color c = GetObjectColor(o.transform);

                    c.a = 0.3f;

                    SetObjectColor(o.transform, c);
                    o.renderer.material.color = c;
                    
                    SetObjectState(o.transform, OState.Transparent);
                }
			}
		}
	}

	/// <summary>
	/// Makes solid, with notify, only the stored objects of the named system whose state is not
	/// Solid, and clears their meta state. Unlike ResetSystems, it does not check the loaded flag.
	/// </summary>
	public static void ResetSystem(string s)
	{
        Debug.Log("RESET! " + s);
		if (I.index.ContainsKey(s))
		{
            var hiddenObjects = from p in I.aSystems[I.index[s]].systemObjectData where p.Value.ObjectState != OState.Solid select p;

            foreach (var item in hiddenObjects)
            {
                GameObjectStatesExtensions.MakeSolid(item.Key.gameObject, NotifyStateChange.on);
                item.Value.ObjectMetaState = OState.None;
            }

		} else {
			Debug.LogError("System is not present in the SystemList");
		}
	}



	public static void SetSystemLoadability(string s, bool b)
	{
		if (I.index.ContainsKey(s))
		{
			I.aSystems[I.index[s]].IsLoaded = b;
		} else {
			Debug.LogError("System is not present in the SystemList");
		}
	}

	public static void SetSystemLoadingStarted(string s, bool b)
	{
		if (I.index.ContainsKey(s))
		{
			I.aSystems[I.index[s]].IsLoadingStarted = b;
		} else {
			Debug.LogError("System is not present in the SystemList");
		}
	}


	/// <summary>
	/// Empties the three collections filled by GetSystemData; the system's loaded and visible flags
	/// are not changed.
	/// </summary>
	public static void UnloadSystemObjects(string s)
	{
		if (I.index.ContainsKey(s))
		{
            Debug.Log("Data Cleared");
            I.aSystems[I.index[s]].systemObjectData.Clear();
            I.aSystems[I.index[s]].systemGroupData.Clear();
            I.aSystems[I.index[s]].ObjectTransformList.Clear();

		} else {
			Debug.LogError("System is not present in the SystemList");
		}
	}

	/// <summary>
	/// Registers t under system s. A transform with a renderer becomes object data holding its
	/// shared material, and one without a renderer becomes group data. Both kinds go into
	/// ObjectTransformList. Registering the same transform twice makes Add throw.
	/// </summary>
	public static void GetSystemData(string s, Transform t)
	{
		if (I.index.ContainsKey(s))
		{
            if (t.renderer)
            {
                I.aSystems[I.index[s]].systemObjectData.Add(t, new ObjectData(t.renderer.sharedMaterial));
				I.aSystems[I.index[s]].ObjectTransformList.Add(t);

            }
            else
            {
				I.aSystems[I.index[s]].systemGroupData.Add(t, new GroupData());
				I.aSystems[I.index[s]].ObjectTransformList.Add(t);
            }
		} else {
			Debug.LogError("System is not present in the SystemList");
		}

	}

    /// <summary>
    /// The per-object accessors from here on find the system through t.tag. An untagged object, or
    /// one whose tag is not a system name, makes the index lookup throw. Transforms that are not
    /// registered are ignored or get a default value.
    /// </summary>
    public static void SetObjectMark(Transform t, bool m)
    {
        if (t != null)
        {
            if (I.aSystems[I.index[t.tag]].systemObjectData.ContainsKey(t))
            {
                I.aSystems[I.index[t.tag]].systemObjectData[t].Marked = m;
            }
        }
    }

	public static bool IsObjectMarked(Transform t)
	{
		if (I.aSystems[I.index[t.tag]].systemObjectData.ContainsKey(t))
		{
			return I.aSystems[I.index[t.tag]].systemObjectData[t].Marked;
		}
		return false;
	}

	public static void SetObjectState(Transform t, OState s)
	{
		if (I.aSystems[I.index[t.tag]].systemObjectData.ContainsKey(t))
		{
			I.aSystems[I.index[t.tag]].systemObjectData[t].ObjectState = s;
            Messenger<GameObject>.Broadcast("ObjectStateChange", t.gameObject);

		}
	}

	
    /// <summary>
    /// Same as the two-argument overload, except the broadcast is sent only when notify is true.
    /// </summary>
    public static void SetObjectState(Transform t, OState s, bool notify)
    {
        if (I.aSystems[I.index[t.tag]].systemObjectData.ContainsKey(t))
        {

            I.aSystems[I.index[t.tag]].systemObjectData[t].ObjectState = s;

            if (notify)
            {
                    Messenger<GameObject>.Broadcast("ObjectStateChange", t.gameObject);
            }
        }
    }

   

	public static void SetObjectMetaState(Transform t, OState s)
	{
		if (I.aSystems[I.index[t.tag]].systemObjectData.ContainsKey(t))
		{
			I.aSystems[I.index[t.tag]].systemObjectData[t].ObjectMetaState = s;
		}
	}

	public static OState GetObjectState(Transform t)
	{
		if (I.aSystems[I.index[t.tag]].systemObjectData.ContainsKey(t))
		{
			var c = I.aSystems[I.index[t.tag]].systemObjectData[t];
			return c.ObjectState;
		}

		return OState.None;
	}

	public static OState GetObjectMetaState(Transform t)
	{
		if (I.aSystems[I.index[t.tag]].systemObjectData.ContainsKey(t))
		{
			var c = I.aSystems[I.index[t.tag]].systemObjectData[t];
			return c.ObjectMetaState;
		}

		return OState.None;
	}


	/// <summary>
	/// Returns the color of the stored material, or Color.black when t is not registered.
	/// </summary>
	public static Color GetObjectColor(Transform t)
	{
		if (I.aSystems[I.index[t.tag]].systemObjectData.ContainsKey(t))
		{
			var c = I.aSystems[I.index[t.tag]].systemObjectData[t];

			return c.ObjectMaterial.color;
		}

		return Color.black;
	}

	public static void SetObjectColor(Transform t, Color c)
	{
		if (I.aSystems[I.index[t.tag]].systemObjectData.ContainsKey(t))
		{
			var m = I.aSystems[I.index[t.tag]].systemObjectData[t];
			m.ObjectMaterial.color = c;
		}
	}


	public static void PrintSystemObjectData(string s)
	{
		var list = I.aSystems[I.index[s]].systemObjectData;
		foreach (var t in list)
		{
			Debug.Log("key: " + t.Key + " val1: " + t.Value.ObjectState + " val2: " + t.Value.ObjectMaterial + " val3: " + t.Value.ObjectMetaState);
		}
	}








	public static void SetSystemVisibility(string s, bool b)
	{
		if (I.index.ContainsKey(s))
		{
			I.aSystems[I.index[s]].IsVisible = b;
		} else {
			Debug.LogError("System is not present in the SystemList");
		}
	}

	public static void SetIsSystemProcessed(string s, bool b)
	{
		if (I.index.ContainsKey(s))
		{
			I.aSystems[I.index[s]].IsProcessed = b;
		} else {
			Debug.LogError("System is not present in the SystemList");
		}
	}



	public static void SetSystemReactivity(string s, bool b)
	{
		if (I.index.ContainsKey(s))
		{
			I.aSystems[I.index[s]].IsReactive = b;
		} else {
			Debug.LogError("System is not present in the SystemList");
		}
	}




	/// <summary>
	/// The string overload logs an error for an unknown name and returns false; the int overload
	/// indexes the array directly.
	/// </summary>
	public static bool IsSystemAvailable(string s)
	{
		if (I.index.ContainsKey(s))
		{
			return I.aSystems[I.index[s]].available;
		} else {
			Debug.LogError("System is not present in the SystemList");
		}
		
		return false;
	}

	public static bool IsSystemAvailable(int index)
	{
		return I.aSystems[index].available;
	}



	/// <summary>
	/// For a known name this returns the same string that was passed in, since the index is keyed
	/// by these names; unknown names give null.
	/// </summary>
	public static string GetSystemName(string s)
	{
		if (I.index.ContainsKey(s))
		{
			return I.aSystems[I.index[s]].name;
		} else {
			Debug.LogError("No system with: " + s + " name!");
		}

		return null;
	}


	public static string GetSystemName(int index)
	{
		return I.aSystems[index].name;
	}

	/// <summary>
	/// These string overloads skip the ContainsKey check, so an unknown name throws instead of
	/// logging.
	/// </summary>
	public static bool IsSystemVisible(string s)
	{
		return I.aSystems[I.index[s]].IsVisible;
	}
	public static bool IsSystemVisible(int index)
	{
		return I.aSystems[index].IsVisible;
	}

	public static bool SystemHasColliders(string s)
	{
		return I.aSystems[I.index[s]].HasColliders;
	}

	public static bool SystemHasColliders(int index)
	{
		return I.aSystems[index].HasColliders;
	}

	public static bool IsSystemLoading(string s)
	{
		return I.aSystems[I.index[s]].IsLoadingStarted;
	}

	public static bool IsSystemLoading(int index)
	{
		return I.aSystems[index].IsLoadingStarted;
	}



	public static bool IsSystemProcessed(string s)
	{
		return I.aSystems[I.index[s]].IsProcessed;
	}

	public static bool IsSystemProcessed(int index)
	{
		return I.aSystems[index].IsProcessed;
	}



	public static bool IsSystemLoaded(string s)
	{
		return I.aSystems[I.index[s]].IsLoaded;
	}

	public static bool IsSystemLoaded(int index)
	{
		return I.aSystems[index].IsLoaded;
	}



	/// <summary>
	/// The tag is the system's name, which is why tag-based lookups can go through index.
	/// </summary>
	public static string GetSystemTag(int index)
	{
		return I.aSystems[index].name;
	}

	void OnDatabaseRefresh(string s)
	{
	}




	/// <summary>
	/// Marks each system whose name appears in s, and leaves the rest as they were. For example,
	/// with systems [A, B, C] and s = [C, X], only C becomes available and X is ignored. A null
	/// list does nothing.
	/// </summary>
	void AvailableSystems(params string[] s)
	{
		if (s == null)
		{
			return;
		}

		for (int i = 0; i < aSystems.Length; i++)
		{
			foreach (var item in s)
			{
				if (aSystems[i].name == item)
				{
					aSystems[i].available = true;
				}

			}
		}
	}

    public void OnApplicationQuit()
    {
        _i = null;
    }
}
