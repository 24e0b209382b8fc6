/*
 * Runs the in-level HUD and game-state screens with Unity's immediate-mode GUI: health bar, ammo
 * count, shot toggle, pause panel, mission-complete panel and game-over panel. It talks to other
 * scripts through PlayerPrefs flags (Pause, GameOver, MissionCompleted, Shot, death, Health,
 * LevelClear) and through static fields such as playerHealth, isPause and Score. Start resets
 * those flags and health. Update handles health refills, best score and the Escape toggle. OnGUI
 * redraws every pass from the same state. Pausing sets Time.timeScale to 0 and disables the audio
 * component, and each button that loads a scene first sets timeScale back to 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GameController : MonoBehaviour 
{
	private int btnHealthX, btnHealthY;
	private int btnHealthWidth, btnHealthHeight;
	
	
	public float currentHealth;
	public AudioClip music;
	private float pH1=800, previousHealth;
	bool showShotOnButton=true ,showShotOffButton;
	public Texture clockBG;
	public Texture clockFG;
	/// <summary>
	/// Static, so other scripts can read and change it without a reference. The health bar, the
	/// Escape toggle and the game-over check all read it, and Start and the Health flag reset it to
	/// 1000.
	/// </summary>
	public static float playerHealth;
	public static bool isPause;
	public static bool isPlayerDestroyed;
	public Texture texBG;
	public Texture pause;
	public Texture gameOver;
	public Texture Blood;
	public Texture ammo;
	/// <summary>
	/// Static score, reset to 0 in Start and by the restart buttons; whenever it exceeds BestScore
	/// it is copied there and saved.
	/// </summary>
	public static int Score;
	public int BestScore;
	public GUISkin guiSkin;
	
	
	public GameObject Disable_Control;

	bool deathTrue;
	
	/// <summary>
	/// Static, so each stays false after its first use until the app restarts; Pause_Ad limits the
	/// Pause flag to the first pause and Deatth_Ad limits GameOver and the interstitial.
	/// </summary>
	public static bool Pause_Ad=true;
	public static bool Deatth_Ad=true;
	
	public Texture clockFG1;
	public Texture clockFG2;
	private float endValue; 
	
	public Texture levelCleared;
	
	/// <summary>
	/// An instance field, so LevelClear is set once per loaded level rather than once per app run.
	/// </summary>
	private bool Level_Ad=true;
	

	
	public void  Start (){
		
		
		
		// Clears the flags other scripts watch, so a reloaded scene starts with no pause, game
		// over, completion, shot or death signal.
		PlayerPrefs.SetInt("Pause",0);
		PlayerPrefs.SetInt("GameOver",0);
		PlayerPrefs.SetInt("MissionCompleted",0);
		PlayerPrefs.SetInt("Shot",0);
		PlayerPrefs.SetInt("death",0);
	
	
		
		// Read before the reset below, so previousHealth holds the static health left over from the
		// previous scene.
		previousHealth = playerHealth;
		
		Disable_Control.SetActive(true);
		
		isPlayerDestroyed=false;
		// Sets timeScale here so play runs no matter what scale the previous screen left behind.
		Time.timeScale = 1;
		
		Score=0;
		isPause= false;
		playerHealth = 1000;
		currentHealth = 1000;

		
		btnHealthWidth =(int)(Screen.height*2.3f);
		btnHealthHeight = (int)(Screen.height*0.14f);
		btnHealthX = Screen.width*0;
		btnHealthY = Screen.height*0;
	}
	
	public void  Update (){
		
		// Another script sets Health to 1 to request a refill; clearing it afterwards makes each
		// request refill once.
		if(PlayerPrefs.GetInt("Health")==1)
		{
			currentHealth = 1000;
			playerHealth = 1000;
			Debug.Log("Health Completed");
			PlayerPrefs.SetInt("Health",0);
		}
		
		if(Score > BestScore)
		{
			BestScore = Score;
			PlayerPrefs.SetInt("BestScore	:", BestScore);
			PlayerPrefs.Save();
		}
		
		// Only works while alive, so Escape cannot dismiss or toggle anything over the game-over
		// screen.
		if(Input.GetKeyDown(KeyCode.Escape) && playerHealth > 0)
		{
			isPause = !isPause;
			if(isPause == true)
			{
				Time.timeScale = 0;
				audio.enabled = false;
	
			}
			else
			{
				Time.timeScale = 1;
				audio.enabled = true;
				Disable_Control.SetActive(true);
			}
		}
		
	}
	
	
	
	
	
	
	public void  OnGUI (){
		
		// MissionCompleted values 2 and 3 both freeze time, silence audio and hide the controls
		// while the level-cleared panel is drawn.
		if(PlayerPrefs.GetInt("MissionCompleted")==2|| PlayerPrefs.GetInt("MissionCompleted")==3)
		{
			if(Level_Ad==true)
			{
			PlayerPrefs.SetInt("LevelClear",1);
				Level_Ad=false;
			}
			
			Debug.Log("Mission Completed");
			Time.timeScale = 0;
			audio.enabled = false;
			
						Disable_Control.SetActive(false);
			
			
			// In Level1 the extra button loads build index 3; the restart and menu buttons below
			// are drawn too.
			if(Application.loadedLevelName=="Level1")
			{
			GUI.DrawTexture(new Rect((Screen.width* Mathf.Lerp(0.0f, -Screen.width/2, Time.smoothDeltaTime)),(Screen.height*0.18f), Screen.width*0.85f, Screen.height*0.7f),levelCleared);
			
			
			if( GUI.Button(new Rect((Screen.width* Mathf.Lerp(0.32f, -Screen.width/2, Time.smoothDeltaTime)),(Screen.height*0.35f),(Screen.width*0.4f),(Screen.height*0.14f)),"",guiSkin.customStyles[26]))
			{

				AudioListener.volume =1;
				Time.timeScale = 1;
				audio.enabled = true;		
				Disable_Control.SetActive(true);
				Application.LoadLevel(3);
			}	
			}
			
			
			
			if(Application.loadedLevelName=="Level2")
			{
			GUI.DrawTexture(new Rect((Screen.width* Mathf.Lerp(0.0f, -Screen.width/2, Time.smoothDeltaTime)),(Screen.height*0.18f), Screen.width*0.85f, Screen.height*0.7f),levelCleared);
			
			
			if( GUI.Button(new Rect((Screen.width* Mathf.Lerp(0.32f, -Screen.width/2, Time.smoothDeltaTime)),(Screen.height*0.35f),(Screen.width*0.4f),(Screen.height*0.14f)),"",guiSkin.customStyles[12]))
			{
				Time.timeScale = 1;
				audio.enabled = true;
				
				StartCoroutine(Load());
				isPause= false;
				Application.LoadLevel(Application.loadedLevel);
				Disable_Control.SetActive(true);
				
			}
			
			if( GUI.Button(new Rect((Screen.width* Mathf.Lerp(0.32f, -Screen.width/2, Time.smoothDeltaTime)),(Screen.height*0.53f),(Screen.width*0.4f),(Screen.height*0.14f)),"",guiSkin.customStyles[14]))
			{
				Time.timeScale = 1;
				audio.enabled = true;
				
				StartCoroutine(Load());
								Application.LoadLevel(0);
				
			}
			
		}
			
			
			
		
		
		if(Application.loadedLevelName=="Level1")
		{
			if( GUI.Button(new Rect((Screen.width* Mathf.Lerp(0.32f, -Screen.width/2, Time.smoothDeltaTime)),(Screen.height*0.46f),(Screen.width*0.4f),(Screen.height*0.14f)),"",guiSkin.customStyles[12]))
			{
				AudioListener.volume =1;
				Score=0;	
				StartCoroutine(Load());
					Time.timeScale = 1;
				audio.enabled = true;
				Application.LoadLevel(Application.loadedLevel);
			}
				
			if( GUI.Button(new Rect((Screen.width* Mathf.Lerp(0.34f, -Screen.width/2, Time.smoothDeltaTime)),(Screen.height*0.64f),(Screen.width*0.35f),(Screen.height*0.14f)),"",guiSkin.customStyles[14]))
			{
				StartCoroutine(Load());
					Time.timeScale = 1;
				audio.enabled = true;
				Application.LoadLevel(0);
				}
		}
		}
		
		
		if(PlayerPrefs.GetInt("MissionCompleted")==0)
		GUI.DrawTexture(new Rect((Screen.width*0.03f),(Screen.height*0.16f), Screen.width*0.18f, Screen.height*0.07f),ammo);
		
		
		
		// The blood overlay stays while either enemy flag is set; DelayIt clears both 0.3 seconds
		// after the Invoke.
		if(StaticEnemyAI.isDrawBloodTexture || SniperEnemyAI.isDrawBloodTexture1)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Blood);
			
			Invoke("DelayIt",0.3f);
		}
		
		GUI.skin =guiSkin;
		// Scales the first custom style with screen width, e.g. 1280 pixels wide gives 1280/40 =
		// 32.
		guiSkin.customStyles[0].fontSize=Screen.width/40;
		
		if(isPause == false && playerHealth > 0)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height*0.13f),clockBG);
			// Draws the 37 empty slots (j1 from 0 to 36) that the fill below covers.
			for(int j1 =0; j1<=36.485485f;j1++)
			{
				GUI.DrawTexture(new Rect((Screen.width*0.416f)+(Screen.width*0.00725f)*j1, Screen.height*0.081f, Screen.width*0.27f/50, Screen.height*0.046f),clockFG2);
			}
					
			// Health below 200 or above 1000 uses clockFG1 instead of clockFG, e.g. 150 picks
			// clockFG1 and 500 picks clockFG.
			if(playerHealth > 1000 || playerHealth < 200)
			{
				// Each slot stands for 1000/36.485485 ≈ 27.4 health, e.g. 500 gives 18.2, so j1
				// runs 0 to 18 and 19 slots fill; 1000 fills all 37; any positive health fills at
				// least one.
				for(int j1 =0; j1<=playerHealth / (1000/36.485485f);j1++)
				{
					GUI.DrawTexture(new Rect((Screen.width*0.416f)+(Screen.width*0.00725f)*j1, Screen.height*0.081f, Screen.width*0.27f/50, Screen.height*0.046f),clockFG1);				}
			}
				else
			{
				for(int j1 =0; j1<=playerHealth / (1000/36.485485f);j1++)
				{
					GUI.DrawTexture(new Rect((Screen.width*0.416f)+(Screen.width*0.00725f)*j1, Screen.height*0.081f, Screen.width*0.27f/50, Screen.height*0.046f),clockFG);				}
			}
			
			// The two flags alternate, so one shot button shows at a time and
			// Shot flips between 1 and 0.
			if(showShotOnButton)
			{
				
				if(GUI.Button(new Rect((Screen.width*0.05f),(Screen.height*0.02f),(Screen.width*0.24f),(Screen.height*0.1f)),"",guiSkin.customStyles[19]))
				{
					PlayerPrefs.SetInt("Shot",1);
					showShotOffButton = true;
					showShotOnButton = false;
				}
			}
			
			if(showShotOffButton)
			{
				if(GUI.Button(new Rect((Screen.width*0.05f),(Screen.height*0.02f),(Screen.width*0.24f),(Screen.height*0.1f)),"",guiSkin.customStyles[20]))
				{
					PlayerPrefs.SetInt("Shot",0);
					showShotOnButton = true;
					showShotOffButton = false;
				}
			}
			
			
			// Pauses the same way Escape does; the Pause flag is raised only on the first pause of
			// the app run.
			if(GUI.Button(new Rect((Screen.width*0.894f),(Screen.height*0),(Screen.width*0.118f),(Screen.height*0.086f)),"",guiSkin.customStyles[11])) /// ((PAUSE))//
			{
				isPause = true;
				audio.enabled = false;
				Time.timeScale = 0;
				if(Pause_Ad==true)
				{
				PlayerPrefs.SetInt("Pause",1);
				Debug.Log("Paused  once");
				Pause_Ad=false;
				}
			}
			
			if(PlayerPrefs.GetInt("MissionCompleted")==0)
			{
			// Reads the static ammo counts from GunJS every GUI pass; they are hidden once the
			// mission is completed.
			GUI.Label(new Rect((Screen.width*0.055f),(Screen.height*0.16f), Screen.width*0.36f, Screen.height*0.2f),"Ammo "+GunJS.bulletCount,guiSkin.customStyles[0]);

			GUI.Label(new Rect((Screen.width*0.173f),(Screen.height*0.16f), Screen.width*0.2f, Screen.height*0.2f),"/",guiSkin.customStyles[0]);
			
			GUI.Label(new Rect((Screen.width*0.185f),(Screen.height*0.16f), Screen.width*0.2f, Screen.height*0.2f),""+GunJS.bulletCapacity,guiSkin.customStyles[0]);
			
			}
			
		}
		
		///////////////////////PAUSE SCREEN ////////////////////
		if(isPause == true)
		{
			
			// Controls stay hidden while paused; Resume or Escape turns them back on.
			Disable_Control.SetActive(false);
		
			GUI.DrawTexture(new Rect(Screen.width* Mathf.Lerp(0.0f, -Screen.width/2, Time.smoothDeltaTime),(Screen.height*0.18f), Screen.width*0.85f, Screen.height*0.7f),pause);
		
			if( GUI.Button(new Rect((Screen.width* Mathf.Lerp(0.32f, -Screen.width/2, Time.smoothDeltaTime)),(Screen.height*0.28f),(Screen.width*0.4f),(Screen.height*0.14f)),"",guiSkin.customStyles[13]))
			{
				AudioListener.volume =1;
				isPause = false;
				Time.timeScale = 1;
				audio.enabled = true;
				Disable_Control.SetActive(true);
			}
			if( GUI.Button(new Rect((Screen.width* Mathf.Lerp(0.32f, -Screen.width/2, Time.smoothDeltaTime)),(Screen.height*0.46f),(Screen.width*0.4f),(Screen.height*0.14f)),"",guiSkin.customStyles[12]))
			{
				AudioListener.volume =1;
				Score=0;
				StartCoroutine(Load());
				Time.timeScale = 1;
				audio.enabled = true;
		isPause= false;
				Application.LoadLevel(Application.loadedLevel);
			}
			
			//Exit to Main Menu
			if( GUI.Button(new Rect((Screen.width* Mathf.Lerp(0.32f, -Screen.width/2, Time.smoothDeltaTime)),(Screen.height*0.64f),(Screen.width*0.4f),(Screen.height*0.14f)),"",guiSkin.customStyles[14]))
			{
				StartCoroutine(Load());
					Time.timeScale = 1;
				audio.enabled = true;
					isPause= false;
				Application.LoadLevel(0);
				}
			
		}
		///////////////////////PAUSE SCREEN ////////////////////
					if(playerHealth <= 0)
		{
// Runs on every GUI pass while health is at or below 0, so death stays 1 and GameOver keeps being
// set until the interstitial has been shown.
PlayerPrefs.SetInt("death",1);
			// Deatth_Ad is static, so GameOver and the interstitial come once per app run.
			if(Deatth_Ad==true)
			{
				PlayerPrefs.SetInt("GameOver",1); 
			}	
			// Delays the panel by 2 seconds; Invoke uses scaled time, and timeScale is still 1
			// until deathTrue freezes it.
			Invoke("Death",2);
			
			if(deathTrue == true)
			{
				
				Time.timeScale = 0;
				audio.enabled = false;
				
				
				// Repeats the Update check because Update stops seeing changes to Score once the
				// panel is up.
				if(Score > BestScore)
				{
					BestScore = Score;
					PlayerPrefs.SetInt("BestScore	:", BestScore);
					PlayerPrefs.Save();
				}
				
				isPlayerDestroyed = true;
				
				
				Disable_Control.SetActive(false);
				
				GUI.DrawTexture(new Rect((Screen.width* Mathf.Lerp(0.0f, -Screen.width/2, Time.smoothDeltaTime)),(Screen.height*0.18f), Screen.width*0.85f, Screen.height*0.7f),gameOver);
				
				if( GUI.Button(new Rect((Screen.width* Mathf.Lerp(0.32f, -Screen.width/2, Time.smoothDeltaTime)),(Screen.height*0.35f),(Screen.width*0.4f),(Screen.height*0.14f)),"",guiSkin.customStyles[12]))
				{
					Time.timeScale = 1;
					audio.enabled = true;
					
					StartCoroutine(Load());
					isPause= false;
					Application.LoadLevel(Application.loadedLevel);
					Disable_Control.SetActive(true);
					
				}
				
				if( GUI.Button(new Rect((Screen.width* Mathf.Lerp(0.32f, -Screen.width/2, Time.smoothDeltaTime)),(Screen.height*0.53f),(Screen.width*0.4f),(Screen.height*0.14f)),"",guiSkin.customStyles[14]))
				{
					Time.timeScale = 1;
					audio.enabled = true;
					
					StartCoroutine(Load());
				
					Application.LoadLevel(0);
				}
				// Shows the interstitial on the first game-over pass only, and clearing Deatth_Ad
				// also stops GameOver from being set again.
				if(Deatth_Ad==true)
				{
					AdmobIntestritial_JavaScript.showInterstitial();
					Deatth_Ad=false;
				}	
			}
		}
	}
	
	/// <summary>
	/// Called by name through Invoke; the game-over panel waits until this sets deathTrue.
	/// </summary>
	public void  Death (){
		deathTrue = true;
	}
	
	/// <summary>
	/// Called by name through Invoke to clear both enemy blood flags, which ends the overlay.
	/// </summary>
	public void  DelayIt (){
		StaticEnemyAI.isDrawBloodTexture = false;
		SniperEnemyAI.isDrawBloodTexture1 = false;
	}
	
	public void  DrawPauseDialog (){
		
	}
	
	public void  Main (){
	}
	/// <summary>
	/// Starts the large handheld activity indicator, then yields for zero seconds; callers start it
	/// just before Application.LoadLevel.
	/// </summary>
	public IEnumerator Load ()
	{
	
	Handheld.SetActivityIndicatorStyle ( AndroidActivityIndicatorStyle.Large ); 
	Handheld.StartActivityIndicator ();
		yield return new WaitForSeconds (0.0f);
	}
}
