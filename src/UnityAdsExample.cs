/*
 * Shows Unity Ads videos and grants a reward chosen by the button index stored in the PlayerPrefs
 * key "btnindex". buttonIndexShow saves that index and passes control to ShowRewardedVideoScript.
 * ShowRewardedAd plays the "rewardedVideo" placement with HandleShowResult as its callback, and a
 * finished view leads to ShowRewards. Each public entry point catches any exception and logs only
 * its message.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public partial class UnityAdsExample  : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it points at whichever instance woke last.
	/// </summary>
	public static UnityAdsExample instance;

	private bool AdAvailable;
	private int buttonIndex;
	private bool iscontinueads;

	void Awake(){
		instance = this;
	}
	/// <summary>
	/// The reward is not granted here; it arrives later through HandleShowResult once the ad
	/// closes.
	/// </summary>
	public void ShowRewardedAd(){
		try{
			if(Advertisement.IsReady("rewardedVideo"))
			{
				AdAvailable =true;
				ShowOptions showOptions = new ShowOptions{ resultCallback = HandleShowResult };
				Advertisement.Show ("rewardedVideo",showOptions);
			}else{
				AdAvailable=false;
				UIManager.Instance.NoAdPromptActive (true);
				// Index 6 takes no action, while index 7 still reloads the current level through
				// SelectLevelCall even though no reward is given; the same branch repeats for
				// skipped and failed ads.
				if(PlayerPrefs.GetInt ("btnindex")==6){

				}else if(PlayerPrefs.GetInt ("btnindex")==7){
					MissionManager.instance.SelectLevelCall (MissionManager.instance.LevelNum);
				}
			}
		}catch(Exception e){
			Debug.Log (e.Message);
		}
	}
	public void  SkipableVideo(){	
		try{
			// A missing RemoveAds key reads as 0, so this ad shows by default; no callback is
			// passed, so it never grants a reward.
			if(PlayerPrefs.GetInt ("RemoveAds")==0){
				if(UnityEngine.Advertisements.Advertisement.IsReady()) {
					AdAvailable=true;
					Advertisement.Show();
				}else{
					AdAvailable=false;
				}
			}
		}catch(Exception e){
			Debug.Log (e.Message);
		}
	}
	public void buttonIndexShow(int index){
		buttonIndex = index;
		// The index is read back from PlayerPrefs rather than from the buttonIndex field, so
		// ShowRewards and HandleShowResult depend on this write.
		PlayerPrefs.SetInt ("btnindex", index);
		ShowRewardedVideoScript.instance.ShowRewardedVideoButtonClicked ();
	}
	void HandleShowResult (ShowResult result)
	{
		try{
			switch (result) {
			case ShowResult.Finished:
				ShowRewards ();
				break;

			case ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				if(PlayerPrefs.GetInt ("btnindex")==6){

				}else if(PlayerPrefs.GetInt ("btnindex")==7){
					MissionManager.instance.SelectLevelCall (MissionManager.instance.LevelNum);
				}
				break;

			case ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				UIManager.Instance.NoAdPromptActive (true);
				if(PlayerPrefs.GetInt ("btnindex")==6){

				}else if(PlayerPrefs.GetInt ("btnindex")==7){
					MissionManager.instance.SelectLevelCall (MissionManager.instance.LevelNum);
				}
				break;
			}
		}catch(Exception e){
			Debug.Log (e.Message);
		}
	}
	public void ContinueLevel(bool isContinueBtn)
	{
		iscontinueads = isContinueBtn;
	}

	public void ShowRewards(){
		try{
			// Indexes 0, 1 and 8 add 500 currency, 2 to 5 each call one MissionManager method, and
			// 7 adds 500 and then reloads LevelNum; 6 or any other value grants nothing.
			if(PlayerPrefs.GetInt ("btnindex")==0){
				MissionManager.instance.UpdateCurrency (500);
			}else if(PlayerPrefs.GetInt ("btnindex")==1){
				MissionManager.instance.UpdateCurrency (500);
			}else if(PlayerPrefs.GetInt ("btnindex")==2){
				MissionManager.instance.ContinueHealth ();
			}else if(PlayerPrefs.GetInt ("btnindex")==3){
				MissionManager.instance.LastPointUpdate ();
			}else if(PlayerPrefs.GetInt ("btnindex")==4){
				MissionManager.instance.DoubleReward ();
			}else if(PlayerPrefs.GetInt ("btnindex")==5){
				MissionManager.instance.ContinueTime ();
			}else if(PlayerPrefs.GetInt ("btnindex")==6){

			}else if(PlayerPrefs.GetInt ("btnindex")==7){
				MissionManager.instance.UpdateCurrency (500);
				MissionManager.instance.SelectLevelCall (MissionManager.instance.LevelNum);
			}else if(PlayerPrefs.GetInt ("btnindex")==8){
				MissionManager.instance.UpdateCurrency (500);
			}
		}catch(Exception e){
			Debug.Log (e.Message);
		}
	}

}
