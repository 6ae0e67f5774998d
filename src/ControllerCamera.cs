using UnityEngine;

/// <summary>
/// Menu camera that drifts toward random points in a fixed box and keeps looking at PosView.
/// </summary>
public class ControllerCamera : MonoBehaviour {
	public Transform PosView;
	Vector3 PosNew;
	float speed;
	void Start () {
		PosNew = new Vector3(Random.Range(34f,48f),Random.Range(24f,41f),Random.Range(-15f,2f));
		speed = Random.Range(0.5f,1.5f);
	}
	
	void Update () {
		// Reaching within 1 unit on x, y or z picks a new point.
		if(Mathf.Abs(transform.position.x - PosNew.x) <=1 || Mathf.Abs(transform.position.y - PosNew.y) <=1 || Mathf.Abs(transform.position.z - PosNew.z)<=1){
			PosNew = new Vector3(Random.Range(34f,48f),Random.Range(24f,41f),Random.Range(-15f,2f));
			// The float range allows 0.5 to 5, so the camera always moves on to the new point.
			speed = Random.Range(0.5f,5f);
		}
		else{
			transform.position = Vector3.MoveTowards(transform.position,PosNew,speed * Time.deltaTime );
			transform.LookAt(PosView);
		}
		
	}
}
