/*
 * Mutable per-object record of a state, a meta state, a marked flag and a material, with
 * constructors that set different subsets.
 */
using UnityEngine;

public class ObjectData {

	private OState _objectState;
	private bool _marked;
	private Material _objectMaterial;
	
	/// <summary>
	/// Meta state starts as OState.None in every constructor; ObjectState stays at the enum's
	/// default value when the constructor takes no state.
	/// </summary>
	private OState _objectMetaState = OState.None;

	public ObjectData( Material m )
	{
		_objectMaterial = m;
	}

	public ObjectData( OState s, Material m )
	{
		_objectState = s;
		_objectMaterial = m;
	}
	
	// constructor with these values
	public ObjectData( OState s, bool mark, Material m )
	{
		_objectState = s;
		_marked = mark;
		_objectMaterial = m;
	}
	
	// get/set the current state
	public OState ObjectState {
		get {	return _objectState;	}
		set {	_objectState = value;	}
	}
	
	public OState ObjectMetaState {
		get {	return _objectMetaState;	}
		set {	_objectMetaState = value;	}
	}
		
	// get/set the marked value
	public bool Marked {
		get {	return _marked;	}
		set {	_marked = value;	}
	}
	
	public Material ObjectMaterial {
		get {	return _objectMaterial;	}
		set {	_objectMaterial = value;	}
	}
}
