// Stand-in for the FingerGestures plug-in's orbit camera (TBDragOrbit): places its camera around
// its target every LateUpdate from the ideal yaw, pitch, distance and pan offset; takes the
// SetAssistedZoom and ToggleAutorotate messages.
using UnityEngine;

public class TBDragOrbit : MonoBehaviour
{
	public Transform target;
	public float initialDistance = 10f;
	public float minDistance = 1f;
	public float maxDistance = 30f;
	public float pinchZoomSensitivity = 2f;
	public bool smoothZoom = true;
	public float zoomSmoothing = 10f;
	public bool assistedZoom = true;
	public float autorotateSpeed = 20f;

	public float IdealYaw;
	public float IdealPitch;
	public Vector3 IdealPanOffset;

	float idealDistance;
	float distance;
	bool autorotate;

	public float IdealDistance
	{
		get { return idealDistance; }
		set { idealDistance = Mathf.Clamp(value, minDistance, maxDistance); }
	}

	/// <summary>The distance the camera is at now.</summary>
	public float Distance { get { return distance; } }

	void OnEnable()
	{
		Messenger<bool>.AddListener("SetAssistedZoom", SetAssistedZoom);
		Messenger.AddListener("ToggleAutorotate", ToggleAutorotate);
	}

	void OnDisable()
	{
		Messenger<bool>.RemoveListener("SetAssistedZoom", SetAssistedZoom);
		Messenger.RemoveListener("ToggleAutorotate", ToggleAutorotate);
	}

	void Start()
	{
		IdealDistance = initialDistance;
		distance = IdealDistance;
	}

	void SetAssistedZoom(bool on) { assistedZoom = on; }

	void ToggleAutorotate() { autorotate = !autorotate; }

	void LateUpdate()
	{
		if (autorotate) IdealYaw += autorotateSpeed * Time.deltaTime;
		distance = smoothZoom ? Mathf.Lerp(distance, IdealDistance, zoomSmoothing * Time.deltaTime) : IdealDistance;
		Quaternion rotation = Quaternion.Euler(IdealPitch, IdealYaw, 0);
		transform.rotation = rotation;
		transform.position = target.position + IdealPanOffset - rotation * Vector3.forward * distance;
	}
}
