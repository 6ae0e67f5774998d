/*
 * Slides a shop menu label between the slot transforms Pos0 to Pos6 with NGUI position, color and
 * scale tweens, where Pos1 is the highlighted slot shown yellow and larger. MoveToNewPos starts a
 * move and stores its goal in PosToInFinish; FinishTweenPosition either continues the move by
 * wrapping in from Pos6 or ends it by setting enableButton again.
 */
using UnityEngine;

public class ButtonShop : MonoBehaviour {
	public Transform Pos0;
	public Transform Pos1;
	public Transform Pos2;
	public Transform Pos3;
	public Transform Pos4;
	public Transform Pos5;
	public Transform Pos6;
	public TweenPosition TweenPos;
	public TweenColor TweenCl;
	public TweenScale TweenSl;
	public Color ColorYellow;
	public Collider ButtonCollider;
	public bool enableButton =false;
	private Vector3 PosToInFinish;
	public float speedMove;
	public Transform PosButton;
	public AudioClip BtnAudio;
	void OnEnable(){
		gameObject.transform.position = PosButton.position;
		if(PosButton == Pos1){
			GetComponent<UILabel>().color = ColorYellow;
			transform.localScale = new Vector3(0.15f,0.15f,1);
		}
		else{
			GetComponent<UILabel>().color = Color.black;
			transform.localScale = new Vector3(0.1f,0.1f,1);
		}
		// Tween time is x distance divided by speedMove: from.x 300 to to.x 100 at speedMove 100
		// gives 2 seconds, and the color tween gets the same length.
		TweenPos.duration = (TweenPos.from.x - TweenPos.to.x) / speedMove;
		TweenCl.duration = TweenPos.duration;
		if(transform.localScale.x >1){
			ButtonCollider.enabled = false;
		}
		else{
			ButtonCollider.enabled = true;
		}
	}
	public void MoveToNewPos(Transform PosTo){
		enableButton = false;
		ButtonCollider.enabled = false;
		// A goal to the left is reached directly; otherwise the label first heads left to Pos0 or
		// Pos1, and FinishTweenPosition completes the trip from Pos6.
		if(transform.localPosition.x > PosTo.localPosition.x){
			PosToInFinish = PosTo.localPosition;
			TweenPos.delay = 0;
			TweenPos.from = transform.localPosition;
			TweenPos.to = PosTo.localPosition;
			TweenPos.duration = (transform.localPosition.x -PosTo.localPosition.x) / speedMove;
			if(PosTo == Pos1){
				// Scale and color start only once the label passes Pos2 and run across the Pos2 to
				// Pos1 span, so the label grows and turns yellow as it enters the highlighted
				// slot.
				TweenSl.delay = (transform.localPosition.x-Pos2.localPosition.x) / speedMove;
				TweenCl.delay = TweenSl.delay;
				TweenSl.duration = (Pos2.localPosition.x-Pos1.localPosition.x) / speedMove;
				TweenCl.duration = TweenSl.duration;
				TweenCl.from = Color.black;
				TweenCl.to = ColorYellow;
				TweenSl.enabled = true;
				TweenCl.enabled = true;
				TweenCl.ResetToBeginning();
				TweenCl.PlayForward();
				TweenSl.PlayForward();
			
			}
			TweenPos.enabled = true;
			TweenPos.ResetToBeginning();
			TweenPos.PlayForward();
		}
		else{
			// Leaving Pos1 shrinks the label over the same time it takes to slide to Pos0.
			if(transform.localPosition ==Pos1.localPosition){
				TweenSl.duration =(Pos1.localPosition.x - Pos0.localPosition.x) / speedMove;
				TweenSl.delay = 0;
				TweenSl.PlayReverse();
				
				TweenPos.delay = 0;
				TweenPos.from = transform.localPosition;
				TweenPos.to = Pos0.localPosition;
				TweenPos.duration =(Pos1.localPosition.x - Pos0.localPosition.x) / speedMove;
				TweenPos.ResetToBeginning();
				TweenPos.PlayForward();
			}
			else{
				TweenPos.delay = 0;
				TweenPos.from = transform.localPosition;
				TweenPos.to = Pos1.localPosition;
				TweenPos.duration = (TweenPos.from.x - Pos1.localPosition.x) / speedMove;
				
				TweenPos.ResetToBeginning();
				TweenPos.PlayForward();
			}
			PosToInFinish = PosTo.localPosition;
		}
	}
	
	public void FinishTweenPosition(){
		// Arriving at Pos0 on a move not bound for Pos1 jumps the label to Pos6 and slides it to
		// the stored goal, fading yellow to black over the Pos6 to Pos5 span.
		if(gameObject.transform.position == Pos0.position && TweenPos.to !=Pos1.localPosition){
			TweenPos.delay = 0;
			TweenPos.from = Pos6.localPosition;
			TweenPos.to = PosToInFinish;
			TweenPos.duration = (TweenPos.from.x-TweenPos.to.x) / speedMove;
			TweenPos.ResetToBeginning();
			
			TweenCl.duration = (Pos6.localPosition.x-Pos5.localPosition.x) / speedMove;
			TweenCl.to = Color.black;
			TweenCl.from = ColorYellow;
			TweenCl.delay =0;
			TweenCl.ResetToBeginning();
			TweenCl.PlayForward();
			TweenPos.PlayForward();
			
		}
		else{
			if(gameObject.transform.position == Pos1.position && PosToInFinish != Pos1.localPosition){
				TweenPos.from = Pos6.localPosition;
				TweenPos.to = PosToInFinish;
				// The delay equals the Pos1 to Pos0 slide time before the restart from Pos6.
				TweenPos.delay = (Pos1.localPosition.x - Pos0.localPosition.x) / speedMove;
				TweenPos.duration = (TweenPos.from.x-TweenPos.to.x) / speedMove;
				
				TweenCl.duration = (Pos6.localPosition.x-Pos5.localPosition.x) / speedMove;
				TweenCl.delay = TweenPos.delay;
				TweenCl.to = Color.black;
				TweenCl.from = ColorYellow;
				TweenCl.ResetToBeginning();
				TweenCl.PlayForward();
				TweenPos.ResetToBeginning();
				TweenPos.PlayForward();
			}
			else{
				// No further leg is needed, so the button can be used again.
				enableButton = true;
			}
			
		}
	}
}
