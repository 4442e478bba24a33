/*
 * Runs a per-object state machine as a Unity coroutine loop. FSM keeps starting the coroutine
 * whose method name equals currentState, so every OState value it reaches must match an
 * IEnumerator method here. Each state coroutine adds its visual component and then waits or
 * returns. Remove calls Remove on every IRemovable in the hierarchy and copies transitionState
 * into currentState, which advances the loop. Messenger events request changes by writing
 * transitionState, and metaState lets a Transparent object be shown Solid while highlighted and
 * restored afterwards. Init must be called to start the loop.
 */
using UnityEngine;
using System.Collections;

public class OFSM : MonoBehaviour {

	/// <summary>
	/// A state coroutine keeps waiting while currentState equals transitionState, so writing
	/// transitionState is how a change is requested.
	/// </summary>
	public OState 	currentState;
	public OState 	transitionState;
	public OState 	metaState;
	public OState 	metaTransitionState;

	private void OnEnable()
	{
		// TRIGGER
		Messenger<GameObject>.AddListener("ObjectNameChange",OnObjectNameChange);
		Messenger<GameObject,GameObject>.AddListener("HighlightChange",OnHighlightChange);
	}
	
	private void OnDisable()
	{
		// TRIGGER
		Messenger<GameObject>.RemoveListener("ObjectNameChange",OnObjectNameChange);	
		Messenger<GameObject,GameObject>.RemoveListener("HighlightChange",OnHighlightChange);
	}
	
	/// <summary>
	/// Both fields start equal, so the first state waits until an event changes transitionState.
	/// </summary>
	public void Init(OState s)
	{
		currentState  		= s;
		transitionState  	= s;
		metaState 			= OState.None;
		metaTransitionState = OState.None;
		
		StartCoroutine(FSM());
	}

	/// <summary>
	/// While metaTransitionState is not None, Remove does nothing, so the nested state cannot
	/// advance the main machine; clearing it afterwards restores normal Remove.
	/// </summary>
	IEnumerator MetaInit(OState s)
	{
		yield return StartCoroutine(metaTransitionState.ToString());
		metaTransitionState = OState.None;
	}



	

	IEnumerator FSM()
	{
		while(true)
		{
			if(currentState == OState.DestroyFSM)
			{
				Destroy(this);
			}
			
			// If the state returns without changing currentState, the same state is simply started
			// again on the next pass.
			yield return StartCoroutine(currentState.ToString());
		}
	}



	IEnumerator Marked()
	{
		OState s =  DB.GetObjectState(transform);

		Debug.Log("Remember State? s: "+s);
		
		if(s == OState.Solid)
		{
			Debug.Log("Do nothing");
		}
		else if(s == OState.Transparent)
		{
			renderer.material.shader = Shader.Find ("Diffuse");
		}
		else if(s == OState.Hidden)
		{
			Debug.Log("Do nothing");
		}

		// Re-adds Marker whenever it is missing, until an event changes transitionState.
		while(currentState == transitionState)
		{
			if(!GetComponent<Marker>())
			{
				gameObject.AddComponent<Marker>();
			}
			
			yield return null;
		}


		Debug.Log("State Remembered? s: "+s);
		
		if(s == OState.Solid)
		{
			Debug.Log("Do nothing");
		}
		else if(s == OState.Transparent)
		{
			renderer.material.shader = Shader.Find ("Transparent/Diffuse");
		}
		else if(s == OState.Hidden)
		{
			Debug.Log("Do nothing");
		}
		
		Remove ();
		
	}
		
	IEnumerator Transparent()
	{
		if(!gameObject.GetComponent<Transparent>())
		{			
			gameObject.AddComponent<Transparent>().Init();
		}
		
		transitionState = OState.DestroyFSM;
		
		Remove ();
		
		yield return null;
	}
	
	
	public IEnumerator Highlighted()
	{
		Debug.Log("Started from game extensions!");

		// A stored Transparent object is first run through Solid via MetaInit, and metaState
		// remembers Transparent so OnHighlightChange can return to it.
		if(DB.GetObjectState(transform) == OState.Transparent)
		{
			metaState = OState.Transparent;
			metaTransitionState = OState.Solid;

			yield return StartCoroutine(MetaInit(metaTransitionState));
		}

		if(!gameObject.GetComponent<Highlight>())
		{
			gameObject.AddComponent<Highlight>().Init();
		}
		
		while(currentState == transitionState)
		{
			if(currentState == OState.DestroyFSM)
			{
				Debug.Log("DestroyFSM");
				currentState = metaState;
				transitionState = OState.Highlighted;
			}
			
			yield return null;
		}
		
		Remove ();

	}
	
	IEnumerator Hidden()
	{
		if(!gameObject.GetComponent<Hide>())
		{			
			gameObject.AddComponent<Hide>().Init();
		}
		
		transitionState = OState.DestroyFSM;
		
		Remove ();
		
		yield return null;
	}
	
	IEnumerator Solid()
	{
		if(!gameObject.GetComponent<Solid>())
		{
			gameObject.AddComponent<Solid>().Init();
		}
		
		// A still-selected object goes straight back to Marked without Remove, so its IRemovable
		// components are kept.
		if(OSelection.currentSelection == gameObject)
		{
			Debug.Log("make this highlighted again");
			transitionState = OState.Marked;
			currentState = transitionState;
		}
		else if(metaTransitionState == OState.None)
		{
			transitionState = OState.DestroyFSM;
			Remove ();
		}

		yield return null;
		
	}
		

		
	IEnumerator DestroyFSM()
	{
		while(currentState == transitionState)
		{
			Destroy(this);
			yield return null;
		}
	}
	

	private void Remove()
	{
		if(metaTransitionState == OState.None)
		{
			IRemovable[] removables = gameObject.GetInterfacesInChildren<IRemovable>();

			foreach(IRemovable r in removables)
			{
				r.Remove ();
			}

			currentState = transitionState;
		}


	}
	
	/// <summary>
	/// Any selection change ends every listening machine once its current state sees the new
	/// transitionState.
	/// </summary>
	private void OnObjectNameChange(GameObject go)
	{
		transitionState = OState.DestroyFSM;
	}
	
	private void OnHighlightChange(GameObject goToAddHighlight, GameObject goToRemoveHighlight)
	{
		// Every OFSM reacts, whichever objects the event names, but only while Highlighted: it
		// ends, or returns to the saved metaState such as Transparent.
		if(currentState == OState.Highlighted)
		{	
			if(metaState == OState.None)
			{
				transitionState = OState.DestroyFSM;
			}
			else
			{
				transitionState = metaState;
			}
		}
	}


}
