/*
 * Runs a shop screen with five category buttons, four sliding left-hand tabs, item backgrounds and
 * purchase handlers. OnEnable loads the Armor, Cash and Gold balances from PlayerPrefs into fields
 * and labels, then opens tab 1. Each category handler records LastButton and rotates the five
 * buttons among Pos1–Pos5. Update waits until every button reports enableButton, then locks the
 * chosen one; after CloseAllLeftButton has sent the tabs to -74, it plays that category's reveal
 * animation. Buy handlers check a balance, deduct it, refresh the labels and write the new values
 * to PlayerPrefs, or else restart a fading notice.
 */
using UnityEngine;

public class ShopGUI : MonoBehaviour
{
	public ButtonShop WeaponBtn ;
	public ButtonShop ArmorBtn ;
	public ButtonShop ItemsBtn ;
	public ButtonShop CashBtn ;
	public ButtonShop GoldBtn ;
	public Transform Pos1;
	public Transform Pos2;
	public Transform Pos3;
	public Transform Pos4;
	public Transform Pos5;
	public TweenPosition TweenPosBtn1;
	public TweenPosition TweenPosBtn2;
	public TweenPosition TweenPosBtn3;
	public TweenPosition TweenPosBtn4;
	/// <summary>
	/// The left-hand tab tween that is open now. Each Button1–4 reverses it before replacing it, so
	/// Start and OnEnable set it to TweenPosBtn1 before any tab click can arrive.
	/// </summary>
	TweenPosition TweenLast;
	/// <summary>
	/// The category button chosen last. Update and CloseAllLeftButton compare against it by
	/// reference to decide which reveal or close animations to play.
	/// </summary>
	ButtonShop LastButton ;
	public ItemBgInShop ItemBg1;
	public ItemBgInShop ItemBg2;
	public ItemBgInShop ItemBg3;
	public ItemBgInShop ItemBg4;
	public ItemBgInShop ItemBg5;
	public ItemBgInShop ItemBg6;
	public ItemBgInShop ItemBg7;
	public ItemBgInShop ItemBg8;
	public ItemBgInShop ItemBg9;
	public ItemArmor itemArmor1;
	public ItemArmor itemArmor2;
	public ItemArmor itemArmor3;
	public ItemArmor itemCash1;
	public ItemArmor itemCash2;
	public ItemArmor itemCash3;
	public ItemArmor itemCash4;
	public ItemArmor itemCash5;
	public ItemArmor itemCash6;
	public ItemArmor itemGold1;
	public ItemArmor itemGold2;
	public ItemArmor itemGold3;
	public ItemArmor itemGold4;
	public ItemArmor itemGold5;
	public ItemArmor itemGold6;
	public ItemArmor itemItem1;
	public ItemArmor itemItem2;
	public ItemArmor itemItem3;
	public UIScrollView ScrollViewItem;
	public UIPanel PanelScroll;
	/// <summary>
	/// Scroll view local position captured in Start. It stays Vector3.zero until then, and OnEnable
	/// uses that value to tell that nothing has been captured yet.
	/// </summary>
	Vector3 Vector3ResetScrollView ;
	public UILabel Gold;
	public UILabel LabelArmor;
	public UILabel LabelCash;
	/// <summary>
	/// These mirror the PlayerPrefs keys "Gold", "Armor" and "Cash". OnEnable reloads them, and the
	/// purchase handlers write them back after each change.
	/// </summary>
	public int intGold ;
	public int intArmor;
	public int intCash;
	/// <summary>
	/// One-shot latch for the reveal animations. ArmorButton, ItemsButton, CashButton and
	/// GoldButton set it, and Update clears it after playing the reveal once, so the reveal does
	/// not restart every frame.
	/// </summary>
	bool checkBtnArmor = true;
	/// <summary>
	/// Set in OnEnable, so it refers to the most recently enabled instance.
	/// </summary>
	public static ShopGUI Shop ;
	public UILabel TexNoti;
	public TweenAlpha TweenTextNoti;
	public Transform Light;
	public AudioClip BtnAudio;
	public AudioClip BtnH;
	/// <summary>
	/// Unity calls OnEnable before Start on the first activation, so the fields Start sets are
	/// still unset at that point.
	/// </summary>
	void OnEnable(){
		Light.rotation=Quaternion.Euler(-149,156,40);
		Shop = this ;
		intArmor = PlayerPrefs.GetInt("Armor");
		LabelArmor.text = intArmor + "AC";
		intCash = PlayerPrefs.GetInt("Cash");
		LabelCash.text = intCash + "C";
		intGold = PlayerPrefs.GetInt("Gold");
		Gold.text = intGold + "$" ;
		LastButton = WeaponBtn;
		// TweenLast is unset on the first enable, before Start has run. The check skips writing to
		// it then.
		if(TweenLast){
			TweenLast.from = new Vector3 (0, 0, 0);
		}
		// Tab 1 slides from -74 to 20 while tabs 2–4 play in reverse back toward their from
		// positions.
		TweenPosBtn1.from = new Vector3 (-74, 0, 0);
		TweenPosBtn1.to = new Vector3 (20, 0, 0);
		TweenPosBtn1.ResetToBeginning();
		TweenPosBtn1.PlayForward();
		TweenPosBtn2.PlayReverse ();
		TweenPosBtn3.PlayReverse ();
		TweenPosBtn4.PlayReverse ();
		TweenLast = TweenPosBtn1;
		ItemBg1.ShowWindown();
		ItemBg2.ShowWindown();
		ItemBg3.ShowWindown();
		ItemBg4.ShowWindown();
		ItemBg5.ShowWindown();
		ItemBg6.ShowWindown();
		ItemBg7.ShowWindown();
		ItemBg8.ShowWindown();
		// After the slide starts, the tabs get the resting values 0 → 20 that Update also writes.
		// Button1 acts only when its tab's x equals from.x, so tab 1's from must be 0 here.
		TweenPosBtn1.from = new Vector3 (0,0,0);
		TweenPosBtn1.to = new Vector3 (20,0,0);
		TweenPosBtn2.to = new Vector3 (20,0,0);
		TweenPosBtn3.to = new Vector3 (20,0,0);
		TweenPosBtn4.to = new Vector3 (20,0,0);
		// The restore is skipped on the first enable, when no position has been captured yet.
		if(Vector3ResetScrollView != Vector3.zero ){
			ScrollViewItem.ResetPosition();
			ScrollViewItem.transform.localPosition = Vector3ResetScrollView;
			PanelScroll.clipOffset = new Vector2(0,1);
		}
	}
	// Use this for initialization
	void Start ()
	{
		// Captures the scroll view's starting position as the value every later reset returns to.
		Vector3ResetScrollView = ScrollViewItem.transform.localPosition;
		TweenLast = TweenPosBtn1;
		LastButton = WeaponBtn;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//check all button
		if(WeaponBtn.enableButton &&
		   ArmorBtn.enableButton &&
		   ItemsBtn.enableButton &&
		   CashBtn.enableButton &&
		   GoldBtn.enableButton){
			/// change collider ////
			WeaponBtn.ButtonCollider.enabled = true ;
			ArmorBtn.ButtonCollider.enabled = true ;
			ItemsBtn.ButtonCollider.enabled = true ;
			CashBtn.ButtonCollider.enabled =true ;
			GoldBtn.ButtonCollider.enabled =true ;
			LastButton.ButtonCollider.enabled = false ;
			LastButton.enableButton = false ;
			/// change position from
			TweenPosBtn1.from = new Vector3 (0,0,0);
			TweenPosBtn1.to = new Vector3 (20,0,0);
			TweenPosBtn2.to = new Vector3 (20,0,0);
			TweenPosBtn3.to = new Vector3 (20,0,0);
			TweenPosBtn4.to = new Vector3 (20,0,0);
		}
		//check for reset
		if(LastButton.enableButton && TweenPosBtn1.to == new Vector3(-74,0,0)){
			// Reopens the weapon view the same way OnEnable does. Setting TweenPosBtn1.to back to
			// 20 makes the outer condition false from the next frame on.
			if(LastButton == WeaponBtn ){
				TweenLast.from = new Vector3 (0, 0, 0);
				TweenPosBtn1.from = new Vector3 (-74, 0, 0);
				TweenPosBtn1.to = new Vector3 (20, 0, 0);
				TweenPosBtn1.ResetToBeginning();
				TweenPosBtn1.PlayForward();
				TweenPosBtn2.PlayReverse ();
				TweenPosBtn3.PlayReverse ();
				TweenPosBtn4.PlayReverse ();
				TweenLast = TweenPosBtn1;
				ItemBg1.ShowWindown();
				ItemBg2.ShowWindown();
				ItemBg3.ShowWindown();
				ItemBg4.ShowWindown();
				ItemBg5.ShowWindown();
				ItemBg6.ShowWindown();
				ItemBg7.ShowWindown();
				ItemBg8.ShowWindown();
				ScrollViewItem.ResetPosition();
				ScrollViewItem.transform.localPosition = Vector3ResetScrollView;
				PanelScroll.clipOffset = new Vector2(0,1);

			}
			// The other categories rely on the latch instead: whichever branch matches clears it,
			// so its reveal plays once per selection.
			if( checkBtnArmor){
				if(LastButton == ArmorBtn ){
					checkBtnArmor = false ;
					LabelArmor.enabled = true;
					itemArmor1.PlayForward();
					itemArmor2.PlayForward();
					itemArmor3.PlayForward();
				}
				if(LastButton == CashBtn ){
					checkBtnArmor = false ;
					LabelCash.enabled = true;
					itemCash1.PlayForward();
					itemCash2.PlayForward();
					itemCash3.PlayForward();
					itemCash4.PlayForward();
					itemCash5.PlayForward();
					itemCash6.PlayForward();
				}
				if(LastButton == GoldBtn ){
					checkBtnArmor = false ;
					LabelCash.enabled = true;
					itemGold1.PlayForward();
					itemGold2.PlayForward();
					itemGold3.PlayForward();
					itemGold4.PlayForward();
					itemGold5.PlayForward();
					itemGold6.PlayForward();
				}
				if(LastButton == ItemsBtn ){
					checkBtnArmor = false ;
					itemItem1.PlayForward();
					itemItem2.PlayForward();
					itemItem3.PlayForward();
				}
			}
		}
	}
	/// <summary>
	/// button move to new position
	/// </summary>
	public void WeaponButton(){
		NGUITools.PlaySound(BtnAudio);
		LastButton = WeaponBtn;
		WeaponBtn.MoveToNewPos(Pos1);
		ArmorBtn.MoveToNewPos(Pos2);
		ItemsBtn.MoveToNewPos(Pos3);
		CashBtn.MoveToNewPos(Pos4);
		GoldBtn.MoveToNewPos(Pos5);
	}
	public void ArmorButton(){
		NGUITools.PlaySound(BtnAudio);
		// Re-arms the one-shot reveal that Update plays for this category.
		checkBtnArmor = true;
		LastButton = ArmorBtn;
		ArmorBtn.MoveToNewPos(Pos1);
		ItemsBtn.MoveToNewPos(Pos2);
		CashBtn.MoveToNewPos(Pos3);
		GoldBtn.MoveToNewPos(Pos4);
		WeaponBtn.MoveToNewPos(Pos5);
	}
	public void ItemsButton(){
		NGUITools.PlaySound(BtnAudio);
		checkBtnArmor = true;
		LastButton = ItemsBtn;
		ArmorBtn.MoveToNewPos(Pos5);
		ItemsBtn.MoveToNewPos(Pos1);
		CashBtn.MoveToNewPos(Pos2);
		GoldBtn.MoveToNewPos(Pos3);
		WeaponBtn.MoveToNewPos(Pos4);
	}
	public void CashButton(){
		NGUITools.PlaySound(BtnAudio);
		checkBtnArmor = true;
		LastButton = CashBtn;
		ArmorBtn.MoveToNewPos(Pos4);
		ItemsBtn.MoveToNewPos(Pos5);
		CashBtn.MoveToNewPos(Pos1);
		GoldBtn.MoveToNewPos(Pos2);
		WeaponBtn.MoveToNewPos(Pos3);
	}
	public void GoldButton(){
		NGUITools.PlaySound(BtnAudio);
		checkBtnArmor = true;
		LastButton = GoldBtn;
		ArmorBtn.MoveToNewPos(Pos3);
		ItemsBtn.MoveToNewPos(Pos4);
		CashBtn.MoveToNewPos(Pos5);
		GoldBtn.MoveToNewPos(Pos1);
		WeaponBtn.MoveToNewPos(Pos2);
	}
	/// <summary>
	/// Close TweenPos and play for button 1
	/// </summary>
	public void Button1(Transform BtnTransform){
		if(BtnTransform.localPosition.x == TweenPosBtn1.from.x ){
			TweenPosBtn1.PlayForward();
			// Reverses the tab that was open and makes this tab the new TweenLast.
			TweenLast.PlayReverse();
			TweenLast = TweenPosBtn1;
			// All nine backgrounds are activated before their tweens replay, with this tab's
			// number passed to ReplayTween.
			ItemBg1.gameObject.SetActive(true);
			ItemBg2.gameObject.SetActive(true);
			ItemBg3.gameObject.SetActive(true);
			ItemBg4.gameObject.SetActive(true);
			ItemBg5.gameObject.SetActive(true);
			ItemBg6.gameObject.SetActive(true);
			ItemBg7.gameObject.SetActive(true);
			ItemBg8.gameObject.SetActive(true);
			ItemBg9.gameObject.SetActive(true);
			ItemBg1.ReplayTween(1);
			// Only backgrounds 2–5 get a 0.06 delay. Backgrounds 1 and 6–9 keep whatever TimeDelay
			// they already had.
			ItemBg2.TimeDelay = 0.06f;
			ItemBg2.ReplayTween(1);
			ItemBg3.TimeDelay = 0.06f;
			ItemBg3.ReplayTween(1);
			ItemBg4.TimeDelay = 0.06f;
			ItemBg4.ReplayTween(1);
			ItemBg5.TimeDelay = 0.06f;
			ItemBg5.ReplayTween(1);
			ItemBg6.ReplayTween(1);
			ItemBg7.ReplayTween(1);
			ItemBg8.ReplayTween(1);
			ItemBg9.ReplayTween(1);
			ItemBg1.MoveItemBG.ItemKey = -1 ;
			// Re-enables the scroll view and returns it to the position captured in Start, with
			// the clip offset set to (0, 1).
			ScrollViewItem.enabled = true;
			ScrollViewItem.ResetPosition();
			ScrollViewItem.transform.localPosition = Vector3ResetScrollView;
			PanelScroll.clipOffset = new Vector2(0,1);
		}
	}
	public void Button2(Transform BtnTransform){
		if(BtnTransform.localPosition.x == TweenPosBtn2.from.x  ){
			// Unlike Button1, this explicitly enables its tween before playing it.
			TweenPosBtn2.enabled = true;
			TweenPosBtn2.PlayForward();
			TweenLast.PlayReverse();
			TweenLast = TweenPosBtn2;
			ItemBg1.gameObject.SetActive(true);
			ItemBg2.gameObject.SetActive(true);
			ItemBg3.gameObject.SetActive(true);
			ItemBg4.gameObject.SetActive(true);
			ItemBg5.gameObject.SetActive(true);
			ItemBg6.gameObject.SetActive(true);
			ItemBg7.gameObject.SetActive(true);
			ItemBg8.gameObject.SetActive(true);
			ItemBg9.gameObject.SetActive(true);
			ItemBg1.ReplayTween(2);
			ItemBg2.TimeDelay = 0.06f;
			ItemBg2.ReplayTween(2);
			ItemBg3.TimeDelay = 0.06f;
			ItemBg3.ReplayTween(2);
			ItemBg4.TimeDelay = 0.06f;
			ItemBg4.ReplayTween(2);
			ItemBg5.TimeDelay = 0.06f;
			ItemBg5.ReplayTween(2);
			ItemBg6.ReplayTween(2);
			ItemBg7.ReplayTween(2);
			ItemBg8.ReplayTween(2);
			ItemBg9.ReplayTween(2);
			ItemBg1.MoveItemBG.ItemKey = -1 ;
			ScrollViewItem.enabled = true;
			ScrollViewItem.ResetPosition();
			ScrollViewItem.transform.localPosition = Vector3ResetScrollView;
			PanelScroll.clipOffset = new Vector2(0,1);
		}
	}
	public void Button3(Transform BtnTransform){
		if(BtnTransform.localPosition.x == TweenPosBtn3.from.x  ){
			// Same sequence as Button2, but for tab 3 and with 3 passed to ReplayTween.
			TweenPosBtn3.enabled = true;
			TweenPosBtn3.PlayForward();
			TweenLast.PlayReverse();
			TweenLast = TweenPosBtn3;
			ItemBg1.gameObject.SetActive(true);
			ItemBg2.gameObject.SetActive(true);
			ItemBg3.gameObject.SetActive(true);
			ItemBg4.gameObject.SetActive(true);
			ItemBg5.gameObject.SetActive(true);
			ItemBg6.gameObject.SetActive(true);
			ItemBg7.gameObject.SetActive(true);
			ItemBg8.gameObject.SetActive(true);
			ItemBg9.gameObject.SetActive(true);
			ItemBg1.ReplayTween(3);
			ItemBg2.TimeDelay = 0.06f;
			ItemBg2.ReplayTween(3);
			ItemBg3.TimeDelay = 0.06f;
			ItemBg3.ReplayTween(3);
			ItemBg4.TimeDelay = 0.06f;
			ItemBg4.ReplayTween(3);
			ItemBg5.TimeDelay = 0.06f;
			ItemBg5.ReplayTween(3);
			ItemBg6.ReplayTween(3);
			ItemBg7.ReplayTween(3);
			ItemBg8.ReplayTween(3);
			ItemBg9.ReplayTween(3);
			ItemBg1.MoveItemBG.ItemKey = -1 ;
			ScrollViewItem.enabled = true;
			ScrollViewItem.ResetPosition();
			ScrollViewItem.transform.localPosition = Vector3ResetScrollView;
			PanelScroll.clipOffset = new Vector2(0,1);
		}
	}
	public void Button4(Transform BtnTransform){
		if(BtnTransform.localPosition.x == TweenPosBtn4.from.x  ){
			// Same sequence as Button2, but for tab 4 and with 4 passed to ReplayTween.
			TweenPosBtn4.enabled = true;
			TweenPosBtn4.PlayForward();
			TweenLast.PlayReverse();
			TweenLast = TweenPosBtn4;
			ItemBg1.gameObject.SetActive(true);
			ItemBg2.gameObject.SetActive(true);
			ItemBg3.gameObject.SetActive(true);
			ItemBg4.gameObject.SetActive(true);
			ItemBg5.gameObject.SetActive(true);
			ItemBg6.gameObject.SetActive(true);
			ItemBg7.gameObject.SetActive(true);
			ItemBg8.gameObject.SetActive(true);
			ItemBg9.gameObject.SetActive(true);
			ItemBg1.ReplayTween(4);
			ItemBg2.TimeDelay = 0.06f;
			ItemBg2.ReplayTween(4);
			ItemBg3.TimeDelay = 0.06f;
			ItemBg3.ReplayTween(4);
			ItemBg4.TimeDelay = 0.06f;
			ItemBg4.ReplayTween(4);
			ItemBg5.TimeDelay = 0.06f;
			ItemBg5.ReplayTween(4);
			ItemBg6.ReplayTween(4);
			ItemBg7.ReplayTween(4);
			ItemBg8.ReplayTween(4);
			ItemBg9.ReplayTween(4);
			ItemBg1.MoveItemBG.ItemKey = -1 ;
			ScrollViewItem.enabled = true;
			ScrollViewItem.ResetPosition();
			ScrollViewItem.transform.localPosition = Vector3ResetScrollView;
			PanelScroll.clipOffset = new Vector2(0,1);
		}
	}
	/// <summary>
	/// Retargets all four tabs to -74 over 0.3 seconds. That -74 value is what Update's reset check
	/// looks for later.
	/// </summary>
	public void CloseAllLeftButton(){
		TweenPosBtn1.to = new Vector3 (-74, 0, 0);
		TweenPosBtn1.duration = 0.3f;
		TweenPosBtn2.to = new Vector3 (-74, 0, 0);
		TweenPosBtn2.duration = 0.3f;
		TweenPosBtn3.to = new Vector3 (-74, 0, 0);
		TweenPosBtn3.duration = 0.3f;
		TweenPosBtn4.to = new Vector3 (-74, 0, 0);
		TweenPosBtn4.duration = 0.3f;
		// In the weapon view, the open tab starts its slide from 20 and all nine backgrounds
		// close. In every other view, the open tab's from is 0.
		if(LastButton == WeaponBtn ){
			TweenLast.from = new Vector3 (20, 0, 0);
			TweenLast.ResetToBeginning();
			ItemBg1.CloseWindown();
			ItemBg2.CloseWindown();
			ItemBg3.CloseWindown();
			ItemBg4.CloseWindown();
			ItemBg5.CloseWindown();
			ItemBg6.CloseWindown();
			ItemBg7.CloseWindown();
			ItemBg8.CloseWindown();
			ItemBg9.CloseWindown();
		}
		else{
			TweenLast.from = new Vector3 (0, 0, 0);
		}
		// Hides the chosen category's label and plays its items in reverse, undoing the reveal
		// Update played.
		if(LastButton == ArmorBtn ){
			LabelArmor.enabled = false;
			itemArmor1.PlayReverse();
			itemArmor2.PlayReverse();
			itemArmor3.PlayReverse();
		}
		if(LastButton == CashBtn ){
			LabelCash.enabled = false;
			itemCash1.PlayReverse();
			itemCash2.PlayReverse();
			itemCash3.PlayReverse();
			itemCash4.PlayReverse();
			itemCash5.PlayReverse();
			itemCash6.PlayReverse();
		}
		if(LastButton == GoldBtn ){
			LabelCash.enabled = false;
			itemGold1.PlayReverse();
			itemGold2.PlayReverse();
			itemGold3.PlayReverse();
			itemGold4.PlayReverse();
			itemGold5.PlayReverse();
			itemGold6.PlayReverse();
		}
		if(LastButton == ItemsBtn ){
			itemItem1.PlayReverse();
			itemItem2.PlayReverse();
			itemItem3.PlayReverse();
		}
		// Plays all four tabs forward toward -74.
		TweenPosBtn1.PlayForward();
		TweenPosBtn2.PlayForward();
		TweenPosBtn3.PlayForward();
		TweenPosBtn4.PlayForward();
	}
	/// <summary>
	/// The clicked object's name picks the tier. "1" costs 150 gold for +30 armor, "2" costs 250
	/// for +50, and "3" costs 400 to fill armor to 100. Armor is capped at 100. For example, with
	/// 80 armor, tier 1 gives min(110, 100) = 100 and takes 150 gold.
	/// </summary>
	public void BuyArmorItem(GameObject Armor){
		switch(Armor.name){
		case "1" :
			if(intGold >= 150){
				NGUITools.PlaySound(BtnAudio);
				// At 100 armor, no gold is taken and the maximum notice shows instead.
				if(intArmor < 100){
					if(intArmor + 30 > 100 ){
						intArmor = 100 ;
					}
					else{
						intArmor += 30 ;
					}
					intGold -= 150;
					Gold.text = intGold + "$" ;
					// This write is flushed by the PlayerPrefs.Save call at the end of the method.
					PlayerPrefs.SetInt("Gold",intGold);
				}
				else{
					// The notice is re-enabled and its fade reset before playing, so repeated
					// clicks restart the fade.
					TexNoti.enabled = true;
					TexNoti.text ="You have maximum AC!";
					TweenTextNoti.ResetToBeginning();
					TweenTextNoti.PlayForward();
				}

			}
			else{
				NGUITools.PlaySound(BtnH);
				TexNoti.enabled = true;
				TexNoti.text ="Not enough gold!";
				TweenTextNoti.ResetToBeginning();
				TweenTextNoti.PlayForward();
			}
			break;
		case "2" :
			if(intGold >= 250){
				NGUITools.PlaySound(BtnAudio);
				if(intArmor < 100){
					if(intArmor + 50 > 100 ){
						intArmor = 100 ;
					}
					else{
						intArmor += 50;
					}
					intGold -= 250;
					Gold.text = intGold + "$";
					
					PlayerPrefs.SetInt("Gold",intGold);
				}
				else{
					TexNoti.enabled = true;
					TexNoti.text ="You have maximum AC!";
					TweenTextNoti.ResetToBeginning();
					TweenTextNoti.PlayForward();
				}
			}
			else{
				NGUITools.PlaySound(BtnH);
				TexNoti.enabled = true;
				TexNoti.text ="Not enough gold!";
				TweenTextNoti.ResetToBeginning();
				TweenTextNoti.PlayForward();
			}
			break;
		case "3" :
			if(intGold >= 400){
				NGUITools.PlaySound(BtnAudio);
				if(intArmor < 100){
					// Tier 3 ignores the current value and sets armor straight to 100.
					intArmor = 100 ;
					intGold -= 400;
					Gold.text = intGold + "$";
					
					PlayerPrefs.SetInt("Gold",intGold);
				}
				else{
					TexNoti.enabled = true;
					TexNoti.text ="You have maximum AC!";
					TweenTextNoti.ResetToBeginning();
					TweenTextNoti.PlayForward();
				}
			}
			else{
				NGUITools.PlaySound(BtnH);
				TexNoti.enabled = true;
				TexNoti.text ="Not enough gold!";
				TweenTextNoti.ResetToBeginning();
				TweenTextNoti.PlayForward();
			}
			break;
		default:
			break;
		}
		
		// Runs on every call, including unmatched names and refused purchases. It rewrites the
		// armor label and the "Armor" key, and Save flushes both along with any gold change.
		LabelArmor.text =intArmor + "AC";
		PlayerPrefs.SetInt("Armor",intArmor);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Costs 100 gold and adds one to the stored "Health" count, read back from PlayerPrefs, where
	/// a missing key reads as 0. For example, 120 gold and 2 Health become 20 gold and 3 Health.
	/// </summary>
	public void ButtonItem1(){
		if(intGold >= 100){
			NGUITools.PlaySound(BtnAudio);
			intGold -= 100;
			Gold.text = intGold + "$" ;
			PlayerPrefs.SetInt("Gold",intGold);
			PlayerPrefs.SetInt("Health",PlayerPrefs.GetInt("Health")+1);
			PlayerPrefs.Save();
		}
		else{
			NGUITools.PlaySound(BtnH);
			TexNoti.enabled = true;
			TexNoti.text ="Not enough gold!";
			TweenTextNoti.ResetToBeginning();
			TweenTextNoti.PlayForward();
		}
	}
	/// <summary>
	/// Same flow as ButtonItem1: costs 100 gold and increments the stored "Bullet" count.
	/// </summary>
	public void ButtonItem3(){
		if(intGold >= 100){
			NGUITools.PlaySound(BtnAudio);
			intGold -= 100;
			Gold.text = intGold + "$" ;
			PlayerPrefs.SetInt("Gold",intGold);
			PlayerPrefs.SetInt("Bullet",PlayerPrefs.GetInt("Bullet")+1);
			PlayerPrefs.Save();
		}
		else{
			NGUITools.PlaySound(BtnH);
			TexNoti.enabled = true;
			TexNoti.text ="Not enough gold!";
			TweenTextNoti.ResetToBeginning();
			TweenTextNoti.PlayForward();
		}
	}
	/// <summary>
	/// Same flow as ButtonItem1: costs 250 gold and increments the stored "Silencer" count.
	/// </summary>
	public void ButtonItem2(){
		if(intGold >= 250){
			NGUITools.PlaySound(BtnAudio);
			intGold -= 250;
			Gold.text = intGold + "$" ;
			PlayerPrefs.SetInt("Gold",intGold);
			PlayerPrefs.SetInt("Silencer",PlayerPrefs.GetInt("Silencer")+1);
			PlayerPrefs.Save();
		}
		else{
			NGUITools.PlaySound(BtnH);
			TexNoti.enabled = true;
			TexNoti.text ="Not enough gold!";
			TweenTextNoti.ResetToBeginning();
			TweenTextNoti.PlayForward();
		}
	}
	/// <summary>
	/// Exchanges cash for gold. The six exchange buttons give 100→1000, 150→1500, 200→2250,
	/// 250→3000, 400→6000 and 500→8000. Both balances and labels are updated and saved together.
	/// </summary>
	public void ButtonGold1(){
		if(intCash >= 100 ){
			NGUITools.PlaySound(BtnAudio);
			intCash -= 100;
			intGold += 1000;
			Gold.text = intGold + "$" ;
			LabelCash.text = intCash + "C";
			PlayerPrefs.SetInt("Gold",intGold);
			PlayerPrefs.SetInt("Cash",intCash);
			PlayerPrefs.Save();
		}
		else{
			NGUITools.PlaySound(BtnH);
			TexNoti.enabled = true;
			TexNoti.text ="Not enough cash!";
			TweenTextNoti.ResetToBeginning();
			TweenTextNoti.PlayForward();
		}
	}
	/// <summary>
	/// Costs 150 cash for 1500 gold (10 gold per cash).
	/// </summary>
	public void ButtonGold2(){
		if(intCash >= 150 ){
			NGUITools.PlaySound(BtnAudio);
			intCash -= 150;
			intGold += 1500;
			Gold.text = intGold + "$" ;
			LabelCash.text = intCash + "C";
			PlayerPrefs.SetInt("Gold",intGold);
			PlayerPrefs.SetInt("Cash",intCash);
			PlayerPrefs.Save();
		}
		else{
			NGUITools.PlaySound(BtnH);
			TexNoti.enabled = true;
			TexNoti.text ="Not enough cash!";
			TweenTextNoti.ResetToBeginning();
			TweenTextNoti.PlayForward();
		}
	}
	/// <summary>
	/// Costs 200 cash for 2250 gold (11.25 gold per cash).
	/// </summary>
	public void ButtonGold3(){
		if(intCash >= 200 ){
			NGUITools.PlaySound(BtnAudio);
			intCash -= 200;
			intGold += 2250;
			Gold.text = intGold + "$" ;
			LabelCash.text = intCash + "C";
			PlayerPrefs.SetInt("Gold",intGold);
			PlayerPrefs.SetInt("Cash",intCash);
			PlayerPrefs.Save();
		}
		else{
			NGUITools.PlaySound(BtnH);
			TexNoti.enabled = true;
			TexNoti.text ="Not enough cash!";
			TweenTextNoti.ResetToBeginning();
			TweenTextNoti.PlayForward();
		}
	}
	/// <summary>
	/// Costs 250 cash for 3000 gold (12 gold per cash).
	/// </summary>
	public void ButtonGold4(){
		if(intCash >= 250 ){
			NGUITools.PlaySound(BtnAudio);
			intCash -= 250;
			intGold += 3000;
			Gold.text = intGold + "$" ;
			LabelCash.text = intCash + "C";
			PlayerPrefs.SetInt("Gold",intGold);
			PlayerPrefs.SetInt("Cash",intCash);
			PlayerPrefs.Save();
		}
		else{
			NGUITools.PlaySound(BtnH);
			TexNoti.enabled = true;
			TexNoti.text ="Not enough cash!";
			TweenTextNoti.ResetToBeginning();
			TweenTextNoti.PlayForward();
		}
	}
	/// <summary>
	/// Costs 400 cash for 6000 gold (15 gold per cash).
	/// </summary>
	public void ButtonGold5(){
		if(intCash >= 400 ){
			NGUITools.PlaySound(BtnAudio);
			intCash -= 400;
			intGold += 6000;
			Gold.text = intGold + "$" ;
			LabelCash.text = intCash + "C";
			PlayerPrefs.SetInt("Gold",intGold);
			PlayerPrefs.SetInt("Cash",intCash);
			PlayerPrefs.Save();
		}
		else{
			NGUITools.PlaySound(BtnH);
			TexNoti.enabled = true;
			TexNoti.text ="Not enough cash!";
			TweenTextNoti.ResetToBeginning();
			TweenTextNoti.PlayForward();
		}
	}
	/// <summary>
	/// Costs 500 cash for 8000 gold (16 gold per cash).
	/// </summary>
	public void ButtonGold6(){
		if(intCash >= 500 ){
			NGUITools.PlaySound(BtnAudio);
			intCash -= 500;
			intGold += 8000;
			Gold.text = intGold + "$" ;
			LabelCash.text = intCash + "C";
			PlayerPrefs.SetInt("Gold",intGold);
			PlayerPrefs.SetInt("Cash",intCash);
			PlayerPrefs.Save();
		}
		else{
			NGUITools.PlaySound(BtnH);
			TexNoti.enabled = true;
			TexNoti.text ="Not enough cash!";
			TweenTextNoti.ResetToBeginning();
			TweenTextNoti.PlayForward();
		}
	}
	/// <summary>
	/// Starts an in-app purchase for a fixed product id, but only once GameBillingManager.isInited
	/// is true; before that, the click does nothing, with no sound or notice. This method itself
	/// does not change intCash or the saved "Cash" value.
	/// </summary>
	public void ButtonCash1(){
		if(GameBillingManager.isInited == true){
			NGUITools.PlaySound(BtnAudio);
			AndroidInAppPurchaseManager.Instance.Purchase("android.test.purchased");
		}
	}
	/// <summary>
	/// Same as ButtonCash1, but with its own product id.
	/// </summary>
	public void ButtonCash2(){
		if(GameBillingManager.isInited == true){
			NGUITools.PlaySound(BtnAudio);
			AndroidInAppPurchaseManager.Instance.Purchase("android.test.purchased2");
		}
	}
	/// <summary>
	/// Same as ButtonCash1, but with its own product id.
	/// </summary>
	public void ButtonCash3(){
		if(GameBillingManager.isInited == true){
			NGUITools.PlaySound(BtnAudio);
			AndroidInAppPurchaseManager.Instance.Purchase("android.test.purchased3");
		}
	}
	/// <summary>
	/// Same as ButtonCash1, but with its own product id.
	/// </summary>
	public void ButtonCash4(){
		if(GameBillingManager.isInited == true){
			NGUITools.PlaySound(BtnAudio);
			AndroidInAppPurchaseManager.Instance.Purchase("android.test.purchased4");
		}
	}
	/// <summary>
	/// Same as ButtonCash1, but with its own product id.
	/// </summary>
	public void ButtonCash5(){
		if(GameBillingManager.isInited == true){
			NGUITools.PlaySound(BtnAudio);
			AndroidInAppPurchaseManager.Instance.Purchase("android.test.purchased5");
		}
	}
	/// <summary>
	/// Same as ButtonCash1, but with its own product id.
	/// </summary>
	public void ButtonCash6(){
		if(GameBillingManager.isInited == true){
			NGUITools.PlaySound(BtnAudio);
			AndroidInAppPurchaseManager.Instance.Purchase("android.test.purchased6");
		}
	}
}
