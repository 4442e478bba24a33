/*
 * Shows text data for the current selection in a label inside a scrollable panel. Enabling the
 * component, or an ObjectNameChange message, calls Refresh. Refresh starts a coroutine that waits
 * for the end of the frame, loads a text resource chosen from the object's tag and name, and
 * writes it to the label. A second coroutine rebuilds view buttons from the prefabs of loaded
 * systems. It tracks each spawned button in buttonsToDelete so CleanUp can destroy them before the
 * next rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DataTabControl : MonoBehaviour 
{
	public UILabel 			dataLabel;
	public GameObject 		viewsTween;
	public UITable 			table;
	public GameObject 		Table;
	public UITable 			viewsTable;
	public UIDraggablePanel 	dataPanel;
	
	public string 			dataPath;
	public string 			dataViewsPrefabPath;
	public GameObject[] 	dataViewsPrefabs;
	public DataView[] 		dataViewPrefabs;
	public GameObject SkeletalSystem;
	
	private TextAsset 		objectData;
	private GameObject NGUIChildProvider;
	
	/// <summary>
	/// Holds every button spawned by RefreshDataViews until CleanUp destroys it.
	/// </summary>
	public List<GameObject>	buttonsToDelete;
	
	#region unity functions
	
	void OnEnable ()
	{ 
		Refresh();
		Messenger< GameObject >.AddListener( "ObjectNameChange", new Callback<GameObject> ( OnObjectNameChange ) );
	}
	
	void OnDisable() 
	{
		Messenger< GameObject >.RemoveListener( "ObjectNameChange", new Callback<GameObject> ( OnObjectNameChange ) );
	}
	
	// Use this for initialization
	void Start () 
	{			
		NGUIChildProvider = new GameObject();
		NGUIChildProvider.name = "NGUIChildrenProvider";
		NGUIChildProvider.transform.parent = dataPanel.transform;
	}
	
	#endregion
	#region data and views tab functions

	void OnObjectNameChange( GameObject go )
	{
		Refresh();
	}
		
	void Refresh ()
	{
		// With no selection, no coroutine starts and the label just shows a prompt.
		if( OSelection.currentSelection != null ) 	
		{ 
			StartCoroutine( RefreshData ( OSelection.currentSelection ) );
		}
		
		else { dataLabel.text = " \nSelect an object first!"; }		 
	}
	
	IEnumerator RefreshData ( GameObject go )
	{
		// Loading is put off to the end of the current frame, so the label is written after this
		// frame's updates.
		yield return new WaitForEndOfFrame ();
		
		if( dataLabel == null )
			Debug.Log ("Data not activated yet!");
		
		else
		{
			// Path is dataPath/tag/name-up-to-first-comma. For example, dataPath "Data", tag
			// "Bone" and name "Femur,2" give "Data/Bone/Femur".
			objectData = (TextAsset) Resources.Load ( dataPath + "/" + go.tag + "/" + ProcessName( go.name ), typeof(TextAsset) );
				
			if( objectData != null )
			{ 
				// The label shows a blank line, the full object name, an empty line, then the
				// asset text.
				dataLabel.text = ProcessTextAsset( objectData, go.name );
			}
			
			else { dataLabel.text = " \nNo data available yet!"; }
			
			// Repositioning runs if either the panel or the table is active.
			if( dataPanel.gameObject.active || table.gameObject.active )
			{
				table.Reposition();
				dataPanel.ResetPosition();
			}
		}
		
		yield return null;
	}
	#endregion
	
	#region data views
		
	IEnumerator RefreshDataViews()
	{
		yield return new WaitForEndOfFrame ();
		
		CleanUp();

		if( OSelection.currentSelection != null )
		{
			foreach( DataView dvp in dataViewPrefabs )
			{
				if( DB.IsSystemLoaded( dvp.tag ) )
				{
					foreach( GameObject go in dvp.viewButtons )
					{
						NGUIChildProvider = NGUITools.AddChild( viewsTable.gameObject, go );
							buttonsToDelete.Add( NGUIChildProvider );
								viewsTable.Reposition();									
					}
				}	
			}
		}
		
		viewsTable.Reposition();
		table.Reposition();
		
		yield return null;
	}

	/// <summary>
	/// Destroys each tracked button and empties the list, so a rebuild never stacks on old buttons.
	/// </summary>
	private void CleanUp ()
	{
		Debug.Log ("Clean Up");

		foreach ( GameObject button in buttonsToDelete )
		{
			Destroy ( button );
		}
		
		buttonsToDelete.Clear();
		
		viewsTable.Reposition();
	}
			
	/// <summary>
	/// Returns the last prefab whose name equals tag, or null when none matches.
	/// </summary>
	private GameObject GetDataViewInfoPrefab ( string tag )
	{		
		GameObject foundPrefab = null;
		
		foreach ( GameObject prefab in dataViewsPrefabs  )
		{
			if( prefab.name == tag ) { foundPrefab = prefab; }
		} 
		
		return foundPrefab;
	}
	
	/// <summary>
	/// Returns the text before the first comma, or the whole name when it has no comma.
	/// </summary>
	private string ProcessName ( string name )
	{
		string[] parts = name.Split ( ","[0] );
		return parts[0];		
	}
	
	private string ProcessTextAsset ( TextAsset ta, string on )
	{
		string myTextAsset = "\n" + on + "\n\n" + ta.text.ToString();
		return myTextAsset;
	}
	
	#endregion
}
