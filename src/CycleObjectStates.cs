/*
 * Cycles model parts through Solid, Transparent and Hidden in response to clicks and Messenger
 * events, and keeps a status sprite in step with the selected object. A single renderer steps to
 * its next state. A group first derives one aggregate state from its child renderers, then
 * advances every child from it. Large groups and whole systems are processed in batches across
 * frames before the hierarchy is told to refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CycleObjectStates : MonoBehaviour
{
	public UIAtlas atlas;
	public UIPanel panel;
	public UILabel label;
	public UISlicedSprite sprite;
	
	/// <summary>
	/// Renderers changed per frame by batched group changes; MakeSystemVisible yields after this
	/// plus five.
	/// </summary>
	private int batchProcess = 20;
	private int batchStep = 20;

	void OnEnable()
	{
		Messenger<GameObject>.AddListener("ObjectNameChange", OnObjectNameChange);
		Messenger<GameObject, UISprite>.AddListener("ChangeObjectStateStatically", OnChangeObjectStateStatically);
		Messenger<GameObject, UISprite>.AddListener("ChangeGroupStateStatically", OnChangeGroupStateStatically);
		Messenger<GameObject>.AddListener("ObjectStateChange", OnObjectStateChange);
		Messenger<GameObject>.AddListener("ChangeObjectState", OnChangeObjectState);
		Messenger<string, bool>.AddListener("MakeSystemVisible", OnSystemVisibilityChange);
		
	}  
	
	void OnDisable()
	{
		Messenger<GameObject>.RemoveListener("ObjectNameChange", OnObjectNameChange);
		Messenger<GameObject, UISprite>.RemoveListener("ChangeObjectStateStatically", OnChangeObjectStateStatically);
		Messenger<GameObject, UISprite>.RemoveListener("ChangeGroupStateStatically", OnChangeGroupStateStatically);
		Messenger<GameObject>.RemoveListener("ObjectStateChange", OnObjectStateChange);
		Messenger<GameObject>.RemoveListener("ChangeObjectState", OnChangeObjectState);
		Messenger<string, bool>.RemoveListener("MakeSystemVisible", OnSystemVisibilityChange);
	}

	void OnClick()
	{
		// Does nothing without a selection; the selected object gets the full cycle, which also
		// updates the status sprite.
		if (OSelection.currentSelection != null) StartCoroutine(CycleObjectState(OSelection.currentSelection));
	}
	
	
	void OnChangeObjectState(GameObject go)
	{
		// Non-selected objects skip the sprite update: mobile builds change a whole group within
		// one frame, and other builds spread it over frames.
		if (go == OSelection.currentSelection) StartCoroutine(CycleObjectState(OSelection.currentSelection));
		else if(GAME.GetBuildType().IsMobile())
		{
			ChangeObjectStateStatically(go);
		}
		else
		{
			StartCoroutine(ChangeObjectState(go));
		}
	}
	
	void OnSystemVisibilityChange(string s, bool b)
	{
		StartCoroutine(MakeSystemVisible(s, b));
	}
	
	IEnumerator MakeSystemVisible(string s, bool b)
	{
		Renderer[] elements = GameObject.Find(s).GetComponentsInChildren<Renderer>();
		
		int processed = 0;
		
		foreach(Renderer r in elements)
		{
			// True makes every renderer Solid and false makes every one Hidden, regardless of its
			// current state; renderers on the found object itself count too.
			if(b)
			{
				ChangeSystemState(r.gameObject, OState.Solid);
			}
			else
			{
				ChangeSystemState(r.gameObject, OState.Hidden);
			}
			processed ++;
			
			// Yields after every 25 renderers: 60 renderers run 25 now, 25 next frame and 10 in
			// the third, then one more frame passes before the refresh.
			if(processed >= (batchProcess + 5))
			{
				processed = 0;
				yield return null;  
			}
		}
		yield return null;
		Messenger.Broadcast("RefreshHierarchy");
	}
	
	void OnChangeGroupStateStatically(GameObject go, UISprite sprite)
	{
		Renderer[] g = go.GetComponentsInChildren<Renderer>();
		float t = 0;
		float th = 0;
		float h = 0;
		
		foreach(Renderer r in g)
		{
			if(DB.GetObjectState(r.transform) == OState.Solid)
			{
				t++;
			}
			else if(DB.GetObjectState(r.transform) == OState.Transparent)
			{
				th++;
			}
			else if(DB.GetObjectState(r.transform) == OState.Hidden)
			{
				h++;
			}
		}
		
		OState acs;
		
		// Solid only if every child is Solid, Hidden only if every child is Hidden, otherwise
		// Transparent, so 3 solid and 1 hidden count as Transparent. With no renderers, zero
		// equals zero and the group counts as Solid.
		if(t == g.Length)
		{
			acs = OState.Solid;
		}
		else if(h == g.Length)
		{
			acs = OState.Hidden;
		}
		else
		{
			acs = OState.Transparent;
		}
		if(acs == OState.Solid)
		{
			sprite.spriteName = "SolidState";
		}
		else if(acs == OState.Hidden)
		{
			sprite.spriteName = "HiddenState";
		}
		else if(acs == OState.Transparent)
		{
			sprite.spriteName = "TransparentState";
		}
		// Every child moves to the state after the aggregate, so a mixed group ends wholly Hidden
		// and an all-hidden group ends wholly Solid.
		foreach(Renderer r in g)
		{
			ChangeGroupStateStatically(r.gameObject, acs);
		}
		
		Messenger.Broadcast("RecheckStateTextures");
	}
	/// <summary>
	/// Applies the successor of s in the cycle Solid, Transparent, Hidden; exactly one branch
	/// matches because s does not change in between.
	/// </summary>
	void ChangeGroupStateStatically(GameObject go, OState s)
	{
		if(s == OState.Solid)
		{
			go.MakeTransparent();
		}
		if(s == OState.Transparent)
		{
			go.MakeHidden();
		}
		if(s == OState.Hidden)
		{
			go.MakeSolid();
		}
	}
	/// <summary>
	/// Unlike the group handler, the sprite here names the state the object moves into.
	/// </summary>
	void OnChangeObjectStateStatically(GameObject go, UISprite sprite)
	{
		OState s = DB.GetObjectState(go.transform);
		if(s == OState.Solid)
		{
			sprite.spriteName = "TransparentState";
			go.MakeTransparent();
		}
		else if(s == OState.Transparent)
		{
			sprite.spriteName = "HiddenState";
			go.MakeHidden();
		}
		else if(s == OState.Hidden)
		{
			sprite.spriteName = "SolidState";
			go.MakeSolid();
		}
		
	}
	void ChangeObjectStateStatically(GameObject go)
	{
		Debug.Log("Statically changing states");
		// An object with its own renderer is cycled alone, even if it also has child renderers.
		if(go.renderer)
		{
			ChangeState(go);			
		}
		else
		{
			Renderer[] g = go.GetComponentsInChildren<Renderer>();
			float t = 0;
			float th = 0;
			float h = 0;
			
			foreach(Renderer r in g)
			{
				if(DB.GetObjectState(r.transform) == OState.Solid)
				{
					t++;
				}
				else if(DB.GetObjectState(r.transform) == OState.Transparent)
				{
					th++;
				}
				else if(DB.GetObjectState(r.transform) == OState.Hidden)
				{
					h++;
				}
			}
			
			OState acs;
			
			if(t == g.Length)
			{
				acs = OState.Solid;
			}
			else if(h == g.Length)
			{
				acs = OState.Hidden;
			}
			else
			{
				acs = OState.Transparent;
			}
			foreach(Renderer r in g)
			{
				ChangeGroupState(r.gameObject, acs);
			}
		}
		
		Messenger.Broadcast("RefreshHierarchy");
	}
	
	IEnumerator ChangeObjectState(GameObject go)
	{
		if(go.renderer)
		{
			ChangeState(go);
			yield return null;
		}
		else
		{
			Renderer[] g = go.GetComponentsInChildren<Renderer>();
			float t = 0;
			float th = 0;
			float h = 0;
			
			foreach(Renderer r in g)
			{
				if(DB.GetObjectState(r.transform) == OState.Solid)
				{
					t++;
				}
				else if(DB.GetObjectState(r.transform) == OState.Transparent)
				{
					th++;
				}
				else if(DB.GetObjectState(r.transform) == OState.Hidden)
				{
					h++;
				}
			}
			
			OState acs;
			
			if(t == g.Length)
			{
				acs = OState.Solid;
			}
			else if(h == g.Length)
			{
				acs = OState.Hidden;
			}
			else
			{
				acs = OState.Transparent;
			}
			int processed = 0;
			// Small groups yield after every child, so 10 children take ten frames; larger ones
			// yield per batch, so 45 children run as 20, 20 and 5, plus a final frame.
			if(g.Length < batchProcess)
			{
				foreach(Renderer r in g)
				{
					ChangeGroupState(r.gameObject, acs);
					yield return null;
				}
			}
			else{
				foreach(Renderer r in g)
				{
					ChangeGroupState(r.gameObject, acs);
					processed ++;
					if(processed >= batchProcess)
					{
						processed = 0;
						yield return null;  
					}
				}
				yield return null;
			}
		}
		Messenger.Broadcast("RefreshHierarchy");
	}
	
	void ChangeGroupState(GameObject go, OState s)
	{
		if(s == OState.Solid)
		{
			go.MakeTransparent();
		}
		if(s == OState.Transparent)
		{
			go.MakeHidden();
		}
		if(s == OState.Hidden)
		{
			go.MakeSolid();
		}
	}
	/// <summary>
	/// Sets an absolute state rather than cycling; states other than Solid and Hidden change
	/// nothing.
	/// </summary>
	void ChangeSystemState(GameObject go, OState s)
	{
		if(s == OState.Solid)
		{
			go.MakeSolid();
		}
		if(s == OState.Hidden)
		{
			go.MakeHidden();
		} 
	}
	void ChangeState(GameObject go)
	{
		OState s = DB.GetObjectState(go.transform);
		if(s == OState.Solid) go.MakeTransparent();
		else if(s == OState.Transparent)
		{
			go.MakeHidden();
		}
		else if(s == OState.Hidden)
		{
			go.MakeSolid();
		}
	}
	
	/// <summary>
	/// Clears the mark, waits for the frame to end, then cycles; the mark is set again only when
	/// the object becomes Solid.
	/// </summary>
	IEnumerator CycleObjectState(GameObject go)
	{
		DB.SetObjectMark(go.transform, false);
		yield return new WaitForEndOfFrame();
		OState s = DB.GetObjectState(go.transform);
		if(s == OState.Solid) go.MakeTransparent();
		else if(s == OState.Transparent)
		{
			go.MakeHidden();
		}
		else if(s == OState.Hidden)
		{
			go.MakeSolid();
			go.Mark();
		}
		yield return  new WaitForEndOfFrame();
		// The sprite and the hierarchy refresh read the state after the change, one frame end
		// later.
		UpdateNGUI(go);
		Messenger.Broadcast("RefreshHierarchy");
		
	}
	void OnObjectNameChange(GameObject go)
	{
		UpdateNGUI(go);
	}
	
	void OnObjectStateChange(GameObject go)
	{
		// The status sprite reflects only the current selection, so changes to other objects are
		// ignored.
		if (go == OSelection.currentSelection) UpdateNGUI(go);
	}
	
	void UpdateNGUI(GameObject go)
	{
		OState s = DB.GetObjectState(go.transform);
		
		UpdateLabel(s);
		
		StartCoroutine(UpdateTexture(s));
	}
	
	void UpdateLabel(OState s)
	{
	}
	
	/// <summary>
	/// Uses the state captured when UpdateNGUI ran and applies it two frame ends later.
	/// </summary>
	IEnumerator UpdateTexture(OState s)
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		if(s == OState.Solid)
		{
			sprite.spriteName = "SolidState";
		}
		else if(s == OState.Transparent)
		{
			sprite.spriteName = "TransparentState";
		}
		else if(s == OState.Hidden)
		{
			sprite.spriteName = "HiddenState";
		}
	}
}
