/*
 * Fills a table with view buttons for the selected object's tag and keeps the surrounding tables
 * laid out. On enable and on each "ObjectNameChange" it either rebuilds the buttons (a reset
 * button first, then the button prefabs of every DataView whose tag matches) or, with nothing
 * selected, repositions the main table after a delay. Clones are tracked in dataViewButtonsList so
 * CleanUp can destroy them on each rebuild and on disable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class DataViewButtons
{
    public string subTag;
    public GameObject[] viewButtons;
}
[System.Serializable]
public class DataView
{
    /// <summary>
    /// Selection tag this entry applies to; several entries with the same tag all add their
    /// buttons.
    /// </summary>
    public string tag;
    public GameObject[] viewButtons;
}
public class DataViewsMasterControl : MonoBehaviour {
    public UITable dataTable;
    public UITable dataViewsTable;
    public UILabel dataViewLabel;
    public DataView[] dataView;
    public GameObject resetButton;
    public string currentTag;
    /// <summary>
    /// Holds the last clone created; the placeholder made in Start is no longer referenced after
    /// the first rebuild.
    /// </summary>
    private GameObject NGUIChildProvider;
    private List<GameObject> dataViewButtonsList = new List<GameObject>();
    // Use this for initialization
    void OnEnable()
    {
        RefreshTables();
        Refresh();
        Messenger<GameObject>.AddListener("ObjectNameChange", OnObjectNameChange);
        Messenger.AddListener("ResetObjects", OnReset);
        
    }
    void OnDisable()
    {
        CleanUp();
        Messenger<GameObject>.RemoveListener("ObjectNameChange", OnObjectNameChange);
        Messenger.RemoveListener("ResetObjects", OnReset);
    }

    void Start()
    {
        NGUIChildProvider = new GameObject();
        NGUIChildProvider.name = "NGUIChildrenProvider";
        NGUIChildProvider.transform.parent = this.transform;
    }

    void OnSystemObjectChange()
    {
        Debug.Log("SystemObjectChange");
    }
    
    void OnReset()
    {
        dataViewLabel.text = "Predefined Views";
        currentTag = null;
    }
    void OnObjectNameChange(GameObject go)
    {
        Refresh();
    }
    void Refresh()
    {
        if (OSelection.currentSelection != null)
        {
            dataViewLabel.text = "Predefined Views [" + OSelection.currentSelection.tag + "]";
            StartCoroutine(RefreshDataViewButtons());
        }
        else
        {
            Debug.Log("We should refresh the tables");
            StartCoroutine(RefreshMainTable());
            
        }
    }
    void CleanUp()
    {
        if (dataViewButtonsList.Count > 0)
        {
            foreach (GameObject clone in dataViewButtonsList)
            {

                Destroy(clone);
            }
            dataViewButtonsList.Clear();
        }
        RefreshTables();
    }
    IEnumerator RefreshDataViewButtons()
    {
        // Destroy takes effect at the end of the frame, so waiting one frame lets the old buttons
        // leave the table before it is repositioned.
        CleanUp();
        yield return null;
        RefreshTables();
        NGUIChildProvider = NGUITools.AddChild(dataViewsTable.gameObject, resetButton);
        dataViewButtonsList.Add(NGUIChildProvider);
        foreach (DataView dv in dataView)
        {
            if (OSelection.currentSelection.tag == dv.tag)
            {
                foreach (GameObject go in dv.viewButtons)
                {
                        NGUIChildProvider = NGUITools.AddChild(dataViewsTable.gameObject, go);
                        dataViewButtonsList.Add(NGUIChildProvider);
                }
            }
            // Repositions after each entry, matched or not, and the tables are repositioned once
            // more after the loop.
            dataViewsTable.Reposition();
        }
        RefreshTables();
        yield return null;

    }
    void RefreshTables()
    {
        dataViewsTable.Reposition();
        dataTable.Reposition();
    }
    IEnumerator RefreshMainTable()
    {
        // Only the main table is repositioned here, after 0.4 seconds; the view-buttons table is
        // left as it is.
        yield return new WaitForSeconds(0.4f);
        dataTable.Reposition();
    }
}
