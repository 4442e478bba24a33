/*
 * On mobile builds, shows only the objects inside a sphere around the current selection and
 * changes its radius in fixed steps. Each change calls OnObjectsInRadiusUpdate. In full mode it
 * hides everything through DB, reveals the non-hidden colliders in the sphere and then switches to
 * minimal mode. Minimal mode only hides the previous set before revealing the new one. Messages
 * reset the mode to full, jump to radiusMax for data view, or restore radiusStart on object reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadiusControl : MonoBehaviour 
{
	
	public enum RadiusControlMode{full, minimal}

	
	public bool radiusControlEnabled;
	public float increment;
	public float radius;
	public float radiusMax;
	public float radiusMin;
	public float radiusStart;
	
	/// <summary>
	/// Transforms revealed by the last update; minimal mode hides exactly these before the next
	/// query.
	/// </summary>
	public List<Transform> objectsInRadius;
	
	public RadiusControlMode currentRadiusControlMode; 
	
	public bool mInDataView;
	
	public bool allowChange = true;
	
	private void OnEnable()
	{
		Messenger.AddListener("IncreaseRadius",OnRadiusIncrease);
		Messenger.AddListener("DecreaseRadius",OnRadiusDecrease);
		Messenger.AddListener("RadiusControlModeReset",OnRadiusControlModeReset);
		Messenger.AddListener("RadiusReset",OnRadiusControlModeReset);
		Messenger.AddListener("EnterDataView",OnDataViewEnter);
		Messenger.AddListener("ResetObjects",OnObjectReset);
	}
	
	private void OnDisable()
	{
		Messenger.RemoveListener("IncreaseRadius",OnRadiusIncrease);
		Messenger.RemoveListener("DecreaseRadius",OnRadiusDecrease);
		Messenger.RemoveListener("RadiusControlModeReset",OnRadiusControlModeReset);
		Messenger.RemoveListener("RadiusReset",OnRadiusControlModeReset);
		Messenger.RemoveListener("EnterDataView",OnDataViewEnter);
		Messenger.RemoveListener("ResetObjects",OnObjectReset);
	}
	
	private void Start()
	{
		// On other builds every radius handler returns at once.
		if( GAME.GetBuildType().IsMobile() )
		{
			radiusControlEnabled = true;
		}
		else
		{
			radiusControlEnabled = false;
		}

		radius = radiusStart;
		
		currentRadiusControlMode = RadiusControlMode.full;	 
	}
	
	private void OnRadiusIncrease()
	{
		
		if(!radiusControlEnabled)
			return;

		// The flag is set and cleared within one call, so it only blocks a re-entrant call made
		// during the update.
		if(allowChange)
		{
			allowChange = false;
			
			radius += increment;
		
			// With radiusMax 2 and increment 0.5, a radius of 1.8 becomes 2.3 and is clamped to 2;
			// the update still runs.
			if(radius >= radiusMax)
			{
				radius = radiusMax;
				OnObjectsInRadiusUpdate();
				allowChange = true;
				return;
			}
			
			
			OnObjectsInRadiusUpdate();
			
			allowChange = true;
		}
	}
	
	private void OnRadiusDecrease()
	{
		if(!radiusControlEnabled)
			return;

		if(allowChange)
		{	
			allowChange = false;
			
			radius -= increment;
		
			// Clamped the same way at radiusMin, for example 0.3 minus 0.5 becomes radiusMin.
			if(radius <= radiusMin)
			{
				radius = radiusMin;
				OnObjectsInRadiusUpdate();
				allowChange = true;
				return;
			}

			
			OnObjectsInRadiusUpdate();
		
			allowChange = true;
		}
	}
	
	private void OnObjectsInRadiusUpdate()
	{
		Debug.Log("RADIUSUPDATE");
			if(!radiusControlEnabled)
				return;

		// Nothing changes without a selection, and the mode stays as it was.
		if(OSelection.currentSelection == null)
		{
			return;
		}
		
		Collider[] collidersFound;
		int i;
		
		// Normal mode
		if(currentRadiusControlMode == RadiusControlMode.full)
		{
			// Full mode starts from scratch: the list is emptied and DB hides every object.
			objectsInRadius.Clear();
			DB.HideAll();
			
			collidersFound = Physics.OverlapSphere(OSelection.currentSelection.transform.position, radius);
			
			// Unlike minimal mode, this loop does not skip SEARCHDUMMY.
			foreach(Collider c in collidersFound)
			{
				objectsInRadius.Add(c.transform);
				
				// Objects stored as Hidden are listed but left hidden.
				if(DB.GetObjectState(c.transform) != OState.Hidden)
				{
					c.renderer.enabled = true;
					c.gameObject.layer = GAME.LayerCenter.Default;
				}
			}
			
			// Later updates use the cheaper minimal path until a mode reset.
			currentRadiusControlMode = RadiusControlMode.minimal;
			
		}
		else if(currentRadiusControlMode == RadiusControlMode.minimal)
		{
			foreach(Transform t in objectsInRadius)
			{
				t.renderer.enabled = false;
				t.gameObject.layer = GAME.LayerCenter.Ignoreraycast;
			}
			
			objectsInRadius.Clear();
			
			collidersFound = Physics.OverlapSphere(OSelection.currentSelection.transform.position, radius);
			
			foreach(Collider c in collidersFound)
			{
				if(c.gameObject.name != "SEARCHDUMMY")
				{
					objectsInRadius.Add(c.transform);
					
					if(DB.GetObjectState(c.transform) != OState.Hidden)
					{
							c.renderer.enabled = true;
							c.gameObject.layer = GAME.LayerCenter.Default;
					}
				}
			}
			
			
			// When the sphere finds no colliders at all, the selection is flagged with InRadius
			// and made solid.
			if(collidersFound.Length == 0)
			{
				OSelection.currentSelection.InRadius();

				OSelection.currentSelection.MakeSolid(NotifyStateChange.on);
			}
		}
	}
	
	private void OnDataViewEnter()
	{
		mInDataView = true;
		// Data view uses the largest radius but keeps the current mode.
		radius = radiusMax;
		OnObjectsInRadiusUpdate();

	}
	
	private void OnObjectReset()
	{
		mInDataView = false;
		
		radius = radiusStart;
		
		OnObjectsInRadiusUpdate();
	}
	
	/// <summary>
	/// Both RadiusControlModeReset and RadiusReset lead here, forcing a full re-hide on the next
	/// update.
	/// </summary>
	private void OnRadiusControlModeReset()
	{
		currentRadiusControlMode = RadiusControlMode.full;		
		OnObjectsInRadiusUpdate();
	}


	
}
