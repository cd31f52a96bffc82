/*
 * Rewards opening the game's social pages. Each button starts a coroutine that tries the native
 * app link, then opens the web page if the game was not paused within one second. The Facebook
 * path also grants 10 crystals once, records the like, saves achievement 14 and refreshes the
 * badges. The Twitter follow check runs from OnApplicationFocus when the game regains focus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestLike : MonoBehaviour {
	public static TestLike instance;
	public Button btnLikeFB;
	public Button btnLikeTw;
	bool mIsAppLeft;
	public GameObject crystal10_1;
	public GameObject crystal10_2;

	void Awake () {
		instance = this;
	}

	void Start () {
		btnLikeFB.onClick.AddListener (LikeFanpage);
		btnLikeTw.onClick.AddListener (CheckFollow);
		CheckLiked ();
	}

	/// <summary>
	/// A getter result of 0 means the reward is unclaimed, so its crystal badge is shown.
	/// </summary>
	public void CheckLiked(){
		if (Constants.GetLikedFacebook () == 0) {
			crystal10_1.SetActive (true);
		} else {
			crystal10_1.SetActive (false);
		}
		if (Constants.GetFollowedTwitter () == 0) {
			crystal10_2.SetActive (true);
		} else {
			crystal10_2.SetActive (false);
		}
	}

	public void LikeFanpage(){
		Constants.isCheckLike = true;
		StartCoroutine (OpenFacebook());
	}

	IEnumerator OpenFacebook(){
		mIsAppLeft = false;
		Application.OpenURL ("fb://page/000000000000000");
		yield return new WaitForSeconds (1f);
		// mIsAppLeft is set by OnApplicationPause; if the app link opened, the game paused and the
		// web fallback is skipped.
		if (mIsAppLeft) {
			mIsAppLeft = false;
		} else {
			Application.OpenURL ("https://www.facebook.com/");
		}
		yield return new WaitForSeconds (2f);
		// Only the stored flag guards the reward, so after SetLikedFacebook later taps skip this
		// block.
		if (Constants.GetLikedFacebook () == 0) {
			Constants.AddCrystal (10);
			Constants.SaveCrystal ();
			if (MenuEventListener.instance != null) {
				MenuEventListener.instance.UpdateText ();
			} else if (SelectLevelControl.instance != null) {
				SelectLevelControl.instance.UpdateText ();
			}

			DialogSocial.instance.ShowDialog ("Like successful ! 10 crystals received");
			Constants.SetLikedFacebook ();
			Constants.SaveAchievement1 (14);
			CheckLiked ();
		}
	}

	public void CheckFollow(){
		Constants.isCheckFollow = true;
		StartCoroutine (OpenTwitter());
	}

	IEnumerator OpenTwitter(){
		mIsAppLeft = false;
		Application.OpenURL ("twitter:///user?screen_name=ExampleStudio");
		yield return new WaitForSeconds (1f);
		if (mIsAppLeft) {
			mIsAppLeft = false;
		} else {
			Application.OpenURL ("https://twitter.com/ExampleStudio");
		}
	}
		
	void OnApplicationPause (bool inIsPause)
	{
		if (inIsPause) {
			mIsAppLeft = true;
		}
	}

	void OnApplicationFocus (bool focusStatus)
	{
		if (focusStatus) {
			// isCheckFollow stays true until a logged-in check runs, so each regain of focus
			// retries login first.
			if (Constants.isCheckFollow) {
				if (com.miralio.sdkminigame.SDKManager.instance.CheckLoginTwitter ()) {
					com.miralio.sdkminigame.TwitterManager.instance.CheckFollow ();
					Constants.isCheckFollow = false;
				} else {
					com.miralio.sdkminigame.SDKManager.instance.LoginTwitter ();
				}
			}
		}
	}


}
