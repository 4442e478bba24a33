/*
 * Switches the scene to a predefined view on click. It hides everything, then, for each configured
 * system that is loaded, shows or hides the listed groups and objects, and finally sends the
 * camera target toward an optional focus object. DataViewSystem holds one system's tag and four
 * name lists. Only renderers tagged with the system's tag change, and each change sets renderer
 * visibility, layer and DB object state together.
 */
using UnityEngine;
[System.Serializable]
public class DataViewSystem
{
    /// <summary>
    /// Also forms the group tag (tag + " Group", e.g. "Sys Group") used to find groups, and decides
    /// which renderers are changed.
    /// </summary>
    public string tag;
    public string[] groupToUnhide;
    public string[] groupToHide;
    /// <summary>
    /// These names go to GameObject.Find, which searches the whole scene and only finds active
    /// objects.
    /// </summary>
    public string[] objectsToUnhide;
    public string[] objectsToHide;

}

public class DataViewControl : MonoBehaviour {
    
    public GameObject cameraTarget;
    public DataViewSystem[] dataViewSystem;
    public string objectToFocus;
    void Start()
    {
        if (cameraTarget == null)
        {
            // Fallback lookup by the exact name "Camera Target" when the field was left empty.
            cameraTarget = GameObject.Find("Camera Target");
            if (cameraTarget == null)
            {
                Debug.LogError("There is not object called camera target in the scene");
            }
        }
    }

    void OnClick()
    {
        Messenger.Broadcast("EnterDataView");
        DB.HideAllFromView();
        // Systems that are not loaded are skipped, so their names are never looked up.
        for (int i = 0; i < dataViewSystem.Length; i++)
        {
            if (DB.IsSystemLoaded(dataViewSystem[i].tag))
            {
                //Unhide the parts here
                foreach (string readParts in dataViewSystem[i].groupToUnhide)
                {
                    GameObject tempRemoveElements;
                    tempRemoveElements = null;
                    string groupTag = dataViewSystem[i].tag + " Group";
                    Debug.Log("Group Tag: " + groupTag);
                    //This is null so lets get the group of where it is...
                    GameObject[] groups = GameObject.FindGameObjectsWithTag(groupTag);
                    foreach (GameObject group in groups)
                    {
                        if (group.name == readParts)
                        {
                            tempRemoveElements = group;
                        }
                    }

                    // Includes the group's own renderer and, by default, only renderers on active
                    // objects.
                    Renderer[] rr = tempRemoveElements.GetComponentsInChildren<Renderer>();

                    foreach (Renderer r in rr)
                    {
                        // Renderers with another tag under the same group are left untouched.
                        if (r.tag == dataViewSystem[i].tag)
                        {
                            r.enabled = true;//return to original opacity...
                            r.gameObject.layer = GAME.LayerCenter.Default;
                            DB.SetObjectState(r.transform, OState.Solid, true);

                        }
                    }
                }
                //Hide the parts here
                foreach (string readParts in dataViewSystem[i].groupToHide)
                {
                    GameObject tempRemoveElements;
                    tempRemoveElements = null;
                    string groupTag = dataViewSystem[i].tag + " Group";
                    Debug.Log("Group Tag: " + groupTag);
                    //This is null so lets get the group of where it is...
                    GameObject[] groups = GameObject.FindGameObjectsWithTag(groupTag);
                    foreach (GameObject group in groups)
                    {
                        if (group.name == readParts)
                        {
                            tempRemoveElements = group;
                        }
                    }

                    Renderer[] rr = tempRemoveElements.GetComponentsInChildren<Renderer>();

                    foreach (Renderer r in rr)
                    {
                        if (r.tag == dataViewSystem[i].tag)
                        {
                            r.enabled = false;
                            r.gameObject.layer = GAME.LayerCenter.Ignoreraycast;
                            DB.SetObjectState(r.transform, OState.Hidden, true);
                        }
                    }
                }
                //Unhide the parts here
                foreach (string readParts in dataViewSystem[i].objectsToUnhide)
                {
                    // Objects are matched by name anywhere in the scene, not just inside this
                    // system's groups.
                    GameObject tempRemoveElements = GameObject.Find(readParts);
                    Renderer[] rr = tempRemoveElements.GetComponentsInChildren<Renderer>();

                    foreach (Renderer r in rr)
                    {
                        if (r.tag == dataViewSystem[i].tag)
                        {
                            r.enabled = true;//return to original opacity...
                            r.gameObject.layer = GAME.LayerCenter.Default;
                            DB.SetObjectState(r.transform, OState.Solid, true);

                        }
                    }
                }
                //Hide the parts here
                foreach (string readParts in dataViewSystem[i].objectsToHide)
                {
                    GameObject tempRemoveElements = GameObject.Find(readParts);
                    Debug.Log(readParts);
                    Renderer[] rr = tempRemoveElements.GetComponentsInChildren<Renderer>();

                    foreach (Renderer r in rr)
                    {
                        if (r.tag == dataViewSystem[i].tag)
                        {
                            r.enabled = false;
                            r.gameObject.layer = GAME.LayerCenter.Ignoreraycast;
                            DB.SetObjectState(r.transform, OState.Hidden, true);
                        }
                    }
                }
            }
        }
        if (objectToFocus != null)
        {
            GameObject to = GameObject.Find(objectToFocus);
            if (to != null)
            {
                // A new MoveToPosition is added on every click and pointed at the focus object; if
                // no object has that name, the camera target stays put.
                cameraTarget.AddComponent<MoveToPosition>().Init(to);
            }
        }
        
    }
}
