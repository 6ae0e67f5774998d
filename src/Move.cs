using UnityEngine;

public class Move : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Calling Play every frame keeps "Walk" looping, and it needs a legacy Animation
        // component.
        animation.Play("Walk");
	}
}
