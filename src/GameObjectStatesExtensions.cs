using System.Linq;
using UnityEngine;

/// <summary>
/// State changes of a model part. Solid, Transparent and Hidden go through the part's OFSM, which
/// applies the state and records it in DB; Mark records the mark in DB and broadcasts MarkObject
/// for OMarker. InRadius and OutOfRadius show and hide a part for the region radius without
/// changing its state.
/// </summary>
public static class GameObjectStatesExtensions
{
	private static void ChangeState(GameObject go, OState s)
	{
		OFSM fsm = go.GetComponent<OFSM>();
		if (fsm == null)
		{
			fsm = go.AddComponent<OFSM>();
		}
		fsm.Init(s);
	}

	public static void MakeSolid(this GameObject go)
	{
		ChangeState(go, OState.Solid);
	}

	public static void MakeSolid(this GameObject go, NotifyStateChange notify)
	{
		if (notify == NotifyStateChange.on)
		{
			go.MakeSolid();
		}
		else
		{
			go.MakeSolidNoNotify();
		}
	}

	public static void MakeSolidNoNotify(this GameObject go)
	{
		go.renderer.enabled = true;
		go.layer = GAME.LayerCenter.Default;
		go.renderer.material.shader = Shader.Find("Diffuse");
		DB.SetObjectState(go.transform, OState.Solid, false);
	}

	public static void MakeTransparent(this GameObject go)
	{
		ChangeState(go, OState.Transparent);
	}

	public static void MakeHidden(this GameObject go)
	{
		ChangeState(go, OState.Hidden);
	}

	public static void Mark(this GameObject go)
	{
		DB.SetObjectMark(go.transform, true);
		Messenger<GameObject>.Broadcast("MarkObject", go);
	}

	public static void InRadius(this GameObject go)
	{
		if (DB.GetObjectState(go.transform) != OState.Hidden)
		{
			go.renderer.enabled = true;
			go.layer = GAME.LayerCenter.Default;
		}
	}

	public static void OutOfRadius(this GameObject go)
	{
		go.renderer.enabled = false;
		go.layer = GAME.LayerCenter.Ignoreraycast;
	}

	public static T[] GetInterfacesInChildren<T>(this GameObject go) where T : class
	{
		return go.GetComponentsInChildren<MonoBehaviour>().OfType<T>().ToArray();
	}
}
