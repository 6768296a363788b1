/*
 * Drives the main menu scene: it switches between UI panels, restores and saves player settings in
 * PlayerPrefs, and launches levels. Start reads the stored progress, audio, control side, quality
 * and game mode, then colours the matching buttons green and the others red. The button handlers
 * write the same keys back, so Start and the handlers must agree on key names and on what each
 * value means. CurrentPanel shows one panel and sets the target position that Update eases the
 * plane display toward each frame. The Play methods check progress against the requested level,
 * show the loading panel, load the scene and swap the cubemap on the materials.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MainMenu : MonoBehaviour 
{
	public GameObject downloadCanvas;
	/// <summary>
	/// CurrentPanel casts its int argument to this enum, so these numbers are the values callers
	/// pass.
	/// </summary>
	public enum ePanels { MenuPan = 0, OptionsPan = 1, PlayerChooserPan = 2, LevelsPan = 3, LoadingPan = 4 }
	[Serializable]
	public class Panels
	{
		public Transform MainMenu = null;
		public Transform Options = null;
		public Transform LevelsTimeMode = null;
		public Transform LevelsCollectMode = null;
		public Transform LevelsExploreMode = null;
		public Transform PlayerChooser = null;
		public Transform Loading = null;
		/// <summary>
		/// Entry i belongs to time-mode level i + 1 and reads its stars from the key TMLevelStar
		/// followed by i.
		/// </summary>
		public TMlevelsButton[] TMlevelsButton;
		/// <summary>
		/// Entry i belongs to collect-mode level i + 1 and reads its stars from the key CMLevelStar
		/// followed by i.
		/// </summary>
		public CMlevelsButton[] CMlevelsButton;
		public Sprite freeLevel;
		public Sprite lockLevel;
	}
	
	[Serializable]
	public class TMlevelsButton
	{
		public Image levelButton = null;
		public Text levelText = null;
		/// <summary>
		/// Holds the stored star count, refreshed by CheckStarCount; only the values 0 to 3 change
		/// the star colours.
		/// </summary>
		public int StarScore = 0;
		public Image Star1 = null;
		public Image Star2 = null;
		public Image Star3 = null;
	}
	[Serializable]
	public class CMlevelsButton
	{
		public Image levelButton=null;
		public Text levelText=null;
		public int StarScore=0;
		public Image Star1=null;
		public Image Star2=null;
		public Image Star3=null;
	}

	/// <summary>
	/// The Play methods set a cubemap on _Cube for indexes 0 to 2, so this needs at least three
	/// entries.
	/// </summary>
	public Material[] Materials;

	/// <summary>
	/// The Play methods index 0 to 3, so four cubemaps are needed.
	/// </summary>
	public Texture[] Cubemaps;

	public Image[] QualityButtons;

	public Image[] ModeButtons;

	/// <summary>
	/// Index 0 is the choice stored as controlmode 1 and index 1 the choice stored as 2; each
	/// object needs an Image component.
	/// </summary>
	public GameObject[] ControlMode;

	public Panels GamePanels;

	[Serializable]
	public class planeSetting
	{
		public Transform Plane;
		public Material PlaneMat;
	}
	/// <summary>
	/// Index 0 is the plane shown for time and explore modes, and index 1 is the plane for collect
	/// mode.
	/// </summary>
	public planeSetting[] planeSettings;

	public Transform planeRoot = null;

	public Transform ground;

	public string packageName;

	public string publisherName;

	public Toggle audioToggle;

	public Toggle musicToggle;

	private ePanels activePanel = ePanels.MenuPan;

	private GameMode gamemode = GameMode.TimeMode;

	private int activeBilke=0;

	private bool SteeringAssist = true;

	/// <summary>
	/// Target that Update eases planeRoot toward; CurrentPanel sets a different target for each
	/// panel.
	/// </summary>
	private Vector3 planePosition= new Vector3(0.5f,0.8f,3.0f);
		
	private planeSetting   Defplane;

	/// <summary>
	/// Index into planeSettings for the plane in use; it is set by Start from the stored game mode
	/// and by the mode selection methods.
	/// </summary>
	private int DefplaneNumber;

	/// <summary>
	/// Holds one more than the stored value, so with nothing stored it is 1 and the first level is
	/// open. Level n can be played while n is at most this value.
	/// </summary>
	private int currentTMLevel=1;

	private int currentCMLevel=1;

	public void ShareOnFacebook()
	{
		// Opens a sharing page whose link is the store listing built from packageName.
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=" + packageName);
	}

	private void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{
		CurrentPanel((int)ePanels.MenuPan);
	    
		// A missing key reads as 0, which gives 1. A stored 2 gives 3, which opens levels 1 to 3.
		currentTMLevel = (PlayerPrefs.GetInt("currentTMLevel")+1);
		currentCMLevel = (PlayerPrefs.GetInt("currentCMLevel")+1);

		// A stored 0 means enabled, and a missing key reads as 0, so sound and music start on for
		// a new player. A stored 1 turns the toggle off and sets the volume to 0.
		audioToggle.isOn = PlayerPrefs.GetInt("AudioActive") == 0;
	 	AudioListener.volume = (PlayerPrefs.GetInt("AudioActive") != 0) ? 0f : 1f;
		musicToggle.isOn = PlayerPrefs.GetInt("MusicActive") == 0;

		// The music setting is applied to the AudioSource on this object.
		audio.mute = PlayerPrefs.GetInt("MusicActive") != 0;

		// The default of 1 selects index 0. Any stored value other than 1 or 2 leaves both colours
		// as they are in the scene.
		if (PlayerPrefs.GetInt("controlmode",1)==1) 
		{
			ControlMode[0].GetComponent<Image>().color = Color.green;
			ControlMode[1].GetComponent<Image>().color = Color.red;
		}
		else if (PlayerPrefs.GetInt("controlmode",1)==2)
		{
			ControlMode[1].GetComponent<Image>().color = Color.green;
			ControlMode[0].GetComponent<Image>().color = Color.red;
		}
		
		// The stored value is passed straight to Unity's quality index, while only 1 to 3 also
		// recolour the buttons below.
		QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("qualitysetting", 1), true);
		
		switch(PlayerPrefs.GetInt("qualitysetting", 1))
		{
		case 1:
			QualityButtons[0].color=Color.green;
			QualityButtons[1].color=Color.red;
			QualityButtons[2].color=Color.red;
			break;
		case 2:
			QualityButtons[1].color=Color.green;
			QualityButtons[0].color=Color.red;
			QualityButtons[2].color=Color.red;
			break;
		case 3:
			QualityButtons[2].color=Color.green;
			QualityButtons[1].color=Color.red;
			QualityButtons[0].color=Color.red;
			break;
		}

		// Modes 0 and 2 both show plane 0, and mode 1 shows plane 1. Mode button i lights for mode
		// i.
		if (PlayerPrefs.GetInt ("gamemode", 0) == 0) 
		{
			ModeButtons[0].color=Color.green;
			ModeButtons[1].color=Color.red;
			ModeButtons[2].color=Color.red;
			planeSettings[0].Plane.gameObject.SetActive(true);
			planeSettings[1].Plane.gameObject.SetActive(false);			
			DefplaneNumber=0;
		}
		
		else if (PlayerPrefs.GetInt ("gamemode", 0) == 1) 
		{
			ModeButtons[1].color=Color.green;
			ModeButtons[0].color=Color.red;
			ModeButtons[2].color=Color.red;
			planeSettings[1].Plane.gameObject.SetActive(true);
			planeSettings[0].Plane.gameObject.SetActive(false);
			DefplaneNumber=1;
		}

		else if (PlayerPrefs.GetInt ("gamemode", 0) == 2) 
		{		
			ModeButtons[2].color=Color.green;
			ModeButtons[1].color=Color.red;
			ModeButtons[0].color=Color.red;
			planeSettings[0].Plane.gameObject.SetActive(true);
			planeSettings[1].Plane.gameObject.SetActive(false);
			DefplaneNumber=0;
		}
	}

	/// <summary>
	/// Shows the download canvas only on the main menu. A value outside the enum updates only the
	/// canvas and activePanel.
	/// </summary>
	public void CurrentPanel (int Panel)
	{
		if (Panel != (int)ePanels.MenuPan) 
		{
			downloadCanvas.SetActive (false);
		}
		else
		{
			downloadCanvas.SetActive(true);
		}

		activePanel = (ePanels)Panel;

		switch (activePanel) 
		{
			case ePanels.MenuPan:
				GamePanels.MainMenu.active = true;
				GamePanels.Options.active = false;
				GamePanels.PlayerChooser.active = false;
				GamePanels.LevelsTimeMode.active = false;
				GamePanels.LevelsCollectMode.active = false;
				GamePanels.LevelsExploreMode.active=false;
				GamePanels.Loading.active = false;
				planePosition= new Vector3(0.5f,0.8f,3.0f);
				break;
			
			case ePanels.OptionsPan:
				// Reapplies the stored quality so the Options buttons show the current choice;
				// this also saves the value again.
				QualitySetting(PlayerPrefs.GetInt("qualitysetting", 1));
				GamePanels.MainMenu.active = false;
				GamePanels.Options.active = true;
				GamePanels.PlayerChooser.active = false;
				GamePanels.LevelsTimeMode.active = false;
				GamePanels.LevelsCollectMode.active = false;
				GamePanels.LevelsExploreMode.active=false;
				GamePanels.Loading.active = false;
				planePosition= new Vector3(0f,0.8f,5.0f);
				break;
			
			case ePanels.PlayerChooserPan:
				GamePanels.MainMenu.active = false;
				GamePanels.Options.active = false;
				GamePanels.PlayerChooser.active = true;
				GamePanels.LevelsTimeMode.active = false;
				GamePanels.LevelsCollectMode.active = false;
				GamePanels.LevelsExploreMode.active=false;
				GamePanels.Loading.active = false;
				planePosition= new Vector3(0f,0.8f,3.0f);
				break;
			
			// Only the level panel for the stored game mode is switched on, and the other level
			// panels are not switched off here. For time and collect modes the stars are refreshed
			// before the panel is shown.
			case ePanels.LevelsPan:
				GamePanels.MainMenu.active = false;
				GamePanels.Options.active = false;
				GamePanels.PlayerChooser.active = false;
				
				GamePanels.Loading.active = false;
			if(PlayerPrefs.GetInt("gamemode", 0) == 0)
			{
				CheckStarCount();
				GamePanels.LevelsTimeMode.active = true;
			}
			else if(PlayerPrefs.GetInt("gamemode", 0) == 1)
			{
				CheckStarCount();
				GamePanels.LevelsCollectMode.active = true;
			}
			else if(PlayerPrefs.GetInt("gamemode", 0) == 2)
			{
				GamePanels.LevelsExploreMode.active=true;
				}
			planePosition= new Vector3(0f,0.8f,3.0f);
				break;

			// planePosition is left unchanged, so the display keeps easing toward the previous
			// panel's target.
			case ePanels.LoadingPan:
				GamePanels.MainMenu.active = false;
				GamePanels.Options.active = false;
				GamePanels.PlayerChooser.active = false;
				GamePanels.LevelsTimeMode.active = false;
				GamePanels.LevelsCollectMode.active = false;
				GamePanels.LevelsExploreMode.active=false;
				GamePanels.Loading.active = true;
				break;
			
			default:
				break;
		}
	}

	/// <summary>
	/// Refreshes both level grids from progress and saved stars. A button whose index is below the
	/// unlocked count gets the open sprite, its text and star colours from its saved score. For
	/// example, with currentTMLevel 3, buttons 0, 1 and 2 are opened. Any other button only has its
	/// text hidden; its sprite and stars stay as they were.
	/// </summary>
	void CheckStarCount()
	{
		for (int i = 0; i < GamePanels.TMlevelsButton.Length; i++) 
		{
			if (currentTMLevel > i) 
			{
				GamePanels.TMlevelsButton [i].levelButton.sprite=GamePanels.freeLevel;
				// Star1 is set white before the score is read, so a stored score outside 0 to 3
				// leaves one star lit and the other two unchanged.
				GamePanels.TMlevelsButton [i].Star1.color = Color.white;
				GamePanels.TMlevelsButton[i].levelText.active = true;
				
				// For example, the key is TMLevelStar0 for level 1; a missing key gives 0 stars.
				GamePanels.TMlevelsButton [i].StarScore = PlayerPrefs.GetInt ("TMLevelStar" + i);

				if (GamePanels.TMlevelsButton [i].StarScore == 3) {
					GamePanels.TMlevelsButton [i].Star3.color = Color.white;
					GamePanels.TMlevelsButton [i].Star2.color = Color.white;
					GamePanels.TMlevelsButton [i].Star1.color = Color.white;
				} else if (GamePanels.TMlevelsButton [i].StarScore == 2) {
					GamePanels.TMlevelsButton [i].Star3.color = Color.black;
					GamePanels.TMlevelsButton [i].Star2.color = Color.white;
					GamePanels.TMlevelsButton [i].Star1.color = Color.white;
				}
				else if (GamePanels.TMlevelsButton [i].StarScore == 1) {
					GamePanels.TMlevelsButton [i].Star3.color = Color.black;
					GamePanels.TMlevelsButton [i].Star2.color = Color.black;
					GamePanels.TMlevelsButton [i].Star1.color = Color.white;
				} else if (GamePanels.TMlevelsButton [i].StarScore == 0) {
					GamePanels.TMlevelsButton [i].Star3.color = Color.black;
					GamePanels.TMlevelsButton [i].Star2.color = Color.black;
					GamePanels.TMlevelsButton [i].Star1.color = Color.black;
				}
			}
			else 
			{
				GamePanels.TMlevelsButton[i].levelText.active = false;
			}
		}

		// Applies the same rules to collect mode, using currentCMLevel and the CMLevelStar keys.
		for (int i = 0; i < GamePanels.CMlevelsButton.Length; i++) 
		{
			if (currentCMLevel > i) 
			{
				GamePanels.CMlevelsButton [i].levelButton.sprite=GamePanels.freeLevel;
				GamePanels.CMlevelsButton [i].Star1.color = Color.white;
				GamePanels.CMlevelsButton[i].levelText.active = true;
				
				GamePanels.CMlevelsButton [i].StarScore = PlayerPrefs.GetInt ("CMLevelStar" + i);
				
				if (GamePanels.CMlevelsButton [i].StarScore == 3) {
					GamePanels.CMlevelsButton [i].Star3.color = Color.white;
					GamePanels.CMlevelsButton [i].Star2.color = Color.white;
					GamePanels.CMlevelsButton [i].Star1.color = Color.white;
				} else if (GamePanels.CMlevelsButton [i].StarScore == 2) {
					GamePanels.CMlevelsButton [i].Star3.color = Color.black;
					GamePanels.CMlevelsButton [i].Star2.color = Color.white;
					GamePanels.CMlevelsButton [i].Star1.color = Color.white;
				}
				else if (GamePanels.CMlevelsButton [i].StarScore == 1) {
					GamePanels.CMlevelsButton [i].Star3.color = Color.black;
					GamePanels.CMlevelsButton [i].Star2.color = Color.black;
					GamePanels.CMlevelsButton [i].Star1.color = Color.white;
				} else if (GamePanels.CMlevelsButton [i].StarScore == 0) {
					GamePanels.CMlevelsButton [i].Star3.color = Color.black;
					GamePanels.CMlevelsButton [i].Star2.color = Color.black;
					GamePanels.CMlevelsButton [i].Star1.color = Color.black;
				}
			}
			else 
			{
				GamePanels.CMlevelsButton[i].levelText.active = false;
			}
		}
		
	}

	public void ClickRateButton()
	{
		// Builds a market link to this app's store page from packageName.
		Application.OpenURL("market://details?id=" + packageName);
	}
	
	public void ClickMoreButton()
	{
		// Builds a market search for every app from publisherName.
		Application.OpenURL("market://search?q=pub:" + publisherName);
	}
	
	public void ClickExitButton()
	{
		Application.Quit();
	}

	public void planeColorRed()
	{
			// Tints the material of the plane whose index was last saved by a mode selection; with
			// no saved index it tints plane 0.
			planeSettings[PlayerPrefs.GetInt("DefplaneNumber", 0)].PlaneMat.color=Color.red;
	}
	
	public void planeColorGreen()
	{
			planeSettings[PlayerPrefs.GetInt("DefplaneNumber", 0)].PlaneMat.color=Color.green;
	}
	
	public void planeColorBlue()
	{
			planeSettings[PlayerPrefs.GetInt("DefplaneNumber", 0)].PlaneMat.color=Color.blue;
	}
	public void planeColorYellow()
	{
			planeSettings[PlayerPrefs.GetInt("DefplaneNumber", 0)].PlaneMat.color=Color.yellow;
	}
	
	public void planeColorPink()
	{
			planeSettings[PlayerPrefs.GetInt("DefplaneNumber", 0)].PlaneMat.color=Color.magenta;
	}

	public void planeColorBlack()
	{
			// Unlike the colours above, this uses the DefplaneNumber field, which Start and the
			// mode selection methods set.
			planeSettings[DefplaneNumber].PlaneMat.color=Color.black;
	}
	
	public void planeColorWhite()
	{
			planeSettings[DefplaneNumber].PlaneMat.color=Color.white;
	}

	/// <summary>
	/// Stores all four channels of the given image's colour as floats, so the chosen background
	/// persists between sessions.
	/// </summary>
	public void BaclgroundColor(Image BGColor)
	{
		PlayerPrefs.SetFloat("BGRed", BGColor.color.r);
		PlayerPrefs.SetFloat("BGGreen", BGColor.color.g);
		PlayerPrefs.SetFloat("BGBlue", BGColor.color.b);
		PlayerPrefs.SetFloat("BGAlpha", BGColor.color.a);
	}

	/// <summary>
	/// Saves gamemode 0, which Start and CurrentPanel read to choose the plane and the level panel.
	/// </summary>
	public void TimePlaneSelect()
	{
		gamemode=GameMode.TimeMode;
		PlayerPrefs.SetInt("gamemode",0);		
		PlayerPrefs.SetInt("Currentplane",0);		
		planeSettings[0].Plane.gameObject.SetActive(true);
		planeSettings[1].Plane.gameObject.SetActive(false);
		Defplane=planeSettings[0];
		DefplaneNumber=0;
		PlayerPrefs.SetInt("DefplaneNumber",0);
		ModeButtons[0].color=Color.green;
		ModeButtons[1].color=Color.red;
		ModeButtons[2].color=Color.red;
	}
	
	public void CollectPlaneSelect()
	{
		gamemode=GameMode.CollectMode;
		PlayerPrefs.SetInt("gamemode",1);		
		// Collect mode uses plane 1, so gamemode, Currentplane and DefplaneNumber are all saved as
		// 1.
		PlayerPrefs.SetInt("Currentplane",1);
		planeSettings[1].Plane.gameObject.SetActive(true);
		planeSettings[0].Plane.gameObject.SetActive(false);
		Defplane=planeSettings[1];
		DefplaneNumber=1;
		PlayerPrefs.SetInt("DefplaneNumber",1);
		ModeButtons[1].color=Color.green;
		ModeButtons[0].color=Color.red;
		ModeButtons[2].color=Color.red;
	}
	
	
	public void ExplorePlaneSelect()
	{
		gamemode=GameMode.ExploreMode;
		PlayerPrefs.SetInt("gamemode",2);		
		// Explore mode shares plane 0 with time mode, so Currentplane and DefplaneNumber are saved
		// as 0 while gamemode is 2.
		PlayerPrefs.SetInt("Currentplane",0);
		planeSettings[0].Plane.gameObject.SetActive(true);
		planeSettings[1].Plane.gameObject.SetActive(false);
		Defplane=planeSettings[0];
		DefplaneNumber=0;
		PlayerPrefs.SetInt("DefplaneNumber",0);
		ModeButtons[2].color=Color.green;
		ModeButtons[1].color=Color.red;
		ModeButtons[0].color=Color.red;
	}

	public void LeftControlSelect()
	{
		// Stores 1, which is also the default Start reads, so left control is selected when
		// nothing is saved.
		PlayerPrefs.SetInt("controlmode",1);
		ControlMode[0].GetComponent<Image>().color=Color.green;
		ControlMode[1].GetComponent<Image>().color=Color.red;
	}
	
	public void RightControlSelect()
	{
		PlayerPrefs.SetInt("controlmode",2);
		ControlMode[1].GetComponent<Image>().color=Color.green;
		ControlMode[0].GetComponent<Image>().color=Color.red;
	}
	
	public void QualitySetting(int quality)
	{
		// Values outside 1 to 3 do nothing, leaving the quality level and the saved value
		// unchanged.
		switch(quality)
		{
			case 1:
				QualitySettings.SetQualityLevel(quality, true);
				PlayerPrefs.SetInt("qualitysetting", 1);
				QualityButtons[0].color=Color.green;
				QualityButtons[1].color=Color.red;
				QualityButtons[2].color=Color.red;
				break;
			
			case 2:
				QualitySettings.SetQualityLevel(quality, true);
				PlayerPrefs.SetInt("qualitysetting", 2);
				QualityButtons[1].color=Color.green;
				QualityButtons[0].color=Color.red;
				QualityButtons[2].color=Color.red;
				break;
			
			case 3:
				QualitySettings.SetQualityLevel(quality, true);
				PlayerPrefs.SetInt("qualitysetting", 3);
				QualityButtons[2].color=Color.green;
				QualityButtons[1].color=Color.red;
				QualityButtons[0].color=Color.red;
				break;
		}
	}

	/// <summary>
	/// Stores the inverse of the toggle: on saves 0 and off saves 1.
	/// </summary>
	public void SteeringTurn(Toggle toggle)
	{
		SteeringAssist = toggle.isOn;
		
		if(SteeringAssist)
		{
			PlayerPrefs.SetInt("steeringassist", 0);
		}
		else
		{
			PlayerPrefs.SetInt("steeringassist", 1);
		}
	}
	
	/// <summary>
	/// Uses the inverted encoding that Start reads: on gives volume 1 and stores 0, and off gives
	/// volume 0 and stores 1.
	/// </summary>
	public void DisableAudioButton(Toggle toggle)
	{
		if(toggle.isOn)
		{
			AudioListener.volume = 1f;
			PlayerPrefs.SetInt("AudioActive", 0);
		}
		else
		{
			AudioListener.volume = 0f;
			PlayerPrefs.SetInt("AudioActive", 1);
		}
	}
	
	/// <summary>
	/// On unmutes the AudioSource and stores 0, and off mutes it and stores 1, matching how Start
	/// reads MusicActive.
	/// </summary>
	public void DisableMusicButton(Toggle toggle)
	{
		if(toggle.isOn)
		{
			audio.mute = false;
			PlayerPrefs.SetInt("MusicActive", 0);
		}
		else
		{
			audio.mute = true;
			PlayerPrefs.SetInt("MusicActive", 1);
		}
	}
	
	/// <summary>
	/// Level numbers are 1-based, so the check passes when LevelNumber is at most currentTMLevel.
	/// With currentTMLevel 3, levels 1 to 3 load and level 4 does nothing. The scene name is
	/// TMLevel- followed by the number.
	/// </summary>
	public void PlayTimeMode(int LevelNumber)
	{
		if (currentTMLevel>LevelNumber-1)
		{
			CurrentPanel ((int)ePanels.LoadingPan);
			Application.LoadLevel("TMLevel-"+LevelNumber);
			// For levels 1 to 12 the cubemap index is (LevelNumber - 1) mod 4; for example, level
			// 6 uses Cubemaps[1]. Other numbers leave the current cubemap. The texture is set on
			// the Material objects themselves, so it applies wherever they are used.
			if ((LevelNumber==1)||(LevelNumber==5)||(LevelNumber==9)) 
			{
				Materials[0].SetTexture("_Cube", Cubemaps[0]);
				Materials[1].SetTexture("_Cube", Cubemaps[0]);			
				Materials[2].SetTexture("_Cube", Cubemaps[0]);		
			}
			if ((LevelNumber==2)||(LevelNumber==6)||(LevelNumber==10)) 
			{
				Materials[0].SetTexture("_Cube", Cubemaps[1]);
				Materials[1].SetTexture("_Cube", Cubemaps[1]);			
				Materials[2].SetTexture("_Cube", Cubemaps[1]);		
			}
			if ((LevelNumber==3)||(LevelNumber==7)||(LevelNumber==11)) 
			{
				Materials[0].SetTexture("_Cube", Cubemaps[2]);
				Materials[1].SetTexture("_Cube", Cubemaps[2]);			
				Materials[2].SetTexture("_Cube", Cubemaps[2]);		
			}
			if ((LevelNumber==4)||(LevelNumber==8)||(LevelNumber==12)) 
			{
				Materials[0].SetTexture("_Cube", Cubemaps[3]);
				Materials[1].SetTexture("_Cube", Cubemaps[3]);			
				Materials[2].SetTexture("_Cube", Cubemaps[3]);		
			}
		}
	}
	
	
	public void PlayCollectMode(int LevelNumber)
	{
		// Uses the same unlock rule and cubemap choice as time mode, with currentCMLevel and
		// scenes named CMLevel- followed by the number.
		if (currentCMLevel>LevelNumber-1)
		{
			CurrentPanel ((int)ePanels.LoadingPan);
			Application.LoadLevel("CMLevel-"+LevelNumber);
			if ((LevelNumber==1)||(LevelNumber==5)||(LevelNumber==9)) 
			{
				Materials[0].SetTexture("_Cube", Cubemaps[0]);
				Materials[1].SetTexture("_Cube", Cubemaps[0]);			
				Materials[2].SetTexture("_Cube", Cubemaps[0]);		
			}
			if ((LevelNumber==2)||(LevelNumber==6)||(LevelNumber==10)) 
			{
				Materials[0].SetTexture("_Cube", Cubemaps[1]);
				Materials[1].SetTexture("_Cube", Cubemaps[1]);			
				Materials[2].SetTexture("_Cube", Cubemaps[1]);		
			}
			if ((LevelNumber==3)||(LevelNumber==7)||(LevelNumber==11)) 
			{
				Materials[0].SetTexture("_Cube", Cubemaps[2]);
				Materials[1].SetTexture("_Cube", Cubemaps[2]);			
				Materials[2].SetTexture("_Cube", Cubemaps[2]);		
			}
			if ((LevelNumber==4)||(LevelNumber==8)||(LevelNumber==12)) 
			{
				Materials[0].SetTexture("_Cube", Cubemaps[3]);
				Materials[1].SetTexture("_Cube", Cubemaps[3]);			
				Materials[2].SetTexture("_Cube", Cubemaps[3]);		
			}
		}
	}

	/// <summary>
	/// Explore levels have no unlock check. Level 1 uses cubemap 0, level 2 uses cubemap 2 and
	/// level 3 uses cubemap 3; other numbers leave the textures as they were.
	/// </summary>
	public void PlayExploreMode(int LevelNumber)
	{
			CurrentPanel ((int)ePanels.LoadingPan);
			Application.LoadLevel("EMLevel-"+LevelNumber);
			if (LevelNumber==1) 
			{
				Materials[0].SetTexture("_Cube", Cubemaps[0]);
				Materials[1].SetTexture("_Cube", Cubemaps[0]);			
				Materials[2].SetTexture("_Cube", Cubemaps[0]);		
			}
			if (LevelNumber==2) 
			{
				Materials[0].SetTexture("_Cube", Cubemaps[2]);
				Materials[1].SetTexture("_Cube", Cubemaps[2]);			
				Materials[2].SetTexture("_Cube", Cubemaps[2]);		
			} 
			if (LevelNumber==3) 
			{
				Materials[0].SetTexture("_Cube", Cubemaps[3]);
				Materials[1].SetTexture("_Cube", Cubemaps[3]);			
				Materials[2].SetTexture("_Cube", Cubemaps[3]);		
			}
	}

	public void EraseSave()
	{
		// Clears every saved key, then reloads the first scene in the build so that Start runs
		// again with defaults.
		PlayerPrefs.DeleteAll();
		Application.LoadLevel(0);
	}

	// Update is called once per frame
	void Update () 
	{
		// Spins the display at 10 degrees per second about Y, whatever the frame rate.
		planeRoot.Rotate (0f, -10f * Time.deltaTime, 0f);
		// Scrolls the ground texture diagonally by 0.04 UV units per second on each axis.
		ground.renderer.material.mainTextureOffset+=new Vector2(Time.deltaTime/25f,-Time.deltaTime/25f);
		// Each frame covers a fraction deltaTime × 10 of the remaining gap: about a sixth at 60
		// fps. At 10 fps or slower the factor reaches 1, which Lerp clamps, so the display snaps
		// to the target.
		planeRoot.position = Vector3.Lerp (planeRoot.position, planePosition, Time.deltaTime * 10.0f);
	}
}
