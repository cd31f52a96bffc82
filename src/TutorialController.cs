/*
 * Runs the menu-side tutorials as step machines. CheckTutorial uses the completed-level count and
 * PlayerPrefs done keys to pick which tutorial applies, and sets that tutorial's flag. Each Check
 * method is called once per player action: it increments its counter, moves the "Tutorial" sorting
 * layer to the next button on UITutorialController and swaps hint panels. Start picks Vietnamese
 * or English text. The object persists across scene loads and is reached through the static
 * instance.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

	public static TutorialController instance;
	/// <summary>
	/// English hint texts. Start swaps all 19 for Vietnamese ones, and the Check methods copy them
	/// into UI text fields when their step shows.
	/// </summary>
	string strTutFirst1 = "Greetings hero!\nIt is my honor to give you initial instructions to get you ready for battle.";
	string strTutFirst2 = "Select the TUTORIAL stage.\nYou'll get to learn the basic control here.";
	string strTutFirst3 = "Press FIGHT to start!";
	string strTutBox1 = "Congratulations on finishing tutorial!\nYou've been given a CHEST.\nLet's open it up to see what you got.";
	string strTutBox2 = "Click Open to unlock your COMMON CHEST.\nA common chest will give you 3~5 HERO CARDS.\nUse these cards to unlock or upgrade heroes.";
	string strTutBox3 = "Congratulations! You've received rare hero cards.\nClick Accept to move these cards to your inventory!";
	string strTutBox4 = "ELITE CHEST are even more valuable.\nThey contain 20~25 hero cards.";
	string strTutBox5 = "Congratulations!\nYou've received more valuable hero cards.";
	string strTutBox6 = "Let's get back to the real BATTLE!";
	string strTutUpgradeItem1 = "Now let's try UPGRADING your boosters.\nIt's very important to keep all of your arsenal maxed out.";
	string strTutUpgradeItem2 = "Let's try upgrading your MISSILE booster first!";
	string strTutUpgradeItem3 = "Click here to upgrade your missiles.\nThe higher the upgrade level is, the more damage it inflicts on enemies.";
	string strTutUpgradeItem4 = "Awesome! Time to continue your battle.";
	string strTutUpgradeItem5 = "Click FIGHT to move on to the next level.\nGood luck!";
	string strTutUpgradePlane1 = "It's time to UPGRADE your hero";
	string strTutUpgradePlane2 = "Upgrading costs gold.\nThe more you upgrade, the more powerful your hero becomes.\nClick here to upgrade SU 25 to level 2";
	string strTutUpgradePlane3 = "Let's get back to battle!";
	string strTutUpgradePlane4 = "Whenever enemies become too difficult, don't forget to upgrade.";
	string strTutUpgradePlane5 = "Let's FIGHT!";

	/// <summary>
	/// One flag per tutorial. CheckTutorial sets it and the matching Check method clears it at its
	/// last step; while it is false, that method does nothing.
	/// </summary>
	public bool isTutorialLevel3;
	public bool isTutorialLevel4;
	public bool isTutorialBox;
	public bool isTutorialFirst;

	/// <summary>
	/// Counters start at 0 and are incremented before the switch, so the first call shows step 1.
	/// Nothing here resets them, so each tutorial runs at most once per lifetime of this persistent
	/// object.
	/// </summary>
	public int stepLevel3;
	public int stepLevel4;
	public int stepOpenBox;
	public int stepFirst;

	/// <summary>
	/// Gates the later tutorials: the box branch needs at least 1, level 3 at least 2 and level 4
	/// at least 3. At its initial value of 1, only the box and first tutorials can start.
	/// </summary>
	int steptutorial = 1;

	/// <summary>
	/// instance is assigned here rather than in Awake, so code that reads it before this Start runs
	/// gets null or an earlier object. DontDestroyOnLoad keeps this object, with its flags and
	/// counters, alive across scene loads.
	/// </summary>
	void Start () {
		Debug.Log ("TutorialController 1");
		instance = this;
		DontDestroyOnLoad(gameObject);
		// Only a Vietnamese system language changes the text; every other language keeps English.
		if (Application.systemLanguage == SystemLanguage.Vietnamese) {
			strTutFirst1 = "Chào Tướng Quân!\nSau đây tôi sẽ hướng dẫn Tướng Quân điều khiển chiến cơ để sẵn sàng cho trận chiến sắp tới.";
			strTutFirst2 = "Chọn vào TUTORIAL.\nTướng Quân sẽ học cách điều khiển máy bay cơ bản ở đây.";
			strTutFirst3 = "Nhấn vào FIGTH để bắt đầu!";
			strTutBox1 = "Chúc mừng Tướng Quân đã kết thúc bài hướng dẫn!\nNgài sẽ được món quà.\nHãy mở nó ra để xem Ngài có gì.";
			strTutBox2 = "Mở khóa cho hộp quà nhỏ.\nMột vali quà nhỏ này sẽ cho Ngài sẽ nhận từ 2-8 Chiến Cơ CARDS.\nNgài hãy sử dụng card để mở khóa các Chiến Cơ hoặc nâng cấp chúng.";
			strTutBox3 = "Chúc mừng Tướng Quân! Ngài vừa nhận Chiến Cơ CARDS.\nNhấn Vào Accept để cho card vào kho!";
			strTutBox4 = "Vali Lớn sẽ có nhiều CARDS hơn.\nSẽ có từ 25 - 30 Chiến Cơ CARDS.";
			strTutBox5 = "Chúc mừng Ngài!\nNgài vừa nhận được card từ Vali lớn.";
			strTutBox6 = "Hãy trở về với cuộc chiến!";
			strTutUpgradeItem1 = "Bây giờ hãy Nâng Cấp Chiến đấu cơ của ngày.\nĐiều này rất quan trọng hãy luôn giữ Chiến Cơ được nâng cấp tối đa.";
			strTutUpgradeItem2 = "Hãy nâng cấp TÊN LỬA đầu tiên!";
			strTutUpgradeItem3 = "Click vào đây để nâng cấp TÊN LỬA của bạn.\nKhi ở level cao tên lửa sẽ tạo ra sức mạnh tốt hơn để tiêu diệt được nhiều kẻ thù.";
			strTutUpgradeItem4 = "Tốt lắm! Giờ hãy tiếp tục cuộc chiến.";
			strTutUpgradeItem5 = "Click vào Play để đến với Level tiếp theo.\nBảo trọng :)!";
			strTutUpgradePlane1 = "Giờ hãy Nâng cấp Chiến Cơ của Ngài";
			strTutUpgradePlane2 = "Đang Nâng Cấp .\nNgài nâng cấp Chiến Cơ càng nhiều thì sức công phá của chiến cơ càng lớn.\nClick vào đây để nâng cấp SU 25 lên level 2";
			strTutUpgradePlane3 = "Trở lại cuộc chiến!";
			strTutUpgradePlane4 = "Khi nào tiêu diệt kẻ thù trở lên khó khăn Ngài đừng quên vào nâng cấp Chiến Cơ và vũ khí.";
			strTutUpgradePlane5 = "Let's PLAY!";
		}
		Debug.Log ("TutorialController 2");
	}

	/// <summary>
	/// Checks completed-level counts 2, 3, 1 and 0 in that order and returns at the first whose
	/// PlayerPrefs key is still 0. Example: with two levels completed, TutorialLevel3 unsaved and
	/// steptutorial 1, it returns false without setting a flag. With one level completed and
	/// TutorialOpenBox unsaved, 1 &gt;= 1 sets isTutorialBox and returns true.
	/// </summary>
	public bool CheckTutorial(){
		if (Constants.GetLevelCompleted () == 2 && PlayerPrefs.GetInt ("TutorialLevel3", 0) == 0) {
			if (steptutorial >= 2) {
			isTutorialLevel3 = true;
				return true;
			} else {
				return false;
			}
		}
		if (Constants.GetLevelCompleted () == 3 && PlayerPrefs.GetInt ("TutorialLevel4", 0) == 0) {
			if (steptutorial >= 3) {
			isTutorialLevel4 = true;
				return true;
			} else
				return false;
		}
		if (Constants.GetLevelCompleted () == 1 && PlayerPrefs.GetInt ("TutorialOpenBox", 0) == 0) {
			if (steptutorial >= 1) {
			isTutorialBox = true;
				return true;
			} else 
				return false;


		}
		// The first tutorial has no steptutorial gate, so it starts whenever nothing is completed
		// and TutorialFirst is unsaved.
		if(Constants.GetLevelCompleted ()==0 && PlayerPrefs.GetInt ("TutorialFirst", 0) == 0)
		{
			isTutorialFirst = true;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Advances the upgrade-item tutorial by one step per call, nine steps in all. Each step puts
	/// the last highlighted button's Canvas back on a normal sorting layer, puts the next on the
	/// Tutorial layer and swaps the visible hint panel. It reads txtUpgradeItem indices 0 to 4 and
	/// stepTutorialLevel2 indices 0 to 6.
	/// </summary>
	public void CheckTutorialLevel3(){
		if (steptutorial < 2)
			return;
		if (isTutorialLevel3) {
			// Restores the dark overlay on any call if it was hidden; only the final step turns it
			// off.
			if (UITutorialController.instance.panelDark.activeInHierarchy == false) {
				UITutorialController.instance.panelDark.SetActive (true);
			}
			stepLevel3++;
			switch (stepLevel3) {
			case 1:
				UITutorialController.instance.btnInfo.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.txtUpgradeItem [0].text = strTutUpgradeItem1;
				UITutorialController.instance.stepTutorialLevel2 [0].SetActive (true);
				break;
			case 2:
				UITutorialController.instance.btnInfo.GetComponent<Canvas> ().sortingLayerName = "Gameplay";
				UITutorialController.instance.btnMissile.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.txtUpgradeItem [1].text = strTutUpgradeItem2;
				UITutorialController.instance.stepTutorialLevel2 [0].SetActive (false);
				UITutorialController.instance.stepTutorialLevel2 [1].SetActive (true);
				break;
			case 3:
				UITutorialController.instance.btnMissile.GetComponent<Canvas> ().sortingLayerName = "Setting";
				UITutorialController.instance.btnUpgradeMissile.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.txtUpgradeItem [2].text = strTutUpgradeItem3;
				UITutorialController.instance.stepTutorialLevel2 [1].SetActive (false);
				UITutorialController.instance.stepTutorialLevel2 [2].SetActive (true);
				break;
			case 4:
				UIUpgradeItem.instance.gameObject.SetActive (false);
				UITutorialController.instance.btnUpgradeMissile.GetComponent<Canvas> ().sortingLayerName = "Setting";
				UITutorialController.instance.btnCloseInfo.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.txtUpgradeItem [3].text = strTutUpgradeItem4;
				UITutorialController.instance.stepTutorialLevel2 [2].SetActive (false);
				UITutorialController.instance.stepTutorialLevel2 [3].SetActive (true);
				// The done key is saved at step 4, not step 9, so once the game passes this point
				// CheckTutorial won't offer this tutorial again. Tutorialfordailyonus is set only
				// when steptutorial is exactly 2.
				PlayerPrefs.SetInt ("TutorialLevel3", 1);
				if (steptutorial == 2) {
					PlayerPrefs.SetInt ("Tutorialfordailyonus", 1);
				}
				break;
			case 5:
				UITutorialController.instance.btnCloseInfo.GetComponent<Canvas> ().sortingLayerName = "Setting";
				UITutorialController.instance.btnFight.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.txtUpgradeItem [4].text = strTutUpgradeItem5;
				UITutorialController.instance.stepTutorialLevel2 [3].SetActive (false);
				UITutorialController.instance.stepTutorialLevel2 [4].SetActive (true);
				break;
			case 6:
				// Step 6 only clears the last highlight and hint; the next call, step 7,
				// highlights btnLevel3.
				UITutorialController.instance.btnFight.GetComponent<Canvas> ().sortingLayerName = "Setting";
				UITutorialController.instance.stepTutorialLevel2 [4].SetActive (false);
				break;
			case 7:
				UITutorialController.instance.btnLevel3.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.stepTutorialLevel2 [5].SetActive (true);
				break;
			case 8:
				UITutorialController.instance.btnLevel3.GetComponent<Canvas> ().sortingLayerName = "Default";
				UITutorialController.instance.btnFightLevel3.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.stepTutorialLevel2 [5].SetActive (false);
				UITutorialController.instance.stepTutorialLevel2 [6].SetActive (true);
				break;
			case 9:
				UITutorialController.instance.stepTutorialLevel2 [6].SetActive (false);
				// Clearing the flag makes later calls return at once; stepLevel3 stays at 9.
				isTutorialLevel3 = false;
				UITutorialController.instance.panelDark.SetActive (false);
				break;
			}
		}
	}

	/// <summary>
	/// Runs the hero-upgrade tutorial with the same pattern in eight steps, using txtUpgradePlane
	/// indices 0 to 4 and stepTutorialLevel3 indices 0 to 5. It returns at once unless steptutorial
	/// is at least 3 and isTutorialLevel4 is set.
	/// </summary>
	public void CheckTutorialLevel4(){
		if (steptutorial < 3)
			return;
		if (isTutorialLevel4) {
			if (UITutorialController.instance.panelDark.activeInHierarchy == false) {
				UITutorialController.instance.panelDark.SetActive (true);
			}
			stepLevel4++;
			switch (stepLevel4) {
			case 1:
				UITutorialController.instance.btnUpgrade.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.txtUpgradePlane [0].text = strTutUpgradePlane1;
				UITutorialController.instance.stepTutorialLevel3 [0].SetActive (true);
				break;
			case 2:
				UITutorialController.instance.btnUpgrade.GetComponent<Canvas> ().sortingLayerName = "Gameplay";
				UITutorialController.instance.btnUpgradeGold.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.txtUpgradePlane [1].text = strTutUpgradePlane2;
				UITutorialController.instance.stepTutorialLevel3 [0].SetActive (false);
				UITutorialController.instance.stepTutorialLevel3 [1].SetActive (true);
				break;
			case 3:
				UITutorialController.instance.btnUpgradeGold.GetComponent<Canvas> ().sortingLayerName = "Setting";
				UITutorialController.instance.btnCloseUpgrade.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.txtUpgradePlane [2].text = strTutUpgradePlane3;
				UITutorialController.instance.stepTutorialLevel3 [1].SetActive (false);
				UITutorialController.instance.stepTutorialLevel3 [2].SetActive (true);
				// Step 3 saves TutorialLevel4 and Tutorialfordailyonus unconditionally, so after
				// it CheckTutorial no longer offers this tutorial on a later launch.
				PlayerPrefs.SetInt ("TutorialLevel4", 1);
				PlayerPrefs.SetInt ("Tutorialfordailyonus", 1);
				break;
			case 4:
				UITutorialController.instance.btnCloseUpgrade.GetComponent<Canvas> ().sortingLayerName = "Setting";
				UITutorialController.instance.btnFight2.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.txtUpgradePlane [3].text = strTutUpgradePlane4;
				UITutorialController.instance.stepTutorialLevel3 [2].SetActive (false);
				UITutorialController.instance.stepTutorialLevel3 [3].SetActive (true);
				break;
			case 5:
				UITutorialController.instance.btnFight2.GetComponent<Canvas> ().sortingLayerName = "Setting";
				// Step 5 writes the fifth hint's text but shows no panel and highlights nothing;
				// stepTutorialLevel3[4] appears at step 6.
				UITutorialController.instance.txtUpgradePlane [4].text = strTutUpgradePlane5;
				UITutorialController.instance.stepTutorialLevel3 [3].SetActive (false);
				break;
			case 6:
				UITutorialController.instance.btnLevel4.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.stepTutorialLevel3 [4].SetActive (true);
				break;
			case 7:
				UITutorialController.instance.btnLevel4.GetComponent<Canvas> ().sortingLayerName = "Default";
				UITutorialController.instance.btnFightLevel4.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.stepTutorialLevel3 [4].SetActive (false);
				UITutorialController.instance.stepTutorialLevel3 [5].SetActive (true);
				break;
			case 8:
				UITutorialController.instance.stepTutorialLevel3 [5].SetActive (false);
				isTutorialLevel4 = false;
				UITutorialController.instance.panelDark.SetActive (false);
				break;
			}
		}
	}

	public void CheckTutorialOpenBox(){
	}

	/// <summary>
	/// Runs the first-launch tutorial in four steps, with no steptutorial gate. Step 1 highlights
	/// btnFight3, and step 2 adds btnLevel1 without moving btnFight3 back. Step 3 moves the
	/// highlight from btnLevel1 to btnFightLevel1.
	/// </summary>
	public void CheckTutorialFirst(){
		if (isTutorialFirst) {
			if (UITutorialController.instance.panelDark.activeInHierarchy == false) {
				UITutorialController.instance.panelDark.SetActive (true);
			}
			stepFirst++;
			switch (stepFirst) {
			case 1:
				UITutorialController.instance.btnFight3.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.txtFirst[0].text = strTutFirst1;
				UITutorialController.instance.stepTutorialFirst [0].SetActive (true);
				break;
			case 2:
				UITutorialController.instance.btnLevel1.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.txtFirst[1].text = strTutFirst2;
				UITutorialController.instance.stepTutorialFirst [0].SetActive (false);
				UITutorialController.instance.stepTutorialFirst [1].SetActive (true);
				break;
			case 3:
				UITutorialController.instance.btnLevel1.GetComponent<Canvas> ().sortingLayerName = "Default";
				UITutorialController.instance.btnFightLevel1.GetComponent<Canvas> ().sortingLayerName = "Tutorial";
				UITutorialController.instance.txtFirst[2].text = strTutFirst3;
				UITutorialController.instance.stepTutorialFirst [1].SetActive (false);
				UITutorialController.instance.stepTutorialFirst [2].SetActive (true);
				break;
			case 4:
				UITutorialController.instance.stepTutorialFirst [2].SetActive (false);
				isTutorialFirst = false;
				UITutorialController.instance.panelDark.SetActive (false);
				// TutorialFirst is saved only at the final step, so stopping earlier makes
				// CheckTutorial offer this tutorial again from step 1 on the next launch.
				PlayerPrefs.SetInt ("TutorialFirst", 1);
				break;
			}
		}
	}
}
