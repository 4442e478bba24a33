/*
 * Rebuilds a list of all systems in availableSystemsGrid whenever RefreshHierarchy is broadcast.
 * AvailableSystems waits for CleanUpGrid, which destroys the old rows and yields a frame, and then
 * GetAvailableSystems adds one row per system index. The rows are named and labelled like
 * HControl's system rows: "_n$Name", a "[PRO] " prefix when DB.IsSystemAvailable is false, and a
 * SolidState or HiddenState icon from DB.IsSystemLoaded. Start creates the state machine in
 * StateSystems and adds a placeholder child under mainTable.
 */
using System.Collections;
using UnityEngine;

public class SystemsControl : MonoBehaviour
{
	
	public GameObject groupPrefab;
	
	public UITable mainTable;
	
	public UIGrid availableSystemsGrid;
	
	private SKStateMachine<SystemsControl> FSM;
	
	private GameObject _go;
	
	private string separator = "$";

	private void OnEnable()
	{
		Messenger.AddListener("RefreshHierarchy", OnSystemLoad);
	}

	private void OnDisable()
	{
		Messenger.RemoveListener("RefreshHierarchy", OnSystemLoad);
	}

	private void Start()
	{
		FSM = new SKStateMachine<SystemsControl>(this, new StateSystems());
		_go = new GameObject();
		_go.name = "Available Systems Provider";
		_go.transform.parent = mainTable.transform;
	}

	private void OnSystemLoad()
	{
		StartCoroutine(AvailableSystems());
	}

	private IEnumerator AvailableSystems()
	{
		yield return StartCoroutine(CleanUpGrid());
		GetAvailableSystems();
	}

	private void GetAvailableSystems()
	{
		Debug.Log("Get Available Systems!");
		for (int i = 0; i < DB.GetSystemCount(); i++)
		{
			_go = NGUITools.AddChild(availableSystemsGrid.gameObject, groupPrefab);
			_go.name = "_" + (i + 1) + separator + DB.GetSystemName(i);
			if (DB.IsSystemAvailable(i))
			{
				_go.GetComponentInChildren<UILabel>().text = DB.GetSystemName(i);
			}
			else
			{
				_go.GetComponentInChildren<UILabel>().text = "[PRO] " + DB.GetSystemName(i);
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
			availableSystemsGrid.Reposition();
			mainTable.Reposition();
		}
	}

	/// <summary>
	/// The grid appears in its own child list and is kept by its name; the frame yield lets Destroy
	/// finish before new rows are added.
	/// </summary>
	private IEnumerator CleanUpGrid()
	{
		Transform[] gridMembers = availableSystemsGrid.GetComponentsInChildren<Transform>();
		if (gridMembers.Length != 0)
		{
			foreach (Transform t in gridMembers)
			{
				if (t.name != "AvailableSystemsGrid")
				{
					Destroy(t.gameObject);
				}
			}
			yield return null;
		}
		else
		{
			Debug.Log("No members here");
		}
		availableSystemsGrid.Reposition();
		mainTable.Reposition();
	}
}
