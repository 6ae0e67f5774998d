/*
 * Plays two scale tweens one after the other: going forward, the second waits out the first's
 * duration, and in reverse the delays swap so the first waits for the second.
 */
using UnityEngine;

public class ItemArmor : MonoBehaviour {

	public TweenScale TweenScale1, TweenScale2;

	void Start () {
	
	}

	public void PlayForward(){
		TweenScale1.enabled = true;
		TweenScale2.enabled = true;
		TweenScale1.delay = 0;
		TweenScale2.delay = TweenScale1.duration;
		TweenScale1.PlayForward();
		TweenScale2.PlayForward();
	}

	public void PlayReverse(){
		TweenScale2.delay = 0;
		TweenScale1.delay = TweenScale2.duration;
		TweenScale1.PlayReverse();
		TweenScale2.PlayReverse();
	}
}
