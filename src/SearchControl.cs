/*
 * Runs a live search panel. Changes to the input run a DB search, and UpdateGrid rebuilds
 * resultsGrid from the results over several frames, adding one row per result and then one row per
 * entry in searchDummyObjectControl. CleanUpGrid removes the click handlers, destroys the old rows
 * and waits a frame, and every rebuild waits for it first. The exit button and ResetObjects clear
 * the grid or restore the placeholder text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SearchControl : MonoBehaviour
{
	
	private UIInput input;
	
	public GameObject searchExitButton;
	
	public UITable mainTable;
	
	public UIGrid resultsGrid;
	
	public List<Transform> searchResults;
	
	public GameObject objectPrefab;
	
	public GameObject groupPrefab;
	
	public SearchDummyObjectControl searchDummyObjectControl;
	
	private GameObject _go;
	
	private string empty = string.Empty;
	
	private string separator = "$";

	private void OnEnable()
	{
		Messenger.AddListener("ResetObjects", OnResetObjects);
		UIEventListener.Get(searchExitButton).onClick += OnExitSearch;
	}

	private void OnDisable()
	{
		Messenger.RemoveListener("ResetObjects", OnResetObjects);
		UIEventListener.Get(searchExitButton).onClick -= OnExitSearch;
	}

	private void OnExitSearch(GameObject go)
	{
		StartCoroutine(CleanUpGrid());
		input.text = "Type here...";
	}

	private void OnResetObjects()
	{
		input.text = "Type here...";
	}

	private void OnSubmit(string inputString)
	{
		Debug.Log("OnSubmit: " + inputString);
	}

	/// <summary>
	/// On platforms other than Android and iPhone, the search reruns on every change: at three or
	/// more characters the grid is rebuilt, below that it is emptied. StopAllCoroutines first ends
	/// an unfinished update, so an older query stops adding rows.
	/// </summary>
	private void OnInputChanged()
	{
		StopAllCoroutines();
		SetFocus();
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if (input.text.Length >= 3)
			{
				searchResults = DB.GetObjectsFromSearchQuery(input.text);
				StartCoroutine(UpdateGrid(searchResults));
			}
			else
			{
				StartCoroutine(CleanUpGrid());
			}
		}
	}

	private void OnClick()
	{
		StartCoroutine(CleanUpGrid());
		input.text = empty;
	}

	/// <summary>
	/// Resolves the clicked row's scene object from the name part of the row name, and only logs
	/// it.
	/// </summary>
	private void OnSearchItemClick(GameObject go)
	{
		Debug.Log("CLICKED!");
		GameObject clicked = null;
		if (go.name == "HLabel")
		{
			clicked = GameObject.Find(ProcessName(go.transform.parent.name));
			if (clicked != null) Debug.Log("HLABEL PRESSED! " + clicked.name);
		}
		else if (go.name == "HButton")
		{
			clicked = GameObject.Find(ProcessName(go.transform.parent.name));
			if (clicked != null) Debug.Log("HBUTTON PRESSED! " + clicked.name);
		}
	}

	public void Init(string query)
	{
		input = gameObject.GetComponent<UIInput>();
		input.text = query;
	}

	private void Start()
	{
		_go = new GameObject();
		_go.name = "NGUI Children Provider";
		_go.transform.parent = mainTable.transform;
		Init("Type here...");
	}

	/// <summary>
	/// The counter i advances only on object rows, so group rows and appended rows reuse it:
	/// results object A, group G, object B give rows "1$A", "_2$G" and "2$B". A frame is yielded
	/// after each row. Appended rows read objectName[j] and systemName[j], are labelled "object
	/// [system]" and get a HiddenState icon. Click handlers are added only after every row exists,
	/// so rows get them only when the update runs to the end.
	/// </summary>
	private IEnumerator UpdateGrid(List<Transform> results)
	{
		yield return StartCoroutine(CleanUpGrid());
		int i = 0;
		foreach (Transform t in results)
		{
			if (t.renderer)
			{
				_go = NGUITools.AddChild(resultsGrid.gameObject, objectPrefab);
				_go.name = i + 1 + separator + t.name;
				_go.GetComponentInChildren<UILabel>().text = t.name;
				UISprite sprite = _go.GetComponentInChildren<UISprite>();
				OState objectState = DB.GetObjectState(t);
				if (objectState == OState.Solid)
				{
					sprite.spriteName = "SolidState";
				}
				else if (objectState == OState.Transparent)
				{
					sprite.spriteName = "TransparentState";
				}
				else if (objectState == OState.Hidden)
				{
					sprite.spriteName = "HiddenState";
				}
				resultsGrid.Reposition();
				mainTable.Reposition();
				i++;
			}
			else
			{
				_go = NGUITools.AddChild(resultsGrid.gameObject, groupPrefab);
				_go.name = "_" + (i + 1) + separator + t.name;
				UISprite sprite = _go.GetComponentInChildren<UISprite>();
				OState groupState = DB.GetGroupState(t.gameObject);
				if (groupState == OState.Solid)
				{
					sprite.spriteName = "SolidState";
				}
				else if (groupState == OState.Transparent)
				{
					sprite.spriteName = "TransparentState";
				}
				else if (groupState == OState.Hidden)
				{
					sprite.spriteName = "HiddenState";
				}
			}
			_go.GetComponentInChildren<UILabel>().text = t.name;
			yield return null;
		}
		for (int j = 0; j < searchDummyObjectControl.systemName.Count; j++)
		{
			_go = NGUITools.AddChild(resultsGrid.gameObject, groupPrefab);
			_go.name = "_" + (i + 1) + separator + searchDummyObjectControl.objectName[j];
			UISprite sprite = _go.GetComponentInChildren<UISprite>();
			sprite.spriteName = "HiddenState";
			_go.GetComponentInChildren<UILabel>().text = searchDummyObjectControl.objectName[j] + " [" + searchDummyObjectControl.systemName[j] + "]";
			resultsGrid.Reposition();
			mainTable.Reposition();
			yield return null;
		}
		Transform[] elements = resultsGrid.gameObject.GetComponentsInChildren<Transform>();
		Debug.Log("Elements : " + elements.Length);
		foreach (Transform element in elements)
		{
			if (element.name == "HButton" || element.name == "HLabel")
			{
				Debug.Log("Subscribe : " + element.parent.name);
				UIEventListener.Get(element.gameObject).onClick += OnSearchItemClick;
			}
		}
		resultsGrid.Reposition();
		mainTable.Reposition();
		yield return null;
	}

	/// <summary>
	/// The grid appears in its own child list and is kept by its name. Handlers are removed before
	/// the rows are destroyed, and the frame yield lets the destruction happen before UpdateGrid
	/// adds rows.
	/// </summary>
	private IEnumerator CleanUpGrid()
	{
		Transform[] gridMembers = resultsGrid.GetComponentsInChildren<Transform>();
		if (gridMembers.Length != 0)
		{
			foreach (Transform t in gridMembers)
			{
				if (t.name != "ResultsGrid")
				{
					if (t.name == "HButton" || t.name == "HLabel")
					{
						Debug.Log("Unsubscribe : " + t.name);
						UIEventListener.Get(t.gameObject).onClick -= OnSearchItemClick;
					}
					Destroy(t.gameObject);
				}
			}
			yield return null;
		}
		else
		{
			Debug.Log("No members here");
		}
		resultsGrid.Reposition();
		mainTable.Reposition();
	}

	/// <summary>
	/// Returns the text between the first and second separator, e.g. "_2$G" gives "G".
	/// </summary>
	private string ProcessName(string name)
	{
		string[] parts = name.Split(separator[0]);
		return parts[1];
	}

	/// <summary>
	/// Selection is forced only on platforms other than Android and iPhone.
	/// </summary>
	public void SetFocus()
	{
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			input.selected = true;
		}
	}
}
