/*
 * Abstract, serializable base holding one system's object transforms, per-transform object and
 * group data, a name, and flags for loading, visibility, processing, reactivity and colliders.
 * Only subclasses can create it, through the protected constructor.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public abstract class Systems{

	/// <summary>
	/// Unity serializes this list and the marked private fields, but not the two Dictionary fields,
	/// so those hold only what code adds at run time.
	/// </summary>
	[SerializeField]
	public List<Transform> ObjectTransformList = new List<Transform>();
	// A Dict [Transform object, ObjectData ]
	public Dictionary<Transform, ObjectData> systemObjectData = new Dictionary<Transform, ObjectData>();
	// A Dict [Transform object, GroupData ].
	public Dictionary<Transform, GroupData> systemGroupData = new Dictionary<Transform, GroupData>();
	public string name;


	// Serialized flags to make these non-volatile from inspector.
	[SerializeField]
	private bool _isLoaded;
		/// <summary>
		/// Each property only reads or writes its serialized backing field, with no checks.
		/// </summary>
		public bool IsLoaded
		{
			get {	return _isLoaded;	}
			set {	_isLoaded = value;	}
		}

	[SerializeField]
	private bool _isLoadingStarted;
		public bool IsLoadingStarted
		{
			get {	return _isLoadingStarted;	}
			set {	_isLoadingStarted = value;	}
		}
		
	public bool available;
	
	[SerializeField]
	private bool _isVisible;
		public bool IsVisible
			{
				get {	return _isVisible;	}
				set {	_isVisible = value;	}
			}

	[SerializeField]
	private bool _isProcessed;
		public bool IsProcessed
			{
				get {	return _isProcessed;	}
				set {	_isProcessed = value;	}
			}
			
	[SerializeField]
	private bool _isReactive;
		public bool IsReactive
			{
				get {	return _isReactive;	}
				set {	_isReactive = value;	}
			}
	
	[SerializeField]
	private bool _hasColliders;
		public bool HasColliders
		{
			get {	return _hasColliders;	}
			set {	_hasColliders = value;	}
		}

	// Constructor
	protected Systems()
	{}
}
