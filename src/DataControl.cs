/*
 * Shows a text resource about the selected object in a scrollable label. The text is loaded from
 * Resources by the object's tag and its name before any comma. It refreshes when the data tab
 * becomes active, or when the selection changes while that tab is current and the panel is
 * expanded.
 */
using UnityEngine;

public class DataControl : MonoBehaviour {

    public UILabel data;
    public UIDraggablePanel dataPanel;
    public string dataPath;
    private TextAsset objectData;
    // Use this for initialization
    void OnEnable()
    {
        Messenger<GameObject>.AddListener("ObjectNameChange", OnObjectNameChange);
        Messenger.AddListener("DataTabActive", OnRefresh);
    }
    void OnDisable()
    {
        Messenger<GameObject>.RemoveListener("ObjectNameChange", OnObjectNameChange);
        Messenger.RemoveListener("DataTabActive", OnRefresh);
    }
    void Start () {
        data.text = " \nSelect an object first!";
    }
    void OnRefresh()
    {
        Debug.Log("OnRefresh");
        if (OSelection.currentSelection != null)
            RefreshData(OSelection.currentSelection);
        else
        {
            data.text = " \nSelect an object first!";
        }
    }
    void OnObjectNameChange(GameObject go)
    {
        if (TabButtonsControl.currentTab == TabButtonsControl.tab.Data && TabButtonsControl.PanelExpanded)
        {
            RefreshData(go);
        }
        
    }
    void RefreshData(GameObject go)
    {
        // For dataPath "Data" and an object "Part A, 2" tagged "Sys", this loads "Data/Sys/Part
        // A"; a missing asset gives null.
        objectData = (TextAsset)Resources.Load(dataPath + "/" + go.tag + "/" + ProcessName(go.name),typeof(TextAsset));
        if(objectData != null)
        {
            // The full object name, comma part included, heads the text, followed by a blank line.
            data.text = ProcessTextAsset(objectData, go.name);
        }
        else
        {
            data.text = " \nNo data available yet!";
        }
        // Resets the scroll so the new text is shown within the panel's bounds.
        dataPanel.ResetPosition();
    }
    private string ProcessName(string name)
    {
        // Splits on the comma character; a name without a comma comes back whole.
        string[] splitString = name.Split(","[0]);
        return(splitString[0]);
    }
    private string ProcessTextAsset(TextAsset ta, string on)
    {
        string value = "\n" + on + "\n\n"  + ta.text.ToString();
        return value;
    }
}
