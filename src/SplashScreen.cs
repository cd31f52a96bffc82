/*
 * Starts loading the Menu scene in the background as soon as the splash appears, and in the same
 * Start fills the shared tip and slogan lists in Constants. It uses Vietnamese text when the
 * device language is Vietnamese and English otherwise. The scene load can only finish on a later
 * frame, so both lists are in place before Menu scripts run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour {
    AsyncOperation async;

    public GameObject spineLoading;
    public GameObject cameraA;
    private bool isActiveAnim;
    private int random;
    public GameObject canvasLoad;
    public Text progress;
    WaitForSeconds waitStart;
    private string SCENE = "Menu";

    private void Start()
    {
        // StartCoroutine runs Loading up to its first yield right away, so the load request is
        // issued before the lists are built.
        StartCoroutine(Loading());
        // Ten tips, indices 0 to 9; both language branches fill every slot.
        Constants.listTip = new string[10];
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            Constants.listTip[0] = StringManager.Vn_Tip1;
            Constants.listTip[1] = StringManager.Vn_Tip2;
            Constants.listTip[2] = StringManager.Vn_Tip3;
            Constants.listTip[3] = StringManager.Vn_Tip4;
            Constants.listTip[4] = StringManager.Vn_Tip5;
            Constants.listTip[5] = StringManager.Vn_Tip6;
            Constants.listTip[6] = StringManager.Vn_Tip7;
            Constants.listTip[7] = StringManager.Vn_Tip8;
            Constants.listTip[8] = StringManager.Vn_Tip9;
            Constants.listTip[9] = StringManager.Vn_Tip10;
        }
        else
        {
            Constants.listTip[0] = "USE SAVE ME TO CONTINUE THE ADVENTURE";
            Constants.listTip[1] = "THE SHIELD POWER UP PROTECTS YOU FOR A CERTAIN TIME";
            Constants.listTip[2] = "YOU CAN SWITCH BETWEEN LEFT OR RIGHT HANDED IN CONFIG";
            Constants.listTip[3] = "YOU SHOULD UPGRADE YOUR HERO TO HIGHER LEVELS THROUGHT THE UPGRADE BUTTON";
            Constants.listTip[4] = "FIND MORE POWER UP AND SPEED UP ON MISSIONS";
            Constants.listTip[5] = "PLAY ON EVERYDAY TO CLAIM AMAZING REWARDS";
            Constants.listTip[6] = "DON'T FORGET TO SPIN THE WHEEL EVERY 10 MINUTES";
            Constants.listTip[7] = "MORE FUN WITH SCREENSHOT BUTTON";
            Constants.listTip[8] = "BEST SCORE IS THE TOTAL BEST SCORE OF ALL LEVELS";
            Constants.listTip[9] = "UPGRADE YOUR HERO TO BE STRONGER";
        }

        // Five slogans, filled the same way by language.
        Constants.listSlogan = new string[5];
        if(Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            Constants.listSlogan[0] = "CHINH PHỤC VŨ TRỤ";
            Constants.listSlogan[1] = "KẾT NỐI VỚI TÀU VŨ TRỤ VỆ TINH";
            Constants.listSlogan[2] = "CỨU LẤY THẾ GIỚI";
            Constants.listSlogan[3] = "THẾ LỰC BÓNG TỐI ĐANG TRỖI DẬY";
            Constants.listSlogan[4] = "KHÁM PHÁ THIÊN HÀ";
        }
        else
        {
            Constants.listSlogan[0] = "CONQUER THE UNIVERSE";
            Constants.listSlogan[1] = "JOIN OUR SUPERHERO LEAGUE";
            Constants.listSlogan[2] = "SAVE THIS PLANET";
            Constants.listSlogan[3] = "DARK FORCE RISING";
            Constants.listSlogan[4] = "EXPLORE NEW WAYS";
        }
    }

    IEnumerator LoadingProfile()
    {
        yield return ProfileManagerOld.init("YOUR_PROFILE_APP_ID", "YOUR_PROFILE_SECRET");
        yield return ProfileManager.Init("YOUR_PROFILE_APP_ID_2", "YOUR_PROFILE_SECRET");
    }

    IEnumerator Loading()
    {
        // Yielding the AsyncOperation suspends the coroutine until the Menu scene has loaded.
        async = SceneManager.LoadSceneAsync(SCENE);
        yield return async;
    }

    IEnumerator Wait()
    {
        yield return waitStart;
        canvasLoad.SetActive(false);
        cameraA.SetActive(false);
    }
}
