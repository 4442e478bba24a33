/*
 * Drives the orbit camera from Messenger events. A reset eases pitch, yaw, distance, pan and the
 * target back to defaults, and each rotate command turns the yaw to a neighbouring multiple of 90
 * degrees. Listeners are added in OnEnable and removed in OnDisable, so a disabled controller gets
 * no messages. Each event starts its own coroutine, so overlapping requests run side by side and
 * all of them write Orbit's ideal values every frame.
 */
using UnityEngine;
using System.Collections;

public class CameraControlller : MonoBehaviour {
	
	public GameObject CameraTarget;
	public GameObject CameraTargetReset;
	public TBDragOrbit Orbit;
	
	public float resetSensitivity = 1.0f;
	public float rotateSensitivity = 1.0f; 
	
	void OnEnable()
	{
		Messenger.AddListener("ResetCamera", OnCameraReset);
		Messenger.AddListener("RightRotateCamera", OnCameraRightRotate);
		Messenger.AddListener("LeftRotateCamera", OnCameraLeftRotate);
	}
	void OnDisable()
	{
		Messenger.RemoveListener("ResetCamera", OnCameraReset);
		Messenger.RemoveListener("RightRotateCamera", OnCameraRightRotate);
		Messenger.RemoveListener("LeftRotateCamera", OnCameraLeftRotate);
	}
	
	void OnCameraReset()
	{
		StartCoroutine(ResetCamera());
	}
	
	void OnCameraRightRotate()
	{
		StartCoroutine(RightRotateCamera());
	}
	
	void OnCameraLeftRotate()
	{
		StartCoroutine(LeftRotateCamera());
	}
	
	/// <summary>
	/// Lerp starts from the current value each frame while t grows, so the motion eases out. With
	/// resetSensitivity 1 it ends after about one second, when t reaches 1 and every value lands on
	/// its target, the target position being the fixed point (0, 3.4, 0).
	/// </summary>
	IEnumerator ResetCamera()
	{
		Messenger.Broadcast("RadiusReset");
		Messenger.Broadcast("RefreshHierarchy");
		float t = 0;
		
		while(t<1)
		{
			t+= Time.deltaTime * resetSensitivity;
			Orbit.IdealPitch = Mathf.Lerp(Orbit.IdealPitch,0,t);
			Orbit.IdealYaw = Mathf.Lerp(Orbit.IdealYaw,0,t);
			Orbit.IdealDistance = Mathf.Lerp(Orbit.IdealDistance,Orbit.initialDistance,t);
			Orbit.IdealPanOffset = Vector3.Lerp(Orbit.IdealPanOffset,Vector3.zero,t);
			CameraTarget.transform.position = Vector3.Lerp(CameraTarget.transform.position, new Vector3(0,3.4f,0),t);
			yield return null;
		}
	}
	
	/// <summary>
	/// The yaw is snapped to the nearest multiple of 90 first. From yaw 100 the nearest step is 90;
	/// yaw is not below it, so the camera goes on to 180. From yaw 80 the nearest step is also 90,
	/// but yaw is below it, so the camera only settles on 90.
	/// </summary>
	IEnumerator RightRotateCamera()
	{
		float t = 0;
		float angle = FindClosestAngle(Orbit.IdealYaw);
		bool forward = true;
		Debug.Log("Angle : " + angle);
		
		if(Orbit.IdealYaw < angle)
		{
			forward = false;
		}
		
		while(t < 1)
		{
			t+= Time.deltaTime * rotateSensitivity;
			if(forward)
			{
				Orbit.IdealYaw = Mathf.Lerp(Orbit.IdealYaw,angle+ 90,t);
			}else{
				Orbit.IdealYaw = Mathf.Lerp(Orbit.IdealYaw,angle,t);
			}
			yield return null;
		}
		
	}
	
	IEnumerator LeftRotateCamera()
	{
		float t = 0;
		float angle = FindClosestAngle(Orbit.IdealYaw);
		bool forward = true;
		Debug.Log("Angle : " + angle);
		
		if(Orbit.IdealYaw > angle)
		{
			forward = false;
		}
		
		while(t < 1)
		{
			t+= Time.deltaTime * rotateSensitivity;
			if(forward)
			{
				Orbit.IdealYaw = Mathf.Lerp(Orbit.IdealYaw,angle - 90,t);
			}else{
				Orbit.IdealYaw = Mathf.Lerp(Orbit.IdealYaw,angle,t);
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// This rounds to the nearest multiple of 90: 130/90 = 1.44 rounds to 1, giving 90, and 140/90
	/// = 1.56 rounds to 2, giving 180.
	/// </summary>
	float FindClosestAngle(float angle)
	{
		return 90*Mathf.RoundToInt(angle/90);
	}
}
