/*
 * Runs an equipment screen with a preview model that spins on its own or turns with a drag, and
 * slots that consumables and unlocked guns are moved into from stock. All state lives in
 * PlayerPrefs. OnEnable reads stock counts, equipped counts and chosen gun sprites into the slot
 * widgets each time the panel is shown. SetItem and SetGun write every change back and call Save
 * at once, and Update only handles the preview rotation. SetItem works from the intItem counts
 * cached in OnEnable, so it relies on OnEnable having run first.
 */
using UnityEngine;

public class EquipGUI : MonoBehaviour {
	/// <summary>
	/// item1 to item3 are the health, bullet and silencer slots; item4 to item6 show the guns
	/// chosen for Gun1, Gun2 and Gun3.
	/// </summary>
	public UISprite item1, item2, item3, item4, item5, item6;
	
	/// <summary>
	/// Stock counts cached from the Health, Bullet and Silencer keys; SetItem decrements these
	/// copies and writes them back instead of rereading PlayerPrefs.
	/// </summary>
	int intItem1, intItem2, intItem3;
	
	public UILabel NumberItem1, NumberItem2, NumberItemTable1, NumberItemTable2, NumberItemTable3;	
	public Camera CamGUI;
	/// <summary>
	/// Mouse x at the moment the button went down; it is not updated while dragging.
	/// </summary>
	float currentPositon;
	public Transform Model;
	
	public UIScrollView ScrollView;
	
	public UILabel Noti;
	public TweenAlpha NotiTween;
	
	public GameObject[] LockGun;
	public Transform Effect,Light;
	
	void OnEnable(){
		// The light and model angles are reset on every enable, so the preview always opens from
		// the same pose.
		Light.rotation = Quaternion.Euler (-149, 156, 40);
		ScrollView.ResetPosition();
		
		// Gun slots are refilled from saved sprite name and size. Without a saved key the slot
		// keeps whatever the scene set.
		if(PlayerPrefs.HasKey("NameGun3")){
			item6.enabled = true;
			item6.spriteName = PlayerPrefs.GetString("NameGun3");
			item6.width = PlayerPrefs.GetInt("NameGun3W");
			item6.height = PlayerPrefs.GetInt("NameGun3H");
		}
		if(PlayerPrefs.HasKey("NameGun2")){
			item5.enabled = true;
			item5.spriteName = PlayerPrefs.GetString("NameGun2");
			item5.width = PlayerPrefs.GetInt("NameGun2W");
			item5.height = PlayerPrefs.GetInt("NameGun2H");
		}
		if(PlayerPrefs.HasKey("NameGun1")){
			item4.enabled = true;
			item4.spriteName = PlayerPrefs.GetString("NameGun1");
			item4.width = PlayerPrefs.GetInt("NameGun1W");
			item4.height = PlayerPrefs.GetInt("NameGun1H");
		}
		
		Model.rotation = Quaternion.Euler(0, -180, 0);
		
		// GetInt returns 0 for a missing key, so a new player starts with empty stock and every
		// equipped check below fails.
		intItem1 = PlayerPrefs.GetInt("Health");
		intItem2 = PlayerPrefs.GetInt("Bullet");
		intItem3 = PlayerPrefs.GetInt("Silencer");
		
		// Health and bullet slots show their equipped count; the silencer slot has no count and is
		// shown only when exactly 1 is equipped.
		if(PlayerPrefs.GetInt("Health_equip") > 0){
			item1.enabled = true;
			NumberItem1.enabled = true;
			NumberItem1.text = PlayerPrefs.GetInt("Health_equip").ToString();
		}
		
		if(PlayerPrefs.GetInt("Bullet_equip") > 0){
			item2.enabled = true;
			NumberItem2.enabled = true;
			NumberItem2.text = PlayerPrefs.GetInt("Bullet_equip").ToString();
		}
		
		if(PlayerPrefs.GetInt ("Silencer_equip") == 1){
			item3.enabled = true;
		}
		
		NumberItemTable1.text = intItem1.ToString();
		NumberItemTable2.text = intItem2.ToString();
		NumberItemTable3.text = intItem3.ToString();
		
		Effect.renderer.sortingOrder = 1;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0)){
			currentPositon = Input.mousePosition.x;
		}
		
		// While the button is held, the drag turns the model only if the ray from CamGUI hits a
		// collider tagged ModelEquip within 200 units.
		if(Input.GetMouseButton(0)){
			Ray ray = CamGUI.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 200)){
				if(hit.collider.CompareTag("ModelEquip")){
					// The angle is the distance from the press point, not a per-frame delta, so
					// holding still away from it keeps turning: pressed at x=500 and held at x=400
					// gives (-400+500)*0.1 = 10 degrees every frame, and moving right of the press
					// point turns the other way.
					Model.Rotate(Vector3.up, (-Input.mousePosition.x + currentPositon)*.1f);
					Effect.Rotate(new Vector3(0, 0, -1), (-Input.mousePosition.x + currentPositon)*.1f);
				}
			}
		}else{
			// With no button held the model spins 35 degrees per second about y, and the effect
			// turns by the same amount about -z.
			Model.localEulerAngles = new Vector3(0, Model.localEulerAngles.y + 35 * Time.deltaTime, 0);
			
			Effect.Rotate(new Vector3(0, 0, -1), 35 * Time.deltaTime);
		}
		
		
		
	}
	
	/// <summary>
	/// The case is chosen by the GameObject name of the clicked sprite; names other than Button1 to
	/// Button3 do nothing.
	/// </summary>
	public void SetItem(UISprite spriteItem){
		switch(spriteItem.name){
			// Equipping moves one unit from stock to the equipped count. A hidden slot is taken as
			// nothing equipped, so the count starts at 1; otherwise the saved count is
			// incremented, e.g. stock 3 and equipped 2 become 2 and 3.
			case "Button1" : if(intItem1 > 0){
								if(item1.enabled == false){
									item1.enabled = true;
									NumberItem1.enabled = true;
									NumberItem1.text = "1";
									intItem1 -= 1;
									NumberItemTable1.text = intItem1.ToString();
									PlayerPrefs.SetInt("Health_equip", 1);
									PlayerPrefs.SetInt("Health", intItem1);
									PlayerPrefs.Save();
								}else{
									
									intItem1 -= 1;
									NumberItemTable1.text = intItem1.ToString();
									PlayerPrefs.SetInt("Health_equip", PlayerPrefs.GetInt("Health_equip") + 1);
									PlayerPrefs.SetInt("Health", intItem1);
									PlayerPrefs.Save();
									NumberItem1.text = PlayerPrefs.GetInt("Health_equip").ToString();
								}
							}else{
								Noti.enabled = true;
								Noti.text = "You can buy health box in shop!";
								NotiTween.ResetToBeginning();
								NotiTween.PlayForward();
							}
						break;
						
			case "Button2" : if(intItem2 > 0){
								if(item2.enabled == false){
									item2.enabled = true;
									NumberItem2.enabled = true;
									NumberItem2.text = "1";
									intItem2 -= 1;
									NumberItemTable2.text = intItem2.ToString();
									PlayerPrefs.SetInt("Bullet_equip", 1);
									PlayerPrefs.SetInt("Bullet", intItem2);
									PlayerPrefs.Save();
								 }else{
									intItem2 -= 1;
									NumberItemTable2.text = intItem2.ToString();
									PlayerPrefs.SetInt("Bullet_equip", PlayerPrefs.GetInt("Bullet_equip") + 1);
									PlayerPrefs.SetInt("Bullet", intItem2);
									PlayerPrefs.Save();
									NumberItem2.text = PlayerPrefs.GetInt("Bullet_equip").ToString();
								}
							}else{
								Noti.enabled = true;
								Noti.text = "You can buy mags box in shop!";
								NotiTween.ResetToBeginning();
								NotiTween.PlayForward();
								print(PlayerPrefs.GetInt("Bullet_equip"));
							}
						break;
						
			// Only one silencer can be equipped: a second press while the slot is shown gives a
			// message and leaves stock unchanged.
			case "Button3" : if(intItem3 > 0){
								if(item3.enabled == false){
									item3.enabled = true;
									
									intItem3 -= 1;
									NumberItemTable3.text = intItem3.ToString();
									PlayerPrefs.SetInt("Silencer_equip",1);
									PlayerPrefs.SetInt("Silencer", intItem3);
									PlayerPrefs.Save();
								}else{
									Noti.enabled = true;
									Noti.text = "You was equip silencer!";
									NotiTween.ResetToBeginning();
									NotiTween.PlayForward();
								}
							}else{
								Noti.enabled = true;
								Noti.text = "You can buy silencer in shop!";
								NotiTween.ResetToBeginning();
								NotiTween.PlayForward();
							}	
						break;
		}
	}
	
	/// <summary>
	/// The Lock object passed with the button decides availability; while it is active in the
	/// hierarchy the gun is refused with a message.
	/// </summary>
	public void SetGun(UISprite spriteGun, GameObject Lock){
		
		
		
		if(Lock.activeInHierarchy){
			Noti.enabled = true;
			Noti.text = "Go to shop to buy this gun!";
			NotiTween.ResetToBeginning();
			NotiTween.PlayForward();
		}else if(spriteGun.CompareTag("Gun1")&& Lock.activeInHierarchy == false){
						item4.enabled = true;
						item4.spriteName = spriteGun.spriteName;
						item4.width = spriteGun.width;
						item4.height = spriteGun.height;
						PlayerPrefs.SetString("NameGun1",item4.spriteName);
						PlayerPrefs.SetInt("NameGun1W", item4.width);
						PlayerPrefs.SetInt("NameGun1H", item4.height);
						PlayerPrefs.Save();
		}else if(spriteGun.CompareTag("Gun2") && Lock.activeInHierarchy == false){
						item5.enabled = true;
						item5.spriteName = spriteGun.spriteName;
						item5.width = spriteGun.width;
						item5.height = spriteGun.height;
						PlayerPrefs.SetString("NameGun2",item5.spriteName);
						PlayerPrefs.SetInt("NameGun2W", item5.width);
						PlayerPrefs.SetInt("NameGun2H", item5.height);
						PlayerPrefs.Save();
						
		}else if(spriteGun.CompareTag("Gun3") && Lock.activeInHierarchy == false){
						item6.enabled = true;
						item6.spriteName = spriteGun.spriteName;
						item6.width = spriteGun.width;
						item6.height = spriteGun.height;
						PlayerPrefs.SetString("NameGun3",item6.spriteName);
						PlayerPrefs.SetInt("NameGun3W", item6.width);
						PlayerPrefs.SetInt("NameGun3H", item6.height);
						PlayerPrefs.Save();
		}
		
	}
}
