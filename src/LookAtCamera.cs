using UnityEngine;

public class LookAtCamera : MonoBehaviour {
	private Transform transform_;
	// Use this for initialization
	void Start () {
		// Caches the Transform to avoid the per-frame property lookup.
		transform_ = transform;
	}
  
	// Update is called once per frame
	void Update () {
		// Needs a camera tagged MainCamera, or Camera.main is null.
		transform_.LookAt(Camera.main.transform);
	}
}
