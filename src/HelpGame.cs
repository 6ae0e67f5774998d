/*
 * Runs a step-by-step controls tutorial when the "Help" preference key exists, and removes itself
 * when it does not. Awake prepares the player, Start hides the control buttons, and Update moves
 * StepHelp forward by at most one step per frame. In steps 0 to 4 it reveals one button and swaps
 * the hint text and sprite. Step 5 waits for full health, then shows the main objective and clears
 * active objects tagged "Flesh".
 */
using UnityEngine;

/// <summary>
/// This is a first-run tutorial. Each step waits for one input, then shows the next button and its
/// hint, and StepHelp tracks progress. It starts at 0, the fire step.
/// </summary>
public class HelpGame : MonoBehaviour {

	public BoxCollider ZoomButton, CrouchButton, ChangeGunButton, ReloadButton,HealthButton;
	public InputControl InputControlPlayer;

	public UILabel LabelHelp, LabelHelpMain;
	public UISprite SpriteHelp;

	public int StepHelp = 0;

	public FPSPlayer Player;

	//  	   0    	 1   	   2   	   	   3	  	   4	  	   5
	// 0 là Zoom, 1 là Reload, 2 là change gun, 3 là Crouch, 4 là Health


	void Awake(){
		if(PlayerPrefs.HasKey("Help")){
			// Starting at 80 gives step 5, which waits for hitPoints to equal 100, something to
			// wait for; Health_equip ends up stored as 1 on either branch.
			Player.hitPoints = 80f;
			if(!PlayerPrefs.HasKey("Health_equip")){
				PlayerPrefs.SetInt("Health_equip",1);
			}else{
				if(PlayerPrefs.GetInt("Health_equip") != 1){
					PlayerPrefs.SetInt("Health_equip",1);
				}
			}
			PlayerPrefs.Save();
			gameObject.SetActive(true);
		}else{
			// Without the key, both the tutorial object and the main label are destroyed.
			Destroy(gameObject);
			Destroy(LabelHelpMain.gameObject);
		}
	}

	void Start(){
		LabelHelpMain.gameObject.SetActive(true);
		ZoomButton.gameObject.SetActive(false);
		CrouchButton.gameObject.SetActive(false);
		ChangeGunButton.gameObject.SetActive(false);
		ReloadButton.gameObject.SetActive(false);
		HealthButton.gameObject.SetActive(false);
	}

	void Update(){
		switch(StepHelp){
		case 0:
			if(InputControlPlayer.fireButton == true){
				ZoomButton.gameObject.SetActive(true);
				LabelHelp.text = "to Zoom";
				SpriteHelp.spriteName = "dot kich sat thu 2-46";
				StepHelp = 1;
			}
			break;
		case 1:
			if(InputControlPlayer.zoomHold == true){
				ReloadButton.gameObject.SetActive(true);
				LabelHelp.text = "to reload";
				SpriteHelp.spriteName = "dot kich sat thu 2-51";
				StepHelp = 2;
			}
			break;
		case 2:
			if(InputControlPlayer.reloadPress == true){
				ChangeGunButton.gameObject.SetActive(true);
				LabelHelp.text = "to change weapon";
				SpriteHelp.spriteName = "change gun";
				StepHelp = 3;
			}
			break;
		case 3:
			if(InputControlPlayer.selectNextPress == true){
				CrouchButton.gameObject.SetActive(true);
				LabelHelp.text = "to crouch";
				SpriteHelp.spriteName = "dot kich sat thu 2-52";
				SpriteHelp.height = 450;
				StepHelp = 4;
			}
			break;
		case 4:
			if(InputControlPlayer.crouchHold == true){
				HealthButton.gameObject.SetActive(true);
				LabelHelp.text = "to add health";
				SpriteHelp.spriteName = "Health";
				SpriteHelp.height = 300;
				SpriteHelp.width = 250;
				StepHelp = 5;
			}
			break;
		case 5:
			// This is an exact float comparison, so the step ends only when hitPoints is exactly
			// 100.
			if(Player.hitPoints == 100f){
				LabelHelp.enabled = false;
				SpriteHelp.enabled = false;
				LabelHelpMain.transform.localPosition = new Vector3(0,60,0);
				LabelHelpMain.text = "Kill Enemy";
				StepHelp = 6;
				// Each active object tagged Flesh loses its AI and is switched off; StepHelp 6
				// falls to default, so this runs once.
				foreach(GameObject o in GameObject.FindGameObjectsWithTag("Flesh")){
					if(o.activeInHierarchy == true){
						Destroy(o.GetComponent<AI>());
						o.SetActive(false);
					}
				}
			}
			break;
		default:
			break;
		}
	}
}
