/*
 * Runs the animal selection screen, where the attack focus covers indices 0–16 and the escape
 * focus covers 17 up to the end of animals. Left and right step within one group, and each step
 * re-aims the camera, relabels, sets zoom and the buy/next buttons, and records the pick in
 * PlayerPrefs. Animals from index 3 up stay locked until Unibiller item items[index - 3] is
 * bought. Next changes scene by GAME_TYPE, or in type 3 opens a status panel where points buy
 * attack, defence or move levels.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Scene_Animals : MonoBehaviour
{
	/// <summary>
	/// Parallel to animals_name; both are indexed by select_animal_cur.
	/// </summary>
	public  Transform[]  animals ;
	public  GameObject  animal_label ;
	public  String[]  animals_name ;
	public  GameObject  button_escape_animals_label ;
	public  GameObject  button_attack_animals_label ;
	/// <summary>
	/// Kept within 0–16 under attack focus and within 17 to animals.Length - 1 under escape focus.
	/// </summary>
	private  int  select_animal_cur ;
	/// <summary>
	/// 0 selects the escape group, 1 the attack group; saved as SELECT_ANIMALS_FOCUS.
	/// </summary>
	private  int  select_animals_focus ;
	public  GameObject  button_buy ;
	public  GameObject  button_next ;
	public  GameObject  button_lock ;
	public  GameObject  obj_select_animals ;
	public  GameObject  obj_animal_status ;
	public  GameObject  obj_levelup ;
	/// <summary>
	/// Element 0 is shown after a failed level-up, element 1 after a successful one.
	/// </summary>
	public  GameObject[]  label_levelupResult ;
	public  GameObject  label_animal_status_title ;
	/// <summary>
	/// Rows 0–2 show attack, defence and move levels with their costs; row 3 shows the player's
	/// total points.
	/// </summary>
	public  GameObject[]  label_animal_status ;
	/// <summary>
	/// True while a level-up result is on screen; SetLevelup ignores calls until the coroutine or
	/// the close button clears it.
	/// </summary>
	private  bool  label_levelupResult_flag ;
	public  GameObject  button_attack_levelUp ;
	/// <summary>
	/// Unibiller products; the animal at index i (i ≥ 3) is bought and unlocked through items[i -
	/// 3].
	/// </summary>
	private  PurchasableItem[]  items ;
	
	public virtual   void  Start (){
		// Handlers are attached before Initialise so they are already in place when its callbacks
		// arrive.
		Unibiller.onBillerReady += new Action<UnibillState>(this.onInitialised);
        Unibiller.onPurchaseFailed += new Action<PurchasableItem>(this.onFailed);
        Unibiller.onPurchaseComplete += new Action<PurchasableItem>(this.onPurchased);
		
        Unibiller.Initialise();
        items = Unibiller.AllPurchasableItems;
		
		Debug.Log("items: " + items.Length);
		
		obj_animal_status.SetActive(false);
		obj_levelup.SetActive(false);
		
		// An unset key reads as 0, so a first run opens the escape group.
		select_animals_focus = PlayerPrefs.GetInt("SELECT_ANIMALS_FOCUS");
		
		Set_Animal_Cur();
		if( select_animals_focus == 0 )
			Button_Escape_Animals();
		else
			Button_Attack_Animals();
		
		Set_Selected_Animal();	
	}
	
	public   void  onInitialised ( UnibillState result  ){
		Debug.Log("result: " + result);
	}

    public   void  onPurchased ( PurchasableItem item  ){
        Debug.Log("onPurchased: " + item.Id);
		// This flag is what Set_Interface reads as owned; refreshing at once swaps Buy for Next on
		// screen.
		PlayerPrefs.SetInt(item.Id, 1); 
		
		Set_Interface();
    }

    public   void  onFailed ( PurchasableItem item  ){
        Debug.Log("Purchase failed: " + item.Id);
    }
	
	public   void  Button_Buy (){
		// Index 3 maps to items[0], index 4 to items[1], and so on.
		Debug.Log("Button_Buy: " + items[select_animal_cur - 3].Id);			
		
		Unibiller.initiatePurchase(items[select_animal_cur - 3]);
	}
	
	public   void  Button_Restore (){
		Unibiller.restoreTransactions();
	}
	
	/// <summary>
	/// The active group's label turns yellow and the other white, then the whole view is refreshed
	/// for the current animal.
	/// </summary>
	public   void  Set_Select_Animals_Focus (){
		if( select_animals_focus == 0 ){
			button_escape_animals_label.SendMessage("SetColor", Color.yellow, SendMessageOptions.DontRequireReceiver);
			button_attack_animals_label.SendMessage("SetColor", Color.white, SendMessageOptions.DontRequireReceiver);
		}else{
			button_escape_animals_label.SendMessage("SetColor", Color.white, SendMessageOptions.DontRequireReceiver);
			button_attack_animals_label.SendMessage("SetColor", Color.yellow, SendMessageOptions.DontRequireReceiver);
		}
		SetCamaraTarget();
	}
	
	public   void  SetCamaraTarget (){
		// Every selection change ends here: camera target, name label, saved index, zoom, buttons
		// and the chosen-animal keys are updated in that order.
		Camera.main.SendMessage("SetTarget", animals[select_animal_cur], SendMessageOptions.DontRequireReceiver);
		animal_label.SendMessage("SetText", animals_name[select_animal_cur], SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.SetInt("SELECT_ANIMAL_CUR", select_animal_cur);
		
		Set_Camera_Distance();
		Set_Interface();
		
		Set_Selected_Animal();		
	}
	
	public   void  Set_Interface (){
		// Indices 0–2 are always owned; others count as owned when their item's flag is above 0,
		// and an unset flag reads 0, meaning locked.
		int check = 0;
		if( select_animal_cur < 3 )
			check = 1;
		else
			check = PlayerPrefs.GetInt(items[select_animal_cur - 3].Id);
			
		// Buttons not assigned in the inspector are looked up by tag on each call until found; any
		// still missing is skipped by the null checks below.
		if(button_buy == null) 
			button_buy = GameObject.FindWithTag("Button_Buy");
		if(button_next == null) 
			button_next = GameObject.FindWithTag("Button_Next");
		if(button_lock == null) 
			button_lock = GameObject.FindWithTag("Button_Lock");
			
		if( check > 0 ){
			if(button_buy) button_buy.SetActive(false);
			if(button_next) button_next.SetActive(true);
			if(button_lock) button_lock.SetActive(false);
		}else{
			if(button_buy) button_buy.SetActive(true);
			if(button_next) button_next.SetActive(false);
			if(button_lock) button_lock.SetActive(true);
		}				
	}
	
	public   void  Set_Camera_Distance (){
		float range = 0;
		
		// Zoom distance per animal index: for example index 15 gets 8, index 17 gets 1.0, and an
		// unlisted index such as 5 gets 3.
		if( select_animal_cur == 15 )
			range = 8;
		else if( select_animal_cur == 6 || select_animal_cur == 13 )
			range = 6;
		else if( select_animal_cur == 14 )
			range = 5;
		else if( select_animal_cur == 3 || select_animal_cur == 4 || select_animal_cur == 11 || 
					 select_animal_cur == 12 || select_animal_cur == 28 )
		    range = 4;
		else if( select_animal_cur == 1 || select_animal_cur == 16   )
		    range = 2.3f;		
		else if( select_animal_cur == 0 || select_animal_cur == 2 || select_animal_cur == 24 || 
					 select_animal_cur == 25 || select_animal_cur == 26 )
		    range = 2.0f;
		else if( select_animal_cur == 19 || select_animal_cur == 20 || select_animal_cur == 31 || 
					 select_animal_cur == 33 || select_animal_cur == 34 )
		    range = 1.5f;
		else if(  select_animal_cur == 17 || select_animal_cur == 18 )
		    range = 1.0f;	 
		else
			range = 3;			 		 
				 
		Camera.mainCamera.SendMessage("SetDistance", range, SendMessageOptions.DontRequireReceiver);
	}		
	
	public   void  Button_Animals_Right (){
		// Escape focus wraps from past the end back to 17; attack focus wraps from 17 back to 0,
		// so 16 → 17 → 0. Each group saves its index under its own key.
		select_animal_cur += 1;
		if(  select_animals_focus == 0 ){
			if( select_animal_cur >= animals.Length )
				select_animal_cur = 17;
				
			PlayerPrefs.SetInt("SELECT_ANIMAL_CUR_ESCAPE", select_animal_cur);
		}else{
			if( select_animal_cur >= 17 )
				select_animal_cur = 0;
			
			PlayerPrefs.SetInt("SELECT_ANIMAL_CUR_ATTACK", select_animal_cur);
		}
		SetCamaraTarget();
	}
	
	public   void  Button_Animals_Left (){
		// Mirror of the right step: escape wraps from below 17 to the last animal, attack wraps
		// from below 0 to 16.
		select_animal_cur -= 1;
		if(  select_animals_focus == 0 ){
			if( select_animal_cur < 17 )
				select_animal_cur = animals.Length - 1;
				
			PlayerPrefs.SetInt("SELECT_ANIMAL_CUR_ESCAPE", select_animal_cur);
		}else{
			if( select_animal_cur < 0 )
				select_animal_cur = 16;
			
			PlayerPrefs.SetInt("SELECT_ANIMAL_CUR_ATTACK", select_animal_cur);
		}
		SetCamaraTarget();
	}
	
	public   void  Button_Back (){
		// Types 1, 2 and 3 return to the mission list, hunt list and Main scenes; any other value
		// leaves the scene unchanged.
		int game_type = PlayerPrefs.GetInt("GAME_TYPE");

		Debug.Log("game_type: " + game_type);
				
		if( game_type == 1 )
			SendMessage("Move_Scene", "Scene Open Mission", SendMessageOptions.DontRequireReceiver);
		else if( game_type == 2  )
			SendMessage("Move_Scene", "Scene Open Hunt Animals", SendMessageOptions.DontRequireReceiver);
		else if( game_type == 3 )
			SendMessage("Move_Scene", "Main", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Turns the screen index into the animal id stored as SELECTE_ANIMAL, plus a variant name for
	/// wolves, rabbits and chickens. Index 1 stores id 0 and "STANDARD_WOLF_1", index 17 stores id
	/// 1 and "Rabbit_2", and index 21 stores id 2 and "Chicken_Diffuse_4". An index with no case
	/// leaves the earlier values in place.
	/// </summary>
	public   void  Set_Selected_Animal (){
		if( select_animal_cur == 0 || select_animal_cur == 1 || select_animal_cur == 2 ) {
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 0);
			PlayerPrefs.SetString("SELECTE_ANIMAL_WOLF", "STANDARD_WOLF_" + select_animal_cur);
		}else if( select_animal_cur == 3 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 18);
		else if( select_animal_cur == 4 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 6);
		else if( select_animal_cur == 5 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 8);
		else if( select_animal_cur == 6 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 9);
		else if( select_animal_cur == 7 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 11);
		else if( select_animal_cur == 8 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 12);
		else if( select_animal_cur == 9 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 17);
		else if( select_animal_cur == 10 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 14);
		else if( select_animal_cur == 11 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 15);
		else if( select_animal_cur == 12 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 13);
		else if( select_animal_cur == 13 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 16);
		else if( select_animal_cur == 14 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 19);
		else if( select_animal_cur == 15 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 20);
		else if( select_animal_cur == 16 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 21);
		else if( select_animal_cur == 17 || select_animal_cur == 18)  {
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 1);
			PlayerPrefs.SetString("SELECTE_ANIMAL_RABBIT", "Rabbit_" + (select_animal_cur - 15));
		}else if( select_animal_cur >= 19 && select_animal_cur <= 23 ) {
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 2);
			PlayerPrefs.SetString("SELECTE_ANIMAL_CHICKEN", "Chicken_Diffuse_" + (select_animal_cur - 17));									
		}else if( select_animal_cur == 24 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 3);
		else if( select_animal_cur == 25 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 4);
		else if( select_animal_cur == 26 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 5);
		else if( select_animal_cur == 27 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 7);
		else if( select_animal_cur == 28 )
			PlayerPrefs.SetInt("SELECTE_ANIMAL", 10);											
	}
	
	public   void  Button_Next (){
		int game_type = PlayerPrefs.GetInt("GAME_TYPE");
		
		// Mission N.O
		if( game_type == 1 ){
			// Each mission number routes to one of four scenes; a number not listed moves nowhere.
			int mission_cur = PlayerPrefs.GetInt("OPEN_MISSION");
			
			if( mission_cur == 0)
				SendMessage("Move_Scene", "Scene 0", SendMessageOptions.DontRequireReceiver);
			else if(  mission_cur == 1 || mission_cur == 7 || mission_cur == 8 || mission_cur == 10 || 
						    mission_cur == 12 || mission_cur == 14 || mission_cur == 15 || mission_cur == 17 || 
						    mission_cur == 18 || mission_cur == 19 || mission_cur == 21 || mission_cur == 23 ||
						    mission_cur == 24 )
				SendMessage("Move_Scene", "Scene 1", SendMessageOptions.DontRequireReceiver);
			else if(  mission_cur == 2 || mission_cur == 4 || mission_cur == 5 || mission_cur == 13 || 
						 	mission_cur == 16 || mission_cur == 20 || mission_cur == 22  )
				SendMessage("Move_Scene", "Scene 2", SendMessageOptions.DontRequireReceiver);
			else if(  mission_cur == 3 || mission_cur == 6 || mission_cur == 9 || mission_cur == 11 )
				SendMessage("Move_Scene", "Scene 3", SendMessageOptions.DontRequireReceiver);
		}
		// Hunting Animals
		else if( game_type == 2 ){
			// Written by the hunt-target screen; hunt index 1 opens Scene 2 and index 2 opens
			// Scene 1.
			int hunt_cur = PlayerPrefs.GetInt("OPEN_HUNT_ANIMALS");
			
			if( hunt_cur == 0)
				SendMessage("Move_Scene", "Scene 0", SendMessageOptions.DontRequireReceiver);
			else if( hunt_cur == 1 )
				SendMessage("Move_Scene", "Scene 2", SendMessageOptions.DontRequireReceiver);
			else if( hunt_cur == 2 )			
				SendMessage("Move_Scene", "Scene 1", SendMessageOptions.DontRequireReceiver);
			else if( hunt_cur == 3 )
				SendMessage("Move_Scene", "Scene 3", SendMessageOptions.DontRequireReceiver);
		}else if( game_type == 3 ) {
			// Type 3 stays in this scene and swaps the selection panel for the status panel of the
			// current animal.
			obj_select_animals.SetActive(false);
			obj_animal_status.SetActive(true);
			
			label_animal_status_title.SendMessage("SetText", animals_name[select_animal_cur], SendMessageOptions.DontRequireReceiver);
			UpdateAnimalStatus();
			
		}
	}
	
	public   void  Button_Escape_Animals (){
		select_animals_focus = 0;
		Set_Button_Animals();
	}
	
	public   void  Button_Attack_Animals (){
		select_animals_focus = 1;
		Set_Button_Animals();
	}
	
	public   void  Set_Button_Animals (){
		// The new group's saved index is reloaded before the focus is saved and the view
		// refreshed, so each group resumes at its own last pick.
		Set_Animal_Cur();
		
		PlayerPrefs.SetInt("SELECT_ANIMALS_FOCUS", select_animals_focus);
		Set_Select_Animals_Focus();
	}

	public   void  Set_Animal_Cur (){
		// On first use the escape key reads 0 and is raised to 17; an attack index above 16 falls
		// back to 0. The clamped value is written back.
		if( select_animals_focus == 0 ){
			select_animal_cur = PlayerPrefs.GetInt("SELECT_ANIMAL_CUR_ESCAPE");
			if( select_animal_cur < 17)
				select_animal_cur = 17;
				
			PlayerPrefs.SetInt("SELECT_ANIMAL_CUR_ESCAPE", select_animal_cur);
		}else{
			select_animal_cur = PlayerPrefs.GetInt("SELECT_ANIMAL_CUR_ATTACK");
			if( select_animal_cur > 16)
				select_animal_cur = 0;	
							
			PlayerPrefs.SetInt("SELECT_ANIMAL_CUR_ATTACK", select_animal_cur);
		}		
	}
	
	public   void  Button_Animal_Status_Close (){
		obj_select_animals.SetActive(true);	
		obj_animal_status.SetActive(false);
	}	

	public   void  Button_LevelUp_Close (){
		// Stopping by name works because SetLevelup starts Show_Result by name, and it cancels the
		// delayed panel restore.
		StopCoroutine("Show_Result");	
		
		label_levelupResult_flag = false;
		obj_levelup.SetActive(false);
		obj_animal_status.SetActive(true);
		
		UpdateAnimalStatus();
	}	
	
	public   void  SetLevelup ( int type  ){
		if( label_levelupResult_flag == true ) return;
		
		Boolean result_flag = false;
		obj_animal_status.SetActive(false);
		
		label_levelupResult_flag = true;
		obj_levelup.SetActive(true);
		
		// The cost uses the level before the increment below.
		float point = Level_NeedPoint(type);
		int point_my = PlayerPrefs.GetInt("POINTS_TOTAL");
		
		// With 20000 points and attack at level 0, the cost is about 14800, leaving 5200 and
		// raising the level to 1. With 10000 points nothing changes and the failure label shows.
		if( point_my >= point ) {
			result_flag = true;
			PlayerPrefs.SetInt("POINTS_TOTAL", (int)(point_my - point));
			// The key joins the prefix, the animal index and the stat digit: index 5, defence
			// gives "ANIMAL_STATUS_LEVEL 51".
			int level = PlayerPrefs.GetInt("ANIMAL_STATUS_LEVEL " + select_animal_cur + type) + 1;
			PlayerPrefs.SetInt("ANIMAL_STATUS_LEVEL " + select_animal_cur + type, level);
		}else
			result_flag = false;
		
		StartCoroutine("Show_Result", result_flag);
	} 

	/// <summary>
	/// Shows the outcome for three seconds, then restores the status panel just as
	/// Button_LevelUp_Close does.
	/// </summary>
	public   IEnumerator  Show_Result ( bool result_flag  ){
		if( result_flag == true ) {
			label_levelupResult[0].SetActive(false);
			label_levelupResult[1].SetActive(true);
		}else{
			label_levelupResult[0].SetActive(true);
			label_levelupResult[1].SetActive(false);
		}
		
		yield return new WaitForSeconds(3);
		
		label_levelupResult_flag = false;
		obj_levelup.SetActive(false);
		obj_animal_status.SetActive(true);
		
		UpdateAnimalStatus();
	}
	
	public   void  UpdateAnimalStatus (){
		// Stored levels start at 0 and are shown plus one. Escape-group animals (17 and up) get a
		// greyed attack row and no attack level-up button.
		if( select_animal_cur >= 17 ){	
			label_animal_status[0].SendMessage("SetText", "[8C8C8C]ATTACK" + "     Lv" + (PlayerPrefs.GetInt("ANIMAL_STATUS_LEVEL " + select_animal_cur +"0")+1) + 				"   " + 	Level_NeedPoint(0)+ " point[-]" , SendMessageOptions.DontRequireReceiver);
			button_attack_levelUp.SetActive(false);
		} else{
			label_animal_status[0].SendMessage("SetText", "[ffcc00]ATTACK[-]" + "     [ffaa00]Lv" + (PlayerPrefs.GetInt("ANIMAL_STATUS_LEVEL " + select_animal_cur +"0")+1) + 
							"[-]   [ff0022]" + 	Level_NeedPoint(0)+ " point[-]" , SendMessageOptions.DontRequireReceiver);
			button_attack_levelUp.SetActive(true);
	  }
		label_animal_status[1].SendMessage("SetText", "[ffcc00]DEFENCE[-]" + "   [ffaa00]Lv" + (PlayerPrefs.GetInt("ANIMAL_STATUS_LEVEL " + select_animal_cur +"1")+1) + 
						"[-]   [ff0022]" + Level_NeedPoint(1)+ " point[-]" , SendMessageOptions.DontRequireReceiver);
		label_animal_status[2].SendMessage("SetText", "[ffcc00]MOVE[-]" + "       [ffaa00]Lv" + (PlayerPrefs.GetInt("ANIMAL_STATUS_LEVEL " + select_animal_cur +"2")+1) + 
						"[-]   [ff0022]" + Level_NeedPoint(2)+ " point[-]" , SendMessageOptions.DontRequireReceiver);
		// This total is the balance SetLevelup deducts from.
		label_animal_status[3].SendMessage("SetText", "[ddffbb]Your : " + PlayerPrefs.GetInt("POINTS_TOTAL") + " point[-]" , SendMessageOptions.DontRequireReceiver);
		Debug.Log("Your : " + PlayerPrefs.GetInt("POINTS_TOTAL") + " point");
	} 
	
	/// <summary>
	/// Cost is 10000 + 10000 × (level + 1) × factor, where the factor is 0.48, 0.38 or 0.28 for
	/// stats 0, 1 and 2. Defence at level 0 costs about 13800; move at level 2 costs about 10000 +
	/// 30000 × 0.28 = 18400.
	/// </summary>
	public   float  Level_NeedPoint ( int type  ){
		int level = PlayerPrefs.GetInt("ANIMAL_STATUS_LEVEL " + select_animal_cur + type);
		
		return 10000 + 10000 * (level+1) * (0.48f-(type*0.1f));
	}
	
	/// <summary>
	/// Attack, defence and move pass stats 0, 1 and 2, which pick the level key's last digit and
	/// the cost factor.
	/// </summary>
	public   void  Button_Attack (){
		SetLevelup(0);
	}
	
	public   void  Button_Defence (){
		SetLevelup(1);
	}
	
	public   void  Button_Move (){
		SetLevelup(2);
	}
	
	public virtual   void  Main (){
	}
}
