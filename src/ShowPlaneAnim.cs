/*
 * Switches the three preview animators of the selected plane into their upgrade state three
 * seconds after Constants.isShowAnim is raised, and consumes the flag whether or not it acts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;

public class ShowPlaneAnim : MonoBehaviour {
    #region Inspector
    [SpineAnimation]
    public string anim1;
    [SpineAnimation]
    public string anim2;
    [SpineAnimation]
    public string upgradeAnim;
    #endregion
    public Animator skeleton;
    public Animator skeleton1;
    public Animator skeleton2;
    public int id;

    private void Update()
    {
        if (id == (int)Constants.currentPlane && Constants.isShowAnim)
        {
            // The flag is cleared in both branches, so one request starts at most one delayed
            // switch; if skeleton already has isUpgrade set, the request is dropped.
            if(!skeleton.GetBool("isUpgrade"))
            {
                StartCoroutine(ShowAnim());
                Constants.isShowAnim = false;
            }
            else
            {
                Constants.isShowAnim = false;
            }
        }
    }

    IEnumerator ShowAnim()
    {
        yield return new WaitForSeconds(3f);
        skeleton1.SetBool("isUpgrade", true);
        skeleton2.SetBool("isUpgrade", true);
        skeleton.SetBool("isUpgrade", true);
    }
}
