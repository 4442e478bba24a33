/*
 * Holds one OState value behind a plain get/set property.
 */
using UnityEngine;

public class GroupData{

	private OState _groupState;

	public OState GroupState
	{
		get
		{
			return _groupState;
		}
		
		set 
		{ 
			_groupState = value;
		}
	}
}
