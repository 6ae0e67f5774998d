/*
 * Runs a three-reel slot machine on NGUI scroll views, with the remaining spin count kept in
 * PlayerPrefs under "Casino". Finishing a lever drag calls ControlLever, which spends a spin,
 * draws each reel's key, credits any prize at once and flicks the reels. Once OnChangeValue sets
 * canLever, Update raises the lever back to 1, and after StopScroll has counted three reel stops
 * it highlights matches and plays the prize animation picked by numberLucky.
 */
using UnityEngine;

public class CasinoGUI : MonoBehaviour {
	public UIScrollView Scroll1;
	public UIScrollView Scroll2;
	public UIScrollView Scroll3;
	public UICenterOnChild CenterItem1;
	public UICenterOnChild CenterItem2;
	public UICenterOnChild CenterItem3;
	float speedLever;
	public UISlider Lever;
	public bool CheckLucky = false;
	public TweenAlpha TweenAlphaGold;
	public TweenPosition TweenPosGold;
	public TweenAlpha TweenAlphaItem;
	public TweenScale TweenScaleItem;
	public UILabel labelGold;
	public UISprite Item;
	int NumberQuay;
	public UILabel TextQuay;
	public BoxCollider boxThumb;
	public LedControl LED;
	public bool canLever = false;
	public BoxCollider BGBox;
	public int Stop = 0;
	int GoldLucky;
	int numberLucky;
	System.Collections.IEnumerator TurnOnLed;
	public AudioClip AudioBtn;
	public AudioClip AudioH;
	public UILabel TexNoti;
	void OnEnable(){
		NumberQuay = PlayerPrefs.GetInt("Casino");
		TextQuay.text = NumberQuay.ToString();
		// With no spins left, the lever thumb's collider is turned off.
		if(NumberQuay ==0){
			boxThumb.enabled = false;
		}
	}
	void Start () {
			// Each reel adds one to Stop when it stops moving, so Stop reaching 3 means all reels
			// are still.
			Scroll1.onStoppedMoving += StopScroll;
		Scroll2.onStoppedMoving += StopScroll;
		Scroll3.onStoppedMoving += StopScroll;
		
		Lever.onDragFinished += ControlLever;
		
		
		
		}
	void Update () {
		if(Lever.value <1){
			if(canLever){
				// The step per frame grows with pull strength: a release at 0.4 gives speedLever 3
				// and a step of 0.008.
				Lever.value += (speedLever+1)/500;
			}
		}
		else{
			// Results show only after the lever is back at 1 and all three reels have stopped;
			// Stop, canLever and BGBox are reset for the next spin.
			if(Stop == 3){
				Stop = 0;
				canLever = false;
				BGBox.enabled = false;
				// Matching reels play their centered item's scale tween, all three for a full
				// match or just the pair otherwise.
				if(CenterItem1.ItemKey == CenterItem2.ItemKey && CenterItem3.ItemKey == CenterItem2.ItemKey){
					CenterItem1.centeredObject.GetComponent<TweenScale>().PlayForward();
					CenterItem2.centeredObject.GetComponent<TweenScale>().PlayForward();
					CenterItem3.centeredObject.GetComponent<TweenScale>().PlayForward();
				}
				else if(CenterItem3.ItemKey == CenterItem2.ItemKey){
					CenterItem2.centeredObject.GetComponent<TweenScale>().PlayForward();
					CenterItem3.centeredObject.GetComponent<TweenScale>().PlayForward();
				}
				else if(CenterItem1.ItemKey == CenterItem2.ItemKey){
					CenterItem2.centeredObject.GetComponent<TweenScale>().PlayForward();
					CenterItem1.centeredObject.GetComponent<TweenScale>().PlayForward();
				}
				else if(CenterItem3.ItemKey == CenterItem1.ItemKey){
					CenterItem1.centeredObject.GetComponent<TweenScale>().PlayForward();
					CenterItem3.centeredObject.GetComponent<TweenScale>().PlayForward();
				}
				if(CheckLucky){
					CheckLucky = false;
					
					// Cases 1 and 2 pop up the item sprite set in ControlLever, while 0 and 3 show
					// the gold label.
					switch (numberLucky){
						case 1:
							Item.enabled = true;
							TweenAlphaItem.ResetToBeginning();
							TweenScaleItem.ResetToBeginning();
							TweenAlphaItem.PlayForward();
							TweenScaleItem.PlayForward();
						break;
						case 2:
							Item.enabled = true;
							TweenAlphaItem.ResetToBeginning();
							TweenScaleItem.ResetToBeginning();
							TweenAlphaItem.PlayForward();
							TweenScaleItem.PlayForward();
						break;
						case 3:
							labelGold.enabled= true;
							TweenAlphaGold.ResetToBeginning();
							TweenPosGold.ResetToBeginning();
							TweenAlphaGold.PlayForward();
							TweenPosGold.PlayForward();
						break;
						case 0:
							labelGold.enabled= true;
							TweenAlphaGold.ResetToBeginning();
							TweenPosGold.ResetToBeginning();
							TweenAlphaGold.PlayForward();
							TweenPosGold.PlayForward();
						break;
						default:
						break;
					}
				}
			}
			// Once the LED control reports CheckLED, the spin-time LED coroutine is stopped and
			// all lights are switched on.
			if(LED.CheckLED){
				StopCoroutine(TurnOnLed);
				StartCoroutine(LED.TurnOnAll());
			}
		}
	}
	public void BuySpin(){
		// Three spins cost 1000 gold.
		if(PlayerPrefs.GetInt("Gold") >=1000){
			PlayerPrefs.SetInt("Gold",PlayerPrefs.GetInt("Gold") -1000);
			PlayerPrefs.SetInt("Casino",PlayerPrefs.GetInt("Casino") +3);
			PlayerPrefs.Save();
			boxThumb.enabled = true;
			NumberQuay = PlayerPrefs.GetInt("Casino");
			TextQuay.text = NumberQuay.ToString();
			NGUITools.PlaySound(AudioBtn);
		}
		else{
			// Without enough gold, a sound plays and the notice label fades in through its
			// TweenAlpha.
			NGUITools.PlaySound(AudioH);
			TexNoti.enabled = true;
			TexNoti.GetComponent<TweenAlpha>().ResetToBeginning();
			TexNoti.GetComponent<TweenAlpha>().PlayForward();
		}
	}
	void  ControlLever () {
		// The coroutine is kept in TurnOnLed so Update can stop it later.
		StartCoroutine(TurnOnLed = LED.TurnOn());
		
		NumberQuay --;
		if(NumberQuay ==0){
			boxThumb.enabled = false;
		}
		PlayerPrefs.SetInt("Casino",NumberQuay);
		PlayerPrefs.Save();
		
		TextQuay.text = NumberQuay.ToString();
		// A harder pull spins faster: lever value 0.4 gives speedLever 3 and a spring strength
		// between 6 and 15.6.
		speedLever = 1+ Lever.value * 5;
		
		CenterItem1.springStrength = 2 + Lever.value * Random.Range(10,35);
		CenterItem2.springStrength = 2 + Lever.value * Random.Range(10,35);
		CenterItem3.springStrength = 2 + Lever.value *Random.Range(10,35);
		
		// Integer Random.Range excludes its top, so each reel gets a key from 0 to 4.
		CenterItem1.ItemKey = Random.Range(0,5);
		CenterItem2.ItemKey = Random.Range(0,5);
		CenterItem3.ItemKey = Random.Range(0,5);
		// Three equal keys pay 1000 to 2999 gold; any pair draws a prize from 0 to 3 instead.
		// Prizes are saved before the reels move.
		if(CenterItem1.ItemKey == CenterItem2.ItemKey && CenterItem2.ItemKey == CenterItem3.ItemKey){
			numberLucky = 3;
			GoldLucky = Random.Range(1000,3000);
			labelGold.text = "+"+GoldLucky + "$";
			PlayerPrefs.SetInt("Gold",PlayerPrefs.GetInt("Gold") + GoldLucky);
			PlayerPrefs.Save();
			CheckLucky = true;
		}
		else if(CenterItem1.ItemKey == CenterItem2.ItemKey || CenterItem1.ItemKey == CenterItem3.ItemKey || CenterItem3.ItemKey == CenterItem2.ItemKey){
			
			// Prize 1 adds one Health and 2 one Bullet, while 0 and 3 both add 350 to 749 gold.
			numberLucky = Random.Range(0,4);print (numberLucky);
			
			switch (numberLucky){
				case 1:
					Item.spriteName = "dot kich sat thu 2-72";
					PlayerPrefs.SetInt("Health",PlayerPrefs.GetInt("Health") + 1);
					PlayerPrefs.Save();
				break;
				case 2:
					Item.spriteName = "Dan";
					PlayerPrefs.SetInt("Bullet",PlayerPrefs.GetInt("Bullet") + 1);
					PlayerPrefs.Save();
				break;
				case 3:
					GoldLucky = Random.Range(350,750);
					labelGold.text = "+"+GoldLucky + "$";
					PlayerPrefs.SetInt("Gold",PlayerPrefs.GetInt("Gold") + GoldLucky);
					PlayerPrefs.Save();
				break;
				case 0:
					GoldLucky = Random.Range(350,750);
					labelGold.text = "+"+GoldLucky + "$";
					PlayerPrefs.SetInt("Gold",PlayerPrefs.GetInt("Gold") + GoldLucky);
					PlayerPrefs.Save();
				break;
				default:
				break;
			} 
			CheckLucky = true;
			
		}
		// Pressing, dragging by 20 and releasing each scroll view sets the reels spinning.
		Scroll1.Press(true);
		Scroll2.Press(true);
		Scroll3.Press(true);
		Scroll1.Drag_New(20);
		Scroll2.Drag_New(20);
		Scroll3.Drag_New(20);
		Scroll1.Press(false);
		Scroll2.Press(false);
		Scroll3.Press(false);
	}
	public void OnChangeValue(){
		// canLever lets Update move the lever, and BGBox stays on until the spin's results are
		// shown.
		canLever = true;
		BGBox.enabled = true;
	}
	public void StopScroll(){
		Stop ++;
	}
}
