/*
 * Drives the menu and gameplay UI. SetPanel(int) shows one main panel from PanelList at a time,
 * tracked by CurrentPanelId, and VisitPanel toggles overlay panels, recorded in VisitPanelId. Each
 * switch restarts every DOTween page animation and then plays forward the arrays that belong to
 * the new index. The string overload of SetPanel maps named game events such as Loading, Crashed
 * or Pick to those indices. Controls, music, the free cash prompt, free coin claims and the level
 * page are kept in PlayerPrefs, and GameStart restores them on Start; Awake publishes this
 * component through the static Instance field.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class UIManager : MonoBehaviour 
{
	/// <summary>
	/// GameStart runs the version text, the game unlock prompt flag and the free cash prompt only
	/// when ActiveScene is Menu.
	/// </summary>
	public enum Scene
	{
		Menu,
		Play
	}

	public static UIManager Instance;

	[Header("Active Scene")]
	public Scene ActiveScene;

	[Header("Panels")]
	public GameObject[] PanelList;
	public int StartPanel;
	/// <summary>
	/// PanelList index shown by the GamePanel and Boarded events.
	/// </summary>
	public int GamePanel;
	public GameObject LevelBack;
	/// <summary>
	/// Every entry is hidden before each passenger panel (15, 17, 18, 19 and 20) is shown.
	/// </summary>
	public GameObject[] PassangerBoard;

	[Header("Panel Animations")]
	public DOTweenAnimation[] HomePage;
	public DOTweenAnimation[] GameInfo;
	public DOTweenAnimation[] GameOption;
	public DOTweenAnimation[] ModePage;
	public DOTweenAnimation[] LevelPage;
	public DOTweenAnimation[] GaragePage;
	public DOTweenAnimation[] Loading;
	public DOTweenAnimation[] PlayPage;
	public DOTweenAnimation[] PauseOption;
	public DOTweenAnimation[] CompletePage;
	public DOTweenAnimation[] CrashPage;
	public DOTweenAnimation[] TimeOutPage;
	public DOTweenAnimation[] ExitPage;
	public DOTweenAnimation[] StorePage;
	public DOTweenAnimation[] MoreOption;
	public DOTweenAnimation[] PassangerPage1;
	public DOTweenAnimation[] PassangerPage2;
	public DOTweenAnimation[] PassangerPage3;
	public DOTweenAnimation[] PassangerPage4;
	public DOTweenAnimation[] PassangerPage5;
	public DOTweenAnimation[] LevelPanel1;
	public DOTweenAnimation[] LevelPanel2;
	public DOTweenAnimation[] LevelPanel3;
	public DOTweenAnimation[] LevelPanel4;

	[Header("Controls")]
	public ToggleOption[] ControlSelect;
	public bool steer;

	[Header("Music And Sound")]
	public ToggleOption Music;
	public ToggleOption Sound;
	public ToggleOption Sound1;

	[Header("Game Play")]
	public Text SpeedText;
	public Text TimeCountDown;
	public Slider ComfortBar;

	[Header("Level Complete Data")]
	public Text Distance;
	public Text TimeTaken;
	public Text XPoint;
	public Text Cash;
	public Text healthBonusText;
	public Text TimeBonusText;
	public Text PassangersText;
	public Text TotalCash;

	[Header("Level Select")]
	public Text LevelText;
	public Button[] LevelButton;
	public GameObject[] LevelNumber;
	public GameObject[] LevelLock;
	public Button NextSLPage;
	public Button PrevSLPage;
	public bool DebugLevel;

	[Header("Garage")]
	public Text VehiclePriceText;
	public Text VehiclePriceText1;
	public Text VehicleShopText;
	public GameObject GarageNext;
	public GameObject GarageBuy;
	public Button NextGPage;
	public Button PrevGPage;
	public int[] IAPActiveNum;
	public GameObject[] IAPButton;

	[Header("IAP Buttons")]
	public GameObject[] IAPButtonsObject;

	[Header("Currency")]
	public Text[] CurrencyText;

	[Header("Loading")]
	public Text m_Text;
	public Image LoadingFill;

	[Header("Debug")]
	public bool DebugOn;

	/// <summary>
	/// Starts at 0, so the first SetPanel call hides PanelList[0].
	/// </summary>
	private int CurrentPanelId;
	/// <summary>
	/// Last index passed to VisitPanel; SetPanel hides that overlay on the next switch unless it is
	/// 0.
	/// </summary>
	private int VisitPanelId;
	/// <summary>
	/// True while the MoreOption animations are played forward; both SetPanel("MoreOption") and
	/// MorePenel flip it.
	/// </summary>
	private bool MoreGameOption;

	[Header("Unlock ALl Prompt Panel")]
	public GameObject UnlockVehiclePrompt;
	public DOTweenAnimation UnlockVehicleAnimate;
	public GameObject UnlockGamePrompt;
	public DOTweenAnimation UnlockGameAnimate;
	public GameObject UnlockLevelPrompt;
	public DOTweenAnimation UnlockLevelAnimate;

	[Header("No Ad Prompt Panel")]
	public GameObject NoAdPrompt;
	public DOTweenAnimation NoAdAnimate;
	public GameObject IAPSuccess;
	public DOTweenAnimation IAPAnimate;

	[Header("Version Manager")]
	public Text VersionText;

	[Header("Spacial Offer Prompt")]
	public GameObject SpacialOffer;
	public DOTweenAnimation SpacialAnimate;
	[Header("Rate PopUp Prompt")]
	public GameObject EarnPrompt;
	public DOTweenAnimation EarnPromptAnimate;
	[Header("Empty Cash Prompt")]
	public GameObject EmptyCash;
	public DOTweenAnimation EmptyCashAnimate;

	[Header("Free Cash Prompt")]
	public GameObject FreeCashPrompt;
	public DOTweenAnimation FreeCashAnimate;

	[Header("Free Coin Buttons Prompt")]
	public GameObject FreeCoinPrompt;
	public DOTweenAnimation FreeCoinAnimate;
	[Header("Free Coin Buttons Coin Amt")]
	public float Coin1;
	public string url1;
	public float Coin2;
	public string url2;
	public float Coin3;
	public string url3;

	[Header("GamePlayplay Mode Fill Bar")]
	public Image PowerBar;
	public Text PowerBarText;
	public Image SuspensionBar;
	public Text SuspensionBarText;
	public Image GripBar;
	public Text GripBarText;
	public Image TorqueBar;
	public Text TorqueBarText;

	[Header("Level Select Panel")]
	public GameObject[] LevelPanel;
	public int LevelPanelNum;

	private void Awake()	{		Instance = this;	}
	//--------------------------------------------------------------------------------------
	void Start () 	{		GameStart(); 	}
	//--------------------------------------------------------------------------------------
	public void GameStart()
	{
		// GetInt returns 0 for a missing key, so a first run applies mode 0, the steering wheel.
		// SetControls reads MissionManager.instance, which must already exist here.
		SetControls (PlayerPrefs.GetInt ("Controls"));
		if (ActiveScene == Scene.Menu)
		{
			CheckVersion();

			if (PlayerPrefs.GetInt("FullUnlock") == 0)
				chart_Ads.Instance.IsGamePromptUsed = true;
			
			// free cash prompt panel
			if (!PlayerPrefs.HasKey ("FreeCashPrompt")) {
				PlayerPrefs.SetInt ("FreeCashPrompt", 0);
				FreeCashPromptState (true);
			}
			else if (PlayerPrefs.GetInt ("FreeCashPrompt") == 0) {
				PlayerPrefs.SetInt ("FreeCashPrompt", 1);
				FreeCashPromptState (true);
			}			
		}
		EarnFreeSubs ();

		// Restores the level select page last chosen, or page 0 when none was saved.
		if (PlayerPrefs.HasKey ("LevelPanelNum")) {
			LevelPanelNum = PlayerPrefs.GetInt ("LevelPanelNum");
			LevelPanelSet (LevelPanelNum);
		} 
		else
			LevelPanelSet (0);
	}
	//--------------------------------------------------------------------------------------
	void OnApplicationQuit()
	{
		// Re-arms the free cash prompt for the next launch.
		if (PlayerPrefs.GetInt ("FreeCashPrompt") == 1)
		{
			PlayerPrefs.SetInt ("FreeCashPrompt", 0);
		}
	}
    //--------------------------------------------------------------------------------------
    public void FreeModeChange()
	{
		// With free mode on, the first hidden object's Button is made non-interactable and the
		// second object is hidden; otherwise both are restored.
		if (PlayerPrefs.GetInt ("FreeModeOn") == 1) 
		{
			MissionManager.instance.FreeModeHideObject [0].GetComponent<Button> ().interactable = false;
			MissionManager.instance.FreeModeHideObject [1].SetActive (false);
		} else {
			MissionManager.instance.FreeModeHideObject [0].GetComponent<Button> ().interactable = true;
			MissionManager.instance.FreeModeHideObject [1].SetActive (true);
		}
	}

	public void SetPanel(int Num)
	{		
		// Before the switch, ads and unlock prompt flags depend on which panel is visible now: 11
		// opened from panel 0 shows an ad and marks the vehicle prompt if not all vehicles are
		// unlocked; 2 from panel 3 shows an ad; 3 from panel 2 marks the level prompt, while 3
		// from panel 6 shows an interstitial.
		if (Num == 11)
		{
			if (PanelList [0].activeInHierarchy) {
				chart_Ads.Instance.ShowAds ();
				if (PlayerPrefs.GetInt ("UnlockAllBus") == 0)
					chart_Ads.Instance.IsVehiclePromptUsed = true;
			}
		} else if (Num == 2)	{
			if (PanelList [3].activeInHierarchy)
				chart_Ads.Instance.ShowAds ();
		}
		else if (Num == 3)
		{
			if (PanelList [2].activeInHierarchy) 
			{
				if (PlayerPrefs.GetInt ("UnlockAllLevel") == 0)
					chart_Ads.Instance.IsLevelPromptUsed = true;
			}
			else if (PanelList [6].activeInHierarchy) {
				ShowInterstitialScript.instance.ShowInterstitialButtonClicked ();
			}
		}

		// The old panel is hidden before the new one is shown, so calling with the current index
		// leaves that panel visible.
		PanelList [CurrentPanelId].SetActive (false);
		PanelList [Num].SetActive (true);
		CurrentPanelId = Num;
		// Closes any open overlay; index 0 is left alone because it can also be a main panel.
		if (PanelList [VisitPanelId].activeInHierarchy && VisitPanelId != 0)		{			PanelList [VisitPanelId].SetActive (false);		}
	    // DoAnimation restarts every animation array and then plays the ones for this index.
	    DoAnimation (Num);
	}

	public void VisitPanel(int Num)
	{
		// Opens the panel with its animation if hidden, or hides it without animation if shown; in
		// both cases it becomes the overlay SetPanel will close next.
		if (PanelList [Num].activeInHierarchy) 			{				PanelList [Num].SetActive (false);				}			
		else 			{				PanelList [Num].SetActive (true);				DoAnimation (Num);			}			
		VisitPanelId = Num;
	}
	void PanelOff()
	{
		foreach (GameObject Panel in PanelList)
		{
			Panel.SetActive (false);
		}
	}
    public void SetPanel(string PanelName)
	{
		// Restarts input and all page animations before any named switch, including cases that do
		// not call SetPanel(int).
		DoReset ();
		if (DebugOn)	{			Debug.Log ("Panel Name = " + PanelName);		}
		switch (PanelName)
		{
		case "GamePanel":		SetPanel (GamePanel);			break;
		case "Pause":			VisitPanel (6);					break;
		case "Complete":		SetPanel (7);					break;
		case "Loading":
			// LevelNum is zero-based and levels below 10 get a leading zero: LevelNum 4 gives
			// "LEVEL 05" and LevelNum 12 gives "LEVEL 13". A negative LevelNum outside free mode
			// leaves the text unchanged.
			int lvl = MissionManager.instance.LevelNum + 1;
			if (PlayerPrefs.GetInt ("FreeModeOn") == 1)
				LevelText.text = "FREE MODE";
			else if (MissionManager.instance.LevelNum < 9 && MissionManager.instance.LevelNum >= 0)
				LevelText.text = "LEVEL 0" + lvl.ToString ();

			else if (MissionManager.instance.LevelNum >= 9)
				LevelText.text = "LEVEL " + lvl.ToString ();
			
			SetPanel(4);
			break;
		case "Crashed":			SetPanel (12);					break;
		case "Labourkill":		SetPanel (22);					break;			
		case "Passkill":		SetPanel (21);					break;			

		case "Comfort":
			SetPanel (16);
			break;

		case "Escape":
			// The interstitial is shown only when the exit page is not already open. Time stops
			// and ExitPage plays directly, so CurrentPanelId is not changed.
			if(ExitPage.Length > 0 && !ExitPage[0].gameObject.activeInHierarchy)
				ShowInterstitialScript.instance.ShowInterstitialButtonClicked ();

			Time.timeScale = 0;
			DoPlayAnime (ExitPage); 
			break;
		case "Escape1":
			// Time resumes only when no pause, complete or other end screen (panels 16, 12, 13 and
			// 21) is showing, so closing the exit page over one of them leaves the game stopped.
			if (!PauseOption [0].gameObject.activeInHierarchy && !CompletePage [0].gameObject.activeInHierarchy &&
				!PanelList [16].gameObject.activeInHierarchy && !PanelList [12].gameObject.activeInHierarchy && 
				!PanelList [13].gameObject.activeInHierarchy && !PanelList [21].gameObject.activeInHierarchy)
				Time.timeScale = 1;
			
			DoBackAnime (ExitPage); 
			break;

		case "Info":
			VisitPanel (8);
			break;
		case "GameOption":
			VisitPanel (9);
			break;
		case "Spacial":
			VisitPanel (10);
			break;

		case "MoreOption":
			// Same toggle as in MorePenel; both share MoreGameOption, so either can close what the
			// other opened.
			if (!MoreGameOption)
			{
				MoreGameOption = true;
				DoPlayAnime (MoreOption);
			} else {
				MoreGameOption = false;
				DoBackAnime (MoreOption);
			}
			break;
		case "Pick":
            foreach (GameObject PassangerP in PassangerBoard)           {                PassangerP.SetActive(false);            }
            SetPanel (15);
			break;
		case "DoorOpen":
            foreach (GameObject PassangerP in PassangerBoard)           {                PassangerP.SetActive(false);            }
            SetPanel (17);
			break;
		case "Drop":
            foreach (GameObject PassangerP in PassangerBoard)           {                PassangerP.SetActive(false);            }
            SetPanel (18);
			break;
		case "DoorClose":
            foreach (GameObject PassangerP in PassangerBoard)           {                PassangerP.SetActive(false);            }
            SetPanel (19);
			break;
		case "DropBoard":
            foreach (GameObject PassangerP in PassangerBoard)           {                PassangerP.SetActive(false);            }
            SetPanel (20);
			break;
		case "Boarded":
			SetPanel (GamePanel);
			break;
		}
	}

	/// <summary>
	/// Plays or reverses the Info and GameOption animations according to whether PanelList 8 or 9
	/// is visible, without touching CurrentPanelId or VisitPanelId.
	/// </summary>
	public void MorePenel(string PanelName)
	{
		switch (PanelName)
		{
		case "Info":
			if(!PanelList[8].activeInHierarchy)
			DoPlayAnime (GameInfo);
			else
			DoBackAnime (GameInfo);
			break;
		case "GameOption":
			if(!PanelList[9].activeInHierarchy)
				DoPlayAnime (GameOption);
			else
				DoBackAnime (GameOption);
			break;
		case "MoreOption":
			if (!MoreGameOption)
			{
				MoreGameOption = true;
				DoPlayAnime (MoreOption);
			} else {
				MoreGameOption = false;
				DoBackAnime (MoreOption);
			}
			break;
		}
	}
	//--------------------------------------------------------------------------					
	public void SetControls() 	{		if (steer) SetControls (0); else SetControls (1);	}
	public void SetControls(int num)
	{
		// Mode 0 sets steer to true and mode 1 sets it to false. Any other value changes no UI,
		// but it still pushes the current steer value to the vehicle and stores that value.
		if (num == 0)
		{
			ControlSelect [0].First.SetActive (true);			ControlSelect [0].Second.SetActive (false);
			# region SETTING ONSCREENPAD ACTIVE
			// Entry 1 is switched only when the current vehicle's ManagerOnTruck has TempTest
			// false; otherwise it keeps its previous state.
			if (!MissionManager.instance.VManager.vehicles [MissionManager.instance.VManager.m_currentVehicleIdx].gameObject.GetComponent<ManagerOnTruck> ().TempTest) 			{
				ControlSelect [1].First.SetActive (true);				ControlSelect[1].Second.SetActive (false);			}
			ControlSelect [2].First.SetActive (false);		    ControlSelect[2].Second.SetActive (true);
			ControlSelect [3].First.SetActive (true);			ControlSelect[3].Second.SetActive (false);
			ControlSelect [4].First.SetActive (false);			ControlSelect [4].Second.SetActive (true);
			steer = true;
			# endregion
		}
		if (num == 1)
		{
			ControlSelect [0].First.SetActive (false);			ControlSelect [0].Second.SetActive (true);
			# region SETTING ONSCREENPAD ACTIVE
            if (!MissionManager.instance.VManager.vehicles [MissionManager.instance.VManager.m_currentVehicleIdx].gameObject.GetComponent<ManagerOnTruck> ().TempTest) 			{
				ControlSelect [1].First.SetActive (false);				ControlSelect [1].Second.SetActive (true);			}
			ControlSelect [2].First.SetActive (true);			ControlSelect [2].Second.SetActive (false);
			ControlSelect [3].First.SetActive (false);			ControlSelect [3].Second.SetActive (true);
			ControlSelect [4].First.SetActive (true);			ControlSelect [4].Second.SetActive (false);
            steer = false;
			# endregion
		}	
		// Tells the current vehicle which control mode to use, then saves the mode so GameStart
		// can reapply it.
		MissionManager.instance.VManager.VehicleRef [MissionManager.instance.VManager.m_currentVehicleIdx].steeringWheelControl = steer;
		PlayerPrefs.SetInt ("Controls", num);
	}

	//--------------------------------------------------------------------
	public void GetLevelData(string dis,string time,float xp,float cash,float timeBonus,float healthBonus,string passanger)
	{
		// Fills the level complete texts; the float values use default ToString formatting.
		Distance.text = dis;			TimeTaken.text = time;			XPoint.text = xp.ToString ();			Cash.text = cash.ToString ();
		healthBonusText.text = healthBonus.ToString ();			TimeBonusText.text = timeBonus.ToString ();				PassangersText.text = passanger;
	}
    //--------------------------------------------------------------------------
    public void SetMusic()
	{
		// Mirrors MissionManager's Music flag on the toggle, stores it as MusicPref and mutes the
		// background source when one is set.
		if (MissionManager.instance.Music) {
			SetToggle (Music, 1);
			PlayerPrefs.SetInt ("MusicPref", 1);
			if (MissionManager.instance.BGSound)
				MissionManager.instance.BGSound.mute = false;
		} else {
			SetToggle (Music, 0);
			PlayerPrefs.SetInt ("MusicPref", 0);
			if (MissionManager.instance.BGSound)
				MissionManager.instance.BGSound.mute = true;
		}
	}
	/// <summary>
	/// Both sound toggles follow MissionManager's Sound flag; no preference is written here.
	/// </summary>
	public void SetSound()	{		if (MissionManager.instance.Sound) { SetToggle (Sound, 1); SetToggle (Sound1, 1); }
			else { SetToggle (Sound, 0); SetToggle (Sound1, 0); }	}
    //----------------------------------------------------------------------
    void SetToggle(ToggleOption Option,int num)
    {
        // Only 1 and 0 change the toggle; any other value leaves it as it is.
        if (num == 1)
            SetToggleUI(Option, true);
        else if (num == 0)
            SetToggleUI(Option, false);
    }

	/// <summary>
	/// First is the on image and Second is the off image.
	/// </summary>
	void SetToggleUI(ToggleOption Option,bool BoolOn)	{ 		if (BoolOn) 		{ Option.First.SetActive (true); Option.Second.SetActive (false); }
		else 		{Option.First.SetActive (false); Option.Second.SetActive (true);}	}
	//------------------------------------------------------------------------------
	public void DoReset()
	{
		// Input is reset first, then every animation array is restarted with DORestart.
		MissionManager.instance.resetInput ();
		DoReset (HomePage);		DoReset (ExitPage);		DoReset (GaragePage);		DoReset (GameInfo);		DoReset (GameOption);
		DoReset (ModePage);		DoReset (LevelPage);	DoReset (Loading);			DoReset (PlayPage);		DoReset (PauseOption);
		DoReset (CompletePage);	DoReset (CrashPage);	DoReset (TimeOutPage);		DoReset (PassangerPage1);
		DoReset (PassangerPage2);		DoReset (PassangerPage3);	DoReset (PassangerPage4);		DoReset (PassangerPage5);
		DoReset (StorePage);	DoReset (MoreOption);	DoReset (LevelPanel1);		DoReset (LevelPanel2);		DoReset (LevelPanel3);
		DoReset (LevelPanel4);
	}
	void DoReset(DOTweenAnimation[] anime)		{		foreach (DOTweenAnimation Anime in anime)			{				Anime.DORestart ();			}			}
	/// <summary>
	/// DoBackAnime deactivates each object before playing it backwards, while DoPlayAnime activates
	/// each object before playing it forward.
	/// </summary>
	void DoBackAnime(DOTweenAnimation[] anime)	{		foreach (DOTweenAnimation Anime in anime)				{					if (Anime.gameObject.activeInHierarchy)
					Anime.gameObject.SetActive (false);				Anime.DOPlayBackwards ();			}		}
	void DoPlayAnime(DOTweenAnimation[] anime)	{		foreach (DOTweenAnimation Anime in anime)			{				if (!Anime.gameObject.activeInHierarchy)
					Anime.gameObject.SetActive (true);
                Anime.DOPlayForward ();			}		}
	//-------------------------------------------------------------------------                                            
	public void DoAnimation(int num)
	{
		// Indices follow PanelList: 1 also plays GameInfo, 6 plays PlayPage with PauseOption, 10
		// and 16 play nothing after the reset, and 0 or any index above 22 plays HomePage.
		DoReset ();
		switch (num)
		{
			case 1:			DoPlayAnime (HomePage);				DoPlayAnime (GameInfo);				break;
			case 2:			DoPlayAnime (ModePage);				break;
			case 3:			DoPlayAnime (LevelPage);			break;
			case 4:			DoPlayAnime (Loading);				break;
			case 5:			DoPlayAnime (PlayPage);				break;
			case 6:			DoPlayAnime (PlayPage);
							DoPlayAnime (PauseOption);			break;
			case 7:			DoPlayAnime (CompletePage);			break;
			case 8:			DoPlayAnime (GameInfo);				break;
			case 9:			DoPlayAnime (GameOption);			break;
			case 10:		break;
			case 11:		DoPlayAnime (GaragePage);			break;
			case 12:		DoPlayAnime (CrashPage);			break;
			case 13:		DoPlayAnime (TimeOutPage);			break;
			case 14:		DoPlayAnime (ExitPage);				break;
			case 15:		DoPlayAnime (PassangerPage1);	    break;
			case 16:		break;
			case 17:		DoPlayAnime (PassangerPage2);		break;
			case 18:		DoPlayAnime (PassangerPage3);		break;
			case 19:		DoPlayAnime (PassangerPage4);		break;
			case 20:		DoPlayAnime (PassangerPage5);		break;
			case 21:		DoPlayAnime (StorePage);			break;
			case 22:		DoPlayAnime (MoreOption);			break;
			default:		DoPlayAnime (HomePage);				break;
		}
	}
	//----------------------------------------------------------------------------------
	public void LevelunLock(int num, bool Active,int scenenum)
	{
		// scenenum is not read. The button state is left alone in debug level mode and for index
		// 20; any other index must be inside LevelButton.
		if (!DebugLevel && num != 20)			{							LevelButton [num].interactable = Active;				}
	}
	/// <summary>
	/// Hides every level number and shows every lock icon.
	/// </summary>
	void ResetLevel()
	{
		foreach (GameObject Level in LevelNumber)		{Level.SetActive (false);}
		foreach (GameObject Lock in LevelLock)			Lock.SetActive (true);
	}
	
	public void SpacialOfferState(bool Active)		{		GameState (SpacialOffer, Active);				} 
	//---------------------------------------------------------------------
	public void IAPSuccessState(bool Active)		{		GameState (IAPSuccess, Active);		}
	//-----------------------------------------------------------------------------------
	public void EarnPromptState(bool Active)		{		GameState (EarnPrompt, Active);				}
	public void EmptyCashState(bool Active)		{		GameState (EmptyCash, Active);				}
	public void FreeCashPromptState(bool Active)	{		GameState (FreeCashPrompt, Active);			}

	public void GameState(GameObject GameObj,bool Active)		{		GameObj.SetActive (Active);	}
	//-----------------------------------------------------------------------------------------
	public void EarnFreeSubs()
	{
		//box 1
		if (!PlayerPrefs.HasKey ("EarnFree1"))		{			PlayerPrefs.SetInt ("EarnFree1", 0);		}
		else if (PlayerPrefs.GetInt ("EarnFree1") == 1) 			Coin1 = 0;		
		//box 2
		if (!PlayerPrefs.HasKey ("EarnFree2")) 			{				PlayerPrefs.SetInt ("EarnFree2", 0);			}
		else if (PlayerPrefs.GetInt ("EarnFree2") == 1) 			Coin2 = 0;			
		//Box 3
		if (!PlayerPrefs.HasKey ("EarnFree3")) 			{				PlayerPrefs.SetInt ("EarnFree3", 0);			}
		else if (PlayerPrefs.GetInt ("EarnFree3") == 1) 			Coin3 = 0;			}
	/// <summary>
	/// Boxes 1 to 3: the first claim stores 1 and pays that box's coins, and later claims open the
	/// same link but add 0. Other numbers do nothing.
	/// </summary>
	public void EarnFreeSubs(int num)
	{
		if (num == 1) 		{			if (PlayerPrefs.GetInt ("EarnFree1") == 1) 				EarnFreeSubs (0, url1);			
			else 			{				PlayerPrefs.SetInt ("EarnFree1", 1);				EarnFreeSubs (Coin1, url1);			}	
		}
		else if (num == 2) 		{			if (PlayerPrefs.GetInt ("EarnFree2") == 1) 				EarnFreeSubs (0, url2);
			else 			{				PlayerPrefs.SetInt ("EarnFree2", 1);				EarnFreeSubs (Coin2, url2);			}	
		}
		else if (num == 3) 		{			if (PlayerPrefs.GetInt ("EarnFree3") == 1) 				EarnFreeSubs (0, url3);
			else 			{				PlayerPrefs.SetInt ("EarnFree3", 1);				EarnFreeSubs (Coin3, url3);			}	
		}
	}
	/// <summary>
	/// Opens the link through MissionManager.MoreGames first, then adds the coin amount to the
	/// player's currency.
	/// </summary>
	void EarnFreeSubs(float coin, string url)
	{
		// open web site
		MissionManager.instance.MoreGames (url);
		// add Cash to player account
		MissionManager.instance.UpdateCurrency (coin);
	}

	//----------------------------------------------------------------------------------
	public void SetVehicleBar(float power,float torque,float grip,float suspension)
	{
		// Fill amounts are set from the raw values, so they are expected in the 0 to 1 range used
		// by Image.fillAmount.
		PowerBar.fillAmount = power;			TorqueBar.fillAmount = torque;				GripBar.fillAmount = grip;		SuspensionBar.fillAmount = suspension;
		// Each label shows its value as a whole percentage: power 0.75 gives "75%".
		PowerBarText.text = (power * 100).ToString ("0") + "%";			
		TorqueBarText.text = (torque * 100).ToString ("0") + "%";				
		GripBarText.text = (grip * 100).ToString ("0") + "%";
		SuspensionBarText.text = (suspension * 100).ToString ("0") + "%";
	}
	//---------------------------------------------------------------------------------
	public void LevelPanelNext()
	{
		// Stays on the last page when already there; LevelPanelPrev stops at page 0 in the same
		// way.
		if (LevelPanelNum < (LevelPanel.Length-1)) 		{			LevelPanelNum++;			LevelPanelSet (LevelPanelNum);		}
	}
	public void LevelPanelPrev()
	{
		if (LevelPanelNum > 0) 		{			LevelPanelNum--;			LevelPanelSet (LevelPanelNum);		}
	}
	public void LevelPanelSet(int num)
	{
		// num is saved first and then used to index LevelPanel, so it must be a valid page index.
		LevelPanelNum = num;
		PlayerPrefs.SetInt ("LevelPanelNum", num);
		DoReset ();
		foreach (GameObject LevelP in LevelPanel) 		{			LevelP.SetActive (false);			}
		
		// Both page buttons are enabled, then page 0 disables Prev and page 3 disables Next.
		NextSLPage.interactable = true; PrevSLPage.interactable = true;
		GameState (LevelPanel [num], true);
		switch (num)
		{
		    case 0:				       
				DoReset (LevelPanel1); 
				PrevSLPage.interactable = false;	
				break;		    
		    case 1:				       
				DoReset (LevelPanel2); 
				break;		    
		    case 2:				       
				DoReset (LevelPanel3); 		
				break;		    
		    case 3:				       
				DoReset (LevelPanel4); 		
				NextSLPage.interactable = false;
				break;		    
		}
		if (DebugOn)			Debug.Log ("Level Panel Num = " + num);
	}
	//------------------------------------------------------------------------------------------
	public void VehiclePromptActive(bool Active)
	{
		// The animation restarts even when the prompt is being hidden; the other prompt methods
		// below follow the same pattern.
		UnlockVehiclePrompt.SetActive (Active);
		UnlockVehicleAnimate.DORestart ();
	}
	public void GamePromptActive(bool Active)
	{
		UnlockGamePrompt.SetActive (Active);
		UnlockGameAnimate.DORestart ();
	}
	public void LevelPromptActive(bool Active)
	{
		UnlockLevelPrompt.SetActive (Active);
		UnlockLevelAnimate.DORestart ();
	}
	// No Ads Prompts 
	public void NoAdPromptActive(bool Active)
	{
		NoAdPrompt.SetActive (Active);
		NoAdAnimate.DORestart ();
	}
	public void FreeCoinActive(bool Active)
	{
		FreeCoinPrompt.SetActive (Active);
		FreeCoinAnimate.DORestart ();
	}
	//-------------------  Code version number  ----------------------------
	public void CheckVersion()
	{
		// Shows the application version from the player settings, for example "Version " followed
		// by Application.version.
		VersionText.text = "Version " + Application.version;
	}
}
