using UnityEngine;

public class BloodLogo : MonoBehaviour {
	public UISprite Logo;
	public GameObject Particle1;
	public ParticleSystem Effect1;
	public ParticleSystem Effect2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs only when the x scale is exactly 1, which is where the logo's scale tween is
		// expected to stop.
		if(transform.localScale.x == 1){
			// Pushes both effects behind the other renderers so they do not cover the logo.
			Effect1.renderer.sortingOrder=-1;
			Effect2.renderer.sortingOrder=-1;
			Particle1.SetActive(true);
		}
	}
}
