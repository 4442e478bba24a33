/*
 * Drives the hierarchy panel. It lists the systems from DB, or, once a system is opened, the path
 * to a selected object, the contents of a browsed group, or search results, as rows in grid.
 * Message handlers set currentHMode, currentHState and one of target, targetGroup or
 * searchResults, then call RebuildHierarchy, which empties the grid and rebuilds it from that
 * state over later frames. Each row's name joins its index and the object's name with the
 * separator, and the click and recheck handlers read that name back to find the scene object. A
 * row click either broadcasts a message for other components or changes the state and rebuilds
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HControl : MonoBehaviour
{
	
	public Transform root;
	
	public GameObject grid;
	
	public GameObject panel;
	
	public UIGrid hierarchyGrid;
	
	public UITable mainTable;
	
	public UIDraggablePanel draggablePanel;
	
	private GameObject groupPrefab;
	
	private GameObject objectPrefab;
	
	private GameObject searchPrefab;
	
	private GameObject staticLabelPrefab;
	
	private GameObject hierarchySeparator;
	
	public GameObject GroupElement;
	
	public GameObject ObjectElement;
	
	public GameObject SearchElement;
	
	public GameObject GroupElement_Desktop;
	
	public GameObject ObjectElement_Desktop;
	
	/// <summary>
	/// Transforms behind the rows currently built, in row order; row i is named from hierarchy[i],
	/// and OnClick matches label text against this list.
	/// </summary>
	public List<Transform> hierarchy;
	
	public List<Transform> searchResults;
	
	/// <summary>
	/// Text put back into the search field on each rebuild; "Search..." is its resting value.
	/// </summary>
	private string query;
	
	/// <summary>
	/// Object whose path is shown in objects state and whose row label is drawn yellow.
	/// </summary>
	private Transform target;
	
	/// <summary>
	/// Group whose contents are listed in groups state.
	/// </summary>
	private Transform targetGroup;
	
	private hState currentHState;
	
	private hMode currentHMode;
	
	private GameObject _go;
	
	/// <summary>
	/// Joins the index and the name in row names; ProcessName splits on its first character only.
	/// </summary>
	private string separator = "$";
	
	private enum hMode
	{
	
		loadSystem,
	
		viewSystem
	}

	private enum hState
	{
	
		objects,
	
		groups,
	
		search
	}

	/// <summary>
	/// Both refresh messages go to OnRefresh; OnDisable removes every listener, so a disabled panel
	/// gets no rebuild requests.
	/// </summary>
	private void OnEnable()
	{
		Messenger.AddListener("RefreshHierarchyPanel", OnRefresh);
		Messenger.AddListener("RefreshHierarchy", OnRefresh);
		Messenger.AddListener("NewSystemLoaded", OnNewSystemLoaded);
		Messenger.AddListener("ResetObjects", OnReset);
		Messenger<GameObject>.AddListener("LateObjectNameChange", OnLateObjectNameChange);
		Messenger<string>.AddListener("SearchQuery", OnSearchQuery);
		Messenger.AddListener("ExitSearch", OnExitSearch);
		Messenger.AddListener("RecheckStateTextures", OnTextureStateRecheck);
	}

	private void OnDisable()
	{
		Messenger.RemoveListener("RefreshHierarchy", OnRefresh);
		Messenger.RemoveListener("RefreshHierarchyPanel", OnRefresh);
		Messenger.RemoveListener("NewSystemLoaded", OnNewSystemLoaded);
		Messenger.RemoveListener("ResetObjects", OnReset);
		Messenger<GameObject>.RemoveListener("LateObjectNameChange", OnLateObjectNameChange);
		Messenger<string>.RemoveListener("SearchQuery", OnSearchQuery);
		Messenger.RemoveListener("ExitSearch", OnExitSearch);
		Messenger.RemoveListener("RecheckStateTextures", OnTextureStateRecheck);
	}

	private void Start()
	{
		query = "Search...";
		currentHState = hState.objects;
		currentHMode = hMode.loadSystem;
		// The desktop row prefabs are swapped in before the first build, so every row built
		// afterwards uses them.
		if (!GAME.GetBuildType().IsMobile())
		{
			GroupElement = GroupElement_Desktop;
			ObjectElement = ObjectElement_Desktop;
		}
		_go = new GameObject("NGUIChildren");
		_go.transform.parent = draggablePanel.transform;
		// The first build runs in loadSystem mode and so lists the systems.
		StartCoroutine(BuildHierarchy());
	}

	/// <summary>
	/// Example: system index 2 named Bones gives row "_3$Bones". Its label reads "[PRO] Bones" when
	/// DB.IsSystemAvailable(2) is false, and its icon is SolidState or HiddenState from
	/// DB.IsSystemLoaded(2).
	/// </summary>
	private void SetSystemButton(int i)
	{
		_go = NGUITools.AddChild(grid, GroupElement);
		_go.name = "_" + (i + 1) + separator + DB.GetSystemName(i);
		UILabel label = _go.GetComponentInChildren<UILabel>();
		if (DB.IsSystemAvailable(i))
		{
			label.text = DB.GetSystemName(i);
		}
		else
		{
			label.text = "[PRO] " + DB.GetSystemName(i);
		}
		UISprite sprite = _go.GetComponentInChildren<UISprite>();
		if (DB.IsSystemLoaded(i))
		{
			sprite.spriteName = "SolidState";
		}
		else
		{
			sprite.spriteName = "HiddenState";
		}
		// Only the children named HButton and HLabel get the handler, and CleanUpHierarchy has to
		// remove the same handler from them.
		Transform[] componentsInChildren = _go.GetComponentsInChildren<Transform>();
		foreach (Transform transform in componentsInChildren)
		{
			if (transform.name == "HButton" || transform.name == "HLabel")
			{
				UIEventListener.Get(transform.gameObject).onClick += OnSystemClick;
			}
		}
	}

	private void SetObjectButton(int i)
	{
		_go = NGUITools.AddChild(grid, ObjectElement);
		// Object rows have no leading underscore, e.g. hierarchy[0] named Femur gives "1$Femur".
		_go.name = (i + 1) + separator + hierarchy[i].name;
		// The match is by name, so a row whose name equals the target's name is highlighted.
		if (target != null && target.name == hierarchy[i].name)
		{
			_go.GetComponentInChildren<UILabel>().color = Color.yellow;
		}
		UISprite sprite = _go.GetComponentInChildren<UISprite>();
		SetElementStateTexture(sprite, i);
		_go.GetComponentInChildren<UILabel>().text = hierarchy[i].name;
		Transform[] componentsInChildren = _go.GetComponentsInChildren<Transform>();
		foreach (Transform transform in componentsInChildren)
		{
			if (transform.name == "HButton" || transform.name == "HLabel")
			{
				UIEventListener.Get(transform.gameObject).onClick += OnClick;
			}
		}
	}

	private void SetGroupButton(int i)
	{
		_go = NGUITools.AddChild(grid, GroupElement);
		_go.name = "_" + (i + 1) + separator + hierarchy[i].name;
		UISprite sprite = _go.GetComponentInChildren<UISprite>();
		SetElementStateTexture(sprite, i);
		_go.GetComponentInChildren<UILabel>().text = hierarchy[i].name;
		Transform[] componentsInChildren = _go.GetComponentsInChildren<Transform>();
		foreach (Transform transform in componentsInChildren)
		{
			if (transform.name == "HButton" || transform.name == "HLabel")
			{
				UIEventListener.Get(transform.gameObject).onClick += OnClick;
			}
		}
	}

	/// <summary>
	/// Any OState other than Solid, Transparent or Hidden leaves the prefab's sprite unchanged.
	/// </summary>
	private void SetElementStateTexture(UISprite sprite, int i)
	{
		OState groupState = DB.GetGroupState(hierarchy[i].gameObject);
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

	/// <summary>
	/// The field is recreated on every view build, so query carries the typed text across rebuilds;
	/// focus is restored only in search state.
	/// </summary>
	private void AddSearchField()
	{
		_go = NGUITools.AddChild(grid, SearchElement);
		_go.GetComponentInChildren<UIInput>().gameObject.AddComponent<HierarchySearch>().Init(query);
		if (currentHState == hState.search)
		{
			_go.GetComponentInChildren<UIInput>().gameObject.GetComponent<HierarchySearch>().SetFocus();
		}
		// The name "_0$Search" makes ProcessName return "Search", which OnTextureStateRecheck
		// skips, and index 0 keeps it apart from the rows numbered from 1.
		_go.name = "_0" + separator + "Search";
	}

	/// <summary>
	/// Builds rows for the current mode and state; Start starts it, and so does Rebuild once the
	/// grid is empty.
	/// </summary>
	private IEnumerator BuildHierarchy()
	{
		if (currentHMode == hMode.loadSystem)
		{
			// System rows are added at the end of the frame rather than at once.
			yield return new WaitForEndOfFrame();
			for (int i = 0; i < DB.GetSystemCount(); i++)
			{
				SetSystemButton(i);
			}
		}
		else if (target == null && targetGroup == null)
		{
			// Viewing a system with nothing chosen falls back to browsing root, and the build
			// restarts in groups state.
			targetGroup = root;
			currentHState = hState.groups;
			RebuildHierarchy();
		}
		else
		{
			AddSearchField();
			if (currentHState == hState.objects)
			{
				// If the target or group is null, hierarchy keeps its previous list.
				if (target != null)
				{
					hierarchy = ObjectHierarchy.GetPath(target, true);
				}
			}
			else if (currentHState == hState.groups)
			{
				if (targetGroup != null)
				{
					hierarchy = ObjectHierarchy.GetBrowsingPath(targetGroup, true);
				}
			}
			else if (currentHState == hState.search)
			{
				hierarchy = searchResults;
			}
			// A transform with a renderer becomes an object row; any other transform becomes a
			// group row.
			for (int i = 0; i < hierarchy.Count; i++)
			{
				if (hierarchy[i].renderer)
				{
					SetObjectButton(i);
				}
				else
				{
					SetGroupButton(i);
				}
			}
		}
		// Runs in every branch to lay out the new rows, and scrolls the panel back to its start
		// when the panel is showing.
		hierarchyGrid.Reposition();
		if (draggablePanel.gameObject.active)
		{
			draggablePanel.ResetPosition();
		}
		yield return null;
	}

	/// <summary>
	/// Does nothing while the draggable panel is inactive, so state changes made then show only at
	/// the next rebuild. One such rebuild is OnRefresh, run when HierarchyPanelRefresh broadcasts
	/// RefreshHierarchyPanel. StopAllCoroutines ends an unfinished build before the new one clears
	/// and refills the grid.
	/// </summary>
	private void RebuildHierarchy()
	{
		if (draggablePanel.gameObject.active)
		{
			StopAllCoroutines();
			StartCoroutine(Rebuild());
		}
	}

	private IEnumerator Rebuild()
	{
		// The cleanup yields one frame, and Destroy takes effect by the end of the frame, so the
		// old rows are gone before new ones are added.
		yield return StartCoroutine(CleanUpHierarchy());
		StartCoroutine(BuildHierarchy());
	}

	private IEnumerator CleanUpHierarchy()
	{
		// GetComponentsInChildren without includeInactive skips inactive objects, so the grid is
		// activated first or its rows would not be found.
		if (!grid.active)
		{
			NGUITools.SetActive(grid, true);
		}
		Transform[] hierarchyElements = grid.GetComponentsInChildren<Transform>();
		if (hierarchyElements.Length != 0)
		{
			foreach (Transform t in hierarchyElements)
			{
				// The grid itself is in the result and is kept by its name.
				if (t.name != "ElementsGrid")
				{
					if (t.name == "HButton" || t.name == "HLabel")
					{
						// Which handler is removed depends on whether the row name contains an
						// underscore.
						if (t.parent.name.Contains("_"))
						{
							UIEventListener.Get(t.gameObject).onClick -= OnSystemClick;
						}
						else
						{
							UIEventListener.Get(t.gameObject).onClick -= OnClick;
						}
					}
					Destroy(t.gameObject);
				}
			}
		}
		else
		{
			Debug.Log("No members here");
		}
		yield return null;
	}

	/// <summary>
	/// If the renamed object has no row, it becomes the target and the view is rebuilt; otherwise
	/// the rows are updated in place without a rebuild.
	/// </summary>
	private void OnLateObjectNameChange(GameObject go)
	{
		if (draggablePanel.gameObject.active)
		{
			Transform selected = go.transform;
			bool notListed = true;
			Transform[] elements = hierarchyGrid.gameObject.GetComponentsInChildren<Transform>();
			foreach (Transform element in elements)
			{
				// A row matches when the object's name equals the name part of the row name.
				if (element.name == "HLabel" && selected.name == ProcessGridElementName(element.parent.name))
				{
					notListed = false;
				}
			}
			if (notListed)
			{
				target = selected;
				currentHState = hState.objects;
				currentHMode = hMode.viewSystem;
				RebuildHierarchy();
				return;
			}
			Transform previousTarget = target;
			target = selected;
			currentHState = hState.objects;
			currentHMode = hMode.viewSystem;
			// The listed object is made solid, and its row icon is set to SolidState below to
			// match.
			selected.gameObject.MakeSolid(NotifyStateChange.on);
			foreach (Transform element in elements)
			{
				if (element.name != "HLabel")
				{
					continue;
				}
				// The new target's row turns yellow with a solid icon, and the previous target's
				// row turns back to white.
				if (selected.name == ProcessGridElementName(element.parent.name))
				{
					element.parent.gameObject.GetComponentInChildren<UILabel>().color = Color.yellow;
					Transform[] rowParts = element.parent.gameObject.GetComponentsInChildren<Transform>();
					foreach (Transform rowPart in rowParts)
					{
						if (rowPart.name == "HButton")
						{
							rowPart.GetComponentInChildren<UISprite>().spriteName = "SolidState";
						}
					}
				}
				else if (previousTarget != null && previousTarget.name == ProcessGridElementName(element.parent.name))
				{
					element.parent.gameObject.GetComponentInChildren<UILabel>().color = Color.white;
				}
			}
			target = selected;
		}
	}

	/// <summary>
	/// Label clicks use the row's label text with any "[PRO] " prefix stripped, and button clicks
	/// use the name part of the row name. Example: a click on the button of row "_3$Bones" checks
	/// system Bones. If it is loaded and processed, UnloadSystem is broadcast; if it is not loaded,
	/// LoadSystem is broadcast; if it is loaded but not processed, nothing happens.
	/// </summary>
	private void OnSystemClick(GameObject go)
	{
		if (go.name == "HLabel")
		{
			if (DB.IsSystemLoaded(ProcessSystemName(go.GetComponentInChildren<UILabel>().text)))
			{
				// A loaded system is browsed from the scene object found by the label text.
				targetGroup = GameObject.Find(go.GetComponentInChildren<UILabel>().text).transform;
				currentHState = hState.groups;
				currentHMode = hMode.viewSystem;
				RebuildHierarchy();
			}
			else
			{
				Messenger<string>.Broadcast("LoadSystem", ProcessSystemName(go.GetComponentInChildren<UILabel>().text));
			}
		}
		else if (go.name == "HButton")
		{
			if (DB.IsSystemLoaded(ProcessName(go.transform.parent.name)))
			{
				if (DB.IsSystemProcessed(ProcessName(go.transform.parent.name)))
				{
					Messenger<string>.Broadcast("UnloadSystem", ProcessName(go.transform.parent.name));
				}
			}
			else
			{
				Messenger<string>.Broadcast("LoadSystem", ProcessName(go.transform.parent.name));
			}
		}
	}

	/// <summary>
	/// Label clicks look up hierarchy by label text; when several entries match, the last one wins.
	/// </summary>
	private void OnClick(GameObject go)
	{
		if (go.name == "HLabel")
		{
			GameObject clicked = null;
			foreach (Transform item in hierarchy)
			{
				if (item.name == go.GetComponentInChildren<UILabel>().text)
				{
					clicked = item.gameObject;
				}
			}
			// Rendered objects are selected and focused through broadcasts, with no rebuild here.
			// Groups with a parent are browsed. A group with no parent sends the panel back to the
			// system list.
			if (clicked.renderer)
			{
				currentHState = hState.objects;
				query = "Search...";
				Messenger<GameObject>.Broadcast("SelectionChange", clicked);
				Messenger<GameObject>.Broadcast("ChangeTargetFocusTo", clicked);
				Messenger.Broadcast("RadiusControlModeReset");
			}
			else if (clicked.transform.parent != null)
			{
				currentHState = hState.groups;
				targetGroup = clicked.transform;
				RebuildHierarchy();
			}
			else
			{
				currentHMode = hMode.loadSystem;
				RebuildHierarchy();
			}
		}
		else
		{
			if (go.name != "HButton")
			{
				return;
			}
			// Button clicks find the scene object by the row name and broadcast a state change for
			// it together with the row's sprite.
			GameObject part = GameObject.Find(ProcessName(go.transform.parent.name));
			if (part.renderer)
			{
				Messenger<GameObject, UISprite>.Broadcast("ChangeObjectStateStatically", part, go.GetComponentInChildren<UISprite>());
			}
			else
			{
				Messenger<GameObject, UISprite>.Broadcast("ChangeGroupStateStatically", part, go.GetComponentInChildren<UISprite>());
			}
		}
	}

	/// <summary>
	/// Shows the path to the current selection, or the system list when nothing is selected.
	/// </summary>
	private void OnRefresh()
	{
		if (OSelection.currentSelection != null)
		{
			target = OSelection.currentSelection.transform;
			currentHState = hState.objects;
			currentHMode = hMode.viewSystem;
		}
		else
		{
			currentHState = hState.objects;
			currentHMode = hMode.loadSystem;
		}
		RebuildHierarchy();
	}

	private void OnNewSystemLoaded()
	{
		RebuildHierarchy();
	}

	/// <summary>
	/// Only resets state; the next rebuild shows the system list, with the search text back at its
	/// resting value.
	/// </summary>
	private void OnReset()
	{
		target = null;
		targetGroup = null;
		currentHState = hState.objects;
		currentHMode = hMode.loadSystem;
		query = "Search...";
	}

	/// <summary>
	/// The mode is left as it is, so the results show only in viewSystem mode; in loadSystem mode
	/// the rebuild lists the systems instead.
	/// </summary>
	private void OnSearchQuery(string q)
	{
		searchResults = DB.GetObjectsFromSearchQuery(q);
		query = q;
		currentHState = hState.search;
		RebuildHierarchy();
	}

	/// <summary>
	/// With no target, the panel goes back to the system list.
	/// </summary>
	private void OnExitSearch()
	{
		query = "Search...";
		if (target != null)
		{
			currentHState = hState.objects;
			currentHMode = hMode.viewSystem;
		}
		else
		{
			currentHMode = hMode.loadSystem;
		}
		RebuildHierarchy();
	}

	/// <summary>
	/// Updates the icons of existing rows without a rebuild. Each HButton's row name is resolved to
	/// a scene object, and rows whose object is missing are skipped. Rendered objects are mapped
	/// through DB.GetObjectState and groups through DB.GetGroupState.
	/// </summary>
	private void OnTextureStateRecheck()
	{
		Transform[] elements = hierarchyGrid.gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform transform in elements)
		{
			if (transform.name != "HButton" || ProcessGridElementName(transform.parent.name) == "Search")
			{
				continue;
			}
			GameObject part = GameObject.Find(ProcessGridElementName(transform.parent.name));
			if (part == null)
			{
				continue;
			}
			if (part.renderer)
			{
				OState objectState = DB.GetObjectState(part.transform);
				if (objectState == OState.Solid)
				{
					transform.GetComponentInChildren<UISprite>().spriteName = "SolidState";
				}
				else if (objectState == OState.Transparent)
				{
					transform.GetComponentInChildren<UISprite>().spriteName = "TransparentState";
				}
				else if (objectState == OState.Hidden)
				{
					transform.GetComponentInChildren<UISprite>().spriteName = "HiddenState";
				}
				continue;
			}
			OState groupState = DB.GetGroupState(part);
			if (groupState == OState.Solid)
			{
				transform.GetComponentInChildren<UISprite>().spriteName = "SolidState";
			}
			else if (groupState == OState.Transparent)
			{
				transform.GetComponentInChildren<UISprite>().spriteName = "TransparentState";
			}
			else if (groupState == OState.Hidden)
			{
				transform.GetComponentInChildren<UISprite>().spriteName = "HiddenState";
			}
		}
	}

	private string ProcessGridElementName(string name)
	{
		return ProcessName(name);
	}

	/// <summary>
	/// Expects a name containing the separator and returns the text between its first and second
	/// occurrence, e.g. "_3$Bones" gives "Bones".
	/// </summary>
	private string ProcessName(string name)
	{
		string[] parts = name.Split(separator[0]);
		return parts[1];
	}

	/// <summary>
	/// Strips the "[PRO] " label prefix, e.g. "[PRO] Bones" gives "Bones"; other names are returned
	/// unchanged.
	/// </summary>
	private string ProcessSystemName(string name)
	{
		if (name.Contains("[PRO] "))
		{
			string[] parts = name.Split(new string[] { "[PRO] " }, StringSplitOptions.None);
			return parts[1];
		}
		return name;
	}
}
