/*
 * Drives the in-game overlay of a mission: it spawns the enemy set for the current level, shows
 * kill streak badges, pauses, and ends the mission with a win or loss screen that pays out gold.
 * It also lets the player top up bullets and health during play. Progress, stock and gold live in
 * PlayerPrefs, and every purchase or payout calls Save at once. Awake publishes the instance
 * through the static GUIGame. totalKill and goldKill are public, and this class only reads them
 * when the end screens are built.
 */
using UnityEngine;

public class GUIInGame : MonoBehaviour {
	
	public GameObject PauseWindow;
	public GameObject WinLostWindow;
	public UISprite BGwinlost;
	public UILabel TotalKillLabel;
	public UILabel GoldKillLabel;
	public UILabel LableHealth, LableGold;
	public GameObject WinButtonGird;
	public GameObject LostButtonGird;
	
	public int totalKill;
	public float goldKill;
	/// <summary>
	/// Set in Awake, so it is valid for callers from Start onward; a second instance would replace
	/// it.
	/// </summary>
	public static GUIInGame GUIGame;
	
	public GameObject[] AiPrefab;
	public GameObject[] MAPPrefab;
	public Material[] SKYBOX;
	
	public int MapName;
	
	/// <summary>
	/// Current streak step; values 1 to 6 select a badge in ShowMark, and Update drops it back to
	/// 1.
	/// </summary>
	public int checkMarkStar=1;
	public UIPlayAnimation MarkAnimation;
	public float MarkTimeCount;
	public UISprite Mark1, Mark2, MarkEffect1, MarkEffect2;
	
	public UISprite GUIsung;
	
	public UISprite LoadingSprite;
	
	public GameObject NextButton;
	
	public UILabel EquipHealth, EquipBullet;
	
	/// <summary>
	/// Stock counts read once in Start; the buy buttons work from these copies, not from fresh
	/// reads.
	/// </summary>
	int itemHealth, itemBullet;
	
	public UILabel TexNoti;
	public TweenAlpha TweenTextNoti;
	
	/// <summary>
	/// With the Help key set, the first prefab is always used. Otherwise the prefab sits one past
	/// the level, so GameLevel 0 (also the value of a missing key) spawns AiPrefab[1].
	/// </summary>
	public void CreatGame(){
		if(PlayerPrefs.HasKey("Help")){
			Instantiate(AiPrefab[0]);
		}else{
			Instantiate(AiPrefab[PlayerPrefs.GetInt("GameLevel") + 1]);
		}
		
	}
	
	void Awake(){
		GUIGame = this;
	}
	
	// Use this for initialization
	void Start () {
		itemBullet = PlayerPrefs.GetInt("Bullet");
		itemHealth = PlayerPrefs.GetInt("Health");
		
		// Only AudioSources that exist when Start runs get the saved volume.
		foreach(AudioSource AD in FindObjectsOfType<AudioSource>()){
			AD.volume = PlayerPrefs.GetFloat("VolumeGame");
		}
		
		LableHealth.text = PlayerPrefs.GetInt("Health_equip").ToString();
		LableGold.text = PlayerPrefs.GetInt("Gold").ToString();
		
		// firstWeapon values 1 and 2 swap the weapon icon; any other value keeps the sprite set in
		// the scene.
		if(PlayerWeapons.firstWeapon == 1){
			GUIGame.GUIsung.spriteName = "dot kich sat thu 2-47";
			GUIGame.GUIsung.height = 22;
			GUIGame.GUIsung.width = 114;
		}else if(PlayerWeapons.firstWeapon == 2){
			GUIGame.GUIsung.spriteName = "dot kich sat thu 2-53";
			GUIGame.GUIsung.height = 22;
			GUIGame.GUIsung.width = 114;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// ShowMark restarts MarkTimeCount. Once 7 seconds pass without a kill, any streak is cut
		// back to 1 on the next frame.
		MarkTimeCount += Time.deltaTime;
		if(MarkTimeCount > 7 && checkMarkStar > 1){
			checkMarkStar = 1;
		}
	}
	
	/// <summary>
	/// Shows the badge for the current step and then advances it, so the first kill of a streak
	/// shows step 1 and the second shows step 2. Past 6 no case matches: the badges keep their
	/// step-6 sprites while the counter keeps rising.
	/// </summary>
	public void ShowMark(){
		switch(checkMarkStar){
			case 1 : Mark1.spriteName = "badge_multi1";
					Mark2.spriteName = "badge_multi1";
					MarkEffect1.spriteName = null;
					MarkEffect2.spriteName = null;
					break;
			
			case 2: Mark1.spriteName = "badge_multi2";
					Mark2.spriteName = "badge_multi2";
					MarkEffect1.spriteName = "multi2_fx";
					MarkEffect2.spriteName = "multi2_fx";
					break;
					
			case 3 : Mark1.spriteName = "badge_multi3";
					Mark2.spriteName = "badge_multi3";
					MarkEffect1.spriteName = "multi3_fx";
					MarkEffect2.spriteName = "multi3_fx";
					break;
					
			case 4 : Mark1.spriteName = "badge_multi4";
					Mark2.spriteName = "badge_multi4";
					MarkEffect1.spriteName = "multi4_fx";
					MarkEffect2.spriteName = "multi4_fx";
					break;
					
			case 5 : Mark1.spriteName = "badge_multi5";
					Mark2.spriteName = "badge_multi5";
					MarkEffect1.spriteName = "multi5_fx";
					MarkEffect2.spriteName = "multi5_fx";
					break;
					
			case 6 : Mark1.spriteName = "badge_multi6";
					Mark2.spriteName = "badge_multi6";
					MarkEffect1.spriteName = "multi6_fx";
					MarkEffect2.spriteName = "multi6_fx";
					break;
		}
		
		checkMarkStar += 1;
		MarkTimeCount = 0;
	}
	
	public void PauseGame(){
		// A time scale of 0 freezes physics and Time.deltaTime. Resume, Exit, Restart and Next set
		// it back to 1, because it would otherwise carry into the next scene.
		Time.timeScale = 0;
		PauseWindow.SetActive(true);
		
		AndroidAdMobBannerInterstitial.ADMOB.ShowBanner();
	}
	
	public void ResumeGame(){
		Time.timeScale = 1;
		PauseWindow.SetActive(false);
	}
	
	public void ExitGame(){
		Time.timeScale = 1;
		LoadingSprite.enabled = true;
		AndroidAdMobBannerInterstitial.ADMOB.ShowBanner();
		
		// Random.Range with integer bounds excludes 3, so each of the three loading sprites can be
		// picked.
		switch(Random.Range(0, 3)){
			case 0 : LoadingSprite.spriteName = "Load 31";
						break;
			case 1 : LoadingSprite.spriteName = "Load 21";
						break;
			case 2 : LoadingSprite.spriteName = "Load 11";
						break;
		}
		
		Application.LoadLevel(1);
		
	}
	
	public void RestartGame(){
		Time.timeScale = 1;
		// SendMessage targets only components on this GameObject; the restart itself is whatever
		// handles Die there.
		SendMessage("Die");
	}
	
	public void ShowWIN(){
		Time.timeScale = 0;
		AndroidAdMobBannerInterstitial.ADMOB.ShowBanner();
		
		EquipBullet.text = PlayerPrefs.GetInt("Bullet_equip").ToString();
		EquipHealth.text = PlayerPrefs.GetInt("Health_equip").ToString();
		
		// 27 is treated as the last mission. Next is hidden after it and "Mis" is not raised past it.
		if(PlayerPrefs.GetInt("GameLevel") == 27){
			NextButton.SetActive(false);
		}
		
		if(PlayerPrefs.HasKey("Help")==false){
			// Mis rises only when the won level is the highest one reached, so replaying an
			// earlier level unlocks nothing, and Help runs never count.
			if((PlayerPrefs.GetInt("GameLevel") == PlayerPrefs.GetInt("Mis"))){
				if(PlayerPrefs.GetInt("Mis") != 27){
				PlayerPrefs.SetInt("Mis",PlayerPrefs.GetInt("Mis")+1);
				}
			}
		}
		
		BGwinlost.spriteName = "dot kich sat thu 2-94";
		// Kill counts below 10 get a leading zero: 7 shows 07, and 12 shows 12.
		if(totalKill < 10){
			TotalKillLabel.text = "0" + totalKill;
		}else{
			TotalKillLabel.text = totalKill.ToString();
		}
		
		// The gold shown is the gold paid: 12.6 shows "13$" and adds 13.
		GoldKillLabel.text = Mathf.Round(goldKill) + "$";
		PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + (int)Mathf.Round(goldKill));
		PlayerPrefs.Save();
		LableGold.text = PlayerPrefs.GetInt("Gold").ToString();
		
		WinLostWindow.SetActive(true);
		WinButtonGird.SetActive(true);
	}
	
	/// <summary>
	/// A loss pays the same gold as a win but changes no mission progress.
	/// </summary>
	public void ShowLOST(){
		Time.timeScale = 0;
		
		AndroidAdMobBannerInterstitial.ADMOB.ShowBanner();
		
		EquipBullet.text = PlayerPrefs.GetInt("Bullet_equip").ToString();
		EquipHealth.text = PlayerPrefs.GetInt("Health_equip").ToString();
		
		if(totalKill < 10){
			TotalKillLabel.text = "0" + totalKill;
		}else{
			TotalKillLabel.text = totalKill.ToString();
		}
		
		GoldKillLabel.text = Mathf.Round(goldKill) + "$";
		PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + (int)Mathf.Round(goldKill));
		PlayerPrefs.Save();
		LableGold.text = PlayerPrefs.GetInt("Gold").ToString();
		BGwinlost.spriteName = "dot kich sat thu 2-90";
		WinLostWindow.SetActive(true);
		LostButtonGird.SetActive(true);
	}
	
	public void Next(){
		Time.timeScale = 1;
		if(PlayerPrefs.HasKey("Help")){
			// Deleting Help makes the guided run happen once; after it, Next and CreatGame follow
			// GameLevel.
			PlayerPrefs.DeleteKey("Help");
			Application.LoadLevel(2);
		}else{
			
			// GameLevel is raised before the scene is chosen, so the lookup below uses the new
			// level's prefab.
			PlayerPrefs.SetInt("GameLevel", PlayerPrefs.GetInt("GameLevel") + 1);
			PlayerPrefs.Save();
			
			LoadingSprite.enabled = true;
			
			switch(Random.Range(0, 3)){
				case 0 : LoadingSprite.spriteName = "Load 31";
							break;
				case 1 : LoadingSprite.spriteName = "Load 21";
							break;
				case 2 : LoadingSprite.spriteName = "Load 11";
							break;
			}
			
			// The scene index comes from the prefab's name parsed as an integer, with integer
			// division: a prefab named 23 gives 23/10+1 = scene 3. A name that is not a number
			// makes int.Parse throw before any load.
			Application.LoadLevel(int.Parse(AiPrefab[PlayerPrefs.GetInt("GameLevel") + 1].name)/10 + 1);
		}
		
	}
	
	/// <summary>
	/// Stock is spent first. Only when the cached stock is 0 does a unit cost 100 gold, e.g. 150
	/// gold becomes 50 and the equipped count rises by 1. The gold path leaves the Bullet stock key
	/// untouched.
	/// </summary>
	public void BuyBulletButton(){
		if(itemBullet > 0){
			itemBullet -= 1;
			PlayerPrefs.SetInt("Bullet_equip", PlayerPrefs.GetInt("Bullet_equip") + 1);
			PlayerPrefs.SetInt("Bullet", itemBullet);
			PlayerPrefs.Save();
			EquipBullet.text = PlayerPrefs.GetInt("Bullet_equip").ToString();
		}else{
			if(PlayerPrefs.GetInt("Gold") >= 100){
				PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") - 100);
				PlayerPrefs.SetInt("Bullet_equip", PlayerPrefs.GetInt("Bullet_equip") + 1);
				LableGold.text = PlayerPrefs.GetInt("Gold").ToString();
				PlayerPrefs.Save();
				EquipBullet.text = PlayerPrefs.GetInt("Bullet_equip").ToString();
			}else{
				TexNoti.enabled= true;
				TexNoti.text = "Not enough gold!";
				TweenTextNoti.ResetToBeginning();
				TweenTextNoti.PlayForward();
			}
		}
	}
	
	/// <summary>
	/// Same rules as BuyBulletButton, applied to health: stock first, then 100 gold per unit.
	/// </summary>
	public void BuyHealthButton(){
		if(itemHealth > 0){
			itemHealth -= 1;
			PlayerPrefs.SetInt("Health_equip", PlayerPrefs.GetInt("Health_equip") + 1);
			PlayerPrefs.SetInt("Health", itemHealth);
			PlayerPrefs.Save();
			EquipHealth.text = PlayerPrefs.GetInt("Health_equip").ToString();
		}else{
			if(PlayerPrefs.GetInt("Gold") >= 100){
				PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") - 100);
				PlayerPrefs.SetInt("Health_equip", PlayerPrefs.GetInt("Health_equip") + 1);
				LableGold.text = PlayerPrefs.GetInt("Gold").ToString();
				PlayerPrefs.Save();
				EquipHealth.text = PlayerPrefs.GetInt("Health_equip").ToString();
			}else{
				TexNoti.enabled= true;
				TexNoti.text = "Not enough gold!";
				TweenTextNoti.ResetToBeginning();
				TweenTextNoti.PlayForward();
			}
		}
	}
}
